using System;
using System.Collections.Generic;
using System.Linq;
using RMDataModels;
using Interfaces.Applications.Objects;
using System.Collections.ObjectModel;
using System.Windows;
namespace RMCoreLibrary.CreationWizard.ViewModels
{
    /// <summary>
    /// ViewModel that interacts and updates the GUI as specified in the SystemModelView.
    /// </summary>
    public class SystemModelViewModel : CreationStepViewModel
    {
        #region Attributes

        /// <summary>
        /// Obtained once in the constructor and reused for branding, source repository and system
        /// data models.
        /// </summary>
        private CreationWizardModelManager cwModelManager;
        private SystemDataModel sysModelDataModel;
        private bool _selectAll = true;

        #endregion Attributes

        #region Constructor

        /// <summary>
        /// Default constructor 
        /// </summary>
        public SystemModelViewModel()
        {
            // The wizard model manager is shared, so the system data model read here is the same
            // object other steps flag for reload.
            cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
            sysModelDataModel = cwModelManager.GetSystemDataModel();
            // The assignment goes through the Platforms setter, which replaces the shared data
            // model's Systems collection with an empty one.
            Platforms = new ObservableCollection<PlatformDM>();
        }

        #endregion Constructor

        #region public methods

        /// <summary>
        /// Invoked to every time as part of loading this datamodel from other views.
        /// </summary>
        public void Load()
        {
            PopulateSystemDataModel();
            
        } //Load()

        #endregion public methods

        #region internal methods

        /// <summary>
        /// This method performs the following operations
        /// 1) Gets the list of selected/available platforms based on Cached Platforms or bundle(s) in repository
        /// 2) Populates a PlatformDM (data model) object array.
        /// 3) Orders all available PlatformDM model based on the brandname & model name. e.g. IT Optiplex 350, Latitude E50
        /// </summary>
        private void PopulateSystemDataModel()
        {
            // Branding chosen in an earlier step decides which platforms are offered here.
            BrandingDataModel brandingDataModel = cwModelManager.GetBrandingDataModel();
            
            //Get selected platforms based out of branding information selected from user earlier step.
            List<IPlatform> platforms = brandingDataModel.GetSelectedPlatforms();

            //only reload when VM is called newly or any property change in VM DM
            if (sysModelDataModel.Systems.Count == 0 || sysModelDataModel.ReloadModels)
            {
                #region System Models Filteration

                // Each new platform takes the current SelectAll value, so rebuilding the list
                // keeps the all or individual choice. Ordering joins brand and model with no
                // separator, so "AB"+"C" and "A"+"BC" sort as the same key.
                var systems = platforms.Select(item => new PlatformDM(item) { IsSelected = SelectAll })
                                        .OrderBy(plat => plat.BrandName + plat.ModelName)
                                        .ToList();

                // Clearing before refilling stops platforms doubling up when the step is rebuilt
                // after ReloadModels is set.
                sysModelDataModel.Systems.Clear();

                //I know this is not efficient solution, but dont have choice as we need to individually hook on the PropertyChanged event.
                foreach (var platform in systems)
                {
                    // This "if" condition is to renew ( get) all the platform (model) information after user path again to this step by 
                    // clicking back button sequence from "DependencyDownload" onwards steps. This is very much required as we can comeback here
                    // from "Operating System" pages and we need to update Platform properties Generation and CurrentSelectedSystemCode based on the 
                    // 11G re checkbox setting. This might have got change based on the OS selection if there is any OS specific data.
                    
                    if(sysModelDataModel.Include11GPlus==false)
                    {
                        //Add all the platform.
                        this.sysModelDataModel.Systems.Add(platform);
                    }
                    else
                    {
                        //Only add platform of generation 11G and above ( > 11),
                        if(platform.Generation != PlatformGeneration.NotSupported && 
					platform.Generation != PlatformGeneration.Unknown)
                        {
                            // With Include11GPlus set, platforms whose Generation is NotSupported
                            // or Unknown are left out. They still get the handler below but are
                            // never shown.
                            this.sysModelDataModel.Systems.Add(platform);    
                        }
                    }

                    // A change to any platform invalidates the bundle and additional component
                    // steps further on, so they rebuild when the user moves forward again.
                    platform.PropertyChanged += (sender, e) =>
                    {
                        ModelManager.Instance.GetCreationWizardModelManager().GetBundleDataModel().ReloadBundles = true;
                        ModelManager.Instance.GetCreationWizardModelManager().GetAddnComponentDataModel().ReloadAddnComps = true;
                        OnPropertyChanged("IsRequiredComplete");
                    };
            
                } //foreach

                // Cleared only after the rebuild, so later Load calls do nothing until another
                // step sets the flag again.
                sysModelDataModel.ReloadModels = false;    

                // Count, visibility and message all depend on the new list, so the view is told to
                // re-read all three.
                OnPropertyChanged("IsRequiredComplete");
                OnPropertyChanged("SelectionControlsVisibility");
                OnPropertyChanged("UserMessage");

                #endregion Platforms Initialization

            } //if 
        } //PopulateSystemDataModel()

