/*
 * Lets the user pick a catalog file, imports it into the database as a new repository, then opens
 * that repository. BrowseCommand fills RepoPath, and ImportCommand can only run while RepoPath has
 * text. Import checks the file on disk and asks the data store for the new repository's id. On
 * success it closes this workspace, refreshes the repository list and adds a workspace for the new
 * repository. Any failure, whether thrown or an empty id, ends in one message box and leaves this
 * workspace open.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Input;
using ControlLibrary.Controls.Dialog;
using RepositoryManager.Utilities;
using RMCoreLibrary.RMCore;
using RMDataServiceLibrary.DataServiceAPI;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.Model;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Imports a legacy repository: its catalog (.xml or .cab) is loaded into a new repository of
    /// the database, which is then opened.
    /// </summary>
    public class ImportRepoViewModel : WorkspaceViewModel
    {
        private string _repoPath = string.Empty;

        public string RepoPath
        {
            get { return _repoPath; }
            set { _repoPath = value; OnPropertyChanged("RepoPath"); }
        }

        public ICommand BrowseCommand
        {
            get
            {
                return new RelayCommand(p =>
                {
                    var dialog = new OpenFileDialog { Filter = "Catalog Files (*.xml;*.cab)|*.xml;*.cab", Title = "Select the Repository Catalog" };
                    // The path is replaced only on OK, so cancelling the dialog keeps the previous
                    // one.
                    if (dialog.ShowDialog() == DialogResult.OK)
                        RepoPath = dialog.FileName;
                });
            }
        }

        public ICommand ImportCommand
        {
            // A path of only spaces passes this check; Import trims it to an empty string, the
            // existence check fails and the not-found message is shown.
            get { return new RelayCommand(p => Import(), p => !string.IsNullOrEmpty(RepoPath)); }
        }

        private void Import()
        {
            string path = RepoPath.Trim();
            if (!File.Exists(path))
            {
                Torritix_MessageBox.Show("The repository catalog was not found:\n" + path, "Import Repository");
                return;
            }

            IRepositoryDataStore store = ApplicationLoader.RepositoryDataStore;
            RepoCode code = Utility.IsClientMode ? RepoCode.Client : RepoCode.None;
            Guid id;
            try
            {
                // The file's last write time is passed along with the catalog, and
                // CancellationToken.None means this call cannot be cancelled, so the command waits
                // until it returns.
                id = store.ImportCatalog(path, code, File.GetLastWriteTime(path), CheckConnectionUtility.CheckConnection, CancellationToken.None);
            }
            catch (Exception ex)
            {
                // An exception is folded into the empty-id case so both failures show the same
                // message; only the exception's message text is logged.
                RollingLog.RollingTrace.TraceError("Importing repository " + path + " failed: " + ex.Message);
                id = Guid.Empty;
            }

            if (id == Guid.Empty)
            {
                Torritix_MessageBox.Show("The repository could not be imported from\n" + path, "Import Repository");
                return;
            }

            // This workspace is closed first and the repository list refreshed; then the new
            // repository is read back by its id and opened in its own workspace.
            CloseCommand.Execute(null);
            SharedEvents.MyRepositoriesRefresh(null, null);
            SoftwareRepository repository = store.GetRepository(id);
            SharedEvents.WorkspaceAdd(new RepositoryViewModel(repository, store));
        }
    }
}
