/*
 * Saves a repository to a target through LoadSaveReceiver and also acts as the download manager
 * for that save, passing each progress, error, retry and cancel call to the same receiver
 * instance. The public Execute runs the save on a background thread and returns at once, while the
 * explicit ICommand.Execute runs it on the calling thread. Both copy ParentWindow into the
 * receiver first, so it must be set before either is called. The receiver's DownloadCompleted
 * event is raised again as this class's own event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;
using DownloadManager;

namespace RepositoryController.Commands
{
    public class Save : IAdvancedCommand, ICommand, IDownloadManager
    {
        private readonly LoadSaveReceiver loadSaveReceiver;
        private IRepository m_repository;
        private readonly string m_strTarget;
        private readonly ProtocolPolicy m_policy;
        private readonly bool m_bFlattenFileStructure;

        private Thread saveThread;

        public object ParentWindow;

        public Save(string strTarget, IRepository repository, ProtocolPolicy policy, bool bFlattenFileStructure)
        {
            loadSaveReceiver = new LoadSaveReceiver();

            m_repository = repository;
            m_policy = policy;
            // The thread is built once here, so the public Execute can start it only once per
            // instance; a second Start throws ThreadStateException.
            saveThread = new Thread(SaveExecThread);

            m_bFlattenFileStructure = bFlattenFileStructure;
            m_strTarget = strTarget;
            
            // Subscribing in the constructor means completion is passed on whichever Execute path
            // runs the save.
            loadSaveReceiver.DownloadCompleted += loadSaveReceiver_DownloadCompleted;
        }

        private void loadSaveReceiver_DownloadCompleted(IStatus status)
        {
            // The event is raised asynchronously for each subscriber, so handlers run off the
            // receiver's thread.
            DownloadCompleted.BeginInvokeEach(status);
        }

        #region ICommand Members

        public IStatus Execute()
        {
            loadSaveReceiver.ParentWindow = ParentWindow;
            saveThread.Start();
            // Success here only means the thread was started; the receiver's own result from Save
            // is not returned on this path.
            return new CommandStatus(Interfaces.Applications.Objects.eStatus.Success, "Download components started.");
        }
        void SaveExecThread()
        {
            loadSaveReceiver.Save(m_strTarget, m_repository, m_bFlattenFileStructure);
        }
        /// <summary>
        /// Calls made through the ICommand interface (the controllers) save on the calling thread
        /// and return once the downloads have started; completion is reported through
        /// DownloadCompleted.
        /// </summary>
        IStatus ICommand.Execute()
        {
            loadSaveReceiver.ParentWindow = ParentWindow;
            // Here the receiver's status is returned directly, unlike the threaded public Execute.
            return loadSaveReceiver.Save(m_strTarget, m_repository, m_bFlattenFileStructure);
        } 

        #endregion

        /// <summary>
        /// Static helper usable without a Save instance; it hands the call to the receiver's static
        /// method.
        /// </summary>
        public static string GenerateRepositoryDirectory(string strTargetDirectory, DataSet dsRepository)
        {
            return LoadSaveReceiver.GenerateRepositoryDirectory(strTargetDirectory, dsRepository);
        }

        public event DownloadCompletedDelegate DownloadCompleted;

        public static Dictionary<String, String> ComponentToFullPathDictionary(Dictionary<IComponent, String> dicInput)
        {
            return LoadSaveReceiver.ComponentToFullPathDictionary(dicInput);
        }

        /// <summary>
        /// Returns this object, since the class implements IDownloadManager itself by passing each
        /// call to the receiver.
        /// </summary>
        public IDownloadManager DownloadManager
        {
            get
            {
                return this;
            }
        }

        public IStatus GetTokenStatus(Token token)
        {
            return loadSaveReceiver.GetTokenStatus(token);
        }

        public void SetTotalDownloads(int iFilesCount)
        {
            loadSaveReceiver.SetTotalDownloads(iFilesCount);
        }

        public void SetCurrentDownloads(int iFilesCount)
        {
            loadSaveReceiver.SetCurrentDownloads(iFilesCount);
        }

        public void SetError(bool bError)
        {
            loadSaveReceiver.SetError(bError);
        }

        public void SetErrorMessage(string strError)
        {
            loadSaveReceiver.SetErrorMessage(strError);
        }

        public void SetListOfDownloadFiles(Dictionary<string, string> hashListOfDownloadFiles)
        {
            loadSaveReceiver.SetListOfDownloadFiles(hashListOfDownloadFiles);
        }

        public void CancelDownload()
        {
            loadSaveReceiver.CancelDownload();
        }

        public List<String> FailedFiles
        {
            get
            {
                return new List<String>();
            }
        }

        public int TotalDownloads
        {
            get
            {
                return loadSaveReceiver.TotalDownloads;
            }
        }

        public int CurrentDownloads
        {
            get
            {
                return loadSaveReceiver.CurrentDownloads;
            }
        }

        public bool CheckError
        {
            get
            {
               return loadSaveReceiver.CheckError;
            }
        }

        public String GetLastErrorMessage()
        {
            return loadSaveReceiver.GetLastErrorMessage();
        }

        public void DownloadFiles()
        {
            loadSaveReceiver.DownloadFiles();
        }


        public Dictionary<IFileAsset, String> Errors
        {
            get { return loadSaveReceiver.Errors; }
        }

        /// <summary>
        /// Retry and Ignore identify the file to the receiver by the asset's FullPath, not by the
        /// asset object.
        /// </summary>
        public void Retry(IFileAsset component)
        {
           loadSaveReceiver.Retry(component.FullPath);
        }

        public void Ignore(IFileAsset component)
        {
            loadSaveReceiver.Ignore(component.FullPath);
        }

        public IStatus AlternateAction()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The receiver is told to cancel before the thread is stopped; the thread is aborted only
        /// if the public Execute started it and it is still running.
        /// </summary>
        public IStatus Cancel()
        {
            loadSaveReceiver.CancelDownload();
            
            if(saveThread.IsAlive)
                saveThread.Abort();

            return new CommandStatus( eStatus.Success );
        }


        public IStatus Undo()
        {
            throw new NotSupportedException();
        }


        public IProgress GetProgress()
        {
            return loadSaveReceiver.GetCurrentDownloadMessage();
        }

        public IReport GetReport()
        {
            return loadSaveReceiver.GetSaveReport();
        }
    }
}
