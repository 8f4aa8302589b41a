/*
 * Imports a set of files as components into the selected repository on a background thread, while
 * a timer-driven please-wait dialog shows the progress and then a summary report. Execute starts
 * the worker thread and the base class's dispatcher timer together. The worker writes
 * currentMessage, the per-file counter and the completed and failed name lists. Each timer tick
 * reads these to update the message and progress bar, and closes the dialog once the counter
 * passes the file count or the thread has ended. Cancel sets an abort flag that the loop checks
 * between files. StatusIcon, StatusMessage and ReportBody summarise the two lists afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using RepositoryManager.Utilities;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace QuabeDor.Dialogs
{
    public class AddComponentPleaseWaitViewModel : PleaseWaitViewModelBase, IReportViewModel
    {
        #region Fields

        /// <summary>
        /// Shared by Title and ReportTitle, so the dialog and the report carry the same heading.
        /// </summary>
        private const string title = "Adding Components to Repository";
        /// <summary>
        /// Written by the worker thread and by Cancel without notification; the timer tick copies
        /// it into RollingMessage, so the change notification is raised from the tick.
        /// </summary>
        private string currentMessage;
        private int m_current;
        private bool isComplete;
        /// <summary>
        /// Names, without directory, of files whose import returned a status other than SUCCESS; a
        /// file whose import throws lands in neither list.
        /// </summary>
        private List<string> m_failed = new List<string>();
        private List<string> m_completed = new List<string>();
        private String[] m_strFiles;
        private Boolean m_bAbort;
        /// <summary>
        /// Starts true and is cleared by any failed or throwing import; ExecuteThread stores the
        /// final result of ImportComponents back here.
        /// </summary>
        private Boolean m_bStatus = true;
        private String m_strError;
        private Thread importthread;
        /// <summary>
        /// One-based number of the file in progress. After the loop has run over n files it holds n
        /// + 1, which is what the timer tick tests for completion. An abort or an exception leaves
        /// it lower, and the tick then relies on the thread having ended.
        /// </summary>
        private int m_currentComponent = 1;
        #endregion

        #region Constructor

        public AddComponentPleaseWaitViewModel(String[] arrFiles)
        {
            m_strFiles = arrFiles;
            // The thread is only created here and Execute starts it; a Thread object can be
            // started once, so each instance runs its import once.
            this.importthread = new Thread(ExecuteThread); 
        }

        #endregion

        #region Private Methods

        private void ExecuteThread()
        {
             // Runs on the worker thread; the overall result lands in m_bStatus for reading after
             // the thread ends.
             m_bStatus = ImportComponents(m_strFiles, ref m_strError);
        }

        private Boolean ImportComponents(String[] arrDupFileNames, ref String strError)
        {
            // Read on the worker thread when it starts. It is passed by ref to every import, so if
            // ImportComponent replaces the reference, the next file is imported into the
            // replacement.
            IRepository selectedRepository = LoadedRepositories.SelectedRepository;

            // With no array nothing is imported and false is returned; both lists stay empty.
            if (arrDupFileNames == null)
            {
                return false;
            }

            Interfaces.Applications.IController controller = Utility.CreateController();
            try
            {
				IStatus status;
                foreach (String strFile in arrDupFileNames)
                {
                    // Built before the import call, so the dialog names the file in progress. For
                    // three files the second pass shows "Processing component 2 of 3 : " followed
                    // by that file's name.
                    this.currentMessage = string.Format("Processing component {0} of {1} : {2}", m_currentComponent, arrDupFileNames.Count(), Path.GetFileName(strFile));

                    status = controller.ImportComponent(strFile, ref selectedRepository);
                    // Advanced after every import, whether it succeeded or not, so it counts files
                    // attempted rather than files imported.
                    m_currentComponent++;

                    if (status.Status != Interfaces.Applications.Objects.eStatus.SUCCESS)
                    {
                        m_failed.Add(Path.GetFileName(strFile));
                        m_bStatus = false;
                    }
                    else
                    {
                        m_completed.Add(Path.GetFileName(strFile));
                    }
                        
                    // Checked only after the current file finishes, so an abort takes effect
                    // between files, and the file just processed is already in one of the lists.
                    if (m_bAbort == true)
                    {
                        break;
                    }
                }
            }
            catch
            {
                // An exception from any import ends the whole loop; the remaining files are
                // recorded in neither list.
                m_bStatus = false;
            }
            return m_bStatus;
        }

        #endregion


        #region PleaseWaitViewModelBase implemenation
        public override string Title
        {
            get { return title; }
        }

        public override string GeneralMessage
        {
            get { return "Please wait while components are being added ..."; }
        }

        public override String RollingMessage
        {
            get { return this.currentMessage; }
            set
            {
                currentMessage = value; 
                OnPropertyChanged("RollingMessage");
            }
        }

        public override int ProgressValue
        {
            get { return this.m_current; }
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

        /// <summary>
        /// Publishes nothing itself; the next tick copies the new message, and a dead thread makes
        /// that tick close the dialog.
        /// </summary>
        public override void Cancel()
        {
            currentMessage = "Aborting operation...";
            this.m_bAbort = true;
            if (importthread != null && importthread.IsAlive)
            {
                // A still-running worker is aborted at once instead of waiting for the flag check
                // between files.
                importthread.Abort();
            }
        }

        public override void Execute()
        {
            // The import thread starts first, then the timer that polls it.
            importthread.Start();
            dispatcherTimer.Start();
        }

        public override void AlternateAction()
        {
        }

        public override void Undo()
        {
        }
        #endregion    
  
        #region Abstract base class Implementation

        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            // Copies the worker's latest message to the bound property on every tick, not only at
            // completion.
            this.RollingMessage = currentMessage;
            // Completion is judged by the counter or by the thread ending; with an empty
            // file array the first tick closes the dialog.
            if (m_currentComponent > m_strFiles.Count() || !importthread.IsAlive)
            {
                this.RollingMessage = currentMessage;
                // The field is set directly, so no IsComplete change notification is raised before
                // the close request.
                this.isComplete = true;
                dispatcherTimer.Stop();
                base.OnRequestClose();
                return;
            }
            
            if (m_strFiles.Count() != 0)
            {
                // Integer percentage of the counter minus 2. With 4 files and the counter at 3,
                // this gives 300 / 4 - 2 = 73; with 1 file at counter 1 it gives 98.
                this.ProgressValue = (m_currentComponent * 100 / m_strFiles.Count()) - 2;
            }
        }
        #endregion
        #region IReportViewModel implementation

        public String ReportTitle
        {
            get { return title; }
        }

        /// <summary>
        /// The explicit interface member forwards to the public ReportBody, so both routes produce
        /// the same text.
        /// </summary>
        String IReportViewModel.ReportBody { get { return ReportBody; } set { ReportBody = value; } }

        public String StatusIcon
        {
            get
            {
                // An abort gives the warning icon whatever the lists hold.
                if (m_bAbort)
                {
                    return SimpleReport.STATUS_ICON_WARNING;
                }
                else
                {
                    // Mixed results give a warning and successes alone give success. No successes
                    // at all, including a run with no files, give failure.
                    if (m_completed.Count > 0 && m_failed.Count > 0)
                        return SimpleReport.STATUS_ICON_WARNING;
                    else if(m_completed.Count > 0)
                        return SimpleReport.STATUS_ICON_SUCCESS;
                    else
                        return SimpleReport.STATUS_ICON_FAILURE;
                }
            }
        }

        public String StatusMessage
        {
            get 
            {
                if (m_bAbort)
                {
                    return "DUP File(s) import aborted";
                }
                else
                {
                    if (m_completed.Count > 0 && m_failed.Count > 0)
                        return "Some DUP File(s) failed to import";
                    else if (m_completed.Count > 0)
                        return "DUP File(s) Imported sucessfully";
                    else
                        return "DUP File(s) failed to import";
                    
                }
            }
        
        }

        public String ReportBody
        {
            get
            {
                // The count is taken against the full file array. For example, with 5 files, two
                // successes and one failure before an abort, the text reads "2 of 5 DUPs
                // imported", lists three names and leaves two files unmentioned.
                String strMessage = String.Format("{0} of {1} DUPs imported\n\n", m_completed.Count, m_strFiles.Count());
               
                if (m_completed.Count > 0)
              {
                    strMessage += "DUP File(s) imported successfully:\n";
                    foreach (String strFile in m_completed)
                    {
                        strMessage = strMessage + strFile + "\n";
                    }
                }
                if (m_failed.Count > 0)
                {
                    strMessage += "\nDUP File(s) failed to import:\n";
                    foreach (String strFile in m_failed)
                    {
                        strMessage = strMessage + strFile + "\n";

                    }
                }
                return strMessage;
            }                
            // Assignments are ignored; the body is always rebuilt from the lists.
            set
            {
            }
        }
        #endregion
    }
}
