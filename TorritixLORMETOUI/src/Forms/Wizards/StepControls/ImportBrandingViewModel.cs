/*
 * Builds the selectable brand tree for a wizard step and tracks whether the required selection has
 * been made. Load takes the tree from the step's BrandingDataModel or fetches it for the
 * repository through BrandingTreeFactory. It wraps every brand type, brand and brand form in a
 * view model, and all of them report to HandleViewModelPropertyChange. That handler clears the
 * model's Current flag, rechecks completeness and calls the CheckboxChecked callback. A saved
 * model can be swapped in through StepModel, after which Load must run again to rebuild the view
 * models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMCoreLibrary.CreationWizard.ViewModels;
using System.Collections.ObjectModel;
using RMDataModels.BrandTreeDataModel.Config;
using System.ComponentModel;
using RMDataModels;
using Interfaces.Applications.Objects;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    public class ImportBrandingViewModel : CreationStepViewModel
    {
        public CheckboxCheckedFunc CheckboxChecked { get; set; }
        private CreationWizardModelManager cwModelManager;
        private BrandingDataModel brandingDataModel;
        private Guid repositoryId;
        private string name;
        private ObservableCollection<BrandingBrandTypeViewModel> brandTypes;
        /// <summary>
        /// Starts true, so a first Load that finds the tree complete raises no notification; a tree
        /// with no brand types also counts as complete.
        /// </summary>
        private bool isRequiredComplete = true;

        #region Constructors
        public ImportBrandingViewModel(Guid repoId)
        {
            cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
            brandingDataModel = new BrandingDataModel();
         
        }

        #endregion

        #region Methods
        public void Load(Guid repoId)
        {
            // Switching from one repository id to another discards the cached tree so it is
            // fetched again. Reloading the same id keeps the tree and the selections already made
            // in it.
            if (repositoryId != repoId)
            {
                repositoryId = repoId;
                brandingDataModel.BrandTree = null;
            }

            // The shared source repository model gets the id on every Load, even when it is
            // unchanged.
            cwModelManager.GetSourceRepositoryDataModel().SourceRepositoryId = repoId;

            BrandingTreeFactory brandingTreeFactory = new BrandingTreeFactory();
            // The tree is null on first load, after a repository change, or when StepModel was
            // given a model without a tree. The view models are null after a StepModel swap. Only
            // then are the view models rebuilt and the handlers reattached.
            if (brandingDataModel.BrandTree == null || brandTypes == null)
            {
                if (brandingDataModel.BrandTree == null)
                    brandingDataModel.BrandTree = brandingTreeFactory.GetBrandTree(repositoryId);


                IEnumerable<BrandingBrandTypeViewModel> brandTypesViewModels = brandingDataModel.BrandTree.BrandTypes.Select(CreateBrandTypeViewModel);

                // ToList runs the lazy Select once, so each nested view model is created and
                // subscribed exactly once per rebuild.
                List<BrandingBrandTypeViewModel> brandTypesList = brandTypesViewModels.ToList();
                brandTypes = new ObservableCollection<BrandingBrandTypeViewModel>(brandTypesList);
            }

            // Complete when there are no types or at least one type is selected or indeterminate
            // (null). For example, types of false, false, null count as complete, while false,
            // false does not.
            bool isComplete = brandTypes.Count == 0 || brandTypes.Any(t => t.IsSelected != false);
            if (isComplete != isRequiredComplete)
            {
                isRequiredComplete = isComplete;
                OnPropertyChanged("IsRequiredComplete");
            }

            // Raised on every Load, even when nothing was rebuilt, so bindings reread the list and
            // the message.
            OnPropertyChanged("BrandTypes");
            OnPropertyChanged("UserMessage");
        }

        /// <summary>
        /// Brands are built first so the type view model receives its children. Every level
        /// subscribes to the same handler, so an IsSelected change on a type, brand or form
        /// triggers the completeness check.
        /// </summary>
        private BrandingBrandTypeViewModel CreateBrandTypeViewModel(BrandTreeBrandType brandTreeBrandType)
        {
            List<BrandingBrandViewModel> brands = brandTreeBrandType.Brands.Select(CreateBrandViewModel).ToList();
            BrandingBrandTypeViewModel brandTypeViewModel = new BrandingBrandTypeViewModel(brands, brandTreeBrandType.Name, brandTreeBrandType.IsSelected);
            brandTypeViewModel.PropertyChanged += HandleViewModelPropertyChange;
            return brandTypeViewModel;
        }

        private BrandingBrandViewModel CreateBrandViewModel(BrandTreeBrand brandTreeBrand)
        {
            List<BrandingBrandFormViewModel> brandForms = brandTreeBrand.BrandForms.Select(CreateBrandFormViewModel).ToList();
            BrandingBrandViewModel brandingBrandViewModel = new BrandingBrandViewModel(brandForms, brandTreeBrand);
            brandingBrandViewModel.PropertyChanged += HandleViewModelPropertyChange;
            return brandingBrandViewModel;
        }

        private BrandingBrandFormViewModel CreateBrandFormViewModel(BrandTreeBrandForm brandTreeBrandForm)
        {
            var brandingBrandFormViewModel = new BrandingBrandFormViewModel(brandTreeBrandForm);
            brandingBrandFormViewModel.PropertyChanged += HandleViewModelPropertyChange;
            return brandingBrandFormViewModel;
        }

        #endregion

        /// <summary>
        /// Load saved configuration.
        /// </summary>
        public override object StepModel
        {
            // Clearing brandTypes makes the next Load rebuild the view models from the new model,
            // using its tree if it has one.
            set { brandingDataModel = value as BrandingDataModel; brandTypes = null; }
            get { return brandingDataModel; }
        }

        /// <summary>
        /// Receives every property change from the nested view models but acts only on IsSelected.
        /// </summary>
        public void HandleViewModelPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                // Any selection change marks the model as no longer current.
                brandingDataModel.Current = false;

                bool isComplete = false;
                // Go through model to make sure required options are choosen
                foreach (BrandingBrandTypeViewModel type in brandTypes)
                {
                    if (type.IsSelected == null)  // type selection could be indeterminant due to state of child brands
                    {
                        isComplete = true;
                        break;
                    }
                    else if (type.IsSelected.Value == true)
                    {
                        isComplete = true;
                        break;
                    }

                }

                // The notification is raised only when completeness actually flips. Load sets the
                // starting value from the loaded tree.
                if (isComplete != isRequiredComplete)
                {
                    isRequiredComplete = isComplete;
                    OnPropertyChanged("IsRequiredComplete");
                }

                // The callback runs after each selection change, whether or not completeness
                // flipped.
                if (CheckboxChecked != null)
                    CheckboxChecked();
            }
        }

        #region Properties
        public string UserMessage 
        { 
            get 
            {
                string tempText = "";
                // The note about bundles is appended only when the source repository is not a
                // client.
                if (!cwModelManager.GetSourceRepositoryDataModel().IsClient)
                {
                    tempText = " Note that the brand list is built from bundles available in the repository.";
                }
                // A null list, before the first Load or after a StepModel swap, still shows the
                // selection prompt; only a loaded empty list shows the no-brands text.
                if (this.brandTypes == null || this.brandTypes.Count != 0)
                {
                    return string.Format("Select one or more brands from the list below:{0}", tempText);
                }
                else
                {
                    return string.Format("No brands available based on current selection.{0} Please click Next to proceed.", tempText);
                }
            } 
        }

        public override bool IsRequiredComplete
        {
            get { return isRequiredComplete; }
        }

        public BrandingDataModel BrandingConfig
        {
            get { return brandingDataModel; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public ObservableCollection<BrandingBrandTypeViewModel> BrandTypes
        {
            get { return this.brandTypes; }
            set { this.brandTypes = value; }
        }

        public List<IPlatform> SelectedPlatforms
        {
            // Read from the data model on each access, not from the view models.
            get { return brandingDataModel.GetSelectedPlatforms(); }
        }
        #endregion
    }
}
