using System;
using System.Collections.Generic;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace QuabeDor.ViewModel
{
    /// <summary>
    /// The changed repositories offered for saving when the main window closes; the window saves
    /// them through RequestSaveRepositoryFunc.
    /// </summary>
    public class ClosingNotificationsViewModel
    {
        /// <summary>
        /// A changed repository and whether it is to be saved.
        /// </summary>
        public class RepositoryToSave
        {
            public RepositoryToSave(IRepository repository)
            {
                Repository = repository;
                Save = true;
            }

            public IRepository Repository { get; private set; }

            public string Name
            {
                get { return Utility.GetRepositoryName(Repository); }
            }

            public bool Save { get; set; }
        }

        public ClosingNotificationsViewModel(List<IRepository> repositories)
        {
            Repositories = new List<RepositoryToSave>();
            foreach (IRepository repository in repositories)
            {
                Repositories.Add(new RepositoryToSave(repository));
            }
        }

        public List<RepositoryToSave> Repositories { get; private set; }

        /// <summary>
        /// Saves a repository to a location (empty when it has none) and tells whether it was
        /// saved.
        /// </summary>
        public Func<string, IRepository, bool> RequestSaveRepositoryFunc { get; set; }

        /// <summary>
        /// Saves each repository marked for saving, in list order, and stops at the first that is
        /// not saved. Returns true when all marked repositories were saved.
        /// </summary>
        public bool SaveRepositories()
        {
            foreach (RepositoryToSave item in Repositories)
            {
                if (item.Save && !RequestSaveRepositoryFunc(item.Repository.Location, item.Repository))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
