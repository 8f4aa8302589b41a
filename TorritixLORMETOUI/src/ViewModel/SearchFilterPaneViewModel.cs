using System;
using System.Collections.Generic;
using System.Windows.Input;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Torritix.LORMETO.UI.Helpers;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// The filter pane of a repository's bundles or components tab: the criteria, the brand and
    /// platform tree whose selection is the platform criterion, and the saved filters of that kind.
    /// A subclass searches and narrows its tab.
    /// </summary>
    public abstract class SearchFilterPaneViewModel : WorkspaceViewModel
    {
        private readonly bool _isBundle;
        private readonly Func<Guid> _repositoryId;
        private FilterBrandingViewModel _branding;
        private SerializedFilter _selectedSavedFilter;

        protected SearchFilterPaneViewModel(bool isBundle, Func<Guid> repositoryId, IRepositoryDataStore repositoryDataStore) : base(false)
        {
            _isBundle = isBundle;
            _repositoryId = repositoryId;
            RepositoryDataStore = repositoryDataStore;
            Filters = new SearchFilters();
        }

        protected IRepositoryDataStore RepositoryDataStore { get; private set; }

        public SearchFilters Filters { get; private set; }

        /// <summary>
        /// The brand and platform tree of the repository; its selection is the platform criterion
        /// of a search.
        /// </summary>
        public FilterBrandingViewModel Branding
        {
            get { return _branding ?? (_branding = new FilterBrandingViewModel { IsComponent = !_isBundle, RepositoryId = _repositoryId() }); }
        }

        public List<SerializedFilter> SavedFilters
        {
            get { return RepositoryDataStore.GetSavedFilters(_isBundle); }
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
                    if (WinformAccess.ShowSaveFilterWindow(_isBundle, new SerializedFilter("", "", Branding.SelectionToSave(Filters))))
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
                    WinformAccess.ShowManageFiltersWindow(_isBundle);
                    OnPropertyChanged("SavedFilters");
                });
            }
        }

        public override void EnsureDataAvailable()
        {
            OnPropertyChanged("Filters");
        }

        public abstract void DoSearch();

        /// <summary>
        /// The filters with the tree's selection as their platform criterion, for a search.
        /// </summary>
        protected SearchFilters ApplyBranding()
        {
            Filters = Branding.ApplySelection(Filters);
            OnPropertyChanged("Filters");
            return Filters;
        }
    }
}
