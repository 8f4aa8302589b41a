/*
 * Holds a selectable tree of brand types, brands and brand forms for one repository and turns its
 * selection into search filters. Load builds the tree once per repository from
 * BrandingTreeFactory, wraps each node in a view model and subscribes
 * HandleViewModelPropertyChange to it. A user's check in the tree then flips the state from all
 * selected to some selected and calls CheckboxChecked. Code that sets the selection itself raises
 * bReseting first so those changes do not count as user edits. ApplySelection, SelectionToSave and
 * SelectSaved convert between the selection and SearchFilters, storing the chosen brand names so a
 * saved filter can restore them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Interfaces.Applications.Objects;
using RMCoreLibrary.CreationWizard;
using RMDataModels;
using RMDataModels.BrandTreeDataModel.Config;
using RMCoreLibrary.CreationWizard.ViewModels;
using System.ComponentModel;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Class that handles information about all Brands
    /// </summary>
    public class FilterBrandingViewModel : NotifyPropertyChangedViewModel
    {
        #region Private Attributes
        private CreationWizardModelManager cwModelManager;
        private BrandingDataModel brandingDataModel;

        private Guid repositoryId;
        /// <summary>
        /// While true, node changes coming back through HandleViewModelPropertyChange count as
        /// programmatic: they still mark the data model not current but neither set SomeSelected
        /// nor call CheckboxChecked.
        /// </summary>
        private bool bReseting;

        private bool isComponent;

        /// <summary>
        /// Set at the end of Load; ApplySelection and SelectionToSave ignore the tree until it is
        /// true, and BrandTypes and SelectSaved use it to decide whether to load.
        /// </summary>
        private bool isLoaded = false;
        private String name;
        private ObservableCollection<BrandingBrandTypeViewModel> brandTypes;
        #endregion

        #region Delegates
        /// <summary>
        /// Called after a node change that did not come from a reset; when it is null, no callback
        /// happens.
        /// </summary>
        public CheckboxCheckedFunc CheckboxChecked {get; set;}
        #endregion Delegates

        #region Public Properties
        public bool IsLoaded
        {
            get
            {
                return this.isLoaded;
            }
        }

        public bool IsComponent
        {
            set { this.isComponent = value; }
            get { return this.isComponent; }
        }

        /// <summary>
        /// The setter only stores a value while no repository is set, so after the first id, only
        /// Load can change it.
        /// </summary>
        public Guid RepositoryId
        {
            set
            {
                if (this.repositoryId == Guid.Empty)
                {
                    this.repositoryId = value; 
                }
            }
            get { return this.repositoryId; }
        }
        #endregion

        #region Constructor
        public FilterBrandingViewModel()
        {
            this.cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
            this.brandingDataModel = new BrandingDataModel();
            this.brandTypes = new ObservableCollection<BrandingBrandTypeViewModel>();
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// A new repository id discards the cached brand tree so it is rebuilt below; loading the
        /// same id again keeps the existing tree and view models and only re-applies the
        /// all-selected state.
        /// </summary>
        public void Load(Guid repoId)
        {
            if (this.repositoryId != repoId)
            {
                this.repositoryId = repoId;
                this.brandingDataModel.BrandTree = null;
            }

            // Points the shared creation wizard's source repository at this id on every call, even
            // when the cached tree is reused.
            this.cwModelManager.GetSourceRepositoryDataModel().SourceRepositoryId = repoId;

            // Loading the frontend data from the database
            lock (brandTypes)
            {
                BrandingTreeFactory brandTreeFactory = new BrandingTreeFactory();
                // The tree and its view models are built only when none is cached; the new
                // collection replaces brandTypes rather than filling the old one, so bindings must
                // be told about BrandTypes to see it.
                if (this.brandingDataModel.BrandTree == null)
                {
                    this.brandingDataModel.BrandTree = brandTreeFactory.GetBrandTree(this.repositoryId, this.IsComponent);
                    //Create ViewModels from BrandTree DataModel

                    List<BrandingBrandTypeViewModel> brandTypeVMList = this.brandingDataModel.BrandTree.BrandTypes.Select(this.CreateBrandTypeViewModel).ToList();
                    this.brandTypes = new ObservableCollection<BrandingBrandTypeViewModel>(brandTypeVMList);

                }

            }
            // Selecting every brand type is wrapped in bReseting so the nodes' change
            // notifications do not flip the state to SomeSelected or call CheckboxChecked.
            this.bReseting = true;
            if (this.allSelected)
            {
                foreach (BrandingBrandTypeViewModel bt in this.brandTypes)
                {
                    bt.IsSelected = true;
                }
            }
            this.bReseting = false;
            this.isLoaded = true;

        }

        /// <summary>
        /// Creates the BrandingBrandTypeViewModel from BrandTypeDataModel.
        /// </summary>
        private BrandingBrandTypeViewModel CreateBrandTypeViewModel(BrandTreeBrandType brandTreeBrandType)
        {
            // Builds the brand view models first, so each type view model receives its children
            // ready-made; every level subscribes the same handler, so a change at any depth
            // reaches HandleViewModelPropertyChange.
            List<BrandingBrandViewModel> brandViewModels = brandTreeBrandType.Brands.Select(this.CreateBrandViewModel).ToList();
            BrandingBrandTypeViewModel brandTypeViewModel = new BrandingBrandTypeViewModel(brandViewModels, brandTreeBrandType.Name, brandTreeBrandType.IsSelected);
            brandTypeViewModel.PropertyChanged += new PropertyChangedEventHandler(HandleViewModelPropertyChange);
            return brandTypeViewModel;
        }

        /// <summary>
        /// Create the BrandingBrandViewModel from BrandTreeBrand data model
        /// </summary>
        /// <param name="brandTreeBrand">The BrandTreeBrand data model</param>
        private BrandingBrandViewModel CreateBrandViewModel(BrandTreeBrand brandTreeBrand)
        {
            List<BrandingBrandFormViewModel> brandFormViewModels = brandTreeBrand.BrandForms.Select(this.CreateBrandFormViewModel).ToList();
            BrandingBrandViewModel brandViewModel = new BrandingBrandViewModel(brandFormViewModels, brandTreeBrand);
            brandViewModel.PropertyChanged += new PropertyChangedEventHandler(HandleViewModelPropertyChange);
            return brandViewModel;
        }

        /// <summary>
        /// Create the BrandingBrandFormViewModel from BrandTreeBrandForm data model
        /// </summary>
        private BrandingBrandFormViewModel CreateBrandFormViewModel(BrandTreeBrandForm brandTreeBrandForm)
        {
            BrandingBrandFormViewModel brandFormViewModel = new BrandingBrandFormViewModel(brandTreeBrandForm);
            brandFormViewModel.PropertyChanged += new PropertyChangedEventHandler(HandleViewModelPropertyChange);
            return brandFormViewModel;
        }

        /// <summary>
        /// Listener to the property changes on selection.
        /// </summary>
        public void HandleViewModelPropertyChange(Object sender, PropertyChangedEventArgs e)
        {
            // Only IsUpdated notifications count: a user ticking one brand form while all are
            // selected marks the data model not current, sets SomeSelected, which clears
            // AllSelected, and then calls CheckboxChecked.
            String propertyName = e.PropertyName;
            if (propertyName == "IsUpdated")
            {
                this.brandingDataModel.Current = false;
                if (!this.bReseting)
                {
                    this.SomeSelected = true;
                }
                else
                {
                    // During a reset the callback is skipped as well, though the data model has
                    // already been marked not current above.
                    return;
                }

                if (this.CheckboxChecked != null)
                {
                    this.CheckboxChecked();
                }
            }
        }
        public bool BReseting
        {
            get { return this.bReseting; }
            set { this.bReseting = value; }
        }

        /// <summary>
        /// Selects in the branding tree all the brands from the nameList...
        /// </summary>
        /// <param name="nameList"></param>
        public void SelectNodesByName(List<String> nameList)
        {
            // Names are matched exactly against brand form names where a brand has forms, and
            // against the brand's own name otherwise; nodes not named are unselected. The pass
            // runs under bReseting, so AllSelected is not changed by it and the caller sets
            // SomeSelected itself.
            this.bReseting = true;
            foreach (BrandingBrandTypeViewModel btVM in this.brandTypes)
            {
                foreach (BrandingBrandViewModel bVM in btVM.Brands)
                {
                    if ((bVM.BrandForms != null) && (bVM.BrandForms.Count > 0))
                    {
                        foreach (BrandingBrandFormViewModel bfVM in bVM.BrandForms)
                        {
                            bfVM.IsSelected = nameList.Contains(bfVM.Name);
                        }
                    }
                    else
                    {
                        bVM.IsSelected = nameList.Contains(bVM.Name);
                    }
                }
            }

            this.bReseting = false;
        }

        /// <summary>
        /// The filters with the tree's selection as their platform criterion: the models of the
        /// selected brands, or none while all are selected. The other criteria stay.
        /// </summary>
        public SearchFilters ApplySelection(SearchFilters filters)
        {
            // Copies the other filters without any SupportedPlatforms or BrandNames entries, so
            // platform and brand criteria from an earlier selection or a saved filter are not
            // carried over.
            SearchFilters result = new SearchFilters { Filters = filters.Filters.Where(f => !(f is SupportedPlatforms) && !(f is BrandNames)).ToList() };
            // When the tree is not loaded or all brands are selected, no platform criterion is
            // added.
            if (this.isLoaded && !this.allSelected)
            {
                result.Filters = Utility.CreateSearchFilterForOSAndSystems(OperatingSystemFilter.All, false, this.SelectedPlatforms).Filters;
            }
            return result;
        }

        /// <summary>
        /// The filters to save: those of a search, and the selected brand names that SelectSaved
        /// gives back to the tree.
        /// </summary>
        public SearchFilters SelectionToSave(SearchFilters filters)
        {
            // The brand-name filter is added only for a partial selection; leaving it out when all
            // are selected is what makes SelectSaved select everything again.
            SearchFilters result = ApplySelection(filters);
            if (this.isLoaded && !this.allSelected)
            {
                result.AddFilter(new BrandNames(false, true, this.SelectedBrandNames));
            }
            return result;
        }

        /// <summary>
        /// Selects in the tree the brands a saved filter names (all when it names none) and
        /// returns the filters of its search.
        /// </summary>
        public SearchFilters SelectSaved(SerializedFilter filter)
        {
            // Loads with the current repositoryId first, so the nodes that the selection below
            // sets exist.
            if (!this.isLoaded)
            {
                this.Load(this.repositoryId);
            }
            BrandNames brands = filter.Filters.Filters.OfType<BrandNames>().FirstOrDefault();
            if (brands == null)
            {
                // A saved filter with no brand-name entry was taken with every brand selected.
                this.AllSelected = true;
            }
            else
            {
                this.SelectNodesByName(brands.SelectedBrands);
                // Set after the node pass because that pass runs under bReseting and leaves
                // AllSelected unchanged.
                this.SomeSelected = true;
            }
            // ApplySelection leaves the stored BrandNames entry out of the returned filters.
            return ApplySelection(filter.Filters);
        }

        #endregion
        #region Getter/Setter
        public BrandingDataModel BrandingConfig
        {
            get { return this.brandingDataModel; }
        }

        public String Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
            }
        }

        public ObservableCollection<BrandingBrandTypeViewModel> BrandTypes
        {
            get
            {
                // Reading the collection loads the tree when it is not loaded yet and a repository
                // id is known; with Guid.Empty it returns the current, possibly empty, collection
                // without loading.
                if (!(this.isLoaded || this.repositoryId == Guid.Empty))
                {
                    lock (this.brandTypes)
                    {
                        this.Load(this.repositoryId);
                    }

                }
                return this.brandTypes;
            }
            set
            {
                this.brandTypes = value;
            }
        }

        public List<IPlatform> SelectedPlatforms
        {
            get { return this.brandingDataModel.GetSelectedPlatforms(); }
        }

        public List<string> SelectedBrandNames
        {
            get { return this.brandingDataModel.GetSelectedBrandNames(); }
        }

        #endregion

        #region AllSelected/SomeSelected
        //Added to support ItemCheckBox properties
        private bool allSelected = true;

        /// <summary>
        /// Only setting true changes the nodes: every brand type is selected under bReseting and
        /// the bindings are notified, and reading BrandTypes here may load the tree first. Setting
        /// false only stores the flag with no notification, which is why SomeSelected raises the
        /// notifications itself.
        /// </summary>
        public bool AllSelected
        {
            get { return this.allSelected; }
            set
            {
                this.allSelected = value;
                if (this.allSelected)
                {
                    this.bReseting = true;

                    foreach (BrandingBrandTypeViewModel platformVM in this.BrandTypes)
                    {
                        platformVM.IsSelected = value;
                    }
                    this.bReseting = false;
                    OnPropertyChanged("BrandTypes");
                    OnPropertyChanged("AllSelected");
                    OnPropertyChanged("SomeSelected");
                }
            }
        }

        /// <summary>
        /// Always the inverse of AllSelected; setting it true clears AllSelected without touching
        /// the nodes, so the tree keeps whatever the user or SelectNodesByName chose.
        /// </summary>
        public bool SomeSelected
        {
            get { return !this.allSelected; }
            set
            {
                this.AllSelected = !value;
                OnPropertyChanged("BrandTypes");
                OnPropertyChanged("AllSelected");
                OnPropertyChanged("SomeSelected");
            }
        }
        #endregion
    }

}
