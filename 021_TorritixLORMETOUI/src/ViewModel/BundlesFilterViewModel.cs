using System.Collections.Generic;
using System.Windows.Input;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities.Filters;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.Helpers;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// The search filters of a repository's bundles tab; a search shows in the tab only the
    /// bundles the filters let through.
    /// </summary>
    public class BundlesFilterViewModel : WorkspaceViewModel
    {
        private readonly AllBundlesViewModel _owner;
        private readonly IRepositoryDataStore _repositoryDataStore;

        public BundlesFilterViewModel(AllBundlesViewModel owner, IRepositoryDataStore repositoryDataStore) : base(false)
        {
            _owner = owner;
            _repositoryDataStore = repositoryDataStore;
            DisplayName = "Bundle Filters";
            Filters = new SearchFilters();
        }

        public SearchFilters Filters { get; private set; }

        public ICommand SearchCommand
        {
            get { return new RelayCommand(p => DoSearch()); }
        }

        public ICommand ClearCommand
        {
            get
            {
                return new RelayCommand(p =>
                {
                    Filters = new SearchFilters();
                    OnPropertyChanged("Filters");
                    DoSearch();
                });
            }
        }

        /// <summary>
        /// Opens the saved search filters for review, renaming and deletion.
        /// </summary>
        public ICommand ManageFiltersCommand
        {
            get { return new RelayCommand(p => WinformAccess.ShowManageFiltersWindow(true)); }
        }

        public override void EnsureDataAvailable()
        {
            OnPropertyChanged("Filters");
        }

        /// <summary>
        /// Searches the repository's bundles with the filters and narrows the bundles tab to them.
        /// </summary>
        public void DoSearch()
        {
            IRepository repository = _owner.Repository.RepositoryObject;
            if (repository == null)
                return;
            List<IBundle> bundles = _repositoryDataStore.GetBundles(repository, Filters);
            _owner.FilterData(bundles ?? new List<IBundle>());
        }
    }
}