        #endregion internal methods

        #region public properties

        /// <summary>
        /// Override to set StepModel
        /// </summary>
        public override object StepModel
        {
            get
            {
                return sysModelDataModel;
            }
            set
            {
                sysModelDataModel = value as SystemDataModel;
            }
        }

        /// <summary>
        /// Atleast one platform (system) must be selected.  
        /// Select/Deselect All checkbox, which by default select All. This means as long there is at least one platform other than "Select/Deselect All"
        /// marked IsRequiredComplete=true.
        /// </summary>
        public override bool IsRequiredComplete
        {
            get
            {  
                #region at least one selection

                // An empty list counts as complete so the user can move on, which matches the
                // "click Next to proceed" message.
                if (this.Platforms.Count == 0)
                    return true;

                var selected = Platforms.Count(p => p.IsSelected);

                return selected > 0; 
                              
                #endregion
            } 
        } //IsRequiredComplete

        /// <summary>
        /// Whether to select/deselect all platform models or not.
        /// </summary>
        public bool SelectAll
        {
            get
            {
                return _selectAll;
            }
            set
            {
                // The field is set before the loop so SelectInd and the bindings read the new
                // value when notified.
                _selectAll = value;

                foreach (var item in Platforms)
                {
                    item.IsSelected = value;
                }
                // Can be null if StepModel was assigned something other than a SystemDataModel.
                if (sysModelDataModel != null)
                {
                    sysModelDataModel.AllSystems = value;
                }

                // SelectInd has no field of its own, so it is raised here as the inverse of
                // SelectAll.
                OnPropertyChanged("SelectInd");
                OnPropertyChanged("SelectAll");
                OnPropertyChanged("Platforms");
                OnPropertyChanged("IsRequiredComplete");
 
            } //set
        } //SelectAll

        /// <summary>
        /// Opposite of <see cref="SelectAll"/> 
        /// Its required for UI component - RadioButton
        /// </summary>
        public bool SelectInd
        {
            get
            {
                return !(this.SelectAll);
            }
            set
            {
                // Setting SelectInd true turns SelectAll off without deselecting all. Platforms
                // are set to false here as well, and the user then ticks them one by one.
                this.SelectAll = !value;
             }
        } //SelectInd

        /// <summary>
        /// Complete list of platform models, this would be used by binding with view component - ItemsControl
        /// </summary>
        public ObservableCollection<PlatformDM> Platforms
        {
            get
            {
                // This is the shared data model's collection, so a new StepModel changes what this
                // property returns.
                return sysModelDataModel.Systems;
            }
            set
            {
                sysModelDataModel.Systems = value;
            }
        } //Platforms

        /// <summary>
        /// Visibility of Platform (Model) selection controls which are
        /// 1) Select All (CheckBox) 
        /// 2) Select Individual (RadioButton)
        /// 3) ItemsControl
        ///
        /// If no platform models is available then these control should not visible, rather some message should be displayed to user.
        /// </summary>
        public Visibility SelectionControlsVisibility
        {
            get
            {
                // Hidden keeps the layout space, unlike Collapsed.
                return (this.Platforms.Count==0)?Visibility.Hidden:Visibility.Visible;
            }
        } //SelectionControlsVisibility

        /// <summary>
        /// This message is dependent on the than upper selection controls visibility i.e. <see cref="SelectionControlsVisibility"/> 
        /// </summary>
        public string UserMessage
        {
            get
            {
                var additionalMessage = "";

                // For a source that is not a client, the text adds a note that the models come
                // from bundles in the repository.
                if (!this.cwModelManager.GetSourceRepositoryDataModel().IsClient)
                {
                    additionalMessage = " Note that the system model(s) list is built from bundles available in the repository.";
                }

                return 
                (this.Platforms.Count == 0) ?
                string.Format( "No systems available based on current selection.{0} Please click Next to proceed.", additionalMessage) 
                :
                string.Format( "Specify the Torritix system model(s)  that you would like to include in your repository.{0}", additionalMessage);
            }
        } //UserMessage
        #endregion CWSystemModelView properties  
    } //class SystemModelViewModel
} //namespace
