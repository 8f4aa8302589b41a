/*
 * Turns an inventory XML document into a tree of view-model items for data binding. LoadInventory
 * walks every System element, groups systems by their Model attribute into ModelItemGroup entries
 * held in Groups, and builds one SysItem per system. Each SysItem carries a multi-line tab-aligned
 * text summary in Name and a list of DeviceItem entries for the system's devices that report an
 * application version. GetWindowsOS_String maps a Microsoft version pair to a display name for
 * that summary. Every class raises PropertyChanged from its setters so bound views refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;
using System.Xml;
using System.Xml.Linq;
using System.Windows;
using QuabeDor;
using System.Windows.Threading;

namespace RMCoreLibrary.RMCore
{
    public class InvInfoViewModel : INotifyPropertyChanged
    {
        private SysItem selectedItem;
        /// <summary>
        /// Must be set before LoadInventory runs, since it is searched and appended to there;
        /// nothing here clears it, so each load adds to the systems already present.
        /// </summary>
        public IList<ModelItemGroup> Groups { get; set; }
        public IList<DeviceItem> DeviceView { get; set; }

        /// <summary>
        /// The setter first assigns null and raises the event, then assigns the real value and
        /// raises again, so listeners see a change even when the same instance is assigned twice.
        /// </summary>
        public SysItem SelectedItem{get{return selectedItem;}set{selectedItem=null;OnPropertyChanged("SelectedItem");selectedItem = value;
            OnPropertyChanged("SelectedItem");}}

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// A null document is ignored. Systems with no Model attribute all fall into one group
        /// named "Unknown".
        /// </summary>
        public void LoadInventory(System.Xml.Linq.XDocument invXML)
        {

            if (invXML == null) { return; }
            IEnumerable<XElement> sysList = invXML.Descendants("System");
            foreach (XElement sys in sysList)
            {
                string desc = string.Empty;
                string strModel = sys.Attribute("Model") == null ? "Unknown" : sys.Attribute("Model").Value   ;
                // Name and DeviceID are upper-cased for display, while Model keeps its original
                // case as the group name.
                string strName = sys.Attribute("Name")==null?"Unknown":sys.Attribute("Name").Value.ToUpper();
                string strDeviceID = sys.Attribute("DeviceID") == null ? "Unknown" : sys.Attribute("DeviceID").Value.ToUpper();
                string strInvTime = sys.Attribute("InventoryTime") == null ? "Unknown" : sys.Attribute("InventoryTime").Value;
                // A system reported as localhost is shown by its device ID instead, because that
                // name says nothing about which machine it is.
                if (strName.ToUpper().Contains("LOCALHOST"))
                {
                    strName = strDeviceID;
                }
                desc = string.Format("Name\t\t: {0}\n", strName);

                // Model names are compared case-insensitively, so "abc" and "ABC" share one group,
                // which keeps the spelling that was seen first.
                IEnumerable<ModelItemGroup> existModel = Groups.Where(singleModel => singleModel.Name.ToUpper() == strModel.ToUpper());

                ModelItemGroup model=null;
                if (existModel.Count() > 0)
                {
                    model = existModel.First();
                }
                else
                {
                    model = new ModelItemGroup();
                    model.Name = strModel;
                    model.Items = new ObservableCollection<SysItem>();
                    Groups.Add(model); 
                }

                // Only the first OperatingSystem element anywhere under the system is read.
                XElement OS = sys.Descendants("OperatingSystem").Count() > 0 ? sys.Descendants("OperatingSystem").ElementAt(0) : null;
                if (OS != null)
                {
                    string majorVersion = OS.Attribute("majorVersion") != null ? OS.Attribute("majorVersion").Value.ToLower() : string.Empty;
                    string minorVersion = OS.Attribute("minorVersion") != null ? OS.Attribute("minorVersion").Value.ToLower() : string.Empty;
                    string osArch = OS.Attribute("osArch") != null ? OS.Attribute("osArch").Value.ToLower() : string.Empty;
                    // A service pack of "0" or a missing attribute gives no text; "2" gives "SP2".
                    string osSv = OS.Attribute("spMajorVersion") != null && OS.Attribute("spMajorVersion").Value != "0" ? "SP" + OS.Attribute("spMajorVersion").Value.ToUpper() : string.Empty;
                    string vendor = OS.Attribute("osVendor") != null ? OS.Attribute("osVendor").Value : string.Empty;
                    // For a Microsoft OS with majorVersion 6, minorVersion 1, no service pack and
                    // osArch x64, the line reads "Microsoft Windows Server 2008 R2  x64", with a
                    // double space where the service pack is empty.
                    if (vendor.ToLower() == "microsoft")
                    {
                        desc += string.Format("OS\t\t: Microsoft {0} {1} {2}\n", GetWindowsOS_String(majorVersion, minorVersion), osSv, osArch);
                    }
                    else
                    {
                        desc += string.Format("OS\t\t: {0}\n", vendor);
                    }
                }
                else
                {
                    desc += string.Format("OS\t\t: Unknown\n");
                }

                desc += string.Format("Inventory time\t: {0}\n", strInvTime) ;
                // This counts every Device element, including those skipped below for lacking a
                // versioned Application child.
                desc += string.Format("Total Devices\t: {0}", sys.Descendants("Device").Count());

                List<DeviceItem> deviceView = new List<DeviceItem>();
                foreach (XElement device in sys.Descendants("Device"))
                {
                    // Only devices whose direct Application child has a version attribute become
                    // list entries; the display name and componentType default to empty strings.
                    if (device.Element("Application") != null && device.Element("Application").Attribute("version") != null)
                    {
                        DeviceItem di = new DeviceItem();
                        di.DeviceName = device.Attribute("display") != null ? device.Attribute("display").Value : string.Empty;
                        di.Version = device.Element("Application").Attribute("version") != null ? device.Element("Application").Attribute("version").Value : string.Empty;
                        di.DeviceType = device.Element("Application").Attribute("componentType") != null ? device.Element("Application").Attribute("componentType").Value : string.Empty;
                        deviceView.Add(di);
                    }
                }

                SysItem si = new SysItem();
                si.Name = desc;
                si.DeviceList = deviceView;
                // Adding to the group's observable collection lets a bound view show the new
                // system as it is loaded.
                model.Items.Add(si);

            }
        }

        /// <summary>
        /// Joins the two parts as "major.minor" and looks that key up in a fixed table.
        /// </summary>
        private string GetWindowsOS_String(string majorVersion, string minorVersion)
        {
            string os = string.Format("{0}.{1}", majorVersion, minorVersion);
            Dictionary<string, string> osDic = new Dictionary<string, string>
            {
                {"6.2","Windows Server 2012"}   ,
                {"6.1","Windows Server 2008 R2"},
                {"6.0","Windows Server 2008"}   ,
                {"5.2","Windows Server 2003"}   ,
                {"5.0","Windows 2000"}
            };

            // Any pair not in the table, such as "10.0", or empty parts giving ".", falls back to
            // plain "Windows".
            return osDic.ContainsKey(os) ? osDic[os] : "Windows";
            
            
        }
    }

    /// <summary>
    /// One inventoried system: its text summary and the devices listed under it.
    /// </summary>
    public class SysItem : INotifyPropertyChanged
    {
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        private List<DeviceItem> deviceList;
        public List<DeviceItem> DeviceList
        {
            get { return deviceList; }
            set
            {
                deviceList = value;
                OnPropertyChanged("DeviceList");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    /// <summary>
    /// One device row with its display name, application version and component type, each raising
    /// PropertyChanged when set.
    /// </summary>
    public class DeviceItem : INotifyPropertyChanged
    {
        private string name;
        public string DeviceName
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        private string version;
        public string Version
        {
            get { return version; }
            set
            {
                version = value;
                OnPropertyChanged("Version");
            }
        }

        private string type;
        public string DeviceType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("Type");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
