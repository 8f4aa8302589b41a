/*
 * Presents the wizard's summary step over a SummaryDataModel. SummaryText and SaveRepository read
 * and write through to that model, and the step always counts as complete.
 */
#region Using Directives

using RMDataModels;

#endregion

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    public class SummaryViewModel : CreationStepViewModel
    {
        #region Members

        private SummaryDataModel summaryDataModel;

        private string summaryText = "";

        #endregion

        #region Properties

        public override object StepModel
        {
            get
            {
                return summaryDataModel;
            }
            set
            {
                // A value of another type leaves the model null, and SummaryText and
                // SaveRepository then throw when read.
                summaryDataModel = value as SummaryDataModel;
            }
        }

        public override bool IsRequiredComplete
        {
            get
            {
                return true;
            }
        }

        public string SummaryText
        {
            get
            {
                return summaryDataModel.SummaryText;
            }
            set
            {
                summaryText = value;
            }
        }

        /// <summary>
        /// The text is computed on each read and raises no notice of its own, so SummaryLoaded must
        /// be called for bindings to read it again once the model is filled.
        /// </summary>
        public void SummaryLoaded()
        {
            OnPropertyChanged("SummaryText");
        }

        public bool SaveRepository
        {
            get
            {
                return summaryDataModel.SaveRepository;
            }
            set
            {
                summaryDataModel.SaveRepository = value;
            }
        }

        #endregion

        #region Constructor

        public SummaryViewModel()
        {
        }

        #endregion
    }
}
