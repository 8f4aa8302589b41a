/*
 * Backs the form-factor wizard step by exposing the blade, tower and rack flags of a
 * FormFactorDataModel. Each setter writes through to the model and raises change notifications for
 * itself and for IsRequiredComplete. The constructor makes any raised property change mark the
 * system data model's models for reload. The step counts as complete when at least one flag is
 * set. StepModel must hold a FormFactorDataModel before any property is read, because every getter
 * dereferences it.
 */
namespace RMCoreLibrary.CreationWizard.ViewModels
{
    using RMDataModels;

    public class FormFactorViewModel : CreationStepViewModel
    {
        private FormFactorDataModel ffDataModel;

        public override object StepModel
        {
            get
            {
                return ffDataModel;
            }

            set
            {
                // A value of any other type leaves the field null, and the property getters then
                // throw.
                ffDataModel = value as FormFactorDataModel;
            }
        }

        public override bool IsRequiredComplete
        {
            get
            {
                return ffDataModel.IsBlade || ffDataModel.IsRack || ffDataModel.IsTower;
            }
        }

        public bool IsBlade
        {
            get
            {
                return ffDataModel.IsBlade;
            }

            set
            {
                ffDataModel.IsBlade = value;
                OnPropertyChanged("IsBlade");
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        public bool IsTower
        {
            get
            {
                return ffDataModel.IsTower;
            }

            set
            {
                ffDataModel.IsTower = value;
                OnPropertyChanged("IsTower");
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        public bool IsRack
        {
            get
            {
                return ffDataModel.IsRack;
            }

            set
            {
                ffDataModel.IsRack = value;
                OnPropertyChanged("IsRack");
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        public FormFactorViewModel()
        {
            this.PropertyChanged += (sender, e) => ModelManager.Instance.GetCreationWizardModelManager().GetSystemDataModel().ReloadModels = true;
        }
    }
}
