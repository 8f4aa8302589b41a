/*
 * Runs the inventory compliance comparison behind a please-wait dialog. Each constructor checks
 * its input and creates an STA worker thread without starting it. Execute starts both the thread
 * and the polling timer. The worker configures the InvCompliance object, runs
 * CreateCompliantUpdates, and copies back its result text and new IDs. Meanwhile each timer tick
 * reads InvCompliance's CurrentSystem and RollingText to drive the progress bar. When the worker
 * ends it sets bError and isComplete and raises RequestClose, and the report properties then read
 * InvCompliance's host error list.
 */
namespace QuabeDor.Dialogs
{
    using System;
    using System.Collections.Generic;
    using InvConvertors;
    using Interfaces.Applications.Objects;
    using System.Windows;
    using System.Threading;
    using System.Xml.Linq;
    using RollingLog;

    /// <summary>
    /// Runs the inventory compliance comparison on a worker thread and builds a report from the
    /// result and any host errors.
    /// </summary>
    public class InvCompliancePleaseWaitViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        /// <summary>
        /// These lists stay empty unless a run gets as far as copying InvCompliance's lists; after
        /// that they hold InvCompliance's own list objects.
        /// </summary>
        public List<Guid> NewBundleIds = new List<Guid>();
        public List<Guid> NewComponentIds = new List<Guid>();
        /// <summary>
        /// Merge variant: currentRepo supplies the output name and description, and becomes the
        /// existing repository when bMergeToExisting is true. m_merge and m_bOnlyWindows are stored
        /// before the null check, unlike the other constructor.
        /// </summary>
        public InvCompliancePleaseWaitViewModel(XDocument InvXML, IRepository inputRepo, string bundleHeader, IRepository currentRepo,
            bool bGetAllDeviceUdpates, bool bMergeToExisting, bool OnlyWindows)
        {
            m_merge = bMergeToExisting;
            m_bOnlyWindows = OnlyWindows;
            // With missing input, no thread is created and bError is set, so Execute does nothing.
            if (InvXML == null || inputRepo == null)
            {
                this.bError = true;
                return;
            }
            // The thread is only created here; Execute starts it.
            ComplianceThread = new System.Threading.Thread(this.LaunchCompliantModule);
            ComplianceThread.SetApartmentState(ApartmentState.STA);
            m_invXML = InvXML;
            mrepo = inputRepo;

            // Progress is a percentage, so the step count is fixed at 100 and the zero check after
            // it is never taken.
            m_totalSteps = 100;
            mbUseBaseline = bGetAllDeviceUdpates;

            if (m_totalSteps == 0)
            {
                this.bError = true;
                return;
            }
            m_currentRepo = currentRepo;
            // currentRepo must not be null here; it is also used as the target repository when
            // merging.
            mReponame = currentRepo.Name;
            mbundleHader = bundleHeader;
            mRepoDesc = currentRepo.Description != null ? currentRepo.Description : string.Empty;
        }
        /// <summary>
        /// Non-merge variant: m_merge stays false and m_currentRepo stays null, so
        /// GetCompliantUpdates always builds a new repository named repoName. A null repoDesc is
        /// stored as an empty string.
        /// </summary>
        public InvCompliancePleaseWaitViewModel(XDocument InvXML, IRepository inputRepo, string bundleHeader,
            string repoName, string repoDesc, bool bGetAllDeviceUdpates, bool OnlyWindows)
        {
            if (InvXML == null || inputRepo == null)
            {
                this.bError = true;
                return;
            }
            ComplianceThread = new System.Threading.Thread(this.LaunchCompliantModule);
            ComplianceThread.SetApartmentState(ApartmentState.STA);
            m_invXML = InvXML;
            mrepo = inputRepo;

            m_totalSteps = 100;
            mbUseBaseline = bGetAllDeviceUdpates;
            m_bOnlyWindows = OnlyWindows;

            if (m_totalSteps == 0)
            {
                this.bError = true;
                return;
            }
            mReponame = repoName;
            mbundleHader = bundleHeader;
            mRepoDesc = repoDesc != null ? repoDesc : string.Empty;
        }

        /// <summary>
        /// Runs on ComplianceThread. RequestClose is raised from this worker thread, so a handler
        /// that touches the dialog must marshal to its dispatcher.
        /// </summary>
        private void LaunchCompliantModule()
        {
            // A null output repository, including one caused by an exception, is reported as an
            // error.
            m_bStatus = GetCompliantUpdates() != null ? true : false;
            if (!m_bStatus)
            {
                bError = true;
            }
            else
            {
                bError = false;
            }

            isComplete = true;
            dispatcherTimer.Stop();
            OnRequestClose();
            return;
        }

