/*
 * Backs the bundle step of the creation wizard by exposing the platforms chosen earlier and their
 * available bundles. Load copies the selected systems from the shared bundle data model, hooks
 * each bundle's selection changes, and selects the latest bundles. It rebuilds only the first time
 * or when the model's ReloadBundles flag asks for it. SelectLatest and SelectInd are an inverse
 * pair, and the step counts as complete once any platform has a selected bundle.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using RMDataModels;
using System.Windows;

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    public class BundleViewModel : CreationStepViewModel
    {
        private CreationWizardModelManager cwModelManager;
        private BundleDataModel bundleDataModel;

        private ObservableCollection<PlatformDM> platforms = new ObservableCollection<PlatformDM>();
        private Boolean _selectLatest = true;

        public BundleViewModel()
        {
            cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
            bundleDataModel = cwModelManager.GetBundleDataModel();
        }


        #region ICreationStep members
        public override bool IsRequiredComplete
        {
            get {
                // With no platforms there is nothing to choose, so the step counts as complete;
                // otherwise at least one platform needs one or more selected bundles.
                if (Platforms.Count == 0)
                {
                    return true;
                }
                else
                {
                    return Platforms.Any(item => item.SelectedBundles.Count > 0);
                }
            }
        }
        #endregion

        public override object StepModel
        {
            get
            {
                return bundleDataModel;
            }
            set
            {
                bundleDataModel = value as BundleDataModel;
            }
        }

        /// <summary>
        /// Tracks whether Load has built the platform list, so returning to the step keeps the
        /// user's bundle choices unless a reload is requested.
        /// </summary>
        private bool load = false;
        public void Load()
        {
            if (!this.load || bundleDataModel.ReloadBundles)
            {
                // A new collection is created from the model's systems; bindings see it through
                // the Platforms notification that SelectLatest raises.
                this.platforms = new ObservableCollection<PlatformDM>(bundleDataModel.SelectedSystems);

                // If there are any bundles available, select the latest by default
                foreach (PlatformDM platform in this.Platforms)
                {
                    foreach (BundleDM bundle in platform.AvailableBundles)
                    {
                        // Re-raises IsRequiredComplete whenever a bundle's selection changes, so
                        // the wizard's Next state follows individual checkbox clicks.
                        bundle.PropertyChanged += (sender, e) =>
                        {
                            if (e.PropertyName == "IsSelected")
                            {
                                OnPropertyChanged("IsRequiredComplete");
                            }
                        };
                    }
                }

                SelectLatest = true;
                this.load = true;

                // Clearing the flag stops the next Load from rebuilding until the model asks
                // again.
                bundleDataModel.ReloadBundles = false;
                OnPropertyChanged("IsRequiredComplete");
                OnPropertyChanged("SelectionControlsVisibility");
                OnPropertyChanged("UserMessage");
            }
        }

        public Boolean SelectLatest
        {
            get
            {
                return _selectLatest;
            }
            set
            {
                _selectLatest = value;
                // Every assignment, true or false, resets each available bundle's IsSelected to
                // its IsLatest value.
                foreach (PlatformDM platform in this.Platforms)
                {
                    foreach (BundleDM bundle in platform.AvailableBundles)
                    {
                        bundle.IsSelected = bundle.IsLatest;
                    }
                }
                OnPropertyChanged("SelectLatest");
                OnPropertyChanged("SelectInd");
                OnPropertyChanged("Platforms");
                OnPropertyChanged("IsRequiredComplete");
            }
        }
        /// <summary>
        /// Inverse of SelectLatest, so two exclusive options can bind to the pair; setting it to
        /// true sets SelectLatest to false.
        /// </summary>
        public Boolean SelectInd 
        {
            get
            {
                return !SelectLatest;
            }
            set
            {
                SelectLatest = !value;
            }
        }

        public ObservableCollection<PlatformDM> Platforms { get { return platforms; } }

        public Visibility SelectionControlsVisibility
        {
            get
            {
                if (Platforms.Count == 0)
                {
                    // Hidden hides the selection controls but keeps their layout space, unlike
                    // Collapsed.
                    return Visibility.Hidden;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public string UserMessage
        {
            get
            {
                string msg;
                // The same empty-platform test as IsRequiredComplete, so the message tells the
                // user they can move on.
                if (Platforms.Count == 0)
                {
                    msg = "No bundles available based on current selection. Please click Next to proceed.";
                }
                else
                {
                    msg = "The following bundle(s) are available for the model(s) and operating system(s). Specify which bundle(s) you would like to include in your repository."; 
                }
                return msg;
            }
        }
    }
}
