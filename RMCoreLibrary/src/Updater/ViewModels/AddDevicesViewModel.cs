/*
 * Backs an "add devices" screen that lists components found by diffing a source and a destination
 * repository, grouped by device and by system. GetData must run first: it reads both repositories
 * from the shared update summary model, fills ComponentList, and builds the device and system
 * groups. Load then copies those lists into bindable collections and subscribes to each item's
 * IsSelected changes. A filtered view then shows a component only while some selected device or
 * system group lists its upper-cased file name. Ticking a group refreshes that view, and the
 * view's Filter deselects any component it hides.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Data;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController;
using RepositoryController.Objects;
using RMDataModels;
using RMDataModels.UpdaterDataModels;
using IComponent = Interfaces.Applications.Objects.IComponent;
using Component = RepositoryController.Objects.Component;

namespace RMCoreLibrary.Updater.ViewModels
{
    /// <summary>
	//  DESCRIPTION: Add New Devices Options
    /// </summary>
    public class AddDevicesViewModel : IUpdateViewModel, INotifyPropertyChanged
	{
        /// <summary>
        /// Shared data model from the singleton ModelManager; the Components property reads and
        /// writes its DeviceComponents collection, so the component list lives in that model rather
        /// than in this class.
        /// </summary>
        private AddDevicesDataModel addDevicesDataModel = ModelManager.Instance.GetUpdateModelManager().GetAddDevicesDataModel();

        // event handler
        public event PropertyChangedEventHandler PropertyChanged;

        // raise event
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a subscriber removed after the null check
            // cannot leave a null delegate to be invoked.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        // raise event
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Wraps Components so ComponentsView can filter it without changing the underlying
        /// collection.
        /// </summary>
        private CollectionViewSource componentsVw = new CollectionViewSource();
        private List<ComponentInfo> DeviceInfoList = new List<ComponentInfo>();
        private List<ComponentInfo> SystemInfoList = new List<ComponentInfo>();
        /// <summary>
        /// The filter reads these flags each time it runs, but setting them does not refresh
        /// ComponentsView; call Refresh afterwards so the visible items match.
        /// </summary>
        public bool DeviceTabSelected = false;
        public bool SystemTabSelected = true;
        /// <summary>
        /// Filled by GetMissingDeviceComponents during GetData and copied into Components by Load;
        /// GetData clears it first, so calling GetData again does not add duplicates.
        /// </summary>
        public List<ComponentDM> ComponentList = new List<ComponentDM>();
        public IRepository SourceRepository;
        public IRepository DestinationRepository;

        #region Constructor

        public AddDevicesViewModel()
        {
            Devices = new ObservableCollection<ComponentInfo>();
            Components = new ObservableCollection<ComponentDM>();
            Platforms = new ObservableCollection<ComponentInfo>();

            // The view is bound to the collection instance that Components returns at this moment.
            this.componentsVw.Source = Components;

            // The filter runs for each item whenever the view is refreshed. A component is visible
            // if either enabled tab has a selected group whose ComponentList holds its upper-cased
            // FileName. For example, if device "X" lists "A.EXE" and is selected, a component with
            // file name "a.exe" passes. Items that fail are deselected as a side effect, so hidden
            // components never stay selected.
            componentsVw.View.Filter = item =>
            {
                if (DeviceTabSelected)
                {
                    var selectedDevices = Devices.Where(p => p.IsSelected);
                    if (selectedDevices.Count() > 0)
                    {
                        // The comparison is case-insensitive only because both sides are
                        // upper-cased: group lists store FileName.ToUpper() and the item's name is
                        // upper-cased here too.
                        var intersectDevices = selectedDevices.Where(device => device.ComponentList.Contains(((IComponent)item).FileName.ToUpper()));
                        if (intersectDevices.Count() > 0)
                        {
                            return true;
                        }
                    }
                }
                
                if (SystemTabSelected)
                {
                    var selectedPlatforms = Platforms.Where(p => p.IsSelected);
                    if (selectedPlatforms.Count() > 0)
                    {
                        var intersectDevices = selectedPlatforms.Where(device => device.ComponentList.Contains(((IComponent)item).FileName.ToUpper()));
                        if (intersectDevices.Count() > 0)
                        {
                            return true;
                        }
                    }
                }

                // The item is cast to IComponent above but to ComponentDM here, so the side effect
                // only applies to ComponentDM items.
                ComponentDM compItem = item as ComponentDM;
                if (compItem != null)
                {
                    compItem.IsSelected = false;
                }

                return false;
            };

            // Re-announces the view-based counts and AllSelected when the view's current item
            // changes, so bound totals stay in step.
            componentsVw.View.CurrentChanged += (sender, e) =>
                                    {
                                        this.OnPropertyChanged("TotalViewComponents");
                                        this.OnPropertyChanged("SelectedViewComponents");
                                        this.OnPropertyChanged(new PropertyChangedEventArgs("AllSelected"));
                                    };

        }
        #endregion

        /// <summary>
        /// Clears the device list and ComponentList before rebuilding them.
        /// GetMissingDeviceComponents must run before anything reads ComponentList, because it is
        /// the only step that fills it.
        /// </summary>
        public void GetData()
        {
            DeviceInfoList.Clear();
            ComponentList.Clear();
            DeviceInfoList = GetMissingDeviceComponents();
            SystemInfoList = GetComponentsForNewSysBundles();
        }

        /// <summary>
        /// Rebuilds the bindable collections from the lists GetData produced, so GetData must have
        /// run first or the screen comes up empty.
        /// </summary>
        public void Load()
        {
            Devices.Clear();
            Platforms.Clear();
            Components.Clear();

            // The returned value is not used here.
            SelectionChanged();

            foreach (ComponentInfo comp in DeviceInfoList)
            {
               // Each device or system group is wired to sys_PropertyChanged, so ticking a group
               // refreshes the filtered view.
               comp.PropertyChanged += new PropertyChangedEventHandler(sys_PropertyChanged);
               Devices.Add(comp);
            }

            foreach (ComponentInfo comp in SystemInfoList)
            {
                comp.PropertyChanged += new PropertyChangedEventHandler(sys_PropertyChanged);
                Platforms.Add(comp);
            }

            ComponentList.ForEach(comp =>
                {
                    comp.PropertyChanged += new PropertyChangedEventHandler(comp_PropertyChanged);
                    Components.Add(comp);
                });
            // Raised once by hand, with a null sender, so the bound counts and "all selected"
            // flags reflect the newly loaded collections.
            comp_PropertyChanged(null, new PropertyChangedEventArgs("IsSelected"));

        }

        /// <summary>
        /// Detaches sys_PropertyChanged while setting the flag, so a bulk select does not refresh
        /// the view once per item; the bulk setters call Refresh once afterwards instead.
        /// </summary>
        private void SafeIsSelected(ComponentInfo vm, bool value)
        {
            vm.PropertyChanged -= new PropertyChangedEventHandler(sys_PropertyChanged);
            vm.IsSelected = value;
            vm.PropertyChanged += new PropertyChangedEventHandler(sys_PropertyChanged);
        }

        /// <summary>
        /// Runs when a device or system group changes. Only IsSelected matters: the two "all" flags
        /// are re-announced and the view is re-filtered, which may hide and deselect components.
        /// </summary>
        private void sys_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsSelected") return;
            OnPropertyChanged(new PropertyChangedEventArgs("AllDeviceSelected"));
            OnPropertyChanged(new PropertyChangedEventArgs("AllPlatSelected"));
            ComponentsView.Refresh();
        }

        /// <summary>
        /// Runs when a component changes. For IsSelected changes it re-announces every count and
        /// aggregate flag that depends on component selection.
        /// </summary>
        private void comp_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSelected")
            {
                OnPropertyChanged(new PropertyChangedEventArgs("TotalComponents"));
                OnPropertyChanged(new PropertyChangedEventArgs("SelectedComponents"));
                OnPropertyChanged(new PropertyChangedEventArgs("AllDeviceSelected"));
                OnPropertyChanged(new PropertyChangedEventArgs("AllPlatSelected"));
                OnPropertyChanged(new PropertyChangedEventArgs("AllSelected"));
                OnPropertyChanged(new PropertyChangedEventArgs("SelectedViewComponents"));
            }

        }

        public ObservableCollection<ComponentInfo> Devices { get; set; }
		public ObservableCollection<ComponentInfo> Platforms { get; set; }
        
        /// <summary>
        /// Private so only this class replaces the shared collection, but the setter writes
        /// straight to the shared data model.
        /// </summary>
        private ObservableCollection<ComponentDM> Components
        {
            get { return addDevicesDataModel.DeviceComponents; }
            set { addDevicesDataModel.DeviceComponents = value; }
        }
        public ICollectionView ComponentsView
        {
            get
            {
                return this.componentsVw.View;
            }
        }

        /// <summary>
        /// Counts only visible components marked IsAvailable. It is false when there are none, so
        /// an empty view never shows "all selected" as ticked.
        /// </summary>
        public bool AllSelected
        {
            get
            {
                List<ComponentDM> components = ComponentsView.OfType<ComponentDM>().Where(c => c.IsAvailable).ToList();
                if (components.Count > 0)
                {
                    return components.All(c => c.IsSelected);
                }
                return false;
            }
            set
            {
                foreach (var vm in ComponentsView.OfType<ComponentDM>())
                {
                    // Unavailable components are forced to false even when value is true, which
                    // keeps the getter's available-only rule consistent.
                    vm.IsSelected = vm.IsAvailable ? value : false;
                }
                OnPropertyChanged("AllSelected");
            }
        }

        /// <summary>
        /// True only for a non-empty list where every group is selected; with 3 devices and 2
        /// selected, 2 != 3 gives false.
        /// </summary>
        public bool AllDeviceSelected
        {
            get
            {
                if (Devices.Count > 0)
                {
                  if(Devices.OfType<ComponentInfo>().Count(c => c.IsSelected) == Devices.Count)
                    return true;  
                }
                return false;
            }
            set
            {
                foreach (var vm in Devices)
                {
                    // Goes through SafeIsSelected so that the single Refresh below replaces one
                    // refresh per device.
                    SafeIsSelected(vm, value);
                }
                OnPropertyChanged("AllDeviceSelected");
                ComponentsView.Refresh();
            }
        }


        /// <summary>
        /// Same rule as AllDeviceSelected, applied to the system groups built by
        /// GetComponentsForNewSysBundles.
        /// </summary>
        public bool AllPlatSelected
        {
            get
            {
                if (Platforms.Count > 0)
                {
                    if (Platforms.OfType<ComponentInfo>().Count(c => c.IsSelected) == Platforms.Count)
                        return true;
                }
                return false;
            }
            set
            {
                foreach (var vm in Platforms)
                {
                    SafeIsSelected(vm, value);
                }
                OnPropertyChanged("AllPlatSelected");
                ComponentsView.Refresh();
            }
        }
        /// <summary>
        /// Counts every loaded component, including ones the filter hides; TotalViewComponents
        /// counts only the visible ones.
        /// </summary>
        public int TotalComponents
        {
            get
            {
                return Components.Count();
            }
        }

        public int SelectedComponents
        {
            get
            {
                return Components.Count(c => c.IsSelected);
            }
        }

        public int TotalViewComponents
        {
            get
            {
                return ComponentsView.OfType<ComponentDM>().Count();
            }
        }
        /// <summary>
        /// Enumerating the view applies the current filter, so this counts selected components that
        /// are visible.
        /// </summary>
        public int SelectedViewComponents
        {
            get
            {
                return ComponentsView.OfType<ComponentDM>().Count(c => c.IsSelected);
            }
        }

        /// <summary>
        /// Reads the full collection rather than the view. Hidden items are already deselected by
        /// the filter, so in practice this returns visible selections.
        /// </summary>
        public List<ComponentDM> SelectedComponentList()
        {
            var items = Components.Where(p => p.IsSelected);
            List<ComponentDM> selected = items.ToList();
            return selected;
        }

        /// <summary>
        /// Returns true when every visible component is selected, and also when none are visible,
        /// because 0 equals 0.
        /// </summary>
        public bool SelectionChanged()
        {
            if (SelectedViewComponents == ComponentsView.OfType<ComponentDM>().Count())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Diffs destination (first argument) against source (second) and builds one device group
        /// per device name of the components returned in the first of the two ref outputs. Each of
        /// those components is also added to ComponentList.
        /// </summary>
        private List<ComponentInfo> GetMissingDeviceComponents()
        {

            SourceRepository = ModelManager.Instance.GetUpdateModelManager().GetUpdateSummaryDataModel().SourceRepository;
            DestinationRepository = ModelManager.Instance.GetUpdateModelManager().GetUpdateSummaryDataModel().DestinationRepository;

            // Without both repositories there is nothing to diff, so an empty group list is
            // returned and ComponentList stays empty.
            if (SourceRepository == null || DestinationRepository == null)
                return new List<ComponentInfo>();

            List<ComponentInfo> DevGrid = new List<ComponentInfo>();
            List<IComponent> repAFile = null;
            List<IComponent> repBFile = null;
            List<IComponent> removedComponents = null;
            List<IComponent> addedComponents = null;
            ((IController)controller).SearchRepositoryForComponents(null, DestinationRepository, ref repAFile);
            ((IController)controller).SearchRepositoryForComponents(null, SourceRepository, ref repBFile);
            ((IController)controller).DiffComponentsByAddedAndRemoved(repAFile, repBFile, ref removedComponents, ref addedComponents);

            // The explicit loop type casts each element to Component, so an element of another
            // IComponent type throws InvalidCastException.
            foreach (Component sys in removedComponents)
            {
                ComponentList.Add(new ComponentDM(sys));
                
                foreach (IDevice device in sys.Devices)
                {
                    // Groups are matched by exact device name. If two components both name device
                    // "D", one group holds both upper-cased file names.
                    var deviceName = DevGrid.Where(devItem => devItem.FilterName == device.Name);
                    if (deviceName.Count() > 0)
                    {
                        var existingDevice = deviceName.First();
                        existingDevice.ComponentList.Add(sys.FileName.ToUpper());
                    }
                    else
                    {
                        ComponentInfo newDevice = new ComponentInfo(device.Name);
                        newDevice.ComponentList = new List<string>();
                        newDevice.ComponentList.Add(sys.FileName.ToUpper());
                        DevGrid.Add(newDevice);
                    }
                }
            }

            // Orders device groups by name using the string's default, culture-sensitive
            // CompareTo.
            DevGrid.Sort((x, y) => x.FilterName.CompareTo(y.FilterName));

            return DevGrid;
        }

        // Determine what is missing from the destination repository by comparing the source repository and the destination repository.
        // Iterate through all components in the source repository, and
        // for each component, determine what System(s) it applies to, and include that component in those Systems' list of missing components to be added
        private List<ComponentInfo> GetComponentsForNewSysBundles()
        {

            SourceRepository = ModelManager.Instance.GetUpdateModelManager().GetUpdateSummaryDataModel().SourceRepository;
            DestinationRepository = ModelManager.Instance.GetUpdateModelManager().GetUpdateSummaryDataModel().DestinationRepository;

            if (SourceRepository == null || DestinationRepository == null)
                return new List<ComponentInfo>();

            List<IComponent> repAFile = null;
            List<IComponent> repBFile = null;
            List<IComponent> addedComponents = null;
            List<IComponent> removedComponents = null;
           
            ((IController)controller).SearchRepositoryForComponents(null, DestinationRepository, ref repAFile);
            ((IController)controller).SearchRepositoryForComponents(null, SourceRepository, ref repBFile);
            ((IController)controller).DiffComponentsByAddedAndRemoved(repAFile, repBFile, ref addedComponents, ref removedComponents);

            List<ComponentInfo> sysGrid = new List<ComponentInfo>();
            string SystemIndepedent = "System Independent";
            List<IPlatform> allPlatforms = new List<IPlatform>();

            // Each component is assigned to a group for every source bundle that contains it. A
            // component that is in no bundle, or in a bundle with no platforms, goes to "System
            // Independent".
            foreach (IComponent ComponetFile in addedComponents)
            {
                var senderRepo = (Repository)SourceRepository;
                // Bundle membership is tested with Contains on the bundle's Components, so it
                // depends on how those components compare for equality.
                var bundleCollection = senderRepo.Bundles.Where(bundle => ((Bundle)bundle).Components.Contains(ComponetFile));

                if (bundleCollection.Count() == 0)
                {
                    var sys = sysGrid.Where(sysItem => sysItem.FilterName == SystemIndepedent);

                    if (sys.Count() > 0)
                    {
                        var existingSysIndependent = sys.First();
                        existingSysIndependent.ComponentList.Add(ComponetFile.FileName.ToUpper());
                    }
                    else
                    {
                        ComponentInfo newSysIndependent = new ComponentInfo(SystemIndepedent);
                        newSysIndependent.ComponentList = new List<string>();
                        newSysIndependent.ComponentList.Add(ComponetFile.FileName.ToUpper());
                        sysGrid.Add(newSysIndependent);
                    }
                    // Skips the bundle loop below, because a component in no bundle has no
                    // platforms to group by.
                    continue;
                }

                foreach (Bundle bundle in bundleCollection)
                {
                    
                    if (bundle.Platforms.Count == 0)
                    {
                        var sys = sysGrid.Where(sysItem => sysItem.FilterName == SystemIndepedent);

                        if (sys.Count() > 0)
                        {
                            var existingSysIndependent = sys.First();
                            existingSysIndependent.ComponentList.Add(ComponetFile.FileName.ToUpper());
                        }
                        else
                        {
                            ComponentInfo newSysIndependent = new ComponentInfo(SystemIndepedent);
                            newSysIndependent.ComponentList = new List<string>();
                            newSysIndependent.ComponentList.Add(ComponetFile.FileName.ToUpper());
                            sysGrid.Add(newSysIndependent);
                        }
                        
                        continue;
                    }
                    // Collected so the platforms can be ordered later for sorting the system
                    // groups.
                    allPlatforms.AddRange(bundle.Platforms);

                    foreach (IPlatform platform in bundle.Platforms)
                    {
                        // A group name is the brand and model joined by one space. A component in
                        // two bundles for the same platform is added to that group's list twice,
                        // which does not change the filter result.
                        string strSystemName = platform.BrandName + " " + platform.ModelName;

                        var sys = sysGrid.Where(sysItem => sysItem.FilterName == strSystemName);

                        if (sys.Count() > 0)
                        {
                            var existingSys = sys.First();
                            existingSys.ComponentList.Add(ComponetFile.FileName.ToUpper());    
                        }
                        else
                        {
                            ComponentInfo newSys = new ComponentInfo(strSystemName);
                            newSys.ComponentList = new List<string>();
                            newSys.ComponentList.Add(ComponetFile.FileName.ToUpper());
                            sysGrid.Add(newSys);
                        }
                    }
                }
            }

            // Removes repeated platforms, then orders them with the repository utility;
            // SortComponentInfo uses that order to sort the groups.
            allPlatforms = allPlatforms.Distinct().ToList();
            RepositoryManager.Utilities.Utility.SortList(ref allPlatforms);
            // "System Independent" is taken out before sorting and put back at index 0 afterwards,
            // so it always heads the list when present.
            var sysToRemove = sysGrid.FirstOrDefault(p=>p.FilterName == SystemIndepedent);
            bool bIsSanRemoved = false;
            if (sysToRemove != null)
            {
                bIsSanRemoved = sysGrid.Remove(sysToRemove);
            }

            sysGrid.Sort(new SortComponentInfo(allPlatforms));
            if (bIsSanRemoved)
            {
                sysGrid.Insert(0, sysToRemove);
            }

            return sysGrid;
        }

        /// <summary>
        /// Static, so one controller from the factory serves every instance for the searches and
        /// diffs above.
        /// </summary>
        private static IController controller = RepositoryController.RepositoryControllerFactory.CreateController();

	}
}
