/*
 * Hosts the accept or reject choice for a job's certificate warnings inside a dialog window, and
 * reports the outcome through FCViewModel.Acceptance and Cancelled. The host window is found on
 * Loaded, and its Closed event sets Cancelled unless the Accept or Reject button closed it, so
 * callers read both fields after the window returns. Rejecting first asks for confirmation, then
 * deletes the output files that the job database lists for jobid.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Torritix.LORMETO.UI.ViewModel;
using DownloadManager;

namespace Torritix.LORMETO.UI.View
{
    public partial class FileCertificateAcceptance : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// True when the window closed without Accept or Reject, for example from the title bar;
        /// only Closedwindow sets it.
        /// </summary>
        public bool Cancelled = false;
        /// <summary>
        /// The button handlers set this just before closing, so Closedwindow can tell a button
        /// close from any other close.
        /// </summary>
        private bool bNotButtonClose = false;

        private Window _window;
        private Guid jobid;
        public FileCertViewModel FCViewModel = new FileCertViewModel();

        /// <summary>
        /// Constructor
        /// </summary>
        public FileCertificateAcceptance(Guid jobID)
        {
            this.InitializeComponent();
            this.DataContext = FCViewModel;
            this.jobid = jobID;

            this.Loaded += FileCertificateAcceptance_Loaded;
        }

        private void Accept_Click(Object sender, RoutedEventArgs e)
        {
            FCViewModel.Acceptance = true;
            this.bNotButtonClose = true;
            // _window is assigned in the Loaded handler, so both buttons depend on Loaded having
            // run first.
            this._window.Close();
        }
        private void Reject_Click(Object sender, RoutedEventArgs e)
        {
            // Answering No leaves the dialog open and the files untouched.
            if (ControlLibrary.Controls.Dialog.Torritix_MessageBox.Show("Rejecting this job will delete all the files created by the job.\nDo you want to continue?", "Delete job output", MessageBoxButton.YesNo, MessageBoxImage.Warning) ==
                MessageBoxResult.Yes)
            {
                //Delete downloaded files
                DeleteFiles();
                FCViewModel.Acceptance = false;
                this.bNotButtonClose = true;
                this._window.Close();
            }
        }

        private void FileCertificateAcceptance_Loaded(Object sender, RoutedEventArgs eventArgs)
        {
            // get window
            this._window = Window.GetWindow(this);

            // Closed also fires for the buttons' own Close calls, which is why bNotButtonClose
            // must be set before those calls.
            _window.Closed += Closedwindow;
        }

        private void Closedwindow(Object sender, System.EventArgs e)
        {
            if (this.bNotButtonClose != true)
            {
                this.Cancelled = true;
            }

        }

        private void DeleteFiles()
        {
            try
            {
                // Job entries whose path starts with this folder, compared case-insensitively, are
                // skipped and left on disk.
                string m_rootPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)
                                    + "\\RepositoryManager\\FileStore";
                RMDataServiceLibrary.RMDatabase.Read.ReadDbJobs job = new RMDataServiceLibrary.RMDatabase.Read.ReadDbJobs();
                // Maps an id for each job output to its file or folder path.
                Dictionary<Guid, string> dictFiles = job.ReadJobFiles(this.jobid);

                foreach(var kvp in dictFiles)
                {
                    if (!kvp.Value.ToLower().StartsWith(m_rootPath.ToLower()))
                    {
                        RollingLog.RollingTrace.TraceInformation("Deleting job file: " + kvp.Value);
                        // GetAttributes throws for a missing path; that lands in the outer catch,
                        // which ends the loop, so later entries are not deleted.
                        System.IO.FileAttributes attr = System.IO.File.GetAttributes(kvp.Value);
                        if ((attr & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory)
                        {
                            // The recursive delete removes the folder and everything inside it.
                            System.IO.Directory.Delete(kvp.Value, true);
                        }
                        else
                        {
                            if (System.IO.File.Exists(kvp.Value))
                            {
                                // This inner catch logs and moves on, so one failing file does not
                                // stop the rest of the list.
                                try
                                {
                                    System.IO.File.Delete(kvp.Value);
                                    //Also delete the .sign file if the file is a .bin
                                    if ((kvp.Value.ToLower().EndsWith(".bin")) && (System.IO.File.Exists(kvp.Value+".sign")))
                                        System.IO.File.Delete(kvp.Value + ".sign");

                                }
                                catch (Exception ex)
                                {
                                    RollingLog.RollingTrace.TraceWarning("Error deleting file: " + ex.Message);
                                };
                            }
                        }
                    }
                }

                
            }
            catch(Exception ex)
            {
                RollingLog.RollingTrace.TraceWarning("Error deleting job files: " + ex.Message);
            }
        }

    }
}
