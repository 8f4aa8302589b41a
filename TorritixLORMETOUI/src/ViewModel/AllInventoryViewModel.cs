/*
 * Builds a grouped view of a repository's system inventory for display. The constructor reads the
 * repository's refresh record from the database, resolves the source repository's name, fetches
 * the inventory XML and passes it to LoadInventory. LoadInventory files each System element under
 * a ModelItemGroup matched by model, and gives each system a multi-line text summary and a device
 * list. The refresh command asks the repository data store for a new inventory and, if one
 * arrives, rebuilds the groups and re-reads the source name. Groups, selectedItem and srcRepoName
 * are the state the view binds to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using System.Xml.Linq;
using RMCoreLibrary.RMCore;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;

namespace Torritix.LORMETO.UI.ViewModel
{
    public class AllInventoryViewModel : WorkspaceViewModel, IWorkspaceViewModelRepository
    {
        #region Public Properties
        public ObservableCollection<ModelItemGroup> Groups {
            get
            {
                return _groups;
            }
            set
            {
                _groups = value;
                OnPropertyChanged("Groups");
            }
        }
        /// <summary>
        /// These two flags are set only in the constructor, always as opposites, and raise no
        /// change notification. RefreshCommand_CanExecute reads InventoryAvailable, so a repository
        /// with no inventory when the view opens cannot be refreshed from here.
        /// </summary>
        public bool NoInventoryAvailable { get; set; }
        public bool InventoryAvailable { get; set; }

        public SysItem SelectedItem {
            get {
                return selectedItem;
            }
            set {
                // The setter raises a change with null before the real value, so a binding sees a
                // change even when the same item is assigned again.
                selectedItem = null;
                OnPropertyChanged("SelectedItem");

                selectedItem = value;
                OnPropertyChanged("SelectedItem");
            }
        }
        #endregion

        #region Private Data
        private ObservableCollection<ModelItemGroup> _groups = new ObservableCollection<ModelItemGroup>();
        private ObservableCollection<DeviceItem> _devices = new ObservableCollection<DeviceItem>();
        private readonly RepositoryViewModel _repository;
        private string srcRepoName;

        private SysItem selectedItem = null;
        #endregion

        #region Constructor
        public AllInventoryViewModel(RepositoryViewModel repoView) : base(false)
        {
            DisplayName = "Inventory";

            //Get repo object from the database
            ReadDbRepository readDbRepo = new ReadDbRepository();
            // When the repository has no refresh record, both the source name and the inventory
            // document stay null.
            RepoRefreshCoreModel onDiskRepo = readDbRepo.GetRepositoryRefreshInfo(repoView.Id);
            if (onDiskRepo != null)
            {
                RepositoryCoreModel sourceRepoModel = readDbRepo.ReadSingleRepository(onDiskRepo.SourceRepository_ID);
                if (sourceRepoModel != null)
                {
                    srcRepoName = sourceRepoModel.RepoHeader.Name;
                }
            }
            // Inventory XML is fetched only when a refresh record exists; otherwise doc is null
            // and the view reports no inventory.
            XDocument doc = (onDiskRepo != null? readDbRepo.GetRepositoryInventoryXML(repoView.Id) : null);

            // A null document makes LoadInventory return at once, which leaves Groups empty.
            LoadInventory(doc);

            _repository = repoView;

            if (doc == null)
            {
                NoInventoryAvailable = true;
                InventoryAvailable = false;
            }
            else
            {
                NoInventoryAvailable = false;
                InventoryAvailable = true;
            }

            IsBusy = false;
        }
        #endregion

        #region Public Methods
        public string SourceRepoName
        {
            // Gives the binding an empty string instead of null when no source name was found.
            get
            {
                if (!string.IsNullOrEmpty(srcRepoName))
                    return srcRepoName;
                else
                    return "";
            }
            set
            {
                srcRepoName = value;
                OnPropertyChanged("SourceRepoName");
            }
        }

        public RepositoryViewModel Repository
        {
            get { return _repository; }
        }

        /// <summary>
        /// Rebuilds Groups from an inventory document; a null document changes nothing. Each System
        /// element anywhere in the document becomes one SysItem, added to the group whose model
        /// name matches case-insensitively. A new group is created the first time a model is seen.
        /// </summary>
        public void LoadInventory(XDocument invXML)
        {
            if (invXML == null)
                return;

            // Clearing first means a refresh replaces the groups rather than appending duplicate
            // systems.
            if (Groups != null)
            {
                Groups.Clear();
            }

            IEnumerable<XElement> inventory = invXML.Descendants("System");
            string displayName;
            string Model;
            string Name;
            string DeviceID;
            string InventoryTime;
            string majorVersion;
            string minorVersion;
            string osArchitectur;
            string spMajorVersion;
            string OSVendor;
            foreach (var item in inventory)
            {
                displayName = string.Empty;
                // Any missing or empty attribute becomes "Unknown". Name and DeviceID are
                // upper-cased, so later comparisons and the display use upper case.
                Model = item.Attribute("Model") == null || item.Attribute("Model").Value == string.Empty ? "Unknown" : item.Attribute("Model").Value;
                Name = item.Attribute("Name") == null || item.Attribute("Name").Value == string.Empty ? "Unknown" : item.Attribute("Name").Value.ToUpper();
                DeviceID = item.Attribute("DeviceID") == null || item.Attribute("DeviceID").Value == string.Empty ? "Unknown" : item.Attribute("DeviceID").Value.ToUpper();
                InventoryTime = item.Attribute("InventoryTime") == null || item.Attribute("InventoryTime").Value == string.Empty ? "Unknown" : item.Attribute("InventoryTime").Value;

                // A host name containing LOCALHOST is replaced by the device ID; for example
                // "localhost.domain" shows the DeviceID, or "Unknown" when that attribute is
                // absent.
                if (Name.ToUpper().Contains("LOCALHOST")) {
                    Name = DeviceID;
                }

                // The tabs line up the labels of the summary lines that follow.
                displayName = string.Format("Name\t\t: {0}\n", Name);

                // The match ignores case, so "PowerEdge" and "POWEREDGE" share one group, which
                // keeps the spelling of the first system seen.
                var modelList = from singleModel in Groups where singleModel.Name.ToUpper() == Model.ToUpper() select singleModel;

                ModelItemGroup modelItemGrp = null;
                if (modelList.Count() > 0)
                {
                    modelItemGrp = modelList.First();
                }
                else
                {
                    modelItemGrp = new ModelItemGroup();
                    modelItemGrp.Name = Model;
                    modelItemGrp.Items = new ObservableCollection<SysItem>();
                    Groups.Add(modelItemGrp);
                }

                // Only the first OperatingSystem element under this System is used.
                XElement osElement = item.Descendants("OperatingSystem").Count() > 0 ? item.Descendants("OperatingSystem").ElementAt(0) : null;

                // In a document with a single System, OS data may sit outside that element, so the
                // first OperatingSystem anywhere in the document is used instead.
                if (osElement == null && inventory.Count() == 1)
                {
                    osElement = invXML.Descendants("OperatingSystem").Count() > 0 ? invXML.Descendants("OperatingSystem").ElementAt(0) : null;
                }

                if (osElement != null)
                {
                    majorVersion = osElement.Attribute("majorVersion") != null ? osElement.Attribute("majorVersion").Value.ToLower() : string.Empty;
                    minorVersion = osElement.Attribute("minorVersion") != null ? osElement.Attribute("minorVersion").Value.ToLower() : string.Empty;
                    osArchitectur = osElement.Attribute("osArch") != null ? osElement.Attribute("osArch").Value.ToLower() : string.Empty;
                    // A missing spMajorVersion, or a value of "0", gives no service-pack text; "1"
                    // becomes "SP1".
                    spMajorVersion = osElement.Attribute("spMajorVersion") != null && osElement.Attribute("spMajorVersion").Value.ToString() != "0" ? "SP" + osElement.Attribute("spMajorVersion").Value.ToUpper() : string.Empty;
                    OSVendor = osElement.Attribute("osVendor") != null ? osElement.Attribute("osVendor").Value : string.Empty;
                    // The vendor is compared case-insensitively. Major "6" and minor "1", no
                    // service pack and arch "X64" give "OS : Microsoft Windows Server 2008 R2
                    // x64", with a double space where the service-pack text is empty.
                    if (OSVendor.ToLower() == "microsoft")
                    {
                        displayName += string.Format("OS\t\t: Microsoft {0} {1} {2}\n",
                            GetWindowsOS_String(majorVersion, minorVersion), spMajorVersion, osArchitectur);
                    }
                    else
                    {
                        displayName += string.Format("OS\t\t: {0}\n", OSVendor);
                    }
                }
                else
                {
                    displayName += string.Format("OS\t\t: Unknown\n");
                }

                DateTime dtTime = new DateTime();
                // The time is parsed with the current culture. A parsed value is shown in the
                // current culture's default format; otherwise the raw text, or "Unknown", is
                // shown.
                if (DateTime.TryParse(InventoryTime, out dtTime))
                {
                    displayName += string.Format("Inventory time\t: {0}\n", dtTime.ToString());
                }
                else
                {
                    displayName += string.Format("Inventory time\t: {0}\n", InventoryTime);
                }

                // The device count uses the same single-System fallback as the OS element. It
                // counts every Device element, so it can exceed the number of entries in the
                // device list built below.
                if (item.Descendants("Device").Count() > 0)
                {
                    displayName += string.Format("Total Devices\t: {0}", item.Descendants("Device").Count());
                }
                else if (inventory.Count() == 1)
                {
                    displayName += string.Format("Total Devices\t: {0}", invXML.Descendants("Device").Count());
                }
                else
                {
                    displayName += string.Format("Total Devices\t: 0");
                }

                List<DeviceItem> devices = new List<DeviceItem>();

                IEnumerable<XElement> deviceElements = new List<XElement>();
                if (item.Descendants("Device").Count() > 0)
                {
                    deviceElements = item.Descendants("Device");
                }
                else if (inventory.Count() == 1) {
                    deviceElements = invXML.Descendants("Device");
                }

                foreach (var device in deviceElements)
                {
                    // Only devices whose Application child carries a version attribute go into the
                    // list; the rest are still counted in the summary.
                    if (device.Element("Application") != null && device.Element("Application").Attribute("version") != null)
                    {
                        DeviceItem devItem = new DeviceItem();
                        devItem.DeviceName = device.Attribute("display") != null ? device.Attribute("display").Value : string.Empty;
                        devItem.Version = device.Element("Application").Attribute("version") != null ? device.Element("Application").Attribute("version").Value : string.Empty;
                        devItem.DeviceType = device.Element("Application").Attribute("componentType") != null ? device.Element("Application").Attribute("componentType").Value : string.Empty;

                        devices.Add(devItem);
                    }
                }

                SysItem sysItem = new SysItem();
                // The system's Name is the whole multi-line summary, not just the host name.
                sysItem.Name = displayName;
                sysItem.DeviceList = devices;

                modelItemGrp.Items.Add(sysItem);
            }
        }

        /// <summary>
        /// Joins the versions as "major.minor" and maps known pairs to a Windows name. Any other
        /// pair, including "." when both attributes are missing, gives "Windows".
        /// </summary>
        private string GetWindowsOS_String(string majorVersion, string minorVersion)
        {
            string osSearcher = string.Format("{0}.{1}", majorVersion, minorVersion);

            switch (osSearcher)
            {
                case "6.2":
                    return "Windows Server 2012";
                case "6.1":
                    return "Windows Server 2008 R2";
                case "6.0":
                    return "Windows Server 2008";
                case "5.2":
                    return "Windows Server 2003";
                case "5.0":
                    return "Windows 2000";
                default:
                    return "Windows";
            }

        }
        #endregion

        #region Commands
        public System.Windows.Input.ICommand RefreshCommand
        {
            get
            {
                // Each read of the property returns a new RelayCommand over the same two methods.
                return new RelayCommand(RefreshCommand_executed, RefreshCommand_CanExecute);
            }
        }

        public string RepoRefreshInvCaption
        {
            get { return MenuCaptions.ToGridCaptionString("_Refresh Inventory..."); }
        }
        #endregion

        /// <summary>
        /// Actual refresh command.
        /// </summary>
        /// <param name="param"></param>
        void RefreshCommand_executed(object param)
        {
            // Runs an inventory refresh on the repository object from the data store. The view
            // reloads only when new XML is returned and it is flagged as new; otherwise it is left
            // as it was.
            IRepositoryDataStore reader = ApplicationLoader.RepositoryDataStore;
            RefreshInventory refreshinventory = new RefreshInventory();
            refreshinventory.Refresh(reader.GetRepositoryObject(_repository.Id));
            if (refreshinventory.InventoryXML != null && refreshinventory.NewInventoryAvailable)
            {
                IsBusy = true;

                // LoadInventory clears and refills the existing Groups collection, so bindings
                // follow the change without replacing the collection.
                LoadInventory(refreshinventory.InventoryXML);

                ReadDbRepository readDbRepo = new ReadDbRepository();
                RepoRefreshCoreModel onDiskRepo = readDbRepo.GetRepositoryRefreshInfo(_repository.Id);
                if (onDiskRepo != null)
                {
                    RepositoryCoreModel sourceRepoModel = readDbRepo.ReadSingleRepository(onDiskRepo.SourceRepository_ID);
                    if (sourceRepoModel != null)
                    {
                        // Setting the property rather than the field raises a change notification,
                        // so the displayed source name updates after a refresh.
                        SourceRepoName = sourceRepoModel.RepoHeader.Name;
                    }
                }

                IsBusy = false;
            }
        }

        bool RefreshCommand_CanExecute(object param)
        {
            return InventoryAvailable;
        }
    }
}
