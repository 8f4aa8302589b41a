/*
 * Drives the OME inventory step: Connect asks for host credentials and picks how inventory is
 * read, Load runs the retrieval behind a please-wait dialog, and PopulateSystemDetails turns the
 * returned XML into rows of the SystemInfo table the page shows. Results and connection settings
 * go into the OMEInvDataModel shared through the model manager. m_bOMEInvCollected records whether
 * a system list was obtained and, together with IsNo, decides IsRequiredComplete.
 */
using System;
using System.Data;
using System.Xml.Linq;
using ControlLibrary.Controls.Dialog;
using QuabeDor.Dialog;
using DialogBox = ControlLibrary.Controls.Dialog.DialogBox;
using QuabeDor.Dialogs;
using InvCollectors;
using RMDataModels;
using RMDataServiceLibrary.DataServiceAPI;
using System.Windows;
using System.Windows.Controls;
using System.Net;

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    public class OmeInventoryViewModel : CreationStepViewModel
    {
        #region Private Fields
        private OMEInvDataModel dataModel;
        /// <summary>
        /// Set when a system list is obtained and cleared on failure or resync; in the
        /// UseOMEDBMethod path it also lets Load skip a second retrieval.
        /// </summary>
        private bool m_bOMEInvCollected = false;
        /// <summary>
        /// Filled through a ref argument by the please-wait view model in the UseOMEDBMethod path.
        /// </summary>
        private XDocument OMEInvXML;
        private bool getAllDevupdates = true;
        private DataTable m_dtSystemInfo = new DataTable();
        private bool bisYes = true;
        private bool bisNo = false;
        /// <summary>
        /// Set by Connect only when the entered host is this machine, OME is installed here and its
        /// version is below 1.1; it selects the Load branch that sets UseOMEDBMethod and can reuse
        /// an earlier result.
        /// </summary>
        private bool bOMEVersion1_Method = false;
        private string currentMessage;
        #endregion

        #region Public Properties
        public DataTable SystemInfo { get { return m_dtSystemInfo; } }

        public bool IsYes
        {
            get{return bisYes;}
            set { bisYes = value; OnPropertyChanged("IsYes"); }
        }

        public bool IsNo
        {
            get { return bisNo; }
            // Choosing No completes the step without any inventory, so IsRequiredComplete is
            // raised too.
            set { bisNo = value; OnPropertyChanged("IsNo"); OnPropertyChanged("IsRequiredComplete"); }
        }

        public bool GetAllDeviceUpdates
        {
            get { return getAllDevupdates; }
            set
            {
                //this code get executed when value of radio buttons change in OMEInventory.xaml.cs page
                //it calls from radioButton1_ or radioButton2_ Checked. 
                // we need to set the value to the datamodel
                getAllDevupdates = value;
                // The value goes to the model manager's current OMEInvDataModel, fetched anew
                // rather than taken from the dataModel field; if none exists only the local flag
                // changes.
                OMEInvDataModel dataModel = ModelManager.Instance.GetCreationWizardModelManager().GetOMEInvDataModel();
                if (dataModel != null)
                {
                    dataModel.GetAllDeviceUpdates = value;
                }
            }
        }

        public String CurrentMessage
        {
            get { return currentMessage; }
            set
            {
                currentMessage = value;
                OnPropertyChanged("CurrentMessage");
            }
        }

        /// <summary>
        /// Write-only: true clears the collected flag so the next Load in the UseOMEDBMethod path
        /// fetches again; false has no effect.
        /// </summary>
        public bool ReSyncSystemInfo
        {
				set
				{
					if(value== true)
					{
						m_bOMEInvCollected = false;					
					}
				}
        }
        #endregion
        
         public OmeInventoryViewModel()
        {
            currentMessage = "Retrieving OME inventory data. Please wait.";
            dataModel = ModelManager.Instance.GetCreationWizardModelManager().GetOMEInvDataModel();
            // Column names must match what PopulateSystemDetails fills and what the page's header
            // sorts use.
            SystemInfo.Columns.Add("SystemName", typeof(System.String));
            SystemInfo.Columns.Add("Model", typeof(System.String));
        }

        public void Load()
        {
            // UseOMEDBMethod path: the data model is marked as installed and using inventory, and
            // retrieval is skipped if a list was already collected.
            if (bOMEVersion1_Method)
            {
                dataModel.UseOMEDBMethod = true;
                dataModel.IsOmeInstalled = true;
                dataModel.UseInventory = true;

                if (!m_bOMEInvCollected)
                {
                    CurrentMessage = "Retrieving list of systems. Please wait.";

                    OMEPleaseWaitViewModel viewModel = new OMEPleaseWaitViewModel(true, ref OMEInvXML);
                    PleaseWaitDialog view = new PleaseWaitDialog(viewModel);
                    bool? showDialog = view.ShowDialog();
                    // A null dialog result counts as success, so the outcome then depends on
                    // bError alone.
                    bool success = showDialog.HasValue ? showDialog.Value : true;
                    // On success the XML is stored in the data model before the rows are built; on
                    // error or cancel the user sees a message and the step is not complete unless
                    // No was chosen.
                    if (success && !viewModel.bError)
                    {
                        m_bOMEInvCollected = true;
                        CurrentMessage = "System inventory complete.\nList of systems available for inventory:";
                        dataModel.OMEInventoryXML = OMEInvXML;
                        PopulateSystemDetails(OMEInvXML);
                        OnPropertyChanged("IsRequiredComplete");
                    }
                    else
                    {
                        m_bOMEInvCollected = false;
                        if (viewModel.bError)
                        {
                            string message = string.Format("Failed getting inventory from Torritix OpenManage Essentials Server.\n{0}",
                                                           "Unknown error while getting inventory.\nPlease check logs for details");
                            Torritix_MessageBox.Show(message, "Connection error",
                                                  MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            Torritix_MessageBox.Show("Torritix OpenManage Essentials Inventory collection canceled.",
                                                  "Connection error",
                                                  MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        OnPropertyChanged("IsRequiredComplete");
                    }
                }
                else
                {
                    CurrentMessage = "System inventory complete.\nList of systems available for inventory:";
                }
            }
            else
            {

                // Remote path: every call reconnects with the stored host, user name, domain and
                // password, with no reuse of earlier results.
                dataModel.UseOMEDBMethod = false;

                System.Security.SecureString password = dataModel.Password;

                OMEPleaseWaitViewModel viewModel = new OMEPleaseWaitViewModel(
                    dataModel.OMEHost, dataModel.OMEUsername,
                    dataModel.OMEDomain, password);

                PleaseWaitDialog view = new PleaseWaitDialog(viewModel);
                bool? showDialog = view.ShowDialog();
                bool success = showDialog.HasValue ? showDialog.Value : true;
                if (success && !viewModel.bError)
                {
                    m_bOMEInvCollected = true;
                    PopulateSystemDetails(viewModel.InvXML);
                }
                else
                {
                    m_bOMEInvCollected = false;

                    // A failed or canceled connection also drops rows from any earlier successful
                    // retrieval.
                    m_dtSystemInfo.Rows.Clear();
                    HostName = string.Empty; //Clear the server name on a failed connect

                    if (viewModel.bError)
                    {
                        // Authenticated tells the two failures apart: after a successful login the
                        // server address is suspect, otherwise the credentials are.
                        if (viewModel.Authenticated)
                        {
                            string message = string.Format("Failed getting inventory from Torritix OpenManage Essentials Server.\n{0}","Error connecting to the server. \nCheck your Server address and try connecting again");
                            Torritix_MessageBox.Show(message, "Connection error", 
                                MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            string message = string.Format("Failed getting inventory from Torritix OpenManage Essentials Server.\n{0}","Error retrieving inventory with the current credentials.\nTry specifying different user credentials."); 
                            Torritix_MessageBox.Show(message, "Connection error",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                    else
                    {
                        // Cancel shows no dialog and only updates the page's message.
                        CurrentMessage = "Torritix OpenManage Essentials Inventory collection canceled.";
                    }
                }
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        public override object StepModel
        {
            get
            {
                return dataModel;
            }
            set
            {
                dataModel = value as OMEInvDataModel;
            }
        }

        public override bool IsRequiredComplete
        {
            get
            {
                // Answering No is enough; otherwise a system list must have been collected.
                return (IsNo) ? true : m_bOMEInvCollected; 
            }
        }

        public string HostName
        {
            get
            {
                // Stores straight into the data model's OMEHost and raises HostName for the bound
                // view.
                return dataModel.OMEHost;
            }
            set
            {
                dataModel.OMEHost = value;
                OnPropertyChanged("HostName");
            }
        }

        public void Connect()
        {
            DialogBox dlg = new DialogBox();
            dlg.Title = "Torritix OME Host Details";
            dlg.EnableDoNotShowThisAgain = false;
            dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            dlg.ResizeMode = ResizeMode.NoResize;
            dlg.IconType = IconType.Settings;
            dlg.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            dlg.VerticalContentAlignment = VerticalAlignment.Stretch;
            dlg.ShowInTaskbar = true;

            OMEHostCredentials control = new OMEHostCredentials();            
            dlg.MainContent = control;
            
            // When OMEInventory.OMEInstalled() reports true, the host field is prefilled with this
            // machine's name: the machine name for versions below 1.1, otherwise the DNS host
            // name. GetOMEVersion must return true before OMEVersion is compared.
            if (OMEInventory.OMEInstalled())
            {
                if((OMEInventory.GetOMEVersion()) && (VersionStringCompareTo(OMEInventory.OMEVersion, "1.1") < 0))
                {
                    control.Host = System.Environment.MachineName;
                }
                else
                {
                    control.Host = Dns.GetHostName();
                }
   
            }

            bool? result = dlg.ShowDialog();

            // A null or false dialog result means the user backed out, and nothing changes.
            bool serverCredsEntered = (result.HasValue) ? result.Value : false;
            if (serverCredsEntered)
            {
                // Only the second comparison uses the host name as returned, without lowering it.
                // A non-local host clears bOMEVersion1_Method.
                bOMEVersion1_Method = false;
                // Matches against the machine name, the DNS host name or "localhost" count as
                // local; for example host "LOCALHOST" with a local OME 1.0 sets
                // bOMEVersion1_Method.
                if (control.Host.ToLower() == System.Environment.MachineName.ToLower() ||
                    control.Host.ToLower() == Dns.GetHostName() ||
                    control.Host.ToLower() == "localhost")
                {
                    //user entered localhost. 
                    if (OMEInventory.OMEInstalled())
                    {
                        if ((OMEInventory.GetOMEVersion()) && (VersionStringCompareTo(OMEInventory.OMEVersion, "1.1") < 0))
                        {
                            bOMEVersion1_Method = true; 
                        }
                        else
                        {
                            bOMEVersion1_Method = false;
                        }
                    }
                }    
                // Host and credentials are copied into the data model before Load, which reads
                // them from there.
                HostName = control.Host;
                dataModel.OMEHost = control.Host;
                dataModel.OMEUsername = control.UserName;
                dataModel.OMEDomain = control.Domain;
                dataModel.Password = control.Password;
                Load();
            }
        }

        private void PopulateSystemDetails(XDocument invXML)
        {
            // UseInventory is set even when no XML arrives.
            dataModel.UseInventory = true;
            if (invXML != null)
            {
                m_dtSystemInfo.Rows.Clear();
                dataModel.OMEInventoryXML = invXML;

                foreach (XElement system in invXML.Descendants("System"))
                {
                    // A System element is listed if OME is already marked installed or it has
                    // child elements; once one row is added IsOmeInstalled becomes true, so every
                    // later System element in the document is listed too.
                    if (dataModel.IsOmeInstalled || system.HasElements)
                    {
                        // A missing Name attribute shows as Unknown, but an empty one is kept;
                        // Model shows Unknown when missing or empty.
                        string systemname = (system.Attribute("Name") == null)
                                                             ? "Unknown"
                                                             : system.Attribute("Name").Value;
                        string model = (system.Attribute("Model") == null || system.Attribute("Model").Value == string.Empty)
                                                 ? "Unknown"
                                                 : system.Attribute("Model").Value;

                        DataRow dr = m_dtSystemInfo.NewRow();
                        dr["SystemName"] = systemname;
                        dr["Model"] =  model;
                        m_dtSystemInfo.Rows.Add(dr);
                        m_bOMEInvCollected = true;
                        dataModel.IsOmeInstalled = true;
                    }
                }
                // The warning appears only if the flag is still false after the loop, meaning no
                // row was added and it was not already set.
                if (m_bOMEInvCollected == false)
                {
                    Torritix_MessageBox.Show("There are no systems available for inventory.\nPlease try again from another Torritix OpenManage Essentials Server host.",
                        "Torritix OpenManage Essentials inventory", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                OnPropertyChanged("SystemInfo");
                OnPropertyChanged("IsRequiredComplete");
            }
            else
            {
                // A null document counts as a failed retrieval.
                m_bOMEInvCollected = false;
                OnPropertyChanged("IsRequiredComplete");
                Torritix_MessageBox.Show("Error connecting to Torritix OpenManage Essentials Server host.\nPlease check logs for details", 
                    "Connection error", 
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Compares dotted or dashed version strings part by part and returns -1, 0 or 1. Each pair
        /// of parts is left-padded with zeros to the same length, so numeric parts compare by
        /// value: "1.10" against "1.9" compares "10" with "09" and gives 1.
        /// </summary>
        private static int VersionStringCompareTo(string strBaseVersion, string strComparisonVersion)
        {
            char[] delimiters = new[] { '.', '-' };

            var strBaseParts = strBaseVersion.Split(delimiters);
            var strCmpParts = strComparisonVersion.Split(delimiters);

            for (int i = 0; i < Math.Max(strBaseParts.Length, strCmpParts.Length); i++)
            {
                // When all shared parts are equal, the string with fewer parts is smaller: "1.1"
                // against "1.1.0" gives -1.
                if (strBaseParts.Length <= i)
                    return -1;

                var strSourcePart = strBaseParts[i];

                if (strCmpParts.Length <= i)
                    return 1;

                var strCurrentPart = strCmpParts[i];

                int minLen = Math.Max(strSourcePart.Length, strCurrentPart.Length);
                if (strSourcePart.Length < minLen)
                    strSourcePart = strSourcePart.PadLeft(minLen, '0');

                if (strCurrentPart.Length < minLen)
                    strCurrentPart = strCurrentPart.PadLeft(minLen, '0');

                var VersionCompare = strSourcePart.CompareTo(strCurrentPart);
                if (VersionCompare < 0)
                {
                    return -1;
                }
                else
                {
                    if (VersionCompare > 0)
                        return 1;
                }
            }
            // Zero only when both have the same number of parts and every pair matches.
            return 0;
        }
    }
}
