using System.Collections.Generic;
using System.Windows.Input;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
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
        private FilterBrandingViewModel _branding;
        private SerializedFilter _selectedSavedFilter;

        public BundlesFilterViewModel(AllBundlesViewModel owner, IRepositoryDataStore repositoryDataStore) : base(false)
        {
            _owner = owner;
            _repositoryDataStore = repositoryDataStore;
            DisplayName = "Bundle Filters";
            Filters = new SearchFilters();
        }

        public SearchFilters Filters { get; private set; }

        /// <summary>
        /// The brand and platform tree of the repository; its selection is the platform criterion
        /// of a search.
        /// </summary>
        public FilterBrandingViewModel Branding
        {
            get { return _branding ?? (_branding = new FilterBrandingViewModel { IsComponent = false, RepositoryId = _owner.Repository.Id }); }
        }

        public List<SerializedFilter> SavedFilters
        {
            get { return _repositoryDataStore.GetSavedFilters(true); }
        }

        /// <summary>
        /// Choosing a saved filter applies it: its brands are selected in the tree and it searches.
        /// </summary>
        public SerializedFilter SelectedSavedFilter
        {
            get { return _selectedSavedFilter; }
            set
            {
                _selectedSavedFilter = value;
                OnPropertyChanged("SelectedSavedFilter");
                if (value != null)
                {
                    Filters = Branding.SelectSaved(value);
                    OnPropertyChanged("Filters");
                    DoSearch();
                }
            }
        }

        /// <summary>
        /// Saves the current filter, the tree's selection with it, under a name the user gives.
        /// </summary>
        public ICommand SaveFilterCommand
        {
            get
            {
                return new RelayCommand(p =>
                {
                    if (WinformAccess.ShowSaveFilterWindow(true, new SerializedFilter("", "", Branding.SelectionToSave(Filters))))
                        OnPropertyChanged("SavedFilters");
                });
            }
        }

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
                    if (Branding.IsLoaded)
                        Branding.AllSelected = true;
                    _selectedSavedFilter = null;
                    OnPropertyChanged("SelectedSavedFilter");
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
            get
            {
                return new RelayCommand(p =>
                {
                    WinformAccess.ShowManageFiltersWindow(true);
                    OnPropertyChanged("SavedFilters");
                });
            }
        }

        public override void EnsureDataAvailable()
        {
            OnPropertyChanged("Filters");
        }

        /// <summary>
        /// Searches the repository's bundles with the filters, the tree's selection as their platform
        /// criterion, and narrows the bundles tab to them.
        /// </summary>
        public void DoSearch()
        {
            IRepository repository = _owner.Repository.RepositoryObject;
            if (repository == null)
                return;
            Filters = Branding.ApplySelection(Filters);
            OnPropertyChanged("Filters");
            List<IBundle> bundles = _repositoryDataStore.GetBundles(repository, Filters);
            _owner.FilterData(bundles ?? new List<IBundle>());
        }
    }
}