        private IRepository GetCompliantUpdates()
        {
            // Ticks overwrite this with InvCompliance.CurrentSystem, so this value only matters
            // until the first tick.
            m_currentStep = 1;

            try
            {
                if (m_merge)
                {
                    // The settings are held on the shared InvCompliance object and must be set
                    // before CreateCompliantUpdates, which reads them.
                    InvCompliance.SetUseExistingRepository = true;
                    InvCompliance.InputRepository = m_currentRepo;
                }
                else
                {
                    InvCompliance.SetUseExistingRepository = false;
                }

                InvCompliance.OnlyWindowsBundles = m_bOnlyWindows;

                // A null return counts as failure in LaunchCompliantModule just as an exception
                // does.
                outputRepository = InvCompliance.CreateCompliantUpdates(m_invXML, mrepo, mbundleHader, mReponame, mRepoDesc, mbUseBaseline);
                ReportText = InvCompliance.ResultText;
                NewBundleIds = InvCompliance.NewBundleIds;
                NewComponentIds = InvCompliance.NewComponentIds;
            }
            catch (Exception ex)
            {
                // outputRepository is not assigned on this path, so it keeps whatever value it
                // held before this call.
                RollingTrace.TraceError("Exception getting compliant updates: " + ex.Message);
                return null;
            }
            return outputRepository;
        }

        #region PleaseWaitViewModelBase

        private const string title = "Comparing updates...";

        public override string Title
        {
            get
            {
                return title;
            }
        }

        public override string GeneralMessage
        {
            get
            {
                return "Please wait while comparing updates ...";
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged so PleaseWaitForm's binding picks up each new text.
        /// </summary>
        public override string RollingMessage
        {
            get
            {
                return currentMessage;
            }

            set
            {
                currentMessage = value;
                OnPropertyChanged("RollingMessage");
            }

        }

        public override int ProgressValue
        {
            get
            {
                return m_current;
            }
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
                return this.isComplete;
            }

            set
            {
                this.isComplete = value;
                OnPropertyChanged("IsComplete");
            }

        }
        /// <summary>
        /// currentMessage is written without a change notification. While the work is incomplete,
        /// the next tick replaces RollingMessage with InvCompliance.RollingText anyway.
        /// </summary>
        public override void Cancel()
        {
            currentMessage = "Aborting operation...";

            if (ComplianceThread != null && ComplianceThread.IsAlive)
                ComplianceThread.Abort();
        }

        /// <summary>
        /// A Thread can be started only once, so a second call on the same instance throws
        /// ThreadStateException.
        /// </summary>
        public override void Execute()
        {
            if (ComplianceThread != null)
            {
                ComplianceThread.Start();
                dispatcherTimer.Start();
            }
        }

        /// <summary>
        /// Executes the alternate action.
        /// </summary>
        public override void AlternateAction()
        {
        }

        /// <summary>
        ///  Not Called.
        /// </summary>
        public override void Undo()
        {
        }
        /// <summary>
        /// Runs on the dispatcher thread every 100 ms. It reads InvCompliance before checking
        /// isComplete, so the last progress text is refreshed even on the closing tick.
        /// </summary>
        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            // Progress and text are read from the shared InvCompliance object while the worker is
            // running.
            m_currentStep = InvCompliance.CurrentSystem;
            RollingMessage = InvCompliance.RollingText;
            
            if (isComplete == false)
            {
                if (m_totalSteps != 0)
                {
                    // m_totalSteps is 100, so the current system value is shown directly as a
                    // percentage.
                    ProgressValue = m_currentStep * 100 / m_totalSteps;
                }
                else
                {
                    dispatcherTimer.Stop();
                    OnRequestClose();
                }
            }
            else
            {
                RollingMessage = currentMessage;
                dispatcherTimer.Stop();
                OnRequestClose();
            }

            return;
        }

        #endregion PleaseWaitViewModelBase

        #region IReportViewModel

        /// <summary>
        /// Plain storage with an empty default; the caller sets the title before showing the
        /// report.
        /// </summary>
        public string ReportTitle
        {
            get
            {
                return m_strReportTitle;
            }
            set
            {
                m_strReportTitle = value;
            }
        }

