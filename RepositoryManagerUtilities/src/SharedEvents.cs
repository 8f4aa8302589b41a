using System;
using System.Collections.Generic;

using Torritix.LORMETO.UI.Core;
using DownloadManager;
using Interfaces.Applications.Objects;

using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.Utilities
{
    /// <summary>
    /// Static hub of events that lets screens notify each other without holding references to one
    /// another. Every event here is static, so the class keeps each subscribed handler, and the
    /// object behind it, reachable for the life of the application domain. A screen that subscribes
    /// must unsubscribe when it closes, or it stays alive and keeps reacting to later
    /// notifications. Every firing method follows one pattern: with no subscriber it does nothing,
    /// and with subscribers it calls them synchronously on the caller's thread, in subscription
    /// order. If a handler throws, the exception reaches the caller and the remaining handlers are
    /// not called.
    /// </summary>
    public static class SharedEvents
    {
        #region ToolBar Button Click Events

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Save Filters Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnSaveFilters;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Manage Filters Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnManageFilters;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Clear Filter Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnClearFilter;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Add Bundle Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnAddBundles;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Add Component Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnAddComponents;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Remove Bundle Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnRemoveBundles;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Remove Component Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnRemoveComponents;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Export Component Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnExportComponents;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Download Component Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnDownloadComponents;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Bundle Components Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnBundleComponents;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Export Bundle Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnExportBundles;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Bundle Properties Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnBundleProperties;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Component Properties Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnComponentProperties;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Clone Bundles Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnCloneBundles;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Compare Bundles Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnCompareBundles;


        /// <summary>
        /// Raised through EnableComponentsButtons. The integer state is passed to handlers
        /// unchanged; this class gives its values no meaning.
        /// </summary>
        public static event ButtonStateChangedDelegate OnEnableComponentsButtons;

        /// <summary>
        /// Raised through EnableBundlesButtons. The integer state is passed through unchanged, as
        /// with the components buttons.
        /// </summary>
        public static event ButtonStateChangedDelegate OnEnableBundlesButtons;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Next Button is Clicked for ImportBundleWindow.
        /// </summary>
        public static event ButtonClickDelegate OnImportBundleWindowNextClick;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Next Button is Clicked for ExportComponentWindow.
        /// </summary>
        public static event ButtonClickDelegate OnExportComponentWindowNextClick;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Sync. Filters Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnSyncFilter;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when RM Update Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnRMUpdate;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Inventory Refresh Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnInventoryRefresh;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Settings Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnRMSettings;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when New Updates Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnNewUpdates;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Bundles Tab Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnBundlesTabClick;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Components Tab Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnComponentsTabClick;

        /// <summary>
        /// Raised through BundlesCountClick rather than through a method named after the event.
        /// </summary>
        public static event ButtonClickDelegate OnBundlesCountLink;

        /// <summary>
        /// Raised through ComponentsCountClick.
        /// </summary>
        public static event ButtonClickDelegate OnComponentsCountLink;

        /// <summary>
        /// Raised through SelectBundlesTab, which is a separate notification from the click raised
        /// by BundlesTabClick.
        /// </summary>
        public static event ButtonClickDelegate OnSelectBundlesTab;

        /// <summary>
        /// Raised through SelectComponentsTab, separate from ComponentsTabClick.
        /// </summary>
        public static event ButtonClickDelegate OnSelectComponentsTab;

        #endregion

        #region Repository View Events

        /// <summary>
        /// Event <see cref="ItemAddedDelegate"/> that gets fired when Repository is added to List.
        /// </summary>
        public static event ItemAddedDelegate OnRepositoryAdded;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Add Repository Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnAddRepository;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Create Empty Repository Button is Clicked.
        /// Creates an Empty Repository.
        /// </summary>
        public static event ButtonClickDelegate OnCreateEmptyRepository;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Create Generic Repository Button is Clicked.
        /// Creates an Repository from <see cref="GenericRepository"/>
        /// </summary>
        public static event ButtonClickDelegate OnCreateGenericRepository;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Create OME Repository Button is Clicked.
        /// Creates an Repository from OpenManage Essentails Server.
        /// </summary>
        public static event ButtonClickDelegate OnCreateOmeRepository;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Create VCenter Repository Button is Clicked.
        /// Creates an Repository from VCenter Server.
        /// </summary>
        public static event ButtonClickDelegate OnCreateVCenterRepository;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Create Client Repository Button is Clicked.
        /// Creates an Repository from Client Machine running Windows 
        /// Server Update Utilities.
        /// </summary>
        public static event ButtonClickDelegate OnCreateClientRepository;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Open FTP Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnOpenFtp;

        /// <summary>
        /// Event <see cref="SelectionChangedDelegate"/> that gets fired when list selection is change.
        /// </summary>
        public static event SelectionChangedDelegate OnRepsitorySelectionChanged;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Remove Repository Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnRemoveRepository;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Remove Repository From List Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnRemoveRepositoryFromList;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Repository Details Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnRepositoryDetails;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Repository Compare Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnRepositoryCompare;

        /// <summary>
        /// Event <see cref="ButtonClickDelegate"/> that gets fired when Export Repository XML Button is Clicked.
        /// </summary>
        public static event ButtonClickDelegate OnExportRepositoryXML;

        /// <summary>
        /// Event <see cref="RemoveAtDelegate"/> that gets fired when RemoveRepository function gets called.
        /// </summary>
        public static event RemoveAtDelegate OnRemoveRepositoryAt;

        /// <summary>
        /// Event <see cref="SetSelectedIndexDelegate"/> that gets fired when set selected index gets updated.
        /// </summary>
        public static event SetSelectedIndexDelegate OnSelectedIndex;

        /// <summary>
        /// Event <see cref="SetRepositorySummaryDelegate"/> that gets fired when Repository summary gets refreshed.
        /// </summary>
        public static event SetRepositorySummaryDelegate OnRefreshRepositorySummary;

        #endregion

        #region Bundlesview Events

        /// <summary>
        /// Event <see cref="SetSearchFiltersDelegate"/> that gets fired when a bunch of filters are to be set.
        /// </summary>
        public static event SetSearchFiltersDelegate OnSetSearchFilters;

        /// <summary>
        /// Event <see cref="SetSearchFilterDelegate"/> that gets fired when filter is to be set.
        /// </summary>
        public static event SetSearchFilterDelegate OnSetSearchFilter;

        /// <summary>
        /// Event <see cref="SetSelectedFilterDelegate"/> that gets fired when current filter is to be updated.
        /// </summary>
        public static event SetSelectedFilterDelegate OnSetSelectedFilter;

        /// <summary>
        /// Event <see cref="SearchFilterChangedDelegate"/> that gets fired when current filter changes.
        /// </summary>
        public static event SearchFilterChangedDelegate OnSearchFilterChanged;

        /// <summary>
        /// Event <see cref="AddSearchFilterDelegate"/> that gets fired when a filter is to be added to the existing list of filters.
        /// </summary>
        public static event AddSearchFilterDelegate OnAddSearchFilter;

        /// <summary>
        /// Event <see cref="RemoveSearchFilterDelegate"/> that gets fired when a filter is to be deleted from the existing list of filters.
        /// </summary>
        public static event RemoveSearchFilterDelegate OnRemoveSearchFilter;

        /// <summary>
        /// IEvent <see cref="RefreshContentViewDelegate"/> that gets fired when RefreshBundlesView function gets called.
        /// </summary>
        public static event RefreshContentViewDelegate OnRefreshBundlesView;

        /// <summary>
        /// IEvent <see cref="RefreshContentViewDelegate"/> that gets fired when RefreshBundlesToolBar function gets called.
        /// </summary>
        public static event RefreshContentViewDelegate OnRefreshBundlesToolBar;

        /// <summary>
        /// IEvent <see cref="ResetToolBarDelegate"/> that gets fired when ResetBundlesToolBar function gets called.
        /// </summary>
        public static event ResetToolBarDelegate OnResetBundlesToolBar;


        #endregion

        #region ComponentsView Events

        /// <summary>
        /// IEvent <see cref="RefreshContentViewDelegate"/> that gets fired when RefreshComponentsView function gets called.
        /// </summary>
        public static event RefreshContentViewDelegate OnRefreshComponentsViews;

        /// <summary>
        /// IEvent <see cref="RefreshContentViewDelegate"/> that gets fired when RefreshComponentsToolBar function gets called.
        /// </summary>
        public static event RefreshContentViewDelegate OnRefreshComponentsToolBar;

        /// <summary>
        /// IEvent <see cref="ResetToolBarDelegate"/> that gets fired when ResetComponentsToolBar function gets called.
        /// </summary>
        public static event ResetToolBarDelegate OnResetComponentsToolBar;

        #endregion

        /// <summary>
        /// Method to fire <see cref=" OnSaveFilters"/> event.
        /// </summary>
        public static void SaveFilters()
        {
            // Firing an event that has no handlers would throw NullReferenceException, so every
            // firing method checks for null first. With no subscriber, the click is silently
            // dropped.
            if (OnSaveFilters != null)
            {
                OnSaveFilters();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnManageFilters"/> event.
        /// </summary>
        public static void ManageFilters()
        {
            if (OnManageFilters != null)
            {
                OnManageFilters();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnClearFilter"/> event.
        /// </summary>
        public static void ClearFilters()
        {
            if (OnClearFilter != null)
            {
                OnClearFilter();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnAddBundles"/> event.
        /// </summary>
        public static void AddBundles()
        {
            if (OnAddBundles != null)
            {
                OnAddBundles();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnAddComponents"/> event.
        /// </summary>
        public static void AddComponents()
        {
            if (OnAddComponents != null)
            {
                OnAddComponents();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnExportBundles"/> event.
        /// </summary>
        public static void ExportBundles()
        {
            if (OnExportBundles != null)
            {
                OnExportBundles();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnExportComponents"/> event.
        /// </summary>
        public static void ExportComponents()
        {
            if (OnExportComponents != null)
            {
                OnExportComponents();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnDownloadComponents"/> event.
        /// </summary>
        public static void DownloadComponents()
        {
            if (OnDownloadComponents != null)
            {
                OnDownloadComponents();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnBundleComponents"/> event.
        /// </summary>
        public static void BundleComponents()
        {
            if (OnBundleComponents != null)
            {
                OnBundleComponents();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnSyncFilter"/> event.
        /// </summary>
        public static void SyncFilters()
        {
            if (OnSyncFilter != null)
            {
                OnSyncFilter();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnNewUpdates"/> event.
        /// </summary>
        public static void NewUpdates()
        {
            if (OnNewUpdates != null)
            {
                OnNewUpdates();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnRMUpdate"/> event.
        /// </summary>
        public static void RMUpdate()
        {
            if (OnRMUpdate != null)
            {
                OnRMUpdate();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnRMSettings"/> event.
        /// </summary>
        public static void RMSettings()
        {
            if (OnRMSettings != null)
            {
                OnRMSettings();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnInventoryRefresh"/> event.
        /// </summary>
        public static void InventoryRefresh()
        {
            if (OnInventoryRefresh != null)
            {
                OnInventoryRefresh();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnCompareBundles"/> event.
        /// </summary>
        public static void CompareBundles()
        {
            if (OnCompareBundles != null)
            {
                OnCompareBundles();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnCloneBundles"/> event.
        /// </summary>
        public static void CloneBundles()
        {
            if (OnCloneBundles != null)
            {
                OnCloneBundles();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnComponentProperties"/> event.
        /// </summary>
        public static void ComponentProperties()
        {
            if (OnComponentProperties != null)
            {
                OnComponentProperties();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnBundleProperties"/> event.
        /// </summary>
        public static void BundleProperties()
        {
            if (OnBundleProperties != null)
            {
                OnBundleProperties();
            }
        }


        /// <summary>
        /// This event returns a value. When several handlers are attached, only the last handler's
        /// return value reaches BundleDisclaimer.
        /// </summary>
        public static event ShowBundleDisclaimerDelegate OnShowBundleDisclaimer;

        #region Show Bundle Disclaimer

        /// <summary>
        /// Asks a subscriber to show the disclaimer for the given bundles and reports whether the
        /// user accepted it. With no subscriber this returns false, so callers treat the bundles as
        /// not accepted. strError is passed by ref, so each handler sees and may overwrite the text
        /// left by the previous one. With no subscriber, strError comes back unchanged.
        /// </summary>
        public static bool BundleDisclaimer(List<IBundle> lstBundles, ref string strError)
        {
            // Defaults to not accepted. This default holds whenever nobody is listening.
            bool bAccepted = false;
            if (OnShowBundleDisclaimer != null)
            {
                // With several handlers, only the last handler's result is kept; earlier
                // acceptances or refusals are discarded.
                bAccepted = OnShowBundleDisclaimer(lstBundles, ref strError);
            }

            return bAccepted;
        }

        #endregion

        /// <summary>
        /// Raised through SetBundleDisclaimer. The bool is passed through unchanged.
        /// </summary>
        public static event SetShowBundleDisclaimerDelegate OnSetShowBundleDisclaimer;

        #region Set Show Bundle Disclaimer

        /// <summary>
        /// Forwards the flag to subscribers. With no subscriber, the value is not stored anywhere
        /// in this class and is lost.
        /// </summary>
        public static void SetBundleDisclaimer(bool value)
        {
            if (OnSetShowBundleDisclaimer != null)
            {
                OnSetShowBundleDisclaimer(value);
            }

        } 

        #endregion

        /// <summary>
        /// This event returns a value. With several handlers, only the last handler's result is
        /// used.
        /// </summary>
        public static event GetShowBundleDisclaimerDelegate OnGetShowBundleDisclaimer;

        #region Get Show Bundle Disclaimer

        /// <summary>
        /// Reads the disclaimer flag from a subscriber. Unlike BundleDisclaimer, the default here
        /// is true when nobody is listening.
        /// </summary>
        public static bool GetBundleDisclaimer()
        {
            // Defaults to true with no subscriber. This is the opposite of BundleDisclaimer's
            // default, so one answer does not imply the other.
            bool bAccepted = true;
            if (OnGetShowBundleDisclaimer != null)
            {
                bAccepted = OnGetShowBundleDisclaimer();
            }

            return bAccepted;
        } 

        #endregion

        /// <summary>
        /// Method to fire <see cref="OnRemoveBundles"/> event.
        /// </summary>
        public static void RemoveBundles()
        {
            if (OnRemoveBundles != null)
            {
                OnRemoveBundles();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnRemoveComponents"/> event.
        /// </summary>
        public static void RemoveComponents()
        {
            if (OnRemoveComponents != null)
            {
                OnRemoveComponents();
            }
        }

        /// <summary>
        /// Forwards iState to subscribers as given; no range is checked here.
        /// </summary>
        public static void EnableBundlesButtons(int iState)
        {
            if (OnEnableBundlesButtons != null)
            {
                OnEnableBundlesButtons(iState);
            }
        }

        /// <summary>
        /// Forwards iState to subscribers as given; no range is checked here.
        /// </summary>
        public static void EnableComponentsButtons(int iState)
        {
            if (OnEnableComponentsButtons != null)
            {
                OnEnableComponentsButtons(iState);
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnRepositoryAdded"/> event.
        /// </summary>
        public static void AddRepositoryToList(ListItem item, bool bSelected)
        {
            // The item and its selected flag reach subscribers unchanged. Nothing here checks for
            // a null item or a duplicate entry.
            if (OnRepositoryAdded != null)
            {
                OnRepositoryAdded(item, bSelected);
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnAddRepository"/> event.
        /// </summary>
        public static void AddRepository()
        {
            if (OnAddRepository != null)
            {
                OnAddRepository();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnOpenFtp"/> event.
        /// </summary>
        public static void OpenFtp()
        {
            if (OnOpenFtp != null)
            {
                OnOpenFtp();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnCreateEmptyRepository"/> event.
        /// </summary>
        public static void CreateEmptyRepository()
        {
            if (OnCreateEmptyRepository != null)
            {
                OnCreateEmptyRepository();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnCreateGenericRepository"/> event.
        /// </summary>
        public static void CreateGenericRepository()
        {
            if (OnCreateGenericRepository != null)
            {
                OnCreateGenericRepository();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnCreateOmeRepository"/> event.
        /// </summary>
        public static void CreateOmeRepository()
        {
            if (OnCreateOmeRepository != null)
            {
                OnCreateOmeRepository();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnCreateVCenterRepository"/> event.
        /// </summary>
        public static void CreateVCenterRepository()
        {
            if (OnCreateVCenterRepository != null)
            {
                OnCreateVCenterRepository();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnCreateClientRepository"/> event.
        /// </summary>
        public static void CreateClientRepository()
        {
            if (OnCreateClientRepository != null)
            {
                OnCreateClientRepository();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnRepsitorySelectionChanged"/> event.
        /// </summary>
        /// <param name="item">Selected <see cref="ListItem"/> object</param>
        /// <param name="index">Selected Index</param>
        public static void RepositorySelectionChanged(ListItem item, int index)
        {
            // The index is passed as given. Nothing here checks that it matches the item or lies
            // within the list.
            if (OnRepsitorySelectionChanged != null)
            {
                OnRepsitorySelectionChanged(item, index);
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnRemoveRepository"/> event.
        /// </summary>
        public static void RemoveRepository()
        {
            if (OnRemoveRepository != null)
            {
                OnRemoveRepository();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnRemoveRepositoryFromList"/> event.
        /// </summary>
        public static void RemoveRepositoryFromList()
        {
            if (OnRemoveRepositoryFromList != null)
            {
                OnRemoveRepositoryFromList();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnRepositoryDetails"/> event.
        /// </summary>
        public static void OpenRepositoryDetails()
        {
            if (OnRepositoryDetails != null)
            {
                OnRepositoryDetails();
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnRepositoryCompare"/> event.
        /// </summary>
        public static void OpenRepositoryCompare()
        {
            if (OnRepositoryCompare != null)
            {
                OnRepositoryCompare();
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnExportRepositoryXML"/> event.
        /// </summary>
        public static void ExportRepositoryXML()
        {
            if (OnExportRepositoryXML != null)
            {
                OnExportRepositoryXML();
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnRemoveRepositoryAt"/> event.
        /// </summary>
        /// <param name="index">Index to Remove.</param>
        public static void RemoveRepositoryAt(int index)
        {
            // The index is forwarded without a bounds check. Any range handling is left to the
            // subscribers.
            if (OnRemoveRepositoryAt != null)
            {
                OnRemoveRepositoryAt(index);
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnSelectedIndex"/> event.
        /// </summary>
        /// <param name="index">SelectedIndex to update.</param>
        public static void SetSelectedIndex(int index)
        {
            // Forwarded without a bounds check, like RemoveRepositoryAt.
            if (OnSelectedIndex != null)
            {
                OnSelectedIndex(index);
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnRefreshRepositorySummary"/> event.
        /// </summary>
        /// <param name="info">Repository to Refresh.</param>
        public static void RefreshRepositorySummary(RepositoryInformation info)
        {
            if (OnRefreshRepositorySummary != null)
            {
                OnRefreshRepositorySummary(info);
            }
        }

        #region Bundles

        /// <summary>
        /// Method to fire <see cref=" OnSetSearchFilters"/> event.
        /// </summary>
        /// <param name="lstFilters">List of objects to be used in search criteria.</param>
        public static void SetSearchFilters(List<object> lstFilters)
        {
            // The list is handed over by reference, so subscribers see, and may change, the
            // caller's list.
            if (OnSetSearchFilters != null)
            {
                OnSetSearchFilters(lstFilters);
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnSearchFilterChanged"/> event.
        /// </summary>
        /// <param name="searchFilters">Object of type <see cref="SearchFilters"/>
        /// to be used in search criteria.</param>
        /// <param name="selectedFilter">Selected <see cref="SerializedFilter"/>.</param>
        public static void SearchFilterChanged(SearchFilters searchFilters, SerializedFilter selectedFilter)
        {
            if (OnSearchFilterChanged != null)
            {
                OnSearchFilterChanged(searchFilters, selectedFilter);
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnAddSearchFilter"/> event.
        /// </summary>
        /// <param name="selectedFilter">Object of type <see cref="SerializedFilter"/>
        /// to be used in search criteria.</param>
        /// <param name="bSavedAs"><see cref="bool"/> to indicate whether the filter
        /// is saved as a new filter.</param>
        public static void AddSearchFilter(SerializedFilter selectedFilter, bool bSavedAs)
        {
            if (OnAddSearchFilter != null)
            {
                OnAddSearchFilter(selectedFilter, bSavedAs);
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnRemoveSearchFilter"/> event.
        /// </summary>
        /// <param name="filter">Object of type <see cref="SerializedFilter"/>
        /// to be removed.</param>
        public static void RemoveSearchFilter(SerializedFilter filter)
        {
            if (OnRemoveSearchFilter != null)
            {
                OnRemoveSearchFilter(filter);
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnSetSearch"/> event.
        /// </summary>
        public static void SetSearch()
        {
            // OnSetSearch is declared at the end of the class. Declaration order of static events
            // does not matter in C#.
            if (OnSetSearch != null)
            {
                OnSetSearch();
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnSetSearchFilter"/> event.
        /// </summary>
        /// <param name="searchFilters">Object of type <see cref="SearchFilters"/>
        /// to be used in search criteria.</param>
        public static void SetSearchFilter(SearchFilters searchFilters)
        {
            if (OnSetSearchFilter != null)
            {
                OnSetSearchFilter(searchFilters);
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnSetSelectedFilter"/> event.
        /// </summary>
        /// <param name="serializedFilter">Object of type <see cref="SerializedFilter"/>
        /// to be used in search criteria.</param>
        public static void SetSelectedFilter(SerializedFilter serializedFilter)
        {
            if (OnSetSelectedFilter != null)
            {
                OnSetSelectedFilter(serializedFilter);
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnBundlesCountLink"/> event.
        /// </summary>
        public static void BundlesCountClick()
        {
            if (OnBundlesCountLink != null)
            {
                OnBundlesCountLink();
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnComponentsCountLink"/> event.
        /// </summary>
        public static void ComponentsCountClick()
        {
            if (OnComponentsCountLink != null)
            {
                OnComponentsCountLink();
            }
        }

        /// <summary>
        /// Method to fire <see cref=" OnRefreshBundlesView"/> event.
        /// </summary>
        /// <param name="filters"><see cref="SearchFilters"/> to be applied while refreshing.</param>
        /// <param name="repository">Object of <see cref="IRepository"/> to indicate which repository to refresh.</param>
        /// <param name="bDirtyFlag"><see cref="bool"/> set this to force refresh the view.</param>
        public static void RefreshBundlesView(SearchFilters filters, IRepository repository, bool bDirtyFlag)
        {
            // bDirtyFlag is passed through so each subscriber can decide whether to force a
            // refresh; this method never inspects it.
            if (OnRefreshBundlesView != null)
            {
                OnRefreshBundlesView(filters, repository, bDirtyFlag);
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnRefreshBundlesToolBar"/> event.
        /// </summary>
        /// <param name="filters"><see cref="SearchFilters"/> to be applied while refreshing.</param>
        /// <param name="repository">Object of <see cref="IRepository"/> to indicate which repository to refresh.</param>
        /// <param name="bDirtyFlag"><see cref="bool"/> set this to force refresh the toolbar.</param>
        public static void RefreshBundlesToolBar(SearchFilters filters, IRepository repository, bool bDirtyFlag)
        {
            if (OnRefreshBundlesToolBar != null)
            {
                OnRefreshBundlesToolBar(filters, repository, bDirtyFlag);
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnResetBundlesToolBar"/> event.
        /// </summary>
        public static void ResetBundlesToolBar()
        {
            if (OnResetBundlesToolBar != null)
            {
                OnResetBundlesToolBar();
            }
        }


        #endregion

        #region Components

        /// <summary>
        /// Method to fire <see cref="OnRefreshComponentsViews"/> event.
        /// </summary>
        /// <param name="filters"><see cref="SearchFilters"/> to be applied while refreshing.</param>
        /// <param name="repository">Object of <see cref="IRepository"/> to indicate which repository to refresh.</param>
        /// <param name="bDirtyFlag"><see cref="bool"/> set this to force refresh the view.</param>
        public static void RefreshComponentsView(SearchFilters filters, IRepository repository, bool bDirtyFlag)
        {
            if (OnRefreshComponentsViews != null)
            {
                OnRefreshComponentsViews(filters, repository, bDirtyFlag);
            }
        }
        /// <summary>
        /// Method to fire <see cref="OnRefreshComponentsToolBar"/> event.
        /// </summary>
        /// <param name="filters"><see cref="SearchFilters"/> to be applied while refreshing.</param>
        /// <param name="repository">Object of <see cref="IRepository"/> to indicate which repository to refresh.</param>
        /// <param name="bDirtyFlag"><see cref="bool"/> set this to force refresh the toolbar.</param>
        public static void RefreshComponentsToolBar(SearchFilters filters, IRepository repository, bool bDirtyFlag)
        {
            if (OnRefreshComponentsToolBar != null)
            {
                OnRefreshComponentsToolBar(filters, repository, bDirtyFlag);
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnResetComponentsToolBar"/> event.
        /// </summary>
        public static void ResetComponentsToolBar()
        {
            if (OnResetComponentsToolBar != null)
            {
                OnResetComponentsToolBar();
            }
        }


        #endregion

        /// <summary>
        /// Raised through DeSelectAllBundles. This uses the button-click delegate even though no
        /// button is named.
        /// </summary>
        public static event ButtonClickDelegate OnDeSelectAllBundles;

        public static void DeSelectAllBundles()
        {
            if (OnDeSelectAllBundles != null)
            {
                OnDeSelectAllBundles();
            }
        }
        
        public static event ButtonClickDelegate OnDeSelectAllComponents;


        public static void DeSelectAllComponents()
        {
            if (OnDeSelectAllComponents != null)
            {
                OnDeSelectAllComponents();
            }
        }

        /// <summary>
        /// Raised through SetBundles. The bRefresh flag is passed through unchanged.
        /// </summary>
        public static event SetBundlesDelegate OnSetBundles;


        public static void SetBundles(bool bRefresh)
        {
            if (OnSetBundles != null)
            {
                OnSetBundles(bRefresh);
            }
        }

        public static event RowDoubleClickDelegate OnBundlesRowDoubleClick;

        /// <summary>
        /// The bundle id string is forwarded unchanged. A null or empty id is not filtered out
        /// here.
        /// </summary>
        public static void BundlesRowDoubleClick(string strBundleId)
        {
            if (OnBundlesRowDoubleClick != null)
            {
                OnBundlesRowDoubleClick(strBundleId);
            }
        }

        public static event RowDoubleClickDelegate OnComponentsRowDoubleClick;

        /// <summary>
        /// The component id string is forwarded unchanged. A null or empty id is not filtered out
        /// here.
        /// </summary>
        public static void ComponentsRowDoubleClick(string strComponentId)
        {
            if (OnComponentsRowDoubleClick != null)
            {
                OnComponentsRowDoubleClick(strComponentId);
            }
        }

        public static void BundlesTabClick()
        {
            if (OnBundlesTabClick != null)
            {
                OnBundlesTabClick();
            }
        }

        public static void ComponentsTabClick()
        {
            if (OnComponentsTabClick != null)
            {
                OnComponentsTabClick();
            }
        }

        public static void SelectBundlesTab()
        {
            if (OnSelectBundlesTab != null)
            {
                OnSelectBundlesTab();
            }
        }

        public static void SelectComponentsTab()
        {
            if (OnSelectComponentsTab != null)
            {
                OnSelectComponentsTab();
            }
        }

        /// <summary>
        /// Method to fire <see cref=" OnImportBundleWindowNextClick"/> event.
        /// </summary>
        public static void ImportBundleWindowNextClick()
        {
            if (OnImportBundleWindowNextClick != null)
            {
                OnImportBundleWindowNextClick();
            }
        }
        /// <summary>
        /// Method to fire <see cref=" OnExportComponentWindowNextClick"/> event.
        /// </summary>
        public static void ExportComponentWindowNextClick()
        {
            if (OnExportComponentWindowNextClick != null)
            {
                OnExportComponentWindowNextClick();
            }
        }

        /// <summary>
        /// This event returns a value. With several handlers, only the last handler's result
        /// reaches GetSizes.
        /// </summary>
        public static event GetSizes OnGetSizes;

        #region GetSizes

         /// <summary>
        /// Method to get size.
        /// </summary>
        public static bool GetSizes(bool bRetrieveSizes)
        {
            bool bResult = false;
            if (OnGetSizes != null)
            {
                bResult = OnGetSizes(bRetrieveSizes);
            }
            return bResult;
        } 

        #endregion

        /// <summary>
        /// This event returns a value. With several handlers, only the last handler's result is
        /// returned.
        /// </summary>
        public static event ConnectionCheckDelegate OnConnectionAvailable;

        /// <summary>
        /// With no subscriber, this reports the connection as authorized and leaves strMessage and
        /// ex unchanged. Because both are passed by ref, each handler sees the values left by the
        /// previous handler, and the caller receives the final ones.
        /// </summary>
        public static bool IsConnectionAuthorized(ref string strMessage, ref Exception ex)
        {
            // Defaults to true, so a missing subscriber never blocks the caller.
            bool bResult = true;
            if (OnConnectionAvailable != null)
            {
                bResult = OnConnectionAvailable(ref strMessage, ref ex);
            }
            return bResult;
        }

        #region Plugin Update


        /// <summary>
        /// Event <see cref="SetPluginNotifyDelegate"/> that gets fired when New Plugin is available or not.
        /// </summary>
        public static event SetPluginNotifyDelegate OnSetNewPluginNotify;

        /// <summary>
        /// Event <see cref="SetPluginDownload"/> gets fired to prompt user for Plugin installation
        /// </summary>
        public static event SetPluginDownload OnSetNewPlugindownload;

        /// <summary>
        /// Event <see cref="NotifyPluginDownloadcomplete"/> gets fired after new Plugin download is completed.
        /// </summary>
        public static event NotifyPluginDownloadcomplete OnPluginDownloadComplete;

        /// <summary>
        /// Event <see cref="PluginDownloadButonClick"/> get fired when Download or Continue button on Alert is clicked.
        /// </summary>
        public static event PluginDownloadButonClick OnPluginDownloadButonClick;

        /// <summary>
        /// Event <see cref="PluginDownloadCancelled"/> gets fired when Plugin Download is cancelled.
        /// </summary>
        public static event PluginDownloadCancelled OnPluginDownloadCancelled;

        /// <summary>
        /// Event <see cref="CloseMainWindow"/> occurs when a new plugin(RepositoryManager) update available.
        /// </summary>
        public static event CloseMainWindow OnCloseMainWindow;

        /// <summary>
        /// Event <see cref="NewPluginAvailable"/> that is queried to find whether a new plugin is available.
        /// </summary>
        public static event NewPluginAvailable OnNewPluginAvailable;


        /// <summary>
        /// <see cref="SetPluginNotify"/> method to fire OnPluginNotify event.
        /// </summary>
        public static void SetPluginNotify(bool bAvailable)
        {
            if (OnSetNewPluginNotify != null)
            {
                OnSetNewPluginNotify(bAvailable);
            }
        }

        /// <summary>
        /// Returns false when no subscriber answers. With several handlers, only the last handler's
        /// answer counts.
        /// </summary>
        public static bool NewPluginAvailable()
        {
            bool bAvailable = false;

            if (OnNewPluginAvailable != null)
            {
                bAvailable = OnNewPluginAvailable();
            }

            return bAvailable;
        }

        /// <summary>
        /// <see cref="PluginDownloadNotify"/>method to fire OnSetNewPlugindownload event
        /// </summary>
        /// <param name="ListOfFiles">List of files to download.</param>
        /// <param name="strFolderToCopy">Folder to copy the files to.</param>
        /// <param name="bShowDialog">Whether to show the dialog.</param>
        public static void PluginDownloadNotify(List<string> ListOfFiles, String strFolderToCopy, bool bShowDialog)
        {
            // The file list and folder are passed by reference unchanged. With no subscriber, no
            // download is started from here.
            if (OnSetNewPlugindownload != null)
            {
                OnSetNewPlugindownload(ListOfFiles, strFolderToCopy, bShowDialog);
            }
        }

         /// <summary>
        /// <see cref="PluginDownloadComplete"/>method to fire OnPluginDownloadComplete event
        /// </summary>
        /// <param name="token" type="Token"></param>
        public static void PluginDownloadComplete(Token token)
        {
            if (OnPluginDownloadComplete != null)
            {
                OnPluginDownloadComplete(token);
            }
        }

        /// <summary>
        /// <see cref="PluginDownloadButtonClick"/>method to fire OnPluginDownloadButonClick event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void PluginDownloadButtonClick(object sender,object e)
        {
            // sender and e are forwarded as plain objects, with no type check at this point.
            if (OnPluginDownloadButonClick != null)
            {
                OnPluginDownloadButonClick(sender,e);
            }
        }

        /// <summary>
        /// <see cref="PluginDownloadCancelled"/> method to fire OnPluginDownloadCancelled
        /// </summary>

        public static void PluginDownloadCancelled()
        {
            if (OnPluginDownloadCancelled != null)
            {
                OnPluginDownloadCancelled();
            }
        }
        /// <summary>
        /// <see cref="CloseMainWindow"/> method to fire onCloseMainWindow event
        /// </summary>
        public static void CloseMainWindow()
        {
            // With no subscriber, this does nothing, and the main window is not closed by this
            // call.
            if (OnCloseMainWindow != null)
            {
                OnCloseMainWindow();
            }
        }

        #endregion
                
        #region My Repositories

        /// <summary>
        /// Shared by OnWorkspaceAdd and OnWorkspaceRemove. Subscribers must attach to the correct
        /// one to tell an add from a remove.
        /// </summary>
        public static event WorkspaceDelegate OnWorkspaceAdd;

        public static void WorkspaceAdd(WorkspaceViewModel workspace)
        {
            if (OnWorkspaceAdd != null)
            {
                OnWorkspaceAdd(workspace);
            }
        }


        public static event WorkspaceDelegate OnWorkspaceRemove;


        public static void WorkspaceRemove(WorkspaceViewModel workspace)
        {
            if (OnWorkspaceRemove != null)
            {
                OnWorkspaceRemove(workspace);
            }
        }

        /// <summary>
        /// Standard EventHandler; sender and e come from the caller and are passed on unchanged.
        /// </summary>
        public static event EventHandler OnMenuRefresh;

        public static void MenuRefresh(object sender, EventArgs e)
        {
            if (OnMenuRefresh != null)
            {
                OnMenuRefresh(sender, e);
            }
        }

        /// <summary>
        /// OnMyRepositoryAdd, OnMyRepositoryRemove, OnOpenRepository, OnMyRepositoryDeleteWindow
        /// and both view refresh events share this delegate type. Only the event chosen tells them
        /// apart. Guid.Empty is forwarded like any other id.
        /// </summary>
        public static event MyRepositoryDelegate OnMyRepositoryAdd;

        public static void MyRepositoryAdd(Guid repositoryId)
        {
            if (OnMyRepositoryAdd != null)
            {
                OnMyRepositoryAdd(repositoryId);
            }
        }

        public static event MyRepositoryDelegate OnMyRepositoryRemove;

        public static void MyRepositoryRemove(Guid repositoryId)
        {
            if (OnMyRepositoryRemove != null)
            {
                OnMyRepositoryRemove(repositoryId);
            }
        }

        public static event MyRepositoryDelegate OnOpenRepository;

        public static void OpenRepository(Guid repositoryId)
        {
            if (OnOpenRepository != null)
            {
                OnOpenRepository(repositoryId);
            }
        }

        public static event EventHandler OnMyRepositoriesRefresh;

        public static void MyRepositoriesRefresh(object sender, EventArgs e)
        {
            if (OnMyRepositoriesRefresh != null)
            {
                OnMyRepositoriesRefresh(sender, e);
            }
        }




        #endregion

        #region Source Catalog Update

        public static event EventHandler OnSourceCatalogUpdateCheck;

        public static void SourceCatalogUpdateCheck(object sender, EventArgs e)
        {

            if (OnSourceCatalogUpdateCheck != null)
            {
                OnSourceCatalogUpdateCheck(sender, e);
            }

        }


        public static event EventHandler OnSourceCatalogUpdateClear;

        public static void SourceCatalogUpdateClear(object sender, EventArgs e)
        {

            if (OnSourceCatalogUpdateClear != null)
            {
                OnSourceCatalogUpdateClear(sender, e);
            }

        }

        /// <summary>
        /// Carries the availability result as EventArgs of bool, so subscribers read the flag from
        /// e rather than from a separate argument.
        /// </summary>
        public static event EventHandler<EventArgs<bool>> OnSourceCatalogUpdateAvailable;

        public static void SourceCatalogUpdateAvailable(object sender, EventArgs<bool> e)
        {
            if (OnSourceCatalogUpdateAvailable != null)
            {
                OnSourceCatalogUpdateAvailable(sender, e);
            }
        }

        #endregion

        #region My Repositories

        public static event MyRepositoryDelegate OnMyRepositoryDeleteWindow;

        public static void MyRepositoryDeleteWindow(Guid repositoryId)
        {
            if (OnMyRepositoryDeleteWindow != null)
            {
                OnMyRepositoryDeleteWindow(repositoryId);
            }
        }

        #endregion

        /// <summary>
        /// Takes a repository id instead of the filter and repository arguments that
        /// RefreshBundlesView takes.
        /// </summary>
        public static event MyRepositoryDelegate OnMyBundlesViewRefresh;

        public static void MyBundlesViewRefresh(Guid repositoryId)
        {
            if (OnMyBundlesViewRefresh != null)
            {
                OnMyBundlesViewRefresh(repositoryId);
            }
        }

        public static event MyRepositoryDelegate OnMyComponentViewRefresh;

        public static void MyComponentViewRefresh(Guid repositoryId)
        {
            if (OnMyComponentViewRefresh != null)
            {
                OnMyComponentViewRefresh(repositoryId);
            }
        }

        /// <summary>
        /// Fired by SetSearch, which appears earlier in the class.
        /// </summary>
        public static event ButtonClickDelegate OnSetSearch;

    }
}
