using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Xml.Linq;
using Interfaces.Applications.Objects;
using RMDataModels.Util;

namespace RMDataModels
{
    /// <summary>
    /// Model for the name and description step.
    /// </summary>
    public class NameDescriptionDataModel
    {
        internal NameDescriptionDataModel() { }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The step is complete once a name is given; the description is optional.
        /// </summary>
        public bool HasData
        {
            get { return !string.IsNullOrEmpty(Name); }
        }

        public override string ToString()
        {
            return Helper.GetFormattedTextBlock("Repository", string.Format("Name: {0}\r\nDescription: {1}", Name, Description));
        }
    }

    /// <summary>
    /// Model for the source repository step: which repository the new one is built from, and the
    /// bundles and systems the rules read from it.
    /// </summary>
    public class SourceRepositoryDataModel
    {
        internal SourceRepositoryDataModel()
        {
            RepositoryPath = "";
            Systems = new List<IPlatform>();
            Bundles = new List<IBundle>();
            SelectedBundles = new List<IBundle>();
        }

        public string RepositoryPath { get; set; }

        public Guid SourceRepositoryId { get; set; }

        public IRepository SourceRepository { get; set; }

        /// <summary>
        /// Set when the chosen source changes, so the rules load the repository again.
        /// </summary>
        public bool ReloadRepository { get; set; }

        public bool FtpCatalog { get; set; }

        public bool LocalCatalog { get; set; }

        public bool RecentCatalog { get; set; }

        public bool IsAutoCheckSourceRepo { get; set; }

        public bool AdditionalComponents { get; set; }

        /// <summary>
        /// Client repositories are searched by component and line of business instead of by bundle.
        /// </summary>
        public bool IsClient
        {
            get { return RepositoryManager.Utilities.Utility.IsClientMode; }
        }

        public List<IPlatform> Systems { get; set; }

        public List<IBundle> Bundles { get; set; }

        public List<IBundle> SelectedBundles { get; set; }

        public bool HasData
        {
            get { return !string.IsNullOrEmpty(RepositoryPath); }
        }

        public override string ToString()
        {
            return Helper.GetFormattedTextBlock("Source Repository", RepositoryPath);
        }
    }

    /// <summary>
    /// Model for the inventory file step of the custom repository wizard.
    /// </summary>
    public class GenericInventoryDataModel
    {
        public SourceRepositoryDataModel sourceRepoDataModel;
        public NameDescriptionDataModel repoNameDesc;
        public IRepository CompliantRepo;

        internal GenericInventoryDataModel()
        {
            GetAllDeviceUpdates = true;
        }

        public bool UseInventory { get; set; }

        public string InventoryPath { get; set; }

        public XDocument InventoryXML { get; set; }

        public bool GetAllDeviceUpdates { get; set; }

        /// <summary>
        /// Complete when no inventory is used, or once an inventory file is chosen.
        /// </summary>
        public bool HasData
        {
            get { return !UseInventory || !string.IsNullOrEmpty(InventoryPath); }
        }

        public override string ToString()
        {
            return Helper.GetFormattedTextBlock("System Inventory", UseInventory ? string.Format("Inventory method: Inventory file\r\n{0}", InventoryPath) : "None");
        }
    }

    /// <summary>
    /// Model for the OpenManage Essentials inventory step.
    /// </summary>
    public class OMEInvDataModel
    {
        public SourceRepositoryDataModel sourceRepoDataModel;
        public NameDescriptionDataModel repoNameDesc;
        public IRepository CompliantRepo;

        internal OMEInvDataModel()
        {
            GetAllDeviceUpdates = true;
        }

        public bool UseInventory { get; set; }

        public string OMEHost { get; set; }

        public string OMEUsername { get; set; }

        public string OMEDomain { get; set; }

        public SecureString Password { get; set; }

        public XDocument OMEInventoryXML { get; set; }

        /// <summary>
        /// True when the inventory is read from a local OME installation older than 1.1.
        /// </summary>
        public bool UseOMEDBMethod { get; set; }

        public bool IsOmeInstalled { get; set; }

        public bool GetAllDeviceUpdates { get; set; }

