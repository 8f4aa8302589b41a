/*
 * Binds an operating system choice in the creation wizard to an OsSelectDataModel. OSSelected
 * holds the choice and writes it through to the data model. The four Is... flags are boolean views
 * of OSSelected, and their change notices are raised together. Any property change on this view
 * model marks the system data model to reload its models.
 */
#region Using Directives

using RMDataModels;

#endregion

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    public class OsSelectViewModel : CreationStepViewModel
    {

        #region Members

        private OsSelectDataModel osDataModel;

        private OsSelection osSelected;
        
        #endregion

        #region Properties

        public override object StepModel
        {
            get
            {
                return osDataModel;
            }
            set
            {
                // A value of another type leaves osDataModel null and changes nothing else. A new
                // model with a different OS brings its choice in and notifies every dependent
                // property.
                osDataModel = value as OsSelectDataModel;
                if (osDataModel != null && osSelected != osDataModel.OSSelected)
                {
                    osSelected = osDataModel.OSSelected;
                    OnPropertyChanged("OSSelected");
                    OnPropertyChanged("IsAll");
                    OnPropertyChanged("IsWindows");
                    OnPropertyChanged("IsLinux");
                    OnPropertyChanged("IsOther");
                }
            }
        }

        public override bool IsRequiredComplete
        {
            get { return true; }
        }

        public OsSelection OSSelected
        {
            get { return osSelected; }
            set
            {
                if (osSelected == value)
                    return;

                osSelected = value;
                // Writes through to the data model, so setting OSSelected before StepModel holds a
                // model throws.
                osDataModel.OSSelected = osSelected;
                OnPropertyChanged("OSSelected");

                OnPropertyChanged("IsAll");
                OnPropertyChanged("IsWindows");
                OnPropertyChanged("IsLinux");
                OnPropertyChanged("IsOther");
            }
        }

        public bool IsAll
        {
            get { return OSSelected == OsSelection.All; }
            // Setting false keeps the current choice, so only true switches it, and the other
            // flags then read false after the notices.
            set { OSSelected = value ? OsSelection.All : OSSelected; }
        }

        public bool IsWindows
        {
            get { return OSSelected == OsSelection.Windows; }
            set { OSSelected = value ? OsSelection.Windows : OSSelected; }
        }

        public bool IsLinux
        {
            get { return OSSelected == OsSelection.Linux; }
            set { OSSelected = value ? OsSelection.Linux : OSSelected; }
        }

        public bool IsOther
        {
            get { return OSSelected == OsSelection.Other; }
            set { OSSelected = value ? OsSelection.Other : OSSelected; }
        }

        #endregion

        #region Constructors

        public OsSelectViewModel()
        {
            this.PropertyChanged += (sender, e) =>
            {
                ModelManager.Instance.GetCreationWizardModelManager().GetSystemDataModel().ReloadModels = true;
            }; 
        }

        #endregion
    }
}
