/*
 * Declares only delegate signatures and holds no logic, grouped into numbered regions. Most return
 * void and carry their data as arguments, from list items, indices and flags to search filters,
 * repositories, bundles, tokens and workspace view models. A few return bool to report success or
 * a flag. Several take ref parameters, so a handler can pass values back to whoever invokes the
 * delegate, such as a message and exception, a progress record, a saved flag or an error string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DownloadManager;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities.Filters;
using RepositoryController.Objects;
using RepositoryManager.Utilities;
using Torritix.LORMETO.UI.Core;


namespace RepositoryManager.Utilities
{
    /// <summary>
    /// Two results come back: the bool return value, plus a message and an exception that the
    /// handler may assign through the ref parameters.
    /// </summary>
    public delegate bool ConnectionCheckDelegate(ref string strMessage, ref Exception ex);
    /// <summary>
    /// The form is passed together with a flag, so one handler signature can serve whichever form
    /// it is given.
    /// </summary>
    public delegate void WaitWindowCloseDelegate(Form form, bool bClosingCondition);
    public delegate void ButtonClickDelegate();
    public delegate void SelectionChangedDelegate(ListItem item, int index);
    public delegate void CloseMainWindow();
    public delegate void RowDoubleClickDelegate(string strId);
    public delegate void ButtonStateChangedDelegate(int iState);
    public delegate void ButtonToggleClickDelegate(bool bState);

    #region 5.2 delegates

    public delegate void SetCurrentStatusType(long progressValue, string currentMessage);
    /// <summary>
    /// Progress goes by ref, so the handler can fill in the caller's variable or replace it with
    /// another instance.
    /// </summary>
    public delegate void GetStatusCallBackType(ref Progress progress);

    #endregion 5.2 delegates

    #region 5.3 delegates

    public delegate void ItemAddedDelegate(ListItem item, bool bSelected);
    public delegate void RemoveAtDelegate(int index);
    public delegate void SetSearchFiltersDelegate(List<object> lstSerializedFilters);
    public delegate void AddSearchFilterDelegate(SerializedFilter filter, bool bSavedAs);
    public delegate void RemoveSearchFilterDelegate(SerializedFilter filter);
    public delegate void SetSelectedFilterDelegate(SerializedFilter selectedFilter);
    public delegate void SetSelectedIndexDelegate(int index);
    public delegate void SearchFilterChangedDelegate(SearchFilters searchFilters, SerializedFilter selectedFilter);

    #endregion 5.3 delegates

    #region 5.6 delegates

    public delegate void RefreshContentViewDelegate(SearchFilters filters, IRepository repository, bool bDirtyFlag);
    public delegate void SetSearchFilterDelegate(SearchFilters searchFilters);
    public delegate void SetBundlesDelegate(bool bRefresh);
    public delegate void BundleSelectionChangedDelegate(List<IBundle> lstBundles);
    public delegate void RepositoryAddedDelegate(string strRepositoryName, IRepository repository, bool bSelected);
    public delegate void RepositoryChangedDelegate(IRepository repository);
    public delegate void RefreshRepositoryInfoDelegate(IRepository repository);
    public delegate void PingCompletedDelegate(bool bResult, string strError);
    public delegate void PluginDownloadCancelled();
    /// <summary>
    /// The outcome goes back through the ref flag rather than a return value, so the invoker must
    /// read bSaved after the call.
    /// </summary>
    public delegate void SaveSelectedRepositoryDelegate(ref bool bSaved);
    public delegate void SetPluginNotifyDelegate(bool bAvailable);
    public delegate void NotifyPluginDownloadcomplete(Token token);
    public delegate void MyRepositoryDelegate(Guid repositoryId);
    public delegate void SetRepositorySummaryDelegate(RepositoryInformation info);
    public delegate void SetPluginDownload(List<string> ListOfFiles, string strFolderToCopy,bool bShowDialog);
    public delegate bool NewPluginAvailable();
    public delegate void CheckBoxClickedHandler(bool state);
    /// <summary>
    /// Both parameters are typed object, so this does not match the standard EventHandler
    /// signature, and handlers must cast e themselves.
    /// </summary>
    public delegate void PluginDownloadButonClick(object sender,object e);
    #endregion 5.6 delegats

    #region 6.0 delegates
    public delegate void WorkspaceDelegate(WorkspaceViewModel workspace);
    #endregion

    #region 6.3 delegates
    /// <summary>
    /// Like the connection check, this returns bool and can hand back a message, here through the
    /// ref error string.
    /// </summary>
    public delegate bool ShowBundleDisclaimerDelegate(List<IBundle> lstBundles, ref string strError);
    public delegate void SetShowBundleDisclaimerDelegate(bool value);
    public delegate bool GetShowBundleDisclaimerDelegate();
    /// <summary>
    /// The bool argument and the bool result are separate values: one is an input flag and the
    /// other is the handler's answer.
    /// </summary>
    public delegate bool GetSizes(bool bRetrieveSizes);

    #endregion 6.3 delegates
}