        public override string ToString()
        {
            string msg = "None";
            if (UseInventory)
            {
                msg = string.Format("Inventory method: Using Torritix OpenManage Essentials Inventory from Host: {0}\r\n", OMEHost) +
                      (GetAllDeviceUpdates
                           ? "New repository updates: Contains latest updates for all devices."
                           : "New repository updates: Contains latest updates for only out-of-date devices.");
            }
            return Helper.GetFormattedTextBlock("System Inventory", msg);
        }
    }

    /// <summary>
    /// Model for the operating system step.
    /// </summary>
    public class OsSelectDataModel
    {
        internal OsSelectDataModel() { }

        public OsSelection OSSelected { get; set; }

        public override string ToString()
        {
            return Helper.GetFormattedTextBlock("Operating System(s)", OSSelected.ToString());
        }
    }

    /// <summary>
    /// Model for the form factor step; all form factors are chosen until the user clears them.
    /// </summary>
    public class FormFactorDataModel
    {
        internal FormFactorDataModel()
        {
            IsBlade = IsRack = IsTower = true;
        }

        public bool IsBlade { get; set; }

        public bool IsRack { get; set; }

        public bool IsTower { get; set; }

        public override string ToString()
        {
            var names = new[] { IsBlade ? "Blade" : null, IsRack ? "Rack" : null, IsTower ? "Tower" : null };
            return Helper.GetFormattedTextBlock("Form Factor(s)", Helper.JoinOrNone(names));
        }
    }

    /// <summary>
    /// Model for the line of business step of the client wizard; all lines are chosen until the
    /// user clears them.
    /// </summary>
    public class LineofBusinessDataModel
    {
        internal LineofBusinessDataModel()
        {
            IsLatitude = IsOptiplex = IsPrecision = true;
        }

        public bool IsLatitude { get; set; }

        public bool IsOptiplex { get; set; }

        public bool IsPrecision { get; set; }

        public override string ToString()
        {
            var names = new[] { IsLatitude ? "Latitude" : null, IsOptiplex ? "OptiPlex" : null, IsPrecision ? "Precision" : null };
            return Helper.GetFormattedTextBlock("Line(s) of Business", Helper.JoinOrNone(names));
        }
    }

    /// <summary>
    /// Model for the system model step. Systems is the list offered; the steps after it read the
    /// selected ones.
    /// </summary>
    public class SystemDataModel
    {
        internal SystemDataModel()
        {
            Systems = new ObservableCollection<PlatformDM>();
            AllSystems = true;
        }

        public ObservableCollection<PlatformDM> Systems { get; set; }

        /// <summary>
        /// Snapshot of the systems selected when read.
        /// </summary>
        public List<PlatformDM> SelectedSystems
        {
            get { return Systems.Where(s => s.IsSelected).ToList(); }
        }

        public bool AllSystems { get; set; }

        /// <summary>
        /// Set by the earlier steps when their choices change the systems to offer.
        /// </summary>
        public bool ReloadModels { get; set; }

        /// <summary>
        /// Offer only systems of generation 11G and later.
        /// </summary>
        public bool Include11GPlus { get; set; }

        public override string ToString()
        {
            string body = AllSystems ? "All" : Helper.JoinOrNone(SelectedSystems.Select(s => s.BrandName + " " + s.ModelName));
            return Helper.GetFormattedTextBlock("System Model(s)", body);
        }
    }

    /// <summary>
    /// Model for the summary step: the step models shown in the summary and the repository the
    /// wizard created.
    /// </summary>
    public class SummaryDataModel
    {
        internal SummaryDataModel()
        {
            DataModelStack = new Stack<object>();
            SaveRepository = true;
        }

        public IList DataModelList { get; set; }

        /// <summary>
        /// Models of the steps passed so far; the scenario pushes on Next and pops on Back.
        /// </summary>
        public Stack<object> DataModelStack { get; private set; }

        public bool SaveRepository { get; set; }

        public IRepository CreatedRepository { get; set; }

        /// <summary>
        /// One block per model in DataModelList, each followed by a line break.
        /// </summary>
        public string SummaryText
        {
            get { return DataModelList.Cast<object>().Aggregate("", (current, dataModel) => current + (dataModel + "\r\n")); }
        }
    }

    /// <summary>
    /// A repository offered in the source step.
    /// </summary>
    public class RepositoryIdentity
    {
        public RepositoryIdentity(string name, string location, Guid id)
        {
            Name = name;
            Location = location;
            Id = id;
        }

        public string Name { get; private set; }

        public string Location { get; private set; }

        public Guid Id { get; private set; }
    }
}
