/*
 * Drives the wizard step that builds the system list from a management appliance's host inventory.
 * Connect collects credentials in a dialog, copies them into the shared VCenterInventoryDataModel
 * and calls PopulateHostDetails, which runs a please-wait dialog to fetch hosts and fills
 * dtSystemInfo with SystemName/Model rows, or resets credentials and UseInventory when the fetch
 * errors or returns nothing. Resync repeats the fetch with the stored credentials. The Enable*
 * getters are mostly computed from UseSelected and UseInventory, and IsRequiredComplete mirrors
 * EnableNext to gate the wizard's Next step.
 */
using System;
using System.Linq;
using QuabeDor.Dialog;
using DialogBox = ControlLibrary.Controls.Dialog.DialogBox;
using RMDataModels;
using System.Data;
using ControlLibrary.Controls.Dialog;
using System.Windows;
using Interfaces.Applications.Objects;
using QuabeDor.Dialogs;

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    public class VCenterInventoryViewModel : CreationStepViewModel
    {
        private VCenterInventoryDataModel vCenterInvDataModel;
        private bool getAllDevupdates = true;
        /// <summary>
        /// Starts true, so the step opens in the "use appliance" mode with Next off until
        /// UseInventory becomes true.
        /// </summary>
        private bool useSelected = true;
        /// <summary>
        /// Passed to the please-wait model: Connect resets it to false, and Resync sets it to true
        /// before fetching again.
        /// </summary>
        private bool bCertAccepted;
        
       
        #region enable properties
        private bool enableNext;
        private bool enableConnect;
        private bool enableResync;
        private bool enableListSysInfo;
        #endregion

        #region controller properties

        public bool UseSelected
        {
            get
            {
                return useSelected;
            }

            set
            {
                // Setting the same value returns early, so no change notifications are raised.
                if (useSelected == value) 
                {return; }
                useSelected = value;

                // Every property raised here reads UseSelected in its getter, so the bound
                // controls and the wizard's Next state refresh together.
                OnPropertyChanged("IsYes");
                OnPropertyChanged("IsNo");

                OnPropertyChanged("UseSelected");
                OnPropertyChanged("EnableConnect");
                OnPropertyChanged("EnableResync");
                OnPropertyChanged("EnableListSysInfo");
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        public bool IsYes
        {
            get
            {
                return UseSelected;
            }
            set
            {
                // Only a true value changes anything: UseSelected false with IsYes set true gives
                // true, while IsYes set false leaves UseSelected as it was, so a radio button
                // being unchecked cannot switch the mode.
                UseSelected =  value || this.UseSelected ;
            }
        }
        public bool IsNo
        {
            get
            {
                return !UseSelected;
            }
            set
            {
                // Only a true value changes anything: with UseSelected true, IsNo set true gives
                // !true && true = false, while IsNo set false leaves UseSelected unchanged.
                UseSelected = !value && UseSelected;
            }
        }

        public bool GetAllDeviceUpdates
        {
            get { return this.getAllDevupdates; }
            set
            {
                this.getAllDevupdates = value;
                // The flag is always kept locally, but reaches the data model only once one is
                // assigned.
                if (this.vCenterInvDataModel != null)
                {
                    this.vCenterInvDataModel.GetAllDeviceUpdates = value;
                }
            }
        }
        #endregion controller properties

        #region public methods

        public void Loaded()
        {
            OnPropertyChanged("IsRequiredComplete");
        }

        public void Connect()
        {
            var dialog = new DialogBox();
            dialog.Title = "Torritix Management Virtual Appliance User Credentials";
            dialog.EnableDoNotShowThisAgain = false;
            dialog.IconType = IconType.Edit;
            dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            dialog.ResizeMode = ResizeMode.NoResize;
            dialog.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
            dialog.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
            dialog.ShowInTaskbar = true;


            // Create the credentials page
            var ucSpectreHost = new SpectreUserCredentials();
            dialog.MainContent = ucSpectreHost;
         
            //Show the dialog
            var rtn = dialog.ShowDialog();
            // A null dialog result, such as closing the window, counts as cancel, and nothing is
            // copied.
            bool bConfirmed = rtn.HasValue ? rtn.Value : false;
            if (bConfirmed)
            {
                HostName = ucSpectreHost.SpectreHost;
                vCenterInvDataModel.VCHost = ucSpectreHost.VCHost;
                vCenterInvDataModel.VCUsername =  ucSpectreHost.UserName;
                vCenterInvDataModel.SpectreHostPass = ucSpectreHost.SpectreHostPassword;
                vCenterInvDataModel.VCHostPass = ucSpectreHost.VCPassword;
                vCenterInvDataModel.NeedAdminHeader = ucSpectreHost.NeedAdminHeader;

                // Each fresh connection starts with the certificate not accepted.
                bCertAccepted = false;

                // Set before the host lookup; a failed or empty lookup clears it again.
                vCenterInvDataModel.UseInventory = true;

                PopulateHostDetails();
            }
        }

        public void PopulateHostDetails()
        {
            SpectrePleaseWaitViewModel vmodel = new SpectrePleaseWaitViewModel(HostName, vCenterInvDataModel.VCHost, vCenterInvDataModel.VCUsername, vCenterInvDataModel.SpectreHostPass, vCenterInvDataModel.VCHostPass,bCertAccepted);
            vmodel.UseAdminMode = vCenterInvDataModel.NeedAdminHeader;
            var dialog = new PleaseWaitDialog(vmodel);
            var output = dialog.ShowDialog();
            bool actionDone = output.HasValue ? (bool) output : false;

            // The table is changed only when the dialog returns true and the fetch reports no
            // error; a false result without bError leaves the earlier hosts and credentials in
            // place.
            if (actionDone && vmodel.bError == false)
            {
                // HostList is stored even when empty, before the count check decides between
                // loading rows and resetting.
                vCenterInvDataModel.HostList = vmodel.HostList;
                if (vmodel.HostList != null && vmodel.HostList.Count > 0)
                {
                    // Clearing first makes a Resync replace the rows instead of appending to them.
                    vCenterInvDataModel.dtSystemInfo.Clear();
                    
                    foreach (string line in vmodel.HostList)
                    {
                        // Each entry is split on commas and only the first two fields are used, so
                        // "hostA,ModelX" becomes SystemName hostA and Model ModelX.
                        var systemName = line.Split(',')[0];
                        var model = line.Split(',')[1];
                       
                        DataRow dr = vCenterInvDataModel.dtSystemInfo.NewRow();
                        dr["SystemName"] = systemName;
                        dr["Model"] = model;

                        vCenterInvDataModel.dtSystemInfo.Rows.Add(dr);
                        // These setters only store flags and raise notifications; Next comes on
                        // because UseInventory was set true in Connect.
                        this.EnableResync = true;
                        this.EnableNext = true;
                    }
                    OnPropertyChanged("SystemInfo");     

                }
                else
                {
                    Torritix_MessageBox.Show("There are no systems available for inventory.\nPlease try again from another Torritix Management Appliance.",
                        "Torritix Management Appliance inventory",MessageBoxButton.OK,MessageBoxImage.Warning );
                    // An empty list puts the step back in its unconnected state: UseInventory off,
                    // host names, user name and passwords cleared, rows removed, Resync and Next
                    // off.
                    vCenterInvDataModel.UseInventory = false;
                    HostName = string.Empty;
                    vCenterInvDataModel.VCHost = string.Empty;
                    vCenterInvDataModel.VCUsername = string.Empty;                   
                    vCenterInvDataModel.VCHostPass.Clear();
                    if (null != vCenterInvDataModel.SpectreHostPass)
                        vCenterInvDataModel.SpectreHostPass.Clear();
                    vCenterInvDataModel.dtSystemInfo.Clear();
                    this.EnableResync = false;
                    this.EnableNext = false;                  
                }
            }
            else
            {
                // Only a reported error resets the state; a cancelled dialog without an error
                // keeps the previous connection data.
                if (vmodel.bError)
                {
                    Torritix_MessageBox.Show("Error connecting to Torritix Management Virtual Appliance.\nPlease check logs for details",
                       "Connection error", MessageBoxButton.OK, MessageBoxImage.Error);
                    vCenterInvDataModel.UseInventory = false;
                    HostName = string.Empty;
                    vCenterInvDataModel.VCHost = string.Empty;
                    vCenterInvDataModel.VCUsername = string.Empty;
                    vCenterInvDataModel.VCHostPass.Clear();
                    if (null != vCenterInvDataModel.SpectreHostPass)
                        vCenterInvDataModel.SpectreHostPass.Clear();
                    vCenterInvDataModel.dtSystemInfo.Clear();
                    this.EnableResync = false;
                    this.EnableNext = false;
                }
            }
        }

        //get systemdata
        public DataTable SystemData
        {
            get
            {
                if (null == vCenterInvDataModel)
                {
                    // The data model is fetched lazily here, so the view can bind to the table
                    // before StepModel is ever set.
                    vCenterInvDataModel = ModelManager.Instance.GetCreationWizardModelManager().GetVCenterInventoryDataModel();
                }
                return vCenterInvDataModel.dtSystemInfo;                               
            }
        }

        public void Resync()
        {
            // Resync runs only when a host, vCenter host, user name and password are all held;
            // after a failed or empty fetch clears them, it does nothing until Connect is used
            // again.
            if (!string.IsNullOrEmpty(HostName) && !string.IsNullOrEmpty(vCenterInvDataModel.VCHost) &&
                !string.IsNullOrEmpty(vCenterInvDataModel.VCUsername) &&
                vCenterInvDataModel.VCHostPass != null)
            {
                bCertAccepted = true;
                this.PopulateHostDetails();
            }            
        }
       
        public void ClickInvChoice(bool isChecked)
        {
           
           // Only enableResync is read back by a getter; EnableConnect, EnableListSysInfo and
           // EnableNext are still computed from UseSelected and UseInventory, so for those the
           // calls mainly raise notifications.
           EnableConnect = !isChecked;
           EnableResync = !isChecked;
           EnableListSysInfo = !isChecked;
           EnableNext = isChecked;
        }

        #endregion public methods

        #region public properties

        public override object StepModel
        {
            set
            {
                // Only the first assignment is kept, so later assignments are ignored and the step
                // stays on the data model it first received, possibly one loaded lazily by
                // SystemData.
                if (vCenterInvDataModel == null)
                {
                    vCenterInvDataModel = value as RMDataModels.VCenterInventoryDataModel;
                }
            }
            get
            {
                return vCenterInvDataModel;
            }
        }

        public override bool IsRequiredComplete
        {
            get
            {
                return this.EnableNext;
            }
        }

        //enable properties

        public bool EnableNext
        {
            get
            {
                // Next is allowed when the appliance mode is off or hosts have been loaded:
                // UseSelected true with UseInventory false gives false.
                return !UseSelected || vCenterInvDataModel.UseInventory;
            }
            set
            {
                enableNext = value;
                OnPropertyChanged("IsRequiredComplete");
            }
        }
        public bool EnableConnect
        {
            get
            {
                return UseSelected;
            }
            set
            {
                enableConnect = value;
                OnPropertyChanged("EnableConnect");
            }
        }
        public bool EnableResync
        {
            get
            {
                // Resync needs both the appliance mode and a stored enable flag, which is set only
                // by a fetch that returned hosts or by ClickInvChoice.
                return UseSelected && enableResync;
            }
            set
            {
                enableResync = value;
                OnPropertyChanged("EnableResync");
            }
        }
        public bool EnableListSysInfo
        {
            get
            {
                return UseSelected;
            }
            set
            {
                enableListSysInfo = value;
                OnPropertyChanged("EnableListSysInfo");
            }
        }
        
        /// <summary>
        /// The host name lives in the data model's SpectreHost, so this property needs a data model
        /// to be present before it is read or set.
        /// </summary>
        public string HostName
        {
            get { return this.vCenterInvDataModel.SpectreHost;}
            set
            {
                this.vCenterInvDataModel.SpectreHost = value;
                OnPropertyChanged("HostName");
            }
        }
        #endregion public properties
    }
}
