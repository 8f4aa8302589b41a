/*
 * Builds the branding wizard step's view of brand types, brands and brand forms from the brand
 * tree held in the shared branding data model. Load turns each tree level into a child view model
 * and subscribes to its property changes. Any IsSelected change then marks the branding and system
 * models as stale and recomputes whether the step's requirement is met. UserMessage changes its
 * prompt depending on whether any brand types exist and whether the source is a client repository.
 */
using System;
using System.Linq;
using RMDataModels;
using System.Collections.ObjectModel;
using RMDataModels.BrandTreeDataModel.Config;
using System.ComponentModel;

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    public class BrandingViewModel : CreationStepViewModel
    {
        /// <summary>
        /// Data models are taken once from the shared model manager, so this view model edits the
        /// same instances other wizard steps read.
        /// </summary>
        private CreationWizardModelManager cwModelManager;
        private BrandingDataModel brandingDataModel;
        private SystemDataModel systemDataModel;

        private String name;
        private ObservableCollection<BrandingBrandTypeViewModel> brandTypes;

        /// <summary>
        /// Starts true so the step counts as complete before Load has run.
        /// </summary>
        private bool isRequiredComplete = true;

        public BrandingViewModel()
        {
            cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
            brandingDataModel = cwModelManager.GetBrandingDataModel();
            systemDataModel = cwModelManager.GetSystemDataModel();
        }

        public void Load()
        {
            SourceRepositoryDataModel sourceRepoDataModel = cwModelManager.GetSourceRepositoryDataModel();
            Guid sourceRepositoryId = sourceRepoDataModel.SourceRepositoryId;

            BrandingTreeFactory brandTreeFactory = new BrandingTreeFactory();

            // The brand tree is built only once per data model, so returning to this step keeps
            // earlier choices; the brand type views are built from whichever tree the model holds.
            if (brandingDataModel.BrandTree == null)
            {
                brandingDataModel.BrandTree = brandTreeFactory.GetBrandTree(sourceRepositoryId);
            }
            var brandTypeViews = brandingDataModel.BrandTree.BrandTypes.Select(CreateBrandTypeViewModel).ToList();
            brandTypes = new ObservableCollection<BrandingBrandTypeViewModel>(brandTypeViews);
            // The requirement is met when there are no brand types, or when some type's IsSelected
            // is true or has no value; for example, types [false, null] pass while [false, false]
            // do not.
            isRequiredComplete = brandTypes.Count == 0 || brandTypes.Any(t => !t.IsSelected.HasValue || t.IsSelected.Value);
            OnPropertyChanged("IsRequiredComplete");
            OnPropertyChanged("BrandTypes");
            OnPropertyChanged("UserMessage");
        }

        private BrandingBrandTypeViewModel CreateBrandTypeViewModel(BrandTreeBrandType brandTreeBrandType)
        {
            var brandViews = brandTreeBrandType.Brands.Select(CreateBrandViewModel).ToList();
            var brandType = new BrandingBrandTypeViewModel(brandViews, brandTreeBrandType.Name, brandTreeBrandType.IsSelected);
            // Each level is subscribed to the same handler, so a selection change on a type, a
            // brand or a brand form all trigger the recomputation.
            brandType.PropertyChanged += HandleViewModelPropertyChange;
            return brandType;
        }

        private BrandingBrandViewModel CreateBrandViewModel(BrandTreeBrand brandTreeBrand)
        {
            var brandFormViews = brandTreeBrand.BrandForms.Select(CreateBrandFormViewModel).ToList();
            var brand = new BrandingBrandViewModel(brandFormViews, brandTreeBrand);
            brand.PropertyChanged += HandleViewModelPropertyChange;
            return brand;
        }

        private BrandingBrandFormViewModel CreateBrandFormViewModel(BrandTreeBrandForm brandTreeBrandForm)
        {
            var brandForm = new BrandingBrandFormViewModel(brandTreeBrandForm);
            brandForm.PropertyChanged += HandleViewModelPropertyChange;
            return brandForm;
        }

        public override object StepModel
        {
            get
            {
                return brandingDataModel;
            }
            set
            {
                // The as cast leaves the field null if the value is not a BrandingDataModel.
                brandingDataModel = value as BrandingDataModel;
            }
        }

        
        public void HandleViewModelPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // Only selection changes matter; other property notifications from child view models
            // are ignored.
            if (e.PropertyName == "IsSelected")
            {
                // Marks branding as out of date and asks the system model to reload its dependent
                // models, since a new brand choice can change later steps.
                brandingDataModel.Current = false;
                systemDataModel.ReloadModels = true;

                bool hasSelection = false;
 
                // Uses the same rule as Load: the first type whose IsSelected has no value or is
                // true satisfies the requirement.
                foreach (BrandingBrandTypeViewModel type in brandTypes)
                {
                    if (!type.IsSelected.HasValue)
                    {
                        hasSelection = true;
                        break;
                    }
                    else if (type.IsSelected.Value)
                    {
                        hasSelection = true;
                        break;
                    }

                }
                // IsRequiredComplete is raised only when the value actually flips, which avoids
                // redundant notifications on every click.
                if (hasSelection != isRequiredComplete)
                {
                    isRequiredComplete = hasSelection;
                    OnPropertyChanged("IsRequiredComplete");
                }
            }
        }

        public string UserMessage
        {
            get
            {
                string msg = "";
                // The note about bundles is added only for non-client source repositories.
                if (!cwModelManager.GetSourceRepositoryDataModel().IsClient)
                {
                    msg = " Note that the brand list is built from bundles available in the source repository.";
                }

                // Before Load runs, brandTypes is null and the selection prompt is shown instead
                // of the empty-list message.
                if (brandTypes != null && brandTypes.Count == 0)
                {
                    return String.Format("No brands available based on current selection.{0} Please click Next to proceed.", msg);
                }

                return String.Format("Select one or more brands from the list below:{0}", msg);
            }
        }

        #region ICreationStep members
        public override bool IsRequiredComplete
        {
            get {
                return isRequiredComplete;
            }
        }
        #endregion

        public BrandingDataModel BrandingConfig
        {
            get
            {
                return brandingDataModel;
            }
        }

        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public ObservableCollection<BrandingBrandTypeViewModel> BrandTypes
        {
            get
            {
                return brandTypes;
            }
            set
            {
                brandTypes = value;
            }
        }
    }
}
