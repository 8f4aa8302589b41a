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
    /// The search filters of a repository's components tab; a search shows in the tab only the
    /// components the filters let through, of the bundles chosen when there are some.
    /// </summary>
    public class ComponentsFilterViewModel : WorkspaceViewModel
    {
        private readonly AllComponentsViewModel _owner;
        private readonly IRepositoryDataStore _repositoryDataStore;
        private List<IBundle> _bundles;
        private bool _onlyUnassigned;

        public ComponentsFilterViewModel(AllComponentsViewModel owner, IRepositoryDataStore repositoryDataStore) : base(false)
        {
            _owner = owner;
            _repositoryDataStore = repositoryDataStore;
            DisplayName = "Component Filters";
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
            get { return new RelayCommand(p => WinformAccess.ShowManageFiltersWindow(false)); }
        }

        public override void EnsureDataAvailable()
        {
            OnPropertyChanged("Filters");
        }

        /// <summary>
        /// Searches again with the bundles last chosen.
        /// </summary>
        public void DoSearch()
        {
            DoComponentSearch(_bundles, _onlyUnassigned);
        }

        /// <summary>
        /// Searches the components of the given bundles (all of the repository when null), or only
        /// those in no bundle, and narrows the components tab to them.
        /// </summary>
        public void DoComponentSearch(List<IBundle> bundles, bool onlyUnassigned)
        {
            _bundles = bundles;
            _onlyUnassigned = onlyUnassigned;
            IRepository repository = _owner.Repository.RepositoryObject;
            if (repository == null && bundles == null)
                return;
            List<IComponent> components = _repositoryDataStore.GetComponents(repository, Filters, bundles, onlyUnassigned);
            _owner.FilterData(components ?? new List<IComponent>());
        }
    }
}
