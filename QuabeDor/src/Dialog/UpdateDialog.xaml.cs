/*
 * Shows the details of an available application update and, when the user confirms, downloads the
 * MSI into the Payloads folder and launches it. The Update click first checks that the application
 * is not busy, then starts an asynchronous download. A please-wait dialog runs on its own STA
 * thread and shares the view model and cancel flag with this control. When the download finishes,
 * the completion handler either starts the installer and ends this process, or shows a failure or
 * cancel report. StatusColor and StatusText turn ErrorSet and UpdateNeeded into display values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;
using ObteRel;
using QuabeDor.Dialogs;
using DownloadManager;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryManager.Utilities;
using RollingLog;

namespace QuabeDor.Dialog
{
    /// <summary>
    /// Interaction logic for UpdateDialog.xaml
    /// </summary>
    public partial class UpdateDialog : UserControl
    {
        /// <summary>
        /// Holds tokens for downloads still in progress. The completion handler removes successful
        /// ones and cleans up once the list is empty.
        /// </summary>
        private List<Token> m_pluginTokenList = new List<Token>();
        /// <summary>
        /// The downloaded MSI is stored here. The completion handler rebuilds the same path when it
        /// launches the installer.
        /// </summary>
        private string m_strPayloadfolder = Utility.GetAppDir() + @"\Payloads";
        RMLibrary.IRepositoryManagerInstaller repositoryInstaller;
        private Downloader m_downloader;
        private Token filetoken;

        public string m_rmProcessId { get; set; }
        public UpdateDialog()
        {
            repositoryInstaller = new RMLibrary.RepositoryManagerInstaller();
            InitializeComponent();

            // The mapping is case-sensitive: "false" or empty gives checked, while "False" or
            // "true" gives unchecked.
            if (string.IsNullOrEmpty(UserConfig.DoNotCheckUpdate) || UserConfig.DoNotCheckUpdate == "false")
            {
                futureUpdateChk.IsChecked = true;
            }
            else
            {
                futureUpdateChk.IsChecked = false;
            }
        }

        public bool UpdateNeeded
        {
            get { return updateNeeded; }
            set { updateNeeded = value; }
        }

        /// <summary>
        /// ErrorSet takes precedence over UpdateNeeded. For example, ErrorSet false and
        /// UpdateNeeded true gives "Caution", and ErrorSet true gives "Failure" whatever
        /// UpdateNeeded is.
        /// </summary>
        public string StatusColor
        {
            get
            {
                if (ErrorSet)
                {
                    return "Failure";
                }
                else
                {
                    if (UpdateNeeded)
                    {
                        return "Caution";
                    }
                    else
                    {
                        return "Success";
                    }
                }
            }
            // Assignments are ignored. The value is always computed from ErrorSet and
            // UpdateNeeded.
            set
            {
            }
        }

        public string StatusText
        {
            get
            {
                // Follows the same precedence as StatusColor, so each color pairs with one of the
                // three messages.
                if (ErrorSet)
                {
                    return "Failed checking for new updates";
                }
                else
                {
                    if (UpdateNeeded)
                    {
                        return "New Update available";
                    }
                    else
                    {
                        return "Torritix Repository Manager up-to-date";
                    }
                }
            }
            set
            {
            }
        }

        public bool ShowModal = false;
        public bool isCalledWithIn = false;

        private bool updateNeeded;
        public bool ErrorSet = false;

        public static ControlLibrary.Controls.Dialog.DialogBox HostDialog
        {
            get
            {
                ControlLibrary.Controls.Dialog.DialogBox HostDialog = new ControlLibrary.Controls.Dialog.DialogBox
                {
                    Title = "Application Update",
                    EnableDoNotShowThisAgain = false,
                    IconType = IconType.Information2,
                    ResizeMode = ResizeMode.NoResize,
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                    VerticalContentAlignment = VerticalAlignment.Stretch,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };

                return HostDialog;
            }
        }

        public void SetPropertiesForUpdateDialog(string versionToInstall, string releaseNotes, string installedVersion, string releaseDate, string fileLocation)
        {
            lblUpdateVersion.Text = versionToInstall;
            lblCurrentVersion.Text = installedVersion;
            lblReleaseDate.Text = releaseDate;
            lblLocation.Text = fileLocation;
            releaseNotesBlk.Text = releaseNotes;

            // Makes this control the binding source for its own properties, such as StatusColor
            // and StatusText.
            DataContext = this;
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            bool checkStatus = false;
            // When opened from inside the application, the full busy check runs, and that check
            // already includes the other-instance test. Otherwise only the other-instance test
            // runs, and it shows its own message.
            if (isCalledWithIn)
            {
                checkStatus = CheckIfSystemIsBusy();
            }
            else if (repositoryInstaller.IfAnyRmInstanceRunning())
            {
                checkStatus = true;
                Torritix_MessageBox.Show("Another instance of Repository Manager was detected.\n\nPlease close the other instance and retry update.",
                                      "Application Update", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // A non-modal host window is closed with a true result before the download starts. The
            // download and please-wait dialog continue without it.
            if (!ShowModal)
            {
                Window window = Window.GetWindow(this);
                if (window != null)
                {
                    window.DialogResult = true;
                }
            }

            // checkStatus true means busy, so the window is closed and nothing is downloaded.
            if (checkStatus == false)
            {
                DownloadAndInstallRMUpdate();
            }
            else
            {
                Window window = Window.GetWindow(this);
                if (window != null)
                {
                    window.DialogResult = true;
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Set by the please-wait thread when its dialog returns a non-true result.
        /// DisplayDownloadReport reads it to choose between the cancel report and the failure
        /// report.
        /// </summary>
        bool m_bcancel;
        //Handler to update download state upon download completion
        private void RMUpdate_DownloadCompleted(Token fileToken)
        {
            string fileName = string.Empty;
            try
            {
                // Lets the view model's timer tick see the finish and close the please-wait
                // dialog.
                if (m_ViewModel != null)
                {
                    m_ViewModel.UpdateDownloadCompleted = true;
                }

                if (fileToken.Result == Result.Success)
                {
                    m_pluginTokenList.Remove(fileToken);
                    // Cleanup waits until no tracked download remains. The please-wait thread is
                    // then stopped, and the downloader is dropped so the next update builds a new
                    // one.
                    if (m_pluginTokenList.Count == 0)
                    {
                        if (m_pwDialog != null)
                        {
                            m_pwDialog = null;
                            m_ViewModel = null;
                            if(m_pwThread != null && m_pwThread.IsAlive)
                            {
                                m_pwThread.Abort();
                                m_pwThread = null;
                            }
                        }
                        m_downloader = null;
                    }

                    
                    if (!string.IsNullOrEmpty(m_strPayloadfolder))
                    {
                        if (repositoryInstaller.MsiLocation.Contains("ftp.vendor-updates.example"))
                        {
                            string[] fileArray = repositoryInstaller.MsiLocation.Split('/');
                            fileName = fileArray[fileArray.Length - 1];
                        }
                        else
                        {
                            Uri filelocation = new Uri(repositoryInstaller.MsiLocation);
                             fileName = System.IO.Path.GetFileName(filelocation.LocalPath);
                        }
                       
                        var msiFilePath = Utility.GetAppDir() + @"\Payloads\" + fileName;
                        
                        // The installer is started only if no busy reason is found at this point,
                        // because state may have changed during the download.
                        if (!CheckIfSystemIsBusy())
                        {
                            //Start the msi as a separate process
                            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo 
                                                                    { FileName = msiFilePath, UseShellExecute = true, Arguments= "/qr" });
                            // Ends this process right after starting the installer. No later code,
                            // cleanup or finally block in this process runs.
                            System.Diagnostics.Process.GetCurrentProcess().Kill();
                        }
                    }
                }
                else
                {
                    //to show failure report
                    DisplayDownloadReport(fileToken.Message);
                }
            }
            catch (Exception e)
            {
                // Any failure while handling completion is logged and shown in a new ErrorDialog
                // window.
                RollingTrace.TraceError(e.Message);
                ControlLibrary.Controls.Dialog.DialogBox full_dialog_host = ErrorDialog.HostDialog;
                ErrorDialog dialogContent = new ErrorDialog(e.Message);
                full_dialog_host.MainContent = dialogContent;
                full_dialog_host.ShowDialog();
            }
        }

        private void DisplayDownloadReport(string strReportText)
        {
            // The view model was created by the please-wait thread, and m_bcancel comes from that
            // dialog's result.
            if (m_bcancel == true)
            {
                m_ViewModel.StatusIcon = SimpleReport.STATUS_ICON_WARNING;
                m_ViewModel.StatusMessage = "Torritix Repository Manager Update download status\n";
                m_ViewModel.ReportBody = "Download canceled";
            }
            else
            {
                m_ViewModel.StatusIcon = SimpleReport.STATUS_ICON_FAILURE;
                m_ViewModel.StatusMessage = "Downloading Torritix Repository Manager Update failed.\n";
                m_ViewModel.ReportBody = strReportText;
            }

            //cleanup
            m_downloader = null;

            // Invoke runs the report dialog on this control's dispatcher thread and waits until it
            // closes.
            this.Dispatcher.Invoke(
                System.Windows.Threading.DispatcherPriority.Normal,
                (Action)delegate()
                {
                    PleaseWaitReportDialog rpDialog = new PleaseWaitReportDialog(m_ViewModel);
                    rpDialog.ShowDialog();
                }
            );
        }

        private void RMUpdateDownloadCancelled(Token token)
        {
            // Only the Cancelled state is handled here: the token stops being tracked and the
            // downloader is told to cancel.
            if (token.Result == Result.Cancelled)
            {
                m_pluginTokenList.Remove(token);
                m_bcancel = false;

                if (m_downloader != null)
                {
                    m_downloader.Cancel();
                }
            }
        }

        private void DownloadAndInstallRMUpdate()
        {
            string rmUpdateErrorMessage = string.Empty;
            List<string> rmUpdateError = new List<string>();

            // Clears earlier MSI files first, so only the new payload is left in the folder.
            DeleteObsoleteMsiFiles(m_strPayloadfolder);
           
            string PreferredLocation = repositoryInstaller.MsiLocation;

            //add urls
            rmUpdateError.Add(PreferredLocation);

            // The downloader is created and its handlers attached only once, while m_downloader is
            // null. Later calls reuse it, so the handlers are not attached twice.
            lock (this)
            {
                if (m_downloader == null)
                {
                    ProtocolPolicy policy = new ProtocolPolicy();

                    m_downloader = new Downloader(policy, new Secure());
                    m_downloader.FileDownloadCompleted += new DownloadFileCompletedDelegate(RMUpdate_DownloadCompleted);
                    m_downloader.DownloadStateChangedEvent += new DownloadStateChangedDelegate(RMUpdateDownloadCancelled);
                }

                repositoryInstaller.CheckRmVersionSupported(ref rmUpdateErrorMessage);

                // Here we download the payload to payload folder and add the token to a list of update tokens
                var fileName = System.IO.Path.GetFileName(repositoryInstaller.MsiLocation);
                var targetLocation = m_strPayloadfolder;

                // For example, a location ending in "RM.msi" targets Payloads\RM.msi. With no file
                // name, the target is the folder itself.
                if (!string.IsNullOrEmpty(fileName))
                {
                    targetLocation = string.Format("{0}\\{1}", m_strPayloadfolder, fileName);
                }

                //need to download the payload
                filetoken = m_downloader.DownloadFileAsync(repositoryInstaller.MsiLocation, targetLocation);

                m_pluginTokenList.Add(filetoken);

                // WPF windows need an STA thread. The please-wait dialog blocks this separate
                // thread instead of the caller.
                m_pwThread = new System.Threading.Thread(LaunchPleaseWaitDialog);
                m_pwThread.SetApartmentState(System.Threading.ApartmentState.STA);
                m_pwThread.Start();
            }
        }

        /// <summary>
        /// Deletes only top-level *.msi files. A missing folder does nothing, and a file that
        /// cannot be deleted is logged and skipped.
        /// </summary>
        private void DeleteObsoleteMsiFiles(string m_strPayloadfolder)
        {
            if (Directory.Exists(m_strPayloadfolder))
            {
                string[] files = Directory.GetFiles(m_strPayloadfolder, "*.msi");

                for (int i = 0; i < files.Length; ++i)
                {
                    try
                    {
                        File.Delete(files[i]);
                    }
                    catch (Exception e)
                    {
                        RollingTrace.TraceError("Exception deleting MSI files from payload folder: " + e.Message);
                    }
                }
            }
        }

        private System.Threading.Thread m_pwThread = null;
        RMUpdateDownPleaseWaitViewModel m_ViewModel = null;
        PleaseWaitDialog m_pwDialog = null;
        private void LaunchPleaseWaitDialog()
        {
            try
            {
                // The view model polls the downloader for progress. The shared fields are assigned
                // here, on the dialog thread.
                m_ViewModel = new RMUpdateDownPleaseWaitViewModel(m_downloader, new Uri(repositoryInstaller.MsiLocation));
                m_pwDialog = new PleaseWaitDialog(m_ViewModel);

                m_ViewModel.ParentWindow = m_pwDialog;

                // ShowDialog blocks until the dialog closes. A false or null result counts as a
                // user cancel.
                bool bret = m_pwDialog.ShowDialog() == true;
                if (!bret)
                {
                    RollingTrace.TraceInformation("RM update download canceled");
                    m_bcancel = true;
                }
            }
            catch (Exception e)
            {
                // Failures are only logged, so m_bcancel stays unchanged.
                RollingTrace.TraceError("Exception while downloading file: " + e.Message);
            }
        }

        /// <summary>
        /// Returns true when the update must not proceed, either because at least one busy reason
        /// was found or because the check itself failed. All reasons are collected before the user
        /// sees a single message.
        /// </summary>
        bool CheckIfSystemIsBusy()
        {
            try
            {
                List<string> busyReasons = new List<string>();

                // Numbers each reason in the message. For example, pending changes, a plug-in
                // download and another instance give items 1, 2 and 3.
                int count = 1;
                string listOfPendingchangedRepositories = string.Empty;
                //---------RM Busy check for 'Pending changes'----------------
                if (!ChangedRepositories.IsEmpty() && LoadedRepositories.Repositories.Count > 0)
                {
                    // Lists each loaded repository that has unsaved changes, by name or by
                    // location when it has no name.
                    var Repos = (LoadedRepositories.Repositories.Values).Where(dr => ChangedRepositories.IsChangedRepository(dr)).ToList();

                    foreach (IRepository changedRepo in Repos)
                    {
                        if (!string.IsNullOrEmpty(changedRepo.Name))
                        {
                            listOfPendingchangedRepositories += changedRepo.Name;
                        }
                        else
                        {
                            listOfPendingchangedRepositories += changedRepo.Location;
                        }
                        listOfPendingchangedRepositories += "\n";
                    }
                    busyReasons.Add(string.Format("{0}. Unsaved repositories found:\n{1}Save them first before you install the new update.\n", count, listOfPendingchangedRepositories));
                    count++;
                }

                //-----------RM Busy check for 'Plug-in Download in Progress'--------------------
                if (Utilities.CheckNoOfThreadsSpawned.TasksRunning.Count > 0)
                {
                    // Only a running task of the plug-in download type counts as busy here.
                    var downloadInProgress = Utilities.CheckNoOfThreadsSpawned.TasksRunning.ContainsValue(Utilities.CheckNoOfThreadsSpawned.TypesOfTasks.PluginDownload);
                    if (downloadInProgress)
                    {
                        busyReasons.Add(string.Format("{0}. A plug-in download is in progress.\nPlease wait until the download is completed.\n", count));
                    }
                    count++;
                }

                //-----------RM Busy check for 'Other RM process'--------------------
                //if multiple instances of RM are running, show msg
                if (repositoryInstaller.IfAnyRmInstanceRunning())
                {
                    busyReasons.Add(string.Format("{0}. Another instance of Repository Manager was detected.\nPlease close the other instance and retry update.\n", count));
                }

                //-----------------Compile error msg which will be displayed to the User----------------
                if (busyReasons.Count > 0)
                {
                    System.Text.StringBuilder updateErrors = new System.Text.StringBuilder("The new update cannot be applied. Errors found:\n\n");
                    foreach (string busyReason in busyReasons)
                    {
                        updateErrors.AppendLine(busyReason);
                    }
                    Torritix_MessageBox.Show(updateErrors.ToString(), "Application Update", MessageBoxButton.OK, MessageBoxImage.Hand);
                }

                //--------------------Progress further only if no busy state found-------------------
                if (busyReasons.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                RollingTrace.TraceError(e.Message);
                ControlLibrary.Controls.Dialog.DialogBox full_dialog_host = ErrorDialog.HostDialog;
                ErrorDialog dialogContent = new ErrorDialog(e.Message);
                full_dialog_host.MainContent = dialogContent;
                full_dialog_host.ShowDialog();
                // An exception is treated as busy, so the update is blocked rather than started.
                return true;
            }
            return false;
        }

        private void futureUpdateChk_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same inverted setting as the constructor: checked stores "false".
            if (futureUpdateChk.IsChecked.Value)
            {
                UserConfig.DoNotCheckUpdate = "false";
            }
            else
            {
                UserConfig.DoNotCheckUpdate = "true";
            }
        }
    }
}
