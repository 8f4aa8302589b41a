using System;
using System.Collections.ObjectModel;
using System.Linq;
using RepositoryManager.Utilities;
using RMDataServiceLibrary.DataServiceAPI;

namespace RMCoreLibrary.NewUpdates.ViewModels
{
    /// <summary>
    /// Choice of the repositories the support files are exported into: existing user repositories,
    /// or a new one by name, with the export options.
    /// </summary>
    public class ExistingRepositoriesViewModel
    {
        public ExistingRepositoriesViewModel()
        {
            RepoCode userRepositories = Utility.IsClientMode ? RepoCode.Client : RepoCode.REPO_USER;
            RepositoryNames = new ObservableCollection<RepositoryName>(
                DataServiceApi.Instance.GetRepositories(userRepositories).OrderBy(repo => repo.Name)
                    .Select(repo => new RepositoryName { Name = repo.Name, RepoID = repo.Id }));
        }

        public ObservableCollection<RepositoryName> RepositoryNames { get; private set; }

        /// <summary>
        /// Used only when no existing repository is selected.
        /// </summary>
        public string NewRepoName { get; set; }

        public string NewRepoDescription { get; set; }

        /// <summary>
        /// Replace files of the same component already in the repositories.
        /// </summary>
        public bool ReplaceFiles { get; set; }

        /// <summary>
        /// Put the exported files into a new bundle per model.
        /// </summary>
        public bool CreateNewBundle { get; set; }
    }

    /// <summary>
    /// A repository in the export choice.
    /// </summary>
    public class RepositoryName
    {
        public string Name { get; set; }

        public Guid RepoID { get; set; }

        public bool IsSelected { get; set; }
    }
}
