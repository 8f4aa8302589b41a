/*
 * Builds the "additional components" wizard step and a three-level brand tree of check-box view
 * models. Load asks the data service which components of the source repository are unassigned and
 * filters them by the mode and the chosen systems. It then fills platform and component lists and
 * keeps a second copy of each component in the step's data model. CopyVMToDM and CopyDMToVM move
 * IsSelected between the two copies. In the brand tree, setting a parent's state cascades down
 * with updateParent false, and a child reports upward by calling its parent's VerifyCheckState,
 * which recomputes a tri-state value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using RMDataModels;
using RepositoryController.Objects;
using System.Collections;
using RepositoryManager.Utilities;
using RMDataServiceLibrary.DataServiceAPI;
using Interfaces.Applications.Objects;
using IComponent = Interfaces.Applications.Objects.IComponent;
using BrandTreeDataModel = RMDataModels.BrandTreeDataModel;

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    /// <summary>
    /// Wizard step listing components not yet assigned; Load must run before the lists hold
    /// anything, and StepModel exposes the data model that keeps the second copy of each component.
    /// </summary>
    public class AddnComponentViewModel : CreationStepViewModel
    {
        /// <summary>
        /// Used as every text field of the synthetic platform entry that stands for components with
        /// no platforms.
        /// </summary>
        const string ANY_SYSTEM_CAPTION = "System Independent";
        #region Members

        /// <summary>
        /// Wraps Components so ComponentsView can be filtered and refreshed without touching the
        /// underlying collection.
        /// </summary>
        private CollectionViewSource componentsVw = new CollectionViewSource();
        private CreationWizardModelManager cwModelManager;
        private AddnComponentDataModel addnComponentDataModel;
        /// <summary>
        /// Set by the first Load; together with ReloadAddnComps it decides whether a later Load
        /// rebuilds the lists.
        /// </summary>
        private bool load = false;

        #endregion


        #region Ctor

        public AddnComponentViewModel()
        {
            // The data model comes from the wizard model manager; StepModel's setter can later
            // replace it.
            cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
            addnComponentDataModel = cwModelManager.GetAddnComponentDataModel();

            Platforms = new ObservableCollection<PlatformDM>();
            Components = new ObservableCollection<ComponentDM>();
            // ComponentsView reads componentsVw.View, so Source is assigned before the filter and
            // event hookup below.
            componentsVw.Source = Components;

           // The filter accepts every item, so the view always shows the whole collection; Refresh
           // calls elsewhere only re-evaluate it.
           ComponentsView.Filter = p => (true);

           ComponentsView.CurrentChanged += new EventHandler(ComponentsView_CurrentChanged);
        }


        #endregion

        #region Public methods

        /// <summary>
        /// Rebuilds all lists on the first call; later calls return at once unless ReloadAddnComps
        /// was set.
        /// </summary>
        public void Load()
        {
            
            if (load && !addnComponentDataModel.ReloadAddnComps) return;
            load = true;
            // Clearing the flag means moving back and forward between steps with no change keeps
            // the current lists and selections.
            addnComponentDataModel.ReloadAddnComps = false; //to handle back/fowd switch ops

            List<IComponent> lstComponents = new List<IComponent>();

            // Guid.Parse throws a FormatException if the repository ID is not a GUID string.
            Guid repoId = Guid.Parse(cwModelManager.GetSourceRepositoryDataModel().SourceRepository.ID);

            // Only components whose IDs the data service reports as unassigned are kept; an empty
            // ID list leaves lstComponents empty.
            List<Guid> lstComponentIds =
                DataServiceApi.Instance.GetUnAssignedComponentIDs(repoId);
            if (lstComponentIds.Count > 0)
            {
                lstComponents = ((Repository)cwModelManager.GetSourceRepositoryDataModel().SourceRepository).Components.Where(
                    component => lstComponentIds.Contains(component.ID)).ToList();
            }

            // When not all systems are chosen, this becomes the final list: components with no
            // platforms, plus, in server mode, those with a platform among the selected systems.
            var unsuppComps = new List<IComponent>();

            var tplatforms = new List<IPlatform>();
            // Becomes true once any component has no platforms, which adds the synthetic first
            // platform entry below.
            var incNoComps = false;
            foreach (var c in lstComponents)
            {
                if (c.Platforms.Count > 0)
                {
                    // Platforms are gathered only in server mode; in other modes a component with
                    // platforms adds nothing to tplatforms or unsuppComps.
                    if (RepositoryManager.Utilities.Utility.RMMode.ToLower() == "server")
                    {
                        if (cwModelManager.GetSystemDataModel().AllSystems)
                        {
                            // With all systems chosen, the component is not added to unsuppComps
                            // because lstComponents is kept whole below.
                            tplatforms.AddRange(c.Platforms);
                        }
                        else
                        {
                            //check the system available and add associated sys
                            var platformIDs = from platform in c.Platforms select platform.BiosID;
                            var selectedSys = from platform in cwModelManager.GetSystemDataModel().SelectedSystems
                                              select platform.BiosID;
                            // Matches by BIOS ID: for component platforms A, B, C and selected
                            // systems B, D, only B is yielded, so the component is kept and
                            // platform B is listed.
                            var platIDs = (platformIDs.Intersect(selectedSys));

                            using (var platformIDsEnumerator = platIDs.GetEnumerator())
                                while (platformIDsEnumerator.MoveNext())
                                {
                                    var platformID = platformIDsEnumerator.Current;

                                    // Intersect yields IDs only, so the component's own platform
                                    // object with that BIOS ID is looked up again.
                                    var p = c.Platforms.FirstOrDefault(plat => plat.BiosID == platformID);
                                    // Several matching platforms would otherwise add the same
                                    // component more than once.
                                    if (!unsuppComps.Contains(c))
                                    {
                                        unsuppComps.Add(c);
                                    }
                                    if (!tplatforms.Contains(p))
                                    {
                                        tplatforms.Add(p);
                                    }
                                }
                        }

                    }
                }
                else
                {
                    incNoComps = true;
                    // Components without platforms are kept whatever system choice was made.
                    unsuppComps.Add(c);
                };

            }

            // Outside server mode with specific systems, this leaves only the no-platform
            // components.
            if (!cwModelManager.GetSystemDataModel().AllSystems)
            {
                lstComponents = unsuppComps;
            }
            // Several components can share a platform, so duplicates are removed before sorting.
            tplatforms = tplatforms.Distinct().ToList();
            RepositoryManager.Utilities.Utility.SortList(ref tplatforms);

            // Inserted after sorting so the synthetic entry always stays first.
            if (incNoComps)
            {
                //Any system component
                tplatforms.Insert(0, new PlatformDM(ANY_SYSTEM_CAPTION, "", ANY_SYSTEM_CAPTION, ANY_SYSTEM_CAPTION));
            }

            // All three lists are emptied first so a reload does not duplicate entries.
            Platforms.Clear();
            Components.Clear();
            addnComponentDataModel.Components.Clear();

            tplatforms.ForEach(plat =>
                                   {
                {
                    var newplat = new PlatformDM(plat);
                    // Whether a platform is skipped here depends on PlatformDM's equality; the
                    // change handler is attached to each new wrapper.
                    if(!Platforms.Contains(newplat))
                    {
                        Platforms.Add(newplat);
                    }
                    newplat.PropertyChanged += new PropertyChangedEventHandler(newplat_PropertyChanged);
                }
                
            });
            //list all components - with/without platform to VM
            lstComponents.ForEach(c =>
                                      {
                                          // The view copy carries the change handler so selections
                                          // update the totals.
                                          var comp = new ComponentDM(c);
                                          comp.PropertyChanged += new PropertyChangedEventHandler(comp_PropertyChanged);
                                          {
                                              Components.Add(comp);
                                          }

                                          // A separate object goes to the data model, so view
                                          // edits leave it unchanged until CopyVMToDM runs and
                                          // CopyDMToVM can restore from it.
                                          var compDm = new ComponentDM(c);
                                          {
                                              addnComponentDataModel.Components.Add(compDm);
                                          }
                                      });


            //this is to update Totals
            comp_PropertyChanged(null, new PropertyChangedEventArgs("IsSelected"));
            // The direct handler call above refreshed the totals; IsSelectionAvail depends on
            // TotalComponents and is raised separately.
            OnPropertyChanged("IsSelectionAvail");
        }

        /// <summary>
        /// Restores view selections from the data model copies, matching on FileName and ReleaseID
        /// ignoring case; view items with no match keep their state.
        /// </summary>
        public void CopyDMToVM()//IF user cancels, recopy back
        {
            if (Components == null || addnComponentDataModel == null || addnComponentDataModel.Components == null) return;
            addnComponentDataModel.Components.ToList().ForEach(
                c =>
                    {
                        // Only the first match is updated if two view items share a file name and
                        // release ID.
                        var comp = (Components.FirstOrDefault(f => string.Compare(f.FileName, c.FileName, StringComparison.InvariantCultureIgnoreCase) == 0 && string.Compare(f.ReleaseID, c.ReleaseID, StringComparison.InvariantCultureIgnoreCase) == 0));
                        if (comp != null)
                        {
                            comp.IsSelected = c.IsSelected;
                        }
                    });

        }

        /// <summary>
        /// Pushes the current view selections into the data model copies using the same
        /// case-insensitive FileName and ReleaseID match.
        /// </summary>
        public void CopyVMToDM()
        {
            if (Components == null || addnComponentDataModel == null || addnComponentDataModel.Components == null) return;
            
            Components.ToList().ForEach(
                c =>
                    {
                        var comp = (addnComponentDataModel.Components.FirstOrDefault(f => string.Compare(f.FileName, c.FileName, StringComparison.InvariantCultureIgnoreCase) == 0 && string.Compare(f.ReleaseID, c.ReleaseID, StringComparison.InvariantCultureIgnoreCase) == 0));
                        if (comp != null)
                        {
                            comp.IsSelected = c.IsSelected;
                        }
                    });
        }

        /// <summary>
        /// A platform check change re-runs the view filter and re-raises the selection flags and
        /// every count.
        /// </summary>
        void newplat_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                ComponentsView.Refresh();

                OnPropertyChanged("AllPlatSelected");
                comp_PropertyChanged(null, new PropertyChangedEventArgs("IsSelected"));
            }
        }

        /// <summary>
        /// Ignores every property but IsSelected; Load and newplat_PropertyChanged call it with a
        /// null sender just to raise all counts.
        /// </summary>
        void comp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                OnPropertyChanged("TotalComponents");
                OnPropertyChanged("SelectedComponents");

                OnPropertyChanged("TotalViewComponents");
                OnPropertyChanged("SelectedViewComponents");

                OnPropertyChanged("AllSelected");
            }
        }


        #endregion

        #region Public overrides

        /// <summary>
        /// The step never blocks progress, since nothing on it is required.
        /// </summary>
        public override bool IsRequiredComplete
        {
            get { return true; }
        }

        /// <summary>
        /// The setter's "as" cast gives null for any other type, and the Copy methods then return
        /// early.
        /// </summary>
        public override object StepModel
        {
            get
            {
                return (addnComponentDataModel);
            }
            set
            {
                addnComponentDataModel = value as AddnComponentDataModel;
            }
        }

        #endregion


        #region Public properties

        public ObservableCollection<PlatformDM> Platforms { get; set; }

        /// <summary>
        /// Not public; bindings reach the components through ComponentsView.
        /// </summary>
        ObservableCollection<ComponentDM> Components { get; set; }

        public ICollectionView ComponentsView
        {
            get { return componentsVw.View; }
        }

        bool IncUnsppPlts { get; set; }

        /// <summary>
        /// Judged over the items the view shows; an empty view reports false. The setter changes
        /// each item, and each change raises the counts through comp_PropertyChanged.
        /// </summary>
        public bool AllSelected
        {
            get
            {
                var vItems = ComponentsView.OfType<ComponentDM>().ToList();
                if (vItems.Count > 0)
                    return vItems.All(c => c.IsSelected);

                return false;
            }
            set
            {
                foreach (var cmp in ComponentsView.OfType<ComponentDM>())
                {
                    cmp.IsSelected = value;
                }
                OnPropertyChanged("AllSelected");
            }
        }

        /// <summary>
        /// An empty platform list reports false; the setter checks or unchecks every platform, then
        /// refreshes the view once.
        /// </summary>
        public bool AllPlatSelected
        {
            get
            {
                if (Platforms.Count > 0)
                    return Platforms.All(c => c.IsSelected);

                return false;
            }
            set
            {
                foreach(PlatformDM plat in Platforms)
                {
                    plat.IsSelected = value;
                }

                OnPropertyChanged("AllPlatSelected");

                ComponentsView.Refresh();
            }
        }


        /// <summary>
        /// In server mode every component counts; otherwise only those with no platforms. For
        /// example, five components of which two have no platforms give 2 outside server mode.
        /// </summary>
        public int TotalComponents
        {
            get
            {
                if (RepositoryManager.Utilities.Utility.RMMode.ToLower() == "server")
                    return Components.Count();
                return Components.Count(c => c.Platforms.Count() <= 0);
            }
        }
        /// <summary>
        /// Counts every selected component, including ones TotalComponents leaves out outside
        /// server mode.
        /// </summary>
        public int SelectedComponents
        {
            get { return Components.Count(c => c.IsSelected); }
        }

        /// <summary>
        /// These two count only what the view currently shows after filtering.
        /// </summary>
        public int TotalViewComponents { get { return ComponentsView.OfType<ComponentDM>().Count(); } }
        public int SelectedViewComponents { get { return ComponentsView.OfType<ComponentDM>().Count(c => c.IsSelected); } }

        #endregion

        #region Event handlers

        /// <summary>
        /// Current-item changes in the view re-raise the view-based counts.
        /// </summary>
        void ComponentsView_CurrentChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("TotalViewComponents");
            OnPropertyChanged("SelectedViewComponents");
        }

        #endregion

        /// <summary>
        /// Raised explicitly at the end of Load, since it has no setter of its own.
        /// </summary>
        public bool IsSelectionAvail
        {
            get { return TotalComponents > 0; }
        }

        /// <summary>
        /// Each deselection raises the counts through the handler Load attached.
        /// </summary>
        public void ClearSelection()
        {
            foreach (ComponentDM cmp in Components)
            {
                cmp.IsSelected = false;

            }
            IncUnsppPlts = false;
        }
	}

    /// <summary>
    /// Leaf of the brand tree; mirrors its check state into the underlying brand form when it has
    /// one.
    /// </summary>
    public class BrandingBrandFormViewModel : NotifyPropertyChangedViewModel
    {
        BrandTreeDataModel.Config.BrandTreeBrandForm brandTreeBrandForm;
        /// <summary>
        /// Assigned by BrandingBrandViewModel when its forms are set.
        /// </summary>
        BrandingBrandViewModel parent;

        /// <summary>
        /// Gets/sets the parent object
        /// </summary>
        public BrandingBrandViewModel Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        string name;
        bool? isSelected;

        public BrandingBrandFormViewModel()
        {
            // Goes through SetIsChecked; with no brand form and no parent, this only stores true
            // and notifies.
            IsSelected = true;
        }

        public BrandingBrandFormViewModel(BrandTreeDataModel.Config.BrandTreeBrandForm brandForm)
        {
            this.brandTreeBrandForm = brandForm;
            name = brandTreeBrandForm.Name;
            // Assigned to the field directly, so construction neither notifies nor asks the parent
            // to recompute.
            this.isSelected = brandForm.IsSelected;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets the checked state of the brand form.
        /// </summary>
        public bool? IsSelected
        {
            get { return isSelected; }
            set { SetIsChecked(value, true, true); }
        }

        /// <summary>
        /// Handles the checking logic.
        /// </summary>
        /// <param name="value">Nullable bool value to set the check state.</param>
        /// <param name="updateChildren">If false, the children brandform wont be updated.</param>
        /// <param name="updateParent">If false, the parent brand wont be updated.</param>
        public void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            // The equality check ends the mutual calls between levels once the value stops
            // changing.
            if (value == isSelected) return;

            isSelected = value;
            if (brandTreeBrandForm != null)
                brandTreeBrandForm.IsSelected = isSelected;

            // Lets the brand recompute its tri-state from all of its forms.
            if (updateParent && Parent != null)
                Parent.VerifyCheckState();

            OnPropertyChanged("IsSelected");
        }
    }

    /// <summary>
    /// Top level of the brand tree; holds brands but no data object of its own, and IsUpdated marks
    /// that some selection under it changed.
    /// </summary>
    public class BrandingBrandTypeViewModel : NotifyPropertyChangedViewModel
    {
        string name;
        ObservableCollection<BrandingBrandViewModel> brands;
        bool? isSelected;
        bool isUpdated;

		public BrandingBrandTypeViewModel()
		{
		}

		public BrandingBrandTypeViewModel(IEnumerable<BrandingBrandViewModel> brandList, string name, bool? selected)
        {
            // The sequence is copied into a new collection, and each brand then gets this type as
            // its parent.
            this.brands = new ObservableCollection<BrandingBrandViewModel>(brandList);
            this.name = name;
            SetBrands(this.brands);

            // Assigned directly, so the constructor does not cascade the initial state to the
            // brands.
            isSelected = selected;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public ObservableCollection<BrandingBrandViewModel> Brands
        {
            get { return brands; }
            set
            {
                brands = value;
                SetBrands(brands);
            }
        }

        /// <summary>
        /// Gets the checked state of this brand type.
        /// </summary>
        public bool? IsSelected
        {
            get { return isSelected; }
            set { SetIsChecked(value, true, true); }
        }

        /// <summary>
        /// Set true on every state change here and by brands whose value did not change; nothing in
        /// this class clears it.
        /// </summary>
        public bool IsUpdated
        {
            get { return isUpdated; }
            set
            {
                isUpdated = value;
                OnPropertyChanged("IsUpdated");
            }
        }

        private void SetBrands(IEnumerable<BrandingBrandViewModel> brandList)
        {
            foreach (var brand in brandList)
            {
                brand.Parent = this;
            }
        }

        /// <summary>
        /// Handles the checking logic.
        /// </summary>
        /// <param name="value">Nullable bool value to set the check state.</param>
        /// <param name="updateChildren">If false, the children brands wont be updated.</param>
        /// <param name="updateParent">If false, the parent brandtype wont be updated.</param>
        public void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            if (value == isSelected) return;

            isSelected = value;

            // A null (mixed) state is never pushed down. Brands are updated with updateParent
            // false, so they do not call VerifyCheckState on this type mid-loop.
            if (updateChildren && isSelected.HasValue)
            {
                foreach (var brand in Brands)
                {
                    brand.SetIsChecked(isSelected, true, false);
                }
            }
            IsUpdated = true;
            OnPropertyChanged("IsSelected");
        }

        /// <summary>
        /// All brands equal gives that value; any difference gives null. For example true, true,
        /// false gives null, and no brands also gives null. Children are left as they are.
        /// </summary>
        public void VerifyCheckState()
        {
            bool? state = null;
            for (int i = 0; i < Brands.Count; ++i)
            {
                bool? current = Brands[i].IsSelected;
                if (i == 0)
                {
                    state = current;
                }
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }
            SetIsChecked(state, false, true);
        }
    }

    /// <summary>
    /// Middle level of the brand tree, between a brand type and its brand forms, mirroring its
    /// state into the brand data object.
    /// </summary>
    public class BrandingBrandViewModel : NotifyPropertyChangedViewModel
    {
        BrandingBrandTypeViewModel parent;

        /// <summary>
        /// Gets/sets the parent object
        /// </summary>
        public BrandingBrandTypeViewModel Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public BrandingBrandViewModel()
        {
        }

        public BrandingBrandViewModel(BrandTreeDataModel.Config.BrandTreeBrand brandTreeBrand)
        {
            this.brandTreeBrand = brandTreeBrand;
            name = this.brandTreeBrand.Name;
        }

        BrandTreeDataModel.Config.BrandTreeBrand brandTreeBrand;
        string name;
        ObservableCollection<BrandingBrandFormViewModel> brandForms;
        bool? isSelected;

        /// <summary>
        /// The state comes from the data object without cascading, and each form gets this brand as
        /// its parent.
        /// </summary>
        public BrandingBrandViewModel(IEnumerable<BrandingBrandFormViewModel> brandFormList, BrandTreeDataModel.Config.BrandTreeBrand brandTreeBrand)
        {
            this.brandForms = new ObservableCollection<BrandingBrandFormViewModel>(brandFormList);
            this.brandTreeBrand = brandTreeBrand;
            name = this.brandTreeBrand.Name;
            isSelected = brandTreeBrand.IsSelected;
            SetBrandForms(brandForms);
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public ObservableCollection<BrandingBrandFormViewModel> BrandForms
        {
            get { return brandForms; }
            set
            {
                brandForms = value;
                SetBrandForms(brandForms);
            }
        }

        /// <summary>
        /// Gets the checked state of the brand
        /// </summary>
        public bool? IsSelected
        {
            get { return isSelected; }
            set { SetIsChecked(value, true, true); }
        }

        private void SetBrandForms(IEnumerable<BrandingBrandFormViewModel> brandFormList)
        {
            foreach (var brandForm in brandFormList)
            {
                brandForm.Parent = this;
            }
        }

        /// <summary>
        /// Handles the checking logic
        /// </summary>
        /// <param name="value">Nullable bool value to set the check state.</param>
        /// <param name="updateChildren">If false, the children brandforms wont be updated.</param>
        /// <param name="updateParent">If false, the parent brandtype wont be updated.</param>
        public void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            // An unchanged value from a child refresh still flags the brand type as updated. In
            // the type's own cascade (updateParent false) the type is not recomputed, as the
            // brands after this one do not hold the new value yet.
            if (value == isSelected)
            {
                if (updateParent)
                    parent.IsUpdated = true;
                return;
            }

            // A brand with no forms cannot be mixed, so a null request flips the current value
            // instead: true becomes false, false becomes true, null stays null.
            isSelected = value == null && (Convert.ToInt32(BrandForms.Count) == 0) ? (isSelected == null ? null : (bool?) !isSelected) : value;
            // Keeps the data object in step with the view model; this needs a brand data object to
            // be present.
            brandTreeBrand.IsSelected = isSelected;

            // Forms are updated with updateParent false so they do not call VerifyCheckState on
            // this brand during the loop.
            if (updateChildren && isSelected.HasValue)
            {
                foreach (var brandForm in BrandForms)
                {
                    brandForm.SetIsChecked(isSelected, true, false);
                }
            }
            // The brand type then recomputes its tri-state over all brands.
            if (updateParent && Parent != null)
                Parent.VerifyCheckState();

            OnPropertyChanged("IsSelected");
        }

        /// <summary>
        /// Same rule as the brand type, over the forms; with no forms the state is null, which
        /// SetIsChecked turns into a flip of the current value.
        /// </summary>
        public void VerifyCheckState()
        {
            bool? state = null;
            for (int i = 0; i < BrandForms.Count; ++i)
            {
                bool? current = BrandForms[i].IsSelected;
                if (i == 0)
                {
                    state = current;
                }
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }
            SetIsChecked(state, false, true);
        }
    }

}