        /// <summary>
        /// The getter has a side effect: it moves the host errors into the report text once and
        /// clears the list. A second read returns the same text without repeating them.
        /// </summary>
        public string ReportBody
        {
            get
            {
                string body = "\n" + "List of hosts with errors: " + "\r\n" + "\r\n";
                // The header line is added only when there are host errors.
                if (InvCompliance.HostErrorlist.Count > 0)
                {
                    // Each entry uses element 0 as the host and element 1 as the error. For
                    // example, ["HostA", "Timeout"] appends "Host: HostA\nError: Timeout" followed
                    // by two line breaks.
                    foreach (string[] list in InvCompliance.HostErrorlist)
                    {
                        body += "Host: " + list[0] + "\n";
                        body += "Error: " + list[1] + "\r\n" + "\r\n";
                    }
                    InvCompliance.HostErrorlist.Clear();
                    // The appended text goes onto whatever ReportBody's setter stored, or onto the
                    // empty default. InvCompliance.ResultText is kept in the ReportText field and
                    // is not part of this body unless the caller assigns it here.
                    m_strReportText += body;
                }                

                return m_strReportText;
            }
            set
            {
                m_strReportText = value;
            }
        }

        public string StatusIcon
        {
            get
            {
                // Any pending host error raises the severity to Warning. Read StatusIcon before
                // ReportBody, because reading ReportBody clears the list.
                if (InvCompliance.HostErrorlist.Count > 0)
                {
                    // This overwrites m_ReportSeverity, so the severity stays Warning on later
                    // reads even after ReportBody has cleared the list.
                    m_ReportSeverity = ReportSeverityType.Warning;
                }
                switch (m_ReportSeverity)
                {
                    case ReportSeverityType.Success:
                        return "/QuabeDor;Component/Dialog/Images/alertSuccess.png";

                    case ReportSeverityType.Information:
                        return "/QuabeDor;Component/Dialog/Images/alertInformation.png";

                    case ReportSeverityType.Warning:
                        return "/QuabeDor;Component/Dialog/Images/alertCaution.png";

                    case ReportSeverityType.Error:
                        return "/QuabeDor;Component/Dialog/Images/alertFailure.png";

                    // An unknown severity shows no icon.
                    default:
                        return String.Empty;
                }
            }
        }

        /// <summary>
        /// Holds one of the ReportSeverityType constants; a value outside them makes StatusIcon
        /// return an empty string.
        /// </summary>
        public int ReportSeverity
        {
            get
            {
                return m_ReportSeverity;
            }
            set
            {
                m_ReportSeverity = value;
            }
        }

        public string StatusMessage
        {
            get
            {
                return m_strReportStatusMessage;
            }
            set
            {
                m_strReportStatusMessage = value;
            }
        }

        #endregion IReportViewModel

        #region Private Members

        private string currentMessage;
        private bool isComplete;
        /// <summary>
        /// Public so the caller can read the outcome after the dialog closes. It is true when the
        /// input was missing or the compliance run produced no repository.
        /// </summary>
        public bool bError;
        private Thread ComplianceThread;
        private int m_current = 0;
        private XDocument m_invXML;

        private IRepository mrepo;
        /// <summary>
        /// The repository returned by the last successful CreateCompliantUpdates call; it stays
        /// null if no run has succeeded.
        /// </summary>
        public IRepository outputRepository;
        private string mbundleHader;
        private string mReponame = String.Empty;
        private string mRepoDesc;
        private bool mbUseBaseline;
        private bool m_bOnlyWindows;

        private int m_currentStep = 1;
        /// <summary>
        /// Both constructors replace this with 100 once the input check passes. The default only
        /// remains on the missing-input path, where no thread or tick uses it.
        /// </summary>
        private int m_totalSteps = 5;
        private bool m_bStatus = true;

        /// <summary>
        /// Starts at Success, so StatusIcon shows the success icon unless a caller changes the
        /// severity or host errors are pending.
        /// </summary>
        private int m_ReportSeverity = ReportSeverityType.Success;
        private bool m_merge;
        private IRepository m_currentRepo;

        private string m_strReportTitle = String.Empty;
        private string m_strReportText = String.Empty;
        private string m_strReportStatusMessage = String.Empty;
        /// <summary>
        /// Filled from InvCompliance.ResultText after CreateCompliantUpdates returns; it stays
        /// empty on failure.
        /// </summary>
        public string ReportText = String.Empty;

        #endregion Private Members
    }
}
