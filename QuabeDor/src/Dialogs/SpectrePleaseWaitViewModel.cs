/*
 * Two view models drive a please-wait dialog while inventory is collected on a background thread.
 * Each constructor creates an STA worker thread and binds it to one task. Execute starts that
 * thread and the inherited dispatcherTimer. The worker calls the collector classes, converts their
 * results into an "SVMInventory" element in an XDocument, and advances shared step counters and
 * the completion flag. The tick handler reads those fields to show a percentage and close the
 * dialog once complete. When a Spectre task or a local OME task fails, its worker sets bError,
 * stops the timer and requests the close itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ControlLibrary.Controls.Dialog;
using Microsoft.Win32;
using System.Xml.Linq;
using System.Security;
using System.Threading;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.Windows;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Interop;
using RollingLog;
using RMLibrary;
using RMLibrary.Properties;
using InvCollectors;
using InvConvertors;
using DownloadManager;
using QuabeDor;
using System.Windows.Controls;

namespace QuabeDor.Dialogs
{
    /// <summary>
    /// The Spectre view model has three constructors, which pick the inventory, host-list or
    /// availability task. Results are left in public members (m_invXML, HostList, HostErrorlist,
    /// SpectreVersion). The IReportViewModel members turn HostErrorlist into a warning report.
    /// </summary>
    public class SpectrePleaseWaitViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        private const string title = "Getting inventory from Torritix Management Appliance";
        private string currentMessage;
        /// <summary>
        /// Progress is m_currentStep * 100 / m_totalSteps, so step 1 of the default 5 shows 20. The
        /// worker thread writes these counters and the tick handler may overwrite them from the
        /// collector.
        /// </summary>
        int m_currentStep = 1;
        int m_totalSteps = 5;
        /// <summary>
        /// Backing field read directly by the tick handler. The catch blocks of the availability
        /// and host-list tasks assign it without raising the IsComplete notification.
        /// </summary>
        bool isComplete;
        /// <summary>
        /// Set to true by each Launch method whenever its task returns false.
        /// </summary>
        public bool bError;
        int m_current;
        /// <summary>
        /// Created in every constructor and started by Execute; the method it runs determines which
        /// operation this instance performs.
        /// </summary>
        Thread SpectInventoryThread;
        bool m_bStatus = true;
        /// <summary>
        /// Only the inventory constructor creates this document, so it stays null in host-list and
        /// availability mode, and the tick handler tests it before reading per-system counts.
        /// </summary>
        public XDocument m_invXML;
        private string mSvcHost = string.Empty;
        private string mVCHost = string.Empty;
        private string mUserName = string.Empty;
        private SecureString mVCHostPass;
        private SecureString mSpecHostPass;
        /// <summary>
        /// In inventory mode a null list here makes GetSpectreInventory fetch the list itself. The
        /// host-list constructor starts with an empty list that GetHostList replaces.
        /// </summary>
        private ArrayList mHostList = null;
        /// <summary>
        /// A single collector per view model: the worker calls into it, and the tick handler polls
        /// its CurrentSystem and TotalSystems while the worker runs.
        /// </summary>
        private InvCollectors.SpectreInventoryCollection specClass = new InvCollectors.SpectreInventoryCollection();
        private bool mbCertAccepted = false;
        /// <summary>
        /// Chooses GetSessionID_For_Admin, which takes both passwords, over GetSessionID, which
        /// takes only the VC password. The worker reads it when the task starts, so UseAdminMode
        /// must be set before Execute.
        /// </summary>
        private bool m_bUseAdmin = false;
        /// <summary>
        /// Each entry is a string array with the host at index 0 and the error at index 1, as
        /// ReportBody reads them. It is copied from the collector only after GetSoftwareInventory
        /// returns true.
        /// </summary>
        public List<string[]> HostErrorlist = null;
        public ArrayList HostList
        {
            get { return mHostList; }
        }
        /// <summary>
        /// Filled only by GetSpectreAvailability from CheckSpectreConnection.
        /// </summary>
        public InvCollectors.SpectreInventoryCollection.SpectreSupportVersions SpectreVersion;
        
        public bool UseAdminMode
        {
            set { m_bUseAdmin = value; }
        }

        //Use this constructor for inventory
        public SpectrePleaseWaitViewModel(string strSpectreHost, string strVCHost, string strUsername,
            SecureString SpectreAdminpasswd, SecureString VCHostpasswd, ArrayList HostList)
        {
            // Inventory mode: a null HostList is allowed and triggers a fetch, and the certificate
            // flag keeps its default of false.
            SpectInventoryThread = new Thread(new ThreadStart(LaunchSpectreInventory));
            SpectInventoryThread.SetApartmentState(ApartmentState.STA);
            m_invXML = new XDocument(new XDeclaration("1.0", "UTF-8", "yes"));
            
            mSvcHost = strSpectreHost;
            mVCHost = strVCHost;
            mUserName = strUsername;
            mSpecHostPass = SpectreAdminpasswd;
            mVCHostPass = VCHostpasswd;
            mHostList = HostList;
        }

        //Use this constructor for gethostlist
        public SpectrePleaseWaitViewModel(string strSpectreHost, string strVCHost, string strUsername,
            SecureString SpectreAdminpasswd, SecureString VCHostpasswd, bool bCertAccepted)
        {
            // Host-list mode: both passwords are kept so either session-ID call can be used.
            SpectInventoryThread = new Thread(new ThreadStart(LaunchSpectreHostList));
            SpectInventoryThread.SetApartmentState(ApartmentState.STA);
            mHostList = new ArrayList();

            mSvcHost = strSpectreHost;
            mVCHost = strVCHost;
            mUserName = strUsername;
            mSpecHostPass = SpectreAdminpasswd;
            mVCHostPass = VCHostpasswd;
            mbCertAccepted = bCertAccepted;
        }

        public SpectrePleaseWaitViewModel(string strSpectreHost, bool bCertAccepted)
        {
            // Availability mode needs only the host and certificate flag; the credential fields
            // keep their empty or null defaults.
            SpectInventoryThread = new Thread(new ThreadStart(LaunchSpectreAvailability));
            SpectInventoryThread.SetApartmentState(ApartmentState.STA);

            mSvcHost = strSpectreHost;
            mbCertAccepted = bCertAccepted;
        }

        /// <summary>
        /// Worker entry point. On failure it flags the error, stops the timer and requests the
        /// close from this thread. On success it returns and leaves the close to the tick handler,
        /// which sees IsComplete.
        /// </summary>
        private void LaunchSpectreHostList()
        {
            m_bStatus = GetHostList();
            if (!m_bStatus)
            {
                bError = true;
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }

        /// <summary>
        /// Handles failure the same way as LaunchSpectreHostList, around GetSpectreInventory.
        /// </summary>
        private void LaunchSpectreInventory()
        {
            m_bStatus = GetSpectreInventory();
            if (!m_bStatus)
            {
                bError = true;
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }

        /// <summary>
        /// Handles failure the same way as LaunchSpectreHostList, around the availability check.
        /// </summary>
        private void LaunchSpectreAvailability()
        {
            m_bStatus = GetSpectreAvailability();
            if (!m_bStatus)
            {
                bError = true;
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }

        /// <summary>
        /// Uses two steps, so the bar shows 1 * 100 / 2 = 50 while the check runs. Any exception is
        /// logged, marks the task complete and yields false.
        /// </summary>
        private bool GetSpectreAvailability()
        {
            m_currentStep = 1;
            m_totalSteps = 2;

            try
            {
                RollingMessage = "Checking availability of Torritix Management Virtual Appliance...";
                // The certificate flag is copied onto the collector before the connection call.
                specClass.CertAccepted = mbCertAccepted;
                SpectreVersion = specClass.CheckSpectreConnection(this.mSvcHost);
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Error checking availability of Torritix Management Virtual Appliance information: " + ex.Message);
                isComplete = true;
                m_currentStep++;
                return false;
            }
            IsComplete = true;
            m_currentStep++;
            return true;
        }

        /// <summary>
        /// Get host list from Spectre server
        /// </summary>
        private bool GetHostList()
        {
            // Two steps, as in the availability check: the bar reads 50 until completion.
            m_currentStep = 1;
            m_totalSteps = 2;

            try
            {
                RollingMessage = "Getting list of systems from Torritix Management Appliance...";
                specClass.CertAccepted = mbCertAccepted;
                SecureString sid = null;
                // A session ID is obtained first and then passed to GetHostList.
                if (m_bUseAdmin)
                {
                    sid = specClass.GetSessionID_For_Admin(this.mSvcHost, this.mVCHost, this.mUserName, this.mSpecHostPass, this.mVCHostPass);
                }
                else
                {
                    sid = specClass.GetSessionID(this.mSvcHost, this.mVCHost, this.mUserName, this.mVCHostPass);
                }
                // Replaces the initial empty list with the collector's result.
                mHostList = specClass.GetHostList(this.mSvcHost, this.mVCHost, sid);
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Error getting information from Torritix Management Appliance: " + ex.Message);
                isComplete = true;
                m_currentStep++;
                return false;
            }
            IsComplete = true;
            m_currentStep++;
            return true;
        }

        /// <summary>
        /// Does not reset m_totalSteps, so the default of 5 applies until the tick handler sees a
        /// non-zero TotalSystems. When GetSoftwareInventory returns false, control falls through to
        /// return false without setting IsComplete, and LaunchSpectreInventory then closes the
        /// dialog.
        /// </summary>
        private bool GetSpectreInventory()
        {
            m_currentStep = 1;
            try
            {
                specClass.CertAccepted = mbCertAccepted;
                SecureString sid = null;
                if (m_bUseAdmin)
                {
                    sid = specClass.GetSessionID_For_Admin(this.mSvcHost, this.mVCHost, this.mUserName, this.mSpecHostPass, this.mVCHostPass);
                }
                else
                {
                    sid = specClass.GetSessionID(this.mSvcHost, this.mVCHost, this.mUserName, this.mVCHostPass);
                }
                // The host list is fetched only when the constructor received none.
                if (mHostList == null)
                {
                    this.mHostList = specClass.GetHostList(this.mSvcHost, this.mVCHost, sid);
                }
                // The document is built only on this success branch; every other path returns
                // false.
                if (specClass.GetSoftwareInventory(this.mSvcHost, this.mVCHost, sid, mHostList))
                {
                    this.HostErrorlist = specClass.HostErrorlist;

                    // Root element that both converters fill through the ref parameter.
                    XElement svmInventory = new XElement("SVMInventory");
                    svmInventory.SetAttributeValue("lang", "en");
                    svmInventory.SetAttributeValue("schemaVersion", "1.0");

                    // Host details are converted first, then software inventory for those hosts,
                    // both into the same element.
                    InvConvertors.SpectreConvertor.HostConvertor(specClass.HostDetails, ref svmInventory);
                    InvConvertors.SpectreConvertor.SWInventoryConvertor(specClass.HostDetails, specClass.SoftwareInventoryList, ref svmInventory);

                    // The element is added before the count check below, so even the no-systems
                    // path leaves m_invXML holding an empty root.
                    m_invXML.Add(svmInventory);

                    // Descendants searches every depth. Zero "System" elements counts as failure,
                    // so bError is set even though collection ran.
                    if (m_invXML.Descendants("System").Count() <= 0)
                    {
                        RollingLog.RollingTrace.TraceWarning("Torritix Mgmt appliance inventory collection returned no systems with inventory");
                        
                        IsComplete = true;
                        m_currentStep++;
                        return false;
                    }
                       
                    RollingLog.RollingTrace.TraceInformation("Torritix Mgmt appliance inventory collection and conversion completed succesfully");
                    // Writes the whole converted document to the trace log.
                    RollingTrace.TraceInformation(m_invXML.ToString());
                    IsComplete = true;
                    m_currentStep++;

                    return true;

                }
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Exception getting Torritix Management Appliance Inventory: " + ex.Message);
            }
            return false;
        }
        #region IReportViewModel Members

        /// <summary>
        /// The setter discards any assigned value.
        /// </summary>
        public string ReportTitle
        {
            get
            {
                return "Torritix Management Virtual Appliance inventory Warnings";
            }
            set
            {
            }
        }

        /// <summary>
        /// With a null list only the header is returned. One entry {"h1", "timeout"} adds "Host:
        /// h1\n" followed by "Error: timeout\r\n\r\n".
        /// </summary>
        public string ReportBody
        {
            get
            {
                string ReportBody=("List of hosts with errors: \r\n\r\n");
                if (HostErrorlist != null)
                {
                    foreach (string[] strHost in HostErrorlist)
                    {
                        ReportBody += string.Format("Host: {0}\n", strHost[0]);
                        ReportBody += string.Format("Error: {0}\r\n\r\n", strHost[1]);
                    }
                }
                return ReportBody;
            }
            set
            {
            }
        }

        /// <summary>
        /// WPF pack-style resource path to the caution icon.
        /// </summary>
        public string StatusIcon
        {
            get { return "/QuabeDor;Component/Dialog/Images/alertCaution.png"; }
        }

        public string StatusMessage
        {
            get { return "Some of the hosts reported errors during inventory:"; }
        }

        #endregion

        #region PleaseWaitViewModelBase Members

        public override string Title
        {
            get { return title; }
        }

        public override string GeneralMessage
        {
            get { return "Please wait while getting inventory from Torritix Management Appliance ..."; }
        }

        /// <summary>
        /// The worker threads assign this, so the change notification is raised from a background
        /// thread.
        /// </summary>
        public override string RollingMessage
        {
            get { return currentMessage; }
            set
            {
                currentMessage = value;
                OnPropertyChanged("RollingMessage");
            }
        }
        public override int ProgressValue
        {
            get { return m_current; }
            set
            {
                m_current = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        /// <summary>
        /// The tick handler reads the backing field, not this property.
        /// </summary>
        public override bool IsComplete
        {
            get
            {
                return isComplete;
            }
            set
            {
                isComplete = value;
                OnPropertyChanged("IsComplete");
            }
        }
        
        /// <summary>
        /// Writes the field directly, so the message reaches the view only when the next tick
        /// re-assigns RollingMessage. The thread is aborted only while it is alive.
        /// </summary>
        public override void Cancel()
        {

            currentMessage = "Aborting operation...";
            if (SpectInventoryThread != null && SpectInventoryThread.IsAlive)
            {
                SpectInventoryThread.Abort();
            }

        }

        /// <summary>
        /// Thread.Start throws ThreadStateException on a second call, so Execute can run only once
        /// per instance.
        /// </summary>
        public override void Execute()
        {
            SpectInventoryThread.Start();
            dispatcherTimer.Start();
        }

        public override void AlternateAction()
        {
            
        }

        public override void Undo()
        {
        }

        /// <summary>
        /// The collector's counts are used only when m_invXML exists and TotalSystems is non-zero.
        /// For example, CurrentSystem 3 of TotalSystems 12 shows "Processing system: 3 / 12" and
        /// progress 3 * 100 / 12 = 25 by integer division. Once complete, the timer stops and the
        /// dialog closes.
        /// </summary>
        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            // Re-assigning the field through the property raises a notification for messages that
            // were written straight to currentMessage, such as Cancel's.
            RollingMessage = currentMessage;
            if (m_invXML != null && specClass.TotalSystems != 0)
            {
                m_currentStep = specClass.CurrentSystem;
                m_totalSteps  = specClass.TotalSystems;
                RollingMessage = string.Format("Getting system inventory...\n\nProcessing system: {0} / {1}", m_currentStep, m_totalSteps);
            }
            if (!isComplete)
            {
                ProgressValue = m_currentStep * 100 / m_totalSteps;
            }
            else
            {
                RollingMessage = currentMessage;
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }

        #endregion

    }

    /// <summary>
    /// The OME view model has two modes. The ref-XDocument constructor reads a local OME
    /// installation, either systems only or full, into the caller's document. The credential
    /// constructor queries a host through OMESvcInventory and leaves the result in InvXML and
    /// Authenticated.
    /// </summary>
    public class OMEPleaseWaitViewModel : PleaseWaitViewModelBase
    {
        private const string title = "Torritix OpenManage Essentials Inventory";
        private string currentMessage;
        int m_currentStep = 1;
        int m_totalSteps = 5;
        bool isComplete;
        public bool bError;
        int m_current;
        Thread OMEInventoryThread;
        bool m_bStatus = true;
        private XDocument m_invXML;
        private string m_strOMEHost = string.Empty;
        private string m_strUsername = string.Empty;
        private string m_strDomain = string.Empty;
        private SecureString m_password;
        private bool m_bAuthenticated =  false;
        public XDocument InvXML;

        /// <summary>
        /// Assigning the new document to the ref parameter gives the caller the same instance the
        /// worker later fills. Systems-only mode uses 2 steps and full mode uses 5.
        /// </summary>
        public OMEPleaseWaitViewModel(bool bSystemsOnly, ref XDocument OMEInvXML)
        {
            if (bSystemsOnly)
            {
                OMEInventoryThread = new Thread(new ThreadStart(LaunchOMEInventory));
                m_totalSteps = 2;
            }
            else
            {
                OMEInventoryThread = new Thread(new ThreadStart(LaunchFullOMEInventory));
                m_totalSteps = 5;
            }
            OMEInventoryThread.SetApartmentState(ApartmentState.STA);
            m_invXML = new XDocument(new XDeclaration("1.0", "UTF-8", "yes"));
            OMEInvXML = m_invXML;
        }

        /// <summary>
        /// A null or empty user name selects the current-credentials query; otherwise the given
        /// user, domain and password are sent.
        /// </summary>
        public OMEPleaseWaitViewModel(string strHost, string strUsername, string strDomain, SecureString password)
        {
            this.m_strOMEHost = strHost;
            this.m_strUsername = strUsername;
            this.m_password = password;
            this.m_strDomain = strDomain;
            if (string.IsNullOrEmpty(m_strUsername))
            {
                OMEInventoryThread = new Thread(new ThreadStart(GetOMEWebDataWithCurrentCredentials));
                m_totalSteps = 2;
            }
            else
            {
                OMEInventoryThread = new Thread(new ThreadStart(GetOMEWebDataForNewUser));
                m_totalSteps = 2;
            }
            OMEInventoryThread.SetApartmentState(ApartmentState.STA);
        }

        /// <summary>
        /// Same failure handling as the Spectre launchers: set bError, stop the timer, request
        /// close.
        /// </summary>
        private void LaunchOMEInventory()
        {
            m_bStatus = GetOMESsytemInventory();
            if (!m_bStatus)
            {
                bError = true;
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }
        
        /// <summary>
        /// Same failure handling as LaunchOMEInventory, around the full inventory.
        /// </summary>
        private void LaunchFullOMEInventory()
        {
            m_bStatus = GetOMEInventory();
            if (!m_bStatus)
            {
                bError = true;
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }

        /// <summary>
        /// Fails when no installation path is found. If the "Device" query fails, the user is asked
        /// for credentials and the query is retried once. A cancel, or a second failure, returns
        /// false.
        /// </summary>
        private bool GetOMESsytemInventory()
        {
            m_currentStep = 1;
            try
            {
                RollingMessage = "Detecting OME installation...";
                // An empty or null path ends the task as a failure.
                string instPath = InvCollectors.OMEInventory.GetOMEInstallationPath();
                if (string.IsNullOrEmpty(instPath))
                {
                    RollingLog.RollingTrace.TraceError("No OME installation detected");
                    return false;
                }
                else
                {
                    string strRetXML = string.Empty;
                    RollingMessage = "Getting System details...";
                    //Get Device details
                    if (!InvCollectors.OMEInventory.GetOMEData("Device", instPath, ref strRetXML))
                    {
                        RollingLog.RollingTrace.TraceError("Could not get Device data from OME");
                        
                        //if credentials are not being passed, give the user an opportunity to enter credentials
                        var cont = new DialogBox();
                        cont.Title = "Torritix OME User Credentials";
                        cont.EnableDoNotShowThisAgain = false;
                        cont.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                        cont.ResizeMode = System.Windows.ResizeMode.NoResize;
                        cont.IconType = IconType.None;
                        cont.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                        cont.VerticalContentAlignment = VerticalAlignment.Stretch;
                        cont.ShowInTaskbar = true;
                        var omecredentials = new QuabeDor.Dialog.OMEUserCredentials();
                        cont.MainContent = omecredentials;
                        // ShowDialog runs on this worker thread, which the constructor set to STA.
                        // Its result is a nullable bool, and only an explicit true continues, so
                        // false and null both count as cancel.
                        var status = cont.ShowDialog();
                        if (status != true)
                        {
                            RollingLog.RollingTrace.TraceInformation("OME inventory: User canceled credential window");
                            return false;
                        }
                        // The entered values are stored on OMEInventory's static members before
                        // the second GetOMEData call.
                        OMEInventory.strUserName = omecredentials.UserName;
                        OMEInventory.strPassword = omecredentials.Password;
                        OMEInventory.strDomain = omecredentials.Domain;

                        //try again (with new credentials)
                        if (!InvCollectors.OMEInventory.GetOMEData("Device", instPath, ref strRetXML))
                        {
                            return false;
                        }

                    }

                    XElement xESvrAdmin = new XElement("SVMInventory");
                    xESvrAdmin.SetAttributeValue("lang", "en");
                    xESvrAdmin.SetAttributeValue("schemaVersion", "1.0");

                    // The device XML returned through strRetXML is converted into the new root
                    // element.
                    InvConvertors.OMEInvConvertor.DeviceConvertor(strRetXML, ref xESvrAdmin);
                    RollingLog.RollingTrace.TraceInformation("Device information retrieved succesfully");

                    m_invXML.Add(xESvrAdmin);

                    IsComplete = true;
                    m_currentStep++;
                    return true;
                }

            }
            catch (Exception ex)
            {
                RollingLog.RollingTrace.TraceError("Exception getting OME Inventory: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Queries "Device", then "SoftwareInventory", then "SoftwareInventoryOS", reusing
        /// strRetXML. Each converter appends into one element, and the counter rises after each
        /// stage, so with 5 steps the bar moves 20, 40, 60, 80. The element joins m_invXML only
        /// after all three succeed, so any failure leaves the document holding just its
        /// declaration.
        /// </summary>
        private bool GetOMEInventory()
        {
            m_currentStep = 1;
            try
            {
                RollingMessage = "Detecting OME installation...";
                string instPath = InvCollectors.OMEInventory.GetOMEInstallationPath();
                if (string.IsNullOrEmpty(instPath))
                {
                    RollingLog.RollingTrace.TraceError("No OME installation detected");
                    return false;
                }
                else
                {
                    string strRetXML = string.Empty;
                    RollingMessage = "Getting Device inventory...";
                    //Get Device details
                    if (!InvCollectors.OMEInventory.GetOMEData("Device", instPath, ref strRetXML))
                    {
                        RollingLog.RollingTrace.TraceError("Could not get Device data from OME");

                        //if credentials are not being passed, give the user an opportunity to enter credentials
                        var cont = new DialogBox();
                        cont.Title = "Torritix OME User Credentials";
                        cont.EnableDoNotShowThisAgain = false;
                        cont.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                        cont.ResizeMode = System.Windows.ResizeMode.NoResize;
                        cont.IconType = IconType.None;
                        cont.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                        cont.VerticalContentAlignment = VerticalAlignment.Stretch;
                        cont.ShowInTaskbar = true;
                        var omecredentials = new QuabeDor.Dialog.OMEUserCredentials();
                        cont.MainContent = omecredentials;
                        var status = cont.ShowDialog();
                        if (status != true)
                        {
                            RollingLog.RollingTrace.TraceInformation("OME inventory: User canceled credential window");
                            return false;
                        }
                        OMEInventory.strUserName = omecredentials.UserName;
                        OMEInventory.strPassword = omecredentials.Password;
                        OMEInventory.strDomain = omecredentials.Domain;
                        //try again (with new credentials)
                        if (!InvCollectors.OMEInventory.GetOMEData("Device", instPath, ref strRetXML))
                        {
                            return false;
                        }
                    }

                    XElement xESvrAdmin = new XElement("SVMInventory");
                    xESvrAdmin.SetAttributeValue("lang", "en");
                    xESvrAdmin.SetAttributeValue("schemaVersion", "1.0");

                    InvConvertors.OMEInvConvertor.DeviceConvertor(strRetXML, ref xESvrAdmin);
                    RollingLog.RollingTrace.TraceInformation("Device information retrieved succesfully");
                    m_currentStep++;

                    //Get Software Inventory
                    RollingMessage = "Getting Software inventory...";
                    // strRetXML is overwritten here, so the device XML must already be converted.
                    if (!InvCollectors.OMEInventory.GetOMEData("SoftwareInventory", instPath, ref strRetXML))
                    {
                        RollingLog.RollingTrace.TraceError("Could not get Software inventory data from OME");
                        return false;
                    }

                    InvConvertors.OMEInvConvertor.SWInventoryConvertor(strRetXML, ref xESvrAdmin);
                    RollingLog.RollingTrace.TraceInformation("Software inventory information retrived succesfully");
                    m_currentStep++;

                    //get OS data
                    RollingMessage = "Getting OS inventory...";
                    // The OS data is the last query before the element is added to the document.
                    if (!InvCollectors.OMEInventory.GetOMEData("SoftwareInventoryOS", instPath, ref strRetXML))
                    {
                        RollingLog.RollingTrace.TraceError("Could not get OS inventory data from OME");
                        return false;
                    }

                    InvConvertors.OMEInvConvertor.OSInventoryConvertor(strRetXML, ref xESvrAdmin);
                    RollingLog.RollingTrace.TraceInformation("OS information retrieved succesfully");
                    m_currentStep++;

                    m_invXML.Add(xESvrAdmin);
                    RollingLog.RollingTrace.TraceInformation("OME inventory collection and conversion completed succesfully");
                    RollingTrace.TraceInformation(m_invXML.ToString());
                    IsComplete = true;
                    m_currentStep++;

                    return true;
                }

            }
            catch (Exception ex)
            {
                RollingLog.RollingTrace.TraceError("Exception getting OME Inventory: " + ex.Message);
            }
            return false;
        }

        #region PleaseWaitViewModelBase Members

        public override string Title
        {
            get { return title; }
        }

        public override string GeneralMessage
        {
            get { return "Please wait while getting inventory ..."; }
        }

        public override string RollingMessage
        {
            get { return currentMessage; }
            set
            {
                currentMessage = value;
                OnPropertyChanged("RollingMessage");
            }
        }
        public override int ProgressValue
        {
            get { return m_current; }
            set
            {
                m_current = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        public override bool IsComplete
        {
            get
            {
                return isComplete;
            }
            set
            {
                isComplete = value;
                OnPropertyChanged("IsComplete");
            }
        }

        public override void Cancel()
        {

            currentMessage = "Aborting operation...";
            if (OMEInventoryThread != null && OMEInventoryThread.IsAlive)
            {
                OMEInventoryThread.Abort();
            }

        }

        public override void Execute()
        {
            OMEInventoryThread.Start();
            dispatcherTimer.Start();
        }

        public override void AlternateAction()
        {

        }

        public override void Undo()
        {
        }

        /// <summary>
        /// Unlike the Spectre handler, it uses only the step counters set by the worker.
        /// </summary>
        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            RollingMessage = currentMessage;
            if (!isComplete)
            {
                ProgressValue = m_currentStep * 100 / m_totalSteps;
            }
            else
            {
                RollingMessage = currentMessage;
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }

        #endregion

        /// <summary>
        /// Filled through the ref argument of GetInventoryXML by the web-data methods.
        /// </summary>
        public bool Authenticated
        {
            get { return m_bAuthenticated; }
        }

        /// <summary>
        /// Never stops the timer itself. It always ends by setting IsComplete, so the tick handler
        /// closes the dialog on success and failure alike, and a failure shows only as bError with
        /// InvXML left null.
        /// </summary>
        private void GetOMEWebDataWithCurrentCredentials()
        {
            m_currentStep = 1;
            currentMessage = "Retrieving inventory from server...";
            OMESvcInventory omeInv = new OMESvcInventory();
            XElement xnodeInv = omeInv.GetInventoryXML(m_strOMEHost, ref m_bAuthenticated);
            if (xnodeInv != null)
            {
                // Serialising and re-parsing gives a new document built from the returned
                // element's text.
                InvXML = XDocument.Parse(xnodeInv.ToString());
            }
            else
                bError = true;
            m_currentStep++;
            IsComplete = true;  
        }

        /// <summary>
        /// Same flow as GetOMEWebDataWithCurrentCredentials, but passes the stored user, domain and
        /// password.
        /// </summary>
        private void GetOMEWebDataForNewUser()
        {
            m_currentStep = 1;
            currentMessage = "Retrieving inventory from server...";
            OMESvcInventory omeInv = new OMESvcInventory();
            XElement xnodeInv = omeInv.GetInventoryXML(m_strOMEHost, m_strUsername, m_strDomain, m_password, ref m_bAuthenticated);
            if (xnodeInv != null)
            {
                InvXML = XDocument.Parse(xnodeInv.ToString());
            }
            else
                bError = true;
            m_currentStep++;
            IsComplete = true;
        }

    }
}
