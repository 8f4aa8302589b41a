/*
 * Carries the settings for an inventory-based repository: host names, credentials held as
 * SecureString, inventory XML, repository models, a host list and a system table. The constructor
 * defines the table's columns. ToString sums up whether the appliance inventory is used and which
 * updates it takes, then boxes that text through Helper.GetFormattedTextBlock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Xml.Linq;
using Interfaces.Applications.Objects;
using RMDataModels.Util;
namespace RMDataModels
{
    public enum OsSelection
    {
        All,
        Windows,
        Linux,
        Other
    }

    public class VCenterInventoryDataModel
    {
        #region Fields        
        public SecureString VCHostPass;
        public SecureString SpectreHostPass;
        public XDocument InvXML;
        public SourceRepositoryDataModel sourceRepoDataModel;
        public NameDescriptionDataModel repoNameDesc;
        public IRepository CompliantRepo;
        private bool useInventory;
        private bool useSelected;
        public ArrayList HostList;
        public bool NeedAdminHeader;
        public List<string[]> SpectreHostErrorList;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Host and user fields start as empty strings, not null, so ToString can format
        /// SpectreHost before it is set.
        /// </summary>
        public String SpectreHost = String.Empty;
        public String VCHost = String.Empty;
        public String VCUsername = String.Empty;
        public DataTable dtSystemInfo = new DataTable();
        /// <summary>
        /// Defaults to true, so the summary reports updates for all devices unless this is cleared.
        /// </summary>
        public bool GetAllDeviceUpdates = true;

        internal VCenterInventoryDataModel()
        {
            // Defines the dtSystemInfo columns
            dtSystemInfo = new DataTable();
            // Rows added to dtSystemInfo must fit these two string columns.
            dtSystemInfo.Columns.Add("SystemName", typeof(String));
            dtSystemInfo.Columns.Add("Model", typeof(String));
        }

        public bool UseSelected
        {
            get { return useSelected; }
            set { useSelected = value; }
        }

        public bool UseInventory
        {
            get
            {
                return useInventory;
            }

            set
            {
                useInventory = value;
            }
        }

        public override string ToString()
        {
            string msg;
            // Only the inventory flag shapes the summary; UseSelected is not read here, and the
            // text is "None" when inventory is off.
            if (useInventory)
            {
                 // The explicit \r\n puts the updates line under the host line on every platform.
                 msg = String.Format("Inventory method: Using Torritix Management Appliance Inventory from Host: {0}\r\n", SpectreHost);
                 if (GetAllDeviceUpdates)
                 {
                     msg = msg + "New repository updates: Contains latest updates for all devices.";
                 }
                 else
                 {
                     msg = msg + "New repository updates: Contains latest updates for only out-of-date devices.";
                 }
            }
            else
            {
                msg = "None";
            }
            // The message becomes the body of a block titled "System Inventory".
            return Helper.GetFormattedTextBlock("System Inventory", msg);
        }
        #endregion
    }
}
