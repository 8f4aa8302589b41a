using RMDataModels;
namespace RMCoreLibrary.CreationWizard.ViewModels
{
    /// <summary>
    /// ViewModel that interacts and updates the GUI as specified in the LineOfBusinessView.
    /// </summary>
    public class LineofBusinessViewModel : CreationStepViewModel
    {
        private LineofBusinessDataModel lbDataModel;

        #region Constructor

        /// <summary>
        /// Default constructor 
        /// </summary>
        public LineofBusinessViewModel()
        {
            //These properties can cause SystemModel information can be changed, hence SystemViewModel should be loaded fresh py setting DataModel
            //variable - ReloadModels to true.
            //We push this responsibility to DataModel as single object would be shared across screens.
            this.PropertyChanged += (sender, e) =>
                   {
                       // Any property change here, including IsRequiredComplete notifications,
                       // marks the system model list for a rebuild the next time that step loads.
                       ModelManager.Instance.GetCreationWizardModelManager().GetSystemDataModel().ReloadModels = true;
                   };
            
        } //LineOfBusinessViewModel
        #endregion Constructor
        #region Properties

        /// <summary>
        /// Override to set the set the LOB data Model
        /// </summary>
        public override object StepModel
        {
            get
            {
                return lbDataModel;
            }

            set
            {
                lbDataModel = value as LineofBusinessDataModel;
            }
        } //StepModel

        /// <summary>
        /// Atleast one LOB selected hence all properties in LOB Data Model must be checked
        /// </summary>
        public override bool IsRequiredComplete
        {
            get
            {
                // At least one line of business must be picked. All three false blocks the step.
                return lbDataModel.IsLatitude || lbDataModel.IsOptiplex ||lbDataModel.IsPrecision;
            }
        } //IsRequiredComplete

        /// <summary>
        /// Whether Latitude LOB should be included as part of repository content or not?
        /// </summary>
        public bool IsLatitude
        {
            get
            {
                return lbDataModel.IsLatitude;
            }
            set
            {
                lbDataModel.IsLatitude = value;
                // Raising this also fires the constructor handler, which sets ReloadModels.
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        /// <summary>
        /// Whether Optiplex LOB should be included as part of repository content or not?
        /// </summary>
        public bool IsOptiplex
        {
            get
            {
                return lbDataModel.IsOptiplex;
            }
            set
            {
                lbDataModel.IsOptiplex=value;
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        /// <summary>
        /// Whether Precision LOB should be included as part of repository content or not?
        /// </summary>
        public bool IsPrecision
        {
            get
            {
                return lbDataModel.IsPrecision;
            }
            set
            {
                lbDataModel.IsPrecision = value;
                OnPropertyChanged("IsRequiredComplete");
            }
        }
        #endregion Properties

    } //class LineofBusinessViewModel
} //namespace
