/*
 * Moves the FileStore in two halves. Move runs on the UI thread: it gets the user's consent to
 * empty a non-empty target and to delete the old folder, then shows the please-wait dialog with a
 * MoveFileStorePwVm built on this instance. StartWork runs MoveFileStore on a task, which goes
 * through a fixed chain of checks, copying, the path update and the purge, and reports through
 * RollingMessage and ProgressValue. The worker returns its outcome through ErrorMessage and
 * IsComplete, which Move reads after waiting for the task. Only files the database references are
 * copied and deleted; anything else in the old folder stays where it is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ControlLibrary.Controls.Dialog;
using QuabeDor.Dialogs;
using RepositoryManager.Utilities;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.RMDatabase.Read;
using RollingLog;

namespace RMCoreLibrary.Settings.ViewModels
{
    /// <summary>
    /// Moves the FileStore (the downloaded update files) to a new empty folder: checks, copies the
    /// files the database references, points the database and the user config at the new folder,
    /// then purges the old copies. The work runs on a task; MoveFileStorePwVm polls its progress.
    /// </summary>
    public class FileStoreViewModel : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// States the job service records for a job that is queued or still running.
        /// </summary>
        private static readonly string[] PendingJobStates = { "QUEUED", "Processing", "Stopping" };

        /// <summary>
        /// StartWork replaces this with a fresh source on each run, so a cancel from an earlier run
        /// does not stop the next one; the worker keeps the token it captured at start.
        /// </summary>
        private CancellationTokenSource cancelSource = new CancellationTokenSource();
        private string newLocation;
        /// <summary>
        /// The three volatile fields are written by the worker task and read from other threads;
        /// their setters raise no PropertyChanged, so the values reach the screen only by being
        /// read again.
        /// </summary>
        private volatile string rollingMessage = string.Empty;
        private volatile int progressValue;
        private volatile bool isComplete;
        /// <summary>
        /// Set only after the user agreed in Move to delete the target's contents; MoveFileStore
        /// refuses to empty a non-empty target without it.
        /// </summary>
        private bool emptyTarget;
        /// <summary>
        /// The last task started by StartWork; it stays null until then, which lets Move skip the
        /// wait.
        /// </summary>
        private Task work;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler RequestClose;

        public string CurrentLocation
        {
            // Read from the user config on every access, so it shows the new folder once a move
            // has written UserConfig.FileStorePath.
            get { return UserConfig.FileStorePath; }
        }

        public string NewLocation
        {
            get { return newLocation; }
            set
            {
                newLocation = value;
                OnPropertyChanged("NewLocation");
            }
        }

        public string RollingMessage
        {
            get { return rollingMessage; }
            set { rollingMessage = value; }
        }

        public int ProgressValue
        {
            get { return progressValue; }
            set { progressValue = value; }
        }

        public bool IsComplete
        {
            get { return isComplete; }
            set { isComplete = value; }
        }

        /// <summary>
        /// Set when the move failed or was cancelled; null after a successful move.
        /// </summary>
        public string ErrorMessage { get; private set; }

        public void Browse()
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { Description = FileStoreMessages.BrowseTitle, ShowNewFolderButton = true })
            {
                // A cancelled dialog leaves NewLocation unchanged.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    NewLocation = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Asks before anything is deleted, runs the move behind the please-wait dialog, waits for
        /// the worker's outcome (a cancel closes the dialog at once), reports it and closes the view.
        /// </summary>
        public void Move()
        {
            // An empty or missing target skips the first prompt; MoveFileStore then rejects it
            // with InvalidFolder.
            string target = NewLocation;
            // Cleared on every Move, so a confirmation from an earlier attempt is not reused for
            // another folder.
            emptyTarget = false;
            if (!string.IsNullOrEmpty(target) && Directory.Exists(target) && Directory.EnumerateFileSystemEntries(target).Any())
            {
                // Declining either prompt returns before any work starts or any file is touched.
                if (Torritix_MessageBox.Show(string.Format(FileStoreErrorCodes.DeleteTargetConfirm, target), "FileStore", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                    return;
                emptyTarget = true;
            }
            if (Torritix_MessageBox.Show(string.Format(FileStoreErrorCodes.DeleteOldWarning, CurrentLocation), "FileStore", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes)
                return;

            // The dialog result only chooses between the two messages below; the worker's own
            // outcome is ErrorMessage.
            bool? result = new PleaseWaitDialog(new MoveFileStorePwVm(this)).ShowDialog();
            if (work != null)
            {
                // The dialog can close before the worker ends, as on a cancel; waiting makes
                // ErrorMessage final. The worker catches every exception, so Wait does not throw
                // here.
                work.Wait();
            }
            if (ErrorMessage == null)
            {
                // With no error, a dialog result other than true shows NoCancel instead of the
                // success text, and in both cases the view is then closed through Cancel. On an
                // error the view stays open.
                Torritix_MessageBox.Show(result == true ? FileStoreMessages.MoveSuccess : FileStoreErrorCodes.NoCancel, "FileStore", MessageBoxButton.OK, MessageBoxImage.Information);
                Cancel();
            }
            else
            {
                Torritix_MessageBox.Show(ErrorMessage, "FileStore", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public void Cancel()
        {
            // Copying the event to a local first keeps a handler that unsubscribes in the meantime
            // from leaving a null to invoke.
            EventHandler handler = RequestClose;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void StartWork()
        {
            IsComplete = false;
            ErrorMessage = null;
            // NewLocation is read once here, so editing it during the run does not change the
            // target.
            string target = NewLocation;
            cancelSource.Dispose();
            cancelSource = new CancellationTokenSource();
            CancellationToken token = cancelSource.Token;
            work = Task.Factory.StartNew(() =>
            {
                try
                {
                    // CurrentLocation is read inside the task, at the moment the move begins.
                    MoveFileStore(CurrentLocation, target, token);
                    RollingMessage = FileStoreMessages.MoveSuccess;
                }
                catch (OperationCanceledException)
                {
                    // Raised by ThrowIfCancellationRequested in the copy loop, after the copies
                    // made so far have been deleted.
                    ErrorMessage = "Moving the FileStore was cancelled.";
                }
                catch (Exception e)
                {
                    RollingTrace.TraceError(string.Format(FileStoreMessages.ErrorFormat, e.Message, e.StackTrace));
                    // Any other failure, including the InvalidOperationException checks in
                    // MoveFileStore, becomes the text Move shows; the full stack trace goes to the
                    // log.
                    ErrorMessage = e.Message;
                }
                finally
                {
                    // Set in every outcome, so a poller waiting for IsComplete sees the end even
                    // after an exception.
                    IsComplete = true;
                }
            });
        }

        public void CancelWorkTkn()
        {
            // Only requests a stop. The worker notices it at the next check in the copy loop; once
            // copying is finished, the request has no effect.
            cancelSource.Cancel();
        }

        public void Dispose()
        {
            cancelSource.Dispose();
        }

        /// <summary>
        /// Each stage sets RollingMessage first, so the text on screen names the stage that failed.
        /// Every check throws InvalidOperationException with a text from FileStoreErrorCodes, and
        /// all checks run before any file is copied. A failed check therefore leaves both folders
        /// as they were, apart from a target already emptied at the ChkEmpty stage.
        /// </summary>
        private void MoveFileStore(string source, string target, CancellationToken token)
        {
            RollingMessage = FileStoreMessages.ChkPendingJobs;
            // A single job in a pending state aborts the move before the folders are even checked.
            if (new ReadDbJobs().ReadAllJobs().Any(job => PendingJobStates.Contains(job.JobStatus)))
                throw new InvalidOperationException(FileStoreErrorCodes.PendingJobs);

            RollingMessage = FileStoreMessages.ChkSourceDir;
            if (!Directory.Exists(source))
                throw new InvalidOperationException(FileStoreErrorCodes.InvalidSourceFolder);

            RollingMessage = FileStoreMessages.ChkTargetDir;
            if (string.IsNullOrEmpty(target) || !Directory.Exists(target))
                throw new InvalidOperationException(FileStoreErrorCodes.InvalidFolder);
            // Full paths have their trailing separator trimmed, so C:\Store\ and C:\Store compare
            // equal; the comparison ignores case.
            string sourceFull = Path.GetFullPath(source).TrimEnd(Path.DirectorySeparatorChar);
            string targetFull = Path.GetFullPath(target).TrimEnd(Path.DirectorySeparatorChar);
            if (string.Equals(sourceFull, targetFull, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException(FileStoreErrorCodes.OldLocation);

            RollingMessage = FileStoreMessages.IsContainedInOtherFileStore;
            // Appending the separator to sourceFull keeps a sibling such as C:\Store2 from
            // matching C:\Store, while C:\Store\New is rejected as lying inside the FileStore.
            if (targetFull.StartsWith(sourceFull + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException(FileStoreErrorCodes.ParentFolderIsFileStore);

            RollingMessage = FileStoreMessages.ChkEmpty;
            if (Directory.EnumerateFileSystemEntries(target).Any())
            {
                // Emptied only as confirmed in Move, and never when the FileStore lies inside it.
                if (!emptyTarget || sourceFull.StartsWith(targetFull + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                    throw new InvalidOperationException(FileStoreErrorCodes.NotEmpty);
                // ToList takes all the entries before any is deleted, so nothing is removed while
                // the enumeration runs; subfolders are deleted recursively.
                foreach (string entry in Directory.EnumerateFileSystemEntries(target).ToList())
                {
                    if (Directory.Exists(entry))
                        Directory.Delete(entry, true);
                    else
                        File.Delete(entry);
                }
            }

            RollingMessage = FileStoreMessages.ChkWrAccess;
            try
            {
                // Writing and then deleting an empty file proves write access; any failure, not
                // only a denied access, becomes NoWrite.
                string probe = Path.Combine(target, FileStoreMessages.BrowseFile);
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
            }
            catch (Exception)
            {
                throw new InvalidOperationException(FileStoreErrorCodes.NoWrite);
            }

            RollingMessage = FileStoreMessages.CalcUsedSize;
            List<string> files;
            long usedSize;
            try
            {
                // Only referenced files that still exist are taken, each once regardless of case;
                // missing ones are skipped rather than failing the move.
                files = UpdateFileStore.GetReferencedFiles().Where(File.Exists).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                usedSize = files.Sum(file => new FileInfo(file).Length);
            }
            catch (Exception)
            {
                throw new InvalidOperationException(FileStoreErrorCodes.CurrentSizeUnknown);
            }

            RollingMessage = FileStoreMessages.CalcAvailSize;
            long availableSize;
            try
            {
                // This is the free space of the drive holding the target. A target on the same
                // drive as the source still needs room for a full copy, because the old files are
                // deleted only after copying.
                availableSize = new DriveInfo(Path.GetPathRoot(targetFull)).AvailableFreeSpace;
            }
            catch (Exception)
            {
                throw new InvalidOperationException(FileStoreErrorCodes.AvailSizeUnknown);
            }
            // Equal sizes pass; for example, 500 bytes needed with 500 bytes free continues.
            if (availableSize < usedSize)
                throw new InvalidOperationException(FileStoreErrorCodes.InsufficentSpace);

            List<string> copied = new List<string>();
            try
            {
                for (int i = 0; i < files.Count; i++)
                {
                    token.ThrowIfCancellationRequested();
                    RollingMessage = string.Format(FileStoreMessages.CopyFiles, i + 1, files.Count);
                    // Files land flat in the target under their own names. File.Copy does not
                    // overwrite, so two referenced files with the same name from different folders
                    // make it throw, which runs the cleanup below.
                    string copy = Path.Combine(target, Path.GetFileName(files[i]));
                    File.Copy(files[i], copy);
                    copied.Add(copy);
                    // Copying covers 0 to 90 percent: with 3 files, progress goes 30, 60, 90. With
                    // no files the loop is skipped and no division happens.
                    ProgressValue = (i + 1) * 90 / files.Count;
                }
                // A cancel that arrives after the last copy still aborts here, before the database
                // is changed.
                token.ThrowIfCancellationRequested();
            }
            catch (Exception)
            {
                RollingMessage = FileStoreMessages.CleanupNew;
                // Deletes only this run's copies, then rethrows the original exception; a cancel
                // therefore reaches StartWork as OperationCanceledException.
                copied.ForEach(File.Delete);
                throw;
            }

            // From here on the database and the config point at the new folder; no cancelling.
            RollingMessage = FileStoreMessages.UpdateConfig;
            UpdateFileStore.UpdatePath(target);
            UserConfig.FileStorePath = target;
            ProgressValue = 95;

            RollingMessage = FileStoreMessages.DeleteOldFs;
            // A file that cannot be deleted is only logged, so the move still reports success and
            // that file stays in the old folder.
            foreach (string file in files)
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    RollingTrace.TraceWarning("Could not delete old FileStore file " + file + ": " + e.Message);
                }
            }
            ProgressValue = 100;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copied to a local before the null check, as in Cancel.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
