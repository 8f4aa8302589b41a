/*
 * Searches a support site for update files by chosen models or by a service tag, shows the results
 * grouped by model, and queues download or export jobs for the files the user selects. The search
 * itself is delegated to a SupportFilesSearch object whose property changes are forwarded under
 * the same names. The list is filled from the please-wait dialog's component list, and item and
 * collection change events keep counts, group checkboxes and the all-selected state in step. Brand
 * and model pickers come from XML catalog requests, and GetTorritixBrands must run before
 * GetTorritixModels because it fills the brand-to-category-path map that the model request needs.
 */
#region References


using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Configuration;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Linq;
using System.Net.Security;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

using Torritix.LORMETO.UI.Core;
using QuabeDor.Dialogs;

using ControlLibrary.Controls.Dialog;

using RMCoreLibrary.NewUpdates.ViewModels;
using RMCoreLibrary.NewUpdates.UIElements;
using RepositoryManager.Utilities;
using RMCoreLibrary.RMCore;
using DownloadManager;
using System.Net.NetworkInformation;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using System.IO;
using RollingLog;
#endregion

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Every count and selection figure below is computed over NewUpdatesView, the filtered and
    /// grouped view, rather than over UpdateList itself.
    /// </summary>
    public class SupportFilesViewModel: WorkspaceViewModel, INotifyPropertyChanged
    {

        #region Private Members

        /// <summary>
        /// A private instance of the task commands
        /// </summary>
        private ReadOnlyCollection<CommandViewModel> _supportTaskCommands;
        /// <summary>
        /// One retry counter serves both GetTorritixBrands and GetTorritixModels. Each retried
        /// failure increments it up to RETRY_COUNT, and each call sets it back to 0 as it finishes.
        /// </summary>
        private int retryIndex;
        #endregion
        #region Private members

        /// <summary>
        /// A private instance of the active workspace
        /// </summary>
        private WorkspaceViewModel _activeWorkspace;

        /// <summary>
        /// Filled by reference from the catalog task started in the constructor. Until that task
        /// finishes it holds default(DateTime), which ResetFilterCommand would then use as the
        /// filter start date.
        /// </summary>
        private DateTime _catalogDate = new DateTime();

        /// <summary>
        /// These three public fields select the search mode. They raise no change notice, and
        /// SearchCommand's can-execute test reads them directly. Brand search is the default.
        /// </summary>
        public bool SericeTagChecked = false;
        public bool BrandChecked = true;
        public bool ByDateChecked = false;

        /// <summary>
        /// Holds whatever Search.ModelFileMapping returned at construction. It maps a string key to
        /// a component list. Export rewrites the IsSelected and FileType of these components and
        /// submits this object with the export job.
        /// </summary>
        private Dictionary<string, List<LatestComponent>> dictModelFileMapping;
        private string _strSvctag = string.Empty;
        private DateTime _fromSelectedDate = new DateTime();
        private DateTime _toSelectedDate = new DateTime();
        private bool _expandSearch = true;
        private bool _systemsExpanded = false;
        /// <summary>
        /// Maps a brand description to its catalog category path. GetTorritixBrands fills it,
        /// GetTorritixModels reads it, and nothing in this class removes entries.
        /// </summary>
        Dictionary<string, string> dictBrandURLs = new Dictionary<string, string>();
        private ObservableCollection<ModelCollection> lstModelList;
        private ObservableCollection<ModelCollection> lstSelectedModelList;
        /// <summary>
        /// Keyed by the group checkbox's Content text. Each entry holds the checkbox and its last
        /// known checked state, so the state survives when a header checkbox is registered again.
        /// It is cleared at the start of each search.
        /// </summary>
        private Dictionary<string, Tuple<CheckBox, bool>> _lstSystemGroupCheckBoxes = new Dictionary<string, Tuple<CheckBox, bool>>();
        
        #endregion
        private ObservableCollection<LatestComponent> _latestComponents;
        /// <summary>
        /// The view over UpdateList that carries the filter predicate and the ModelName grouping.
        /// Items hidden by the filter drop out of every count and selection total.
        /// </summary>
        private CollectionViewSource newUpdVw = new CollectionViewSource();
        private CollectionViewSource modelVw = new CollectionViewSource();

        /// <summary>
        /// Holds the dictionary Search.LatestComponentsPlatformDict returned at construction,
        /// exposed read-only through LatestComponentsPlatformDict.
        /// </summary>
        private Dictionary<string, List<LatestComponent>> latestComponentsPlatform;

        // Brands url variables
        private static string EServerBrandsDetailsURL = @"https://api.torritix.com/support/productselector/categories/v2/all-products/esuprt_ser_stor_net.xml?c=us&l=en&r=us&s=dhs&cs=19&buid=11";
        /// <summary>
        /// The laptop and desktop lists are used outside server mode, and GetBrandList merges their
        /// results.
        /// </summary>
        private static string ELaptopBrandsDetailsURL = @"https://api.torritix.com/support/productselector/categories/v2/all-products/esuprt_laptop.xml?c=us&l=en&r=us&s=dhs&cs=19&buid=11";
        private static string EDesktopBrandsDetailsURL = @"https://api.torritix.com/support/productselector/categories/v2/all-products/esuprt_desktop.xml?c=us&l=en&r=us&s=dhs&cs=19&buid=11";

        // Models url variables
        private static string EModelDetailsURL = @"https://api.torritix.com/support/productselector/products/v2/";
        /// <summary>
        /// A model request URL is EModelDetailsURL, then the brand's category path from
        /// dictBrandURLs, then this suffix, then DriverapiKey.
        /// </summary>
        private static string EModelsSubURL = @".xml?c=us&l=en&r=us&s=dhs&cs=19&buid=11";

        // API key variables
        private static string DriverapiKey = @"&apikey=YOUR_API_KEY";

        //Network retry variable
        private static int RETRY_COUNT = 5;

        /// <summary>
        /// Constructor
        /// </summary>
        public SupportFilesViewModel()
            : base(true)
        {
            // The dialogs in SearchCommand do the waiting, so this view starts not busy.
            IsBusy = false;

            // This instance's own close request is handled, so closing the tab disposes it through
            // OnWorkspaceRequestClose.
            RequestClose += OnWorkspaceRequestClose;
            TabIconResource = "tab_findupdates";

            _latestComponents = new ObservableCollection<LatestComponent>();
            lstModelList = new ObservableCollection<ModelCollection>();
            lstSelectedModelList = new ObservableCollection<ModelCollection>();
            // The search is given lstSelectedModelList, the list that SelectModelCommand and
            // RemoveModelCommand edit.
            Search = new SupportFilesSearch { SelectedModelList = lstSelectedModelList };
            dictModelFileMapping = Search.ModelFileMapping;
            latestComponentsPlatform = Search.LatestComponentsPlatformDict;
            // Any property the search raises is re-raised here under the same name, so bindings to
            // RollingMessage, SearchDetail, SelectedText and DUPFormat refresh when the search
            // changes them.
            Search.PropertyChanged += (sender, e) => OnPropertyChanged(e.PropertyName);
            // Hooked before any item is added, so every component that enters the list gets the
            // item-level handler that keeps selection totals current.
            UpdateList.CollectionChanged += OnCollectionChanged;
            newUpdVw.Source = UpdateList;
            modelVw.Source = ModelList;
            SupportFilters = new SupportFileFilters();
            SupportFilters.FilesViewModel = this;

            // Grouping by ModelName produces one group, and one group checkbox, per model.
            NewUpdatesView.GroupDescriptions.Add(new PropertyGroupDescription("ModelName"));
            // The view shows an item only when SupportFilters.IsUpdateVisible accepts it. Because
            // of this, TotalCount and SelectedCount can be smaller than UpdateList.Count.
            NewUpdatesView.Filter = item =>
            {
                return this.SupportFilters.IsUpdateVisible(item as LatestComponent);
            };

            // The catalog file list is fetched on a pool task, in server mode when Utility.RMMode
            // equals "server" in any case. The continuation hands the date and the list to
            // SupportFilters once the fetch ends, without blocking the constructor.
            Task<List<string>>.Factory.StartNew(() => CheckConnectionUtility.GetOnlineCatalogFileList((RepositoryManager.Utilities.Utility.RMMode.ToLower() == "server"), ref _catalogDate)).ContinueWith(t =>
                {
                    SupportFilters.CatalogDate = _catalogDate;
                    SupportFilters.CatalogFileList = t.Result;
                }
            );
            // Raised once so bindings read the search's initial DUPFormat value.
            OnPropertyChanged("DUPFormat");

            // ServicePointManager's callback is process-wide. This adds a handler that accepts a
            // certificate only when there are no policy errors, and OnDispose removes it again.
            ServicePointManager.ServerCertificateValidationCallback += ValidateRemoteCertificate;
        }

        /// <summary>
        /// Returns true only for SslPolicyErrors.None. Any name mismatch, chain error or missing
        /// certificate makes it return false.
        /// </summary>
        private bool ValidateRemoteCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors policyErrors)
        {
            return policyErrors == SslPolicyErrors.None;
        }

        #region ViewModelBase members
        /// <summary>
        /// Detaches the static certificate handler so the process-wide ServicePointManager stops
        /// referring to this instance.
        /// </summary>
        protected override void OnDispose()
        {
            ServicePointManager.ServerCertificateValidationCallback -= ValidateRemoteCertificate;
        }

        /// <summary>
        /// Returns the DisplayName
        /// </summary>
        public override string DisplayName
        {
            get
            {
                 return "Torritix Support Files";
            }
        }

        /// <summary>
        /// Returns the Active Workspace
        /// </summary>
        public WorkspaceViewModel ActiveWorkspace
        {
            get { return _activeWorkspace; }
            set
            {
                _activeWorkspace = value;
                OnPropertyChanged("ActiveWorkspace");
            }
        }

        /// <summary>
        /// Disposes the sender when it is a workspace. The update-list handler is detached in any
        /// case, so later list changes no longer reach this instance.
        /// </summary>
        private void OnWorkspaceRequestClose(object sender, EventArgs e)
        {
            WorkspaceViewModel workspace = sender as WorkspaceViewModel;

          if (workspace != null)
             ((ViewModelBase)workspace).Dispose();

          UpdateList.CollectionChanged -= OnCollectionChanged;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Built on the first read and cached, so every later read returns the same two commands.
        /// </summary>
        public ReadOnlyCollection<CommandViewModel> TaskCommands
        {
            get
            {
                if (_supportTaskCommands == null)
                {
                    //Create a list here
                    List<CommandViewModel> taskCommands = CreateTaskCommands();
                    _supportTaskCommands = new ReadOnlyCollection<CommandViewModel>(taskCommands);
                }
                return _supportTaskCommands;
            }
        }

        /// <summary>
        /// Both commands can run only while SelectedCount &gt; 0, which counts selected items that
        /// pass the current filter.
        /// </summary>
        private List<Torritix.LORMETO.UI.Core.CommandViewModel> CreateTaskCommands()
        {
            List<CommandViewModel> commands = new List<CommandViewModel>();
            commands.AddRange(new List<CommandViewModel>
			    {
				    new CommandViewModel(
                        "Download File", 
                        new RelayCommand(param => this.Download(),
                        param => SelectedCount > 0))
					    { UpImageResource = "download_file", DisableImageResource = "download_file_disabled", IsNextSeparatorVisible = true },
					new CommandViewModel(
						"Export", 
                         new RelayCommand(param => this.Export(),
                        param => SelectedCount > 0))
					    { UpImageResource = "export", DisableImageResource = "export_disabled", IsNextSeparatorVisible = false }
			});
            return commands;
        }

        public SupportFileFilters SupportFilters
        {
            get;set;
        }

        /// <summary>
        /// The support-site search this view shows the results of.
        /// </summary>
        public SupportFilesSearch Search { get; private set; }

        /// <summary>
        /// The search's progress text.
        /// </summary>
        public string RollingMessage
        {
            get { return Search.RollingMessage; }
            set { Search.RollingMessage = value; }
        }

        public string SearchDetail
        {
            get { return Search.SearchDetail; }
            set
            {
                // The search raises the change, which this view model passes on.
                Search.SearchDetail = value;
            }
        }
        public DateTime FromSelectedDate
        {
            get { return this._fromSelectedDate; }
            set
            {
                this._fromSelectedDate = value;
                base.OnPropertyChanged("FromSelectedDate");
            }
        }

        public DateTime ToSelectedDate
        {
            get { return this._toSelectedDate; }
            set
            {
                this._toSelectedDate = value;
                base.OnPropertyChanged("ToSelectedDate");
            }
        }

        public string SvcTag 
        {
            get { return this._strSvctag; }
            set
            {
                this._strSvctag = value;
                base.OnPropertyChanged("SvcTag");
            }
        }

        /// <summary>
        /// Counts visible items only. For example, 10 components with 4 hidden by the filter give
        /// 6.
        /// </summary>
        public int TotalCount
        {
            get { return (from a in NewUpdatesView.OfType<LatestComponent>() select a).Count(); }
        }

        public int SelectedCount
        {
            get { return (from a in NewUpdatesView.OfType<LatestComponent>() where a.IsSelected == true select a).Count(); }
        }

        /// <summary>
        /// Adds up FileBytes of the selected visible items. For example, two selected files of
        /// 1,000 and 2,500 bytes give 3,500. A selected item that the filter hides is not counted.
        /// </summary>
        public long TotalSelectedSize
        {
            get
            {
                long totalsz=0;
                   
                var components = from a in NewUpdatesView.OfType<LatestComponent>() where a.IsSelected == true select a;
                foreach (LatestComponent component in components)
                {
                    totalsz += component.FileBytes;
                }
                return totalsz;
            }
        }
        /// <summary>
        /// True when the filter leaves no visible items, even if UpdateList still holds components.
        /// </summary>
        public bool IsEmpty
        {
            get { return TotalCount == 0; }
        }
        public bool SystemsExpanded
        {
            get { return _systemsExpanded; }
            internal set
            {
                _systemsExpanded = value;
                OnPropertyChanged("SystemsExpanded");
            }
        }

        public bool ExpandSearch
        {
            get { return _expandSearch; }
            set
            {
                _expandSearch = value;
                OnPropertyChanged("ExpandSearch");
            }
        }

        /// <summary>
        /// Writes through to the search and raises both this and NonDUPFormat, so a pair of radio
        /// buttons bound to the two stays consistent.
        /// </summary>
        public bool DUPFormat
        {
            get { return Search.DUPFormat; }
            set
            {
                Search.DUPFormat = value;
                OnPropertyChanged("DUPFormat");
                OnPropertyChanged("NonDUPFormat");
                
            }
        }

        /// <summary>
        /// The inverse of DUPFormat. Setting it also sets SupportFilters.AnyFileFilter to true and
        /// raises AllFilesFilter for bindings that listen on this view model.
        /// </summary>
        public bool NonDUPFormat
        {
            get { return !Search.DUPFormat; }
            set
            {
                Search.DUPFormat = !value;
                SupportFilters.AnyFileFilter = true;
                OnPropertyChanged("NonDUPFormat");
                OnPropertyChanged("DUPFormat");
                OnPropertyChanged("AllFilesFilter");
            }
        }

        /// <summary>
        /// Runs in this order: warn about unsigned files, pick a folder, collect links, then queue
        /// one job. Cancelling either dialog submits nothing.
        /// </summary>
        private void Download()
        {
            if (this.SelectedCount > 0)
            {
                // A FormatType of "no", in any case, marks a non-package file. FormatType must be
                // non-null on every selected visible item because ToLower is called on it.
                if ((from file in NewUpdatesView.OfType<LatestComponent>().Where(file => file.IsSelected && file.FormatType.ToLower() == "no") select file).Count() > 0)
                {
                    if (Torritix_MessageBox.Show("Some of the selected files may not be digitally signed.\nDo you want to continue downloading these files?", "Support Files download", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                        return;
                }

                // A Windows Forms folder picker. Only an OK result continues, and the chosen path
                // becomes the job's target directory.
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                dialog.ShowNewFolderButton = true;
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //Files of type other than DUP fromat will require unzipping
                    bool unzip = false;
                    List<string> fileLinkList = new List<string>();
                    // Each selected visible file adds its FileLink and, when present, its
                    // SignFileLink. For example, 3 files of which 2 have signature links give 5
                    // entries.
                    foreach (LatestComponent file in (from a in NewUpdatesView.OfType<LatestComponent>() where a.IsSelected select a).ToList())
                    {
                        fileLinkList.Add(file.FileLink);
                        if (!string.IsNullOrEmpty(file.SignFileLink))
                        {
                            fileLinkList.Add(file.SignFileLink);
                        }
                        // A single non-package file is enough to set unzip for the whole job.
                        if (file.FormatType.ToLower() == "no")
                            unzip = true;
                    }
                    // Only queues the job and returns at once. Progress is reported by the job
                    // queue, not here.
                    ApplicationLoader.JobService.SubmitSupportFilesDownload(fileLinkList, unzip, dialog.SelectedPath);
                    Torritix_MessageBox.Show("A file download job has been submitted to the Jobs Queue.\nPlease check the Jobs Queue for progress on the operation.", "Support Files download Queued", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        /// <summary>
        /// Only package-format files ("yes") are exported. Non-package files are either refused or
        /// dropped after a prompt. The target repositories come from a chooser dialog, and a bundle
        /// disclaimer may be shown before the job is queued.
        /// </summary>
        private void Export()
        {
            if (this.SelectedCount > 0)
            {
                // When every selected file is non-package, for example 3 of 3, there is nothing to
                // export and the method stops with an error.
                if ((from file in NewUpdatesView.OfType<LatestComponent>().Where(file => file.IsSelected && file.FormatType.ToLower() == "no") select file).Count() == this.SelectedCount)
                {
                    Torritix_MessageBox.Show("Only files of Torritix Update Packages format can be exported", "Support Files Export", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // When only some selected files are non-package, the user may continue, and those
                // files are then skipped by the "yes" test below.
                if ((from file in NewUpdatesView.OfType<LatestComponent>().Where(file => file.IsSelected && file.FormatType.ToLower() == "no") select file).Count() > 0)
                {
                    if (Torritix_MessageBox.Show("Some selected files are not Torritix Update Packages and cannot be exported.\nDo you want to continue?", "Support Files Export", MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                        return;
                }

                // Hosts the repository chooser, whose view model supplies the selected
                // repositories, a new repository name and description, and the bundle options.
                DialogBox dbox = new DialogBox();
                dbox.Title = "Export to repository";
                dbox.EnableDoNotShowThisAgain = false;
                dbox.IconType = ControlLibrary.Controls.Dialog.IconType.Advanced;
                dbox.ResizeMode = ResizeMode.NoResize;
                dbox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                dbox.ShowInTaskbar = true;
                dbox.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                dbox.VerticalContentAlignment = VerticalAlignment.Stretch;

                ExistingRepositories view = new ExistingRepositories();

                dbox.MainContent = view;

                // ShowDialog returns a nullable bool. Equals(false) matches only an explicit
                // false, so a null result carries on.
                if (dbox.ShowDialog().Equals(false))
                    return;

                var SelectedRepositories = from repo in view.ViewModel.RepositoryNames where repo.IsSelected == true select repo;
                string strNewRepositoryName = string.Empty;
                string strNewRepoDesc = string.Empty;
                List<Guid> lstRepoGuid = new List<Guid>();

                // Existing repositories take priority. A new repository name is used only when
                // none are ticked, and when neither is given the method returns without a message.
                if (SelectedRepositories.Count() > 0)
                {
                    lstRepoGuid = SelectedRepositories.Select(repo => repo.RepoID).ToList();
                }
                else if (!String.IsNullOrEmpty(view.ViewModel.NewRepoName))
                {
                    strNewRepositoryName = view.ViewModel.NewRepoName;
                    strNewRepoDesc = view.ViewModel.NewRepoDescription;
                }
                else
                {
                    return;
                }

                // Process the following only if any selected repository has bundles
                // Bundle info cannot be retrieved in client mode.
                if (view.ViewModel.ReplaceFiles && !Utility.IsClientMode && lstRepoGuid.Count > 0)
                {
                    // Gathers every bundle of every chosen repository from the data service, one
                    // call per repository.
                    var bundles = new List<BundleApiData>();
                    foreach (var repoGuid in lstRepoGuid)
                    {
                        var temBundles = DataServiceApi.Instance.GetBundles(repoGuid);
                        bundles.AddRange(temBundles);
                    }

                    // IsMatch is unanchored. A ReleaseId matches if it contains "PH" followed by
                    // any run of digits, capitals or commas, or an r or R followed by a digit. For
                    // example, "R12" and "xr5" match, while "X1" does not.
                    Regex regexBundleIDPattern = new Regex("PH[0-9,A-Z]*.*|PH[0-9,A-Z]*_WIN.*|PH[0-9,A-Z]*_LIN.*|[rR][0-9][0-9]*");
                    var regexPattenMatchedBundles = bundles.Where(bundle => regexBundleIDPattern.IsMatch(bundle.ReleaseId)).ToList();

                    // The disclaimer appears only when at least one bundle matched and
                    // ApplicationLoader.ShowBundleDisclaimer is set. It lists the names of the
                    // matched bundles.
                    if (regexPattenMatchedBundles.Count() > 0 && ApplicationLoader.ShowBundleDisclaimer)
                    {
                        dbox = new DialogBox();
                        dbox.Title = "Bundle Disclaimer";
                        dbox.EnableDoNotShowThisAgain = false;
                        dbox.IconType = ControlLibrary.Controls.Dialog.IconType.Advanced;
                        dbox.ResizeMode = ResizeMode.NoResize;
                        dbox.HorizontalContentAlignment = HorizontalAlignment.Stretch;
                        dbox.VerticalContentAlignment = VerticalAlignment.Stretch;
                        dbox.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                        Torritix.LORMETO.UI.Forms.BundleDisclaimer bView = new Torritix.LORMETO.UI.Forms.BundleDisclaimer(regexPattenMatchedBundles.Select(bundle => bundle.Name).ToList());
                        dbox.MainContent = bView;

                        dbox.ShowDialog();

                        // Only an explicit false aborts. A null result goes on to submit the
                        // export.
                        if (dbox.DialogResult == false)
                        {
                            //User has cancelled
                            return;
                        }
                    }
                }

                // Collects the main link and, when present, the signature link of each selected
                // visible package file.
                List<string> lstFilesforexp = new List<string>();

                var selecteds = from file in NewUpdatesView.OfType<LatestComponent>() where file.IsSelected select file;

                foreach (LatestComponent file in selecteds)
                {
                    if (file.FormatType.ToLower() == "yes")
                    {
                        lstFilesforexp.Add(file.FileLink);
                        if (!string.IsNullOrEmpty(file.SignFileLink))
                        {
                            lstFilesforexp.Add(file.SignFileLink);
                        }
                    }
                }
                
                //Select same updates in different Systems
                foreach (var item in dictModelFileMapping)
                {
                    // Each component in the mapping is selected only when a visible, selected
                    // package item has the same MD5Hash, compared case-insensitively, and is
                    // deselected otherwise. This way every copy of the same file under another
                    // system follows the visible choice. Both MD5Hash values must be non-null.
                    foreach (var component in item.Value)
                    {
                        if (NewUpdatesView.OfType<LatestComponent>().FirstOrDefault(update => (update.MD5Hash.ToLower() == component.MD5Hash.ToLower()) && update.IsSelected && (update.FormatType.ToLower() == "yes")) != null)
                            component.IsSelected = true;
                        else
                            component.IsSelected = false;
                        // When any visible item with the same hash has FileType "BIOS" and
                        // FileOSType "LWXP", the mapped copy's FileType is set to "BIOS".
                        // Otherwise its FileType is left unchanged.
                        if (NewUpdatesView.OfType<LatestComponent>().FirstOrDefault(update => (update.MD5Hash.ToLower() == component.MD5Hash.ToLower()) && (update.FileType == "BIOS") && (update.FileOSType == "LWXP")) != null)
                        {
                            component.FileType = "BIOS";
                        }
                    }
                }
                // Passes the repository IDs or the new repository name and description, the file
                // links, the rewritten mapping and both dialog options to a single queued job.
                ApplicationLoader.JobService.SubmitSupportFilesExport(lstRepoGuid, strNewRepositoryName, strNewRepoDesc, lstFilesforexp, dictModelFileMapping, view.ViewModel.CreateNewBundle, view.ViewModel.ReplaceFiles);
                Torritix_MessageBox.Show("A Support file export job has been submitted to the Jobs Queue.\nPlease check the Jobs Queue for progress on the operation.", "Support Files download Queued", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        /// <summary>
        /// Keeps a PropertyChanged handler on exactly the items that were added and not removed,
        /// then refreshes TotalCount and IsEmpty.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count != 0)
            {
                // Casts each new item to LatestComponent, so adding any other type throws
                // InvalidCastException.
                foreach (LatestComponent item in e.NewItems)
                    item.PropertyChanged += this.OnUpdatePropertyChanged;
            }
            if (e.OldItems != null && e.OldItems.Count != 0)
            {
                foreach (LatestComponent item in e.OldItems)
                    item.PropertyChanged -= this.OnUpdatePropertyChanged;
            }

            this.OnPropertyChanged("TotalCount");
            this.OnPropertyChanged("IsEmpty");
        }

        /// <summary>
        /// Any property change of any item, even an unrelated one, refreshes the three
        /// selection-dependent properties and then brings that item's model group checkbox into
        /// line.
        /// </summary>
        private void OnUpdatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged("SelectedCount");
            this.OnPropertyChanged("TotalSelectedSize");
            this.OnPropertyChanged("AllSelected");
            if (sender is LatestComponent)
                SelectSystemGroups(((LatestComponent)sender).ModelName, ((LatestComponent)sender).IsSelected);
        }

        /// <summary>
        /// Returns false and shows an error when start is after end, end is later than the current
        /// moment, start is after today, or start is before the fixed earliest date. For example, a
        /// start one day before that fixed date fails even with a valid end.
        /// </summary>
        public bool DateRangeValid()
        {
            if (FromSelectedDate > ToSelectedDate
                || ToSelectedDate > DateTime.Now
                || (FromSelectedDate > DateTime.Now.Date
                || FromSelectedDate < new DateTime(2012,4,15)))
            {
                string strText = string.Empty;
                strText = string.Format("Please provide correct Start and End dates\nSupported Date Range: 4/15/2012 to {0}", DateTime.Now.Date.ToShortDateString());
                Torritix_MessageBox.Show(strText, "Searching for new updates", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// A new command object is created on each read. It adds the current SelectedAddItem once
        /// (Contains prevents a second copy) and raises SelectedModels so the list refreshes.
        /// </summary>
        public ICommand SelectModelCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    if (!lstSelectedModelList.Contains(p_SelectedAddItem))
                        lstSelectedModelList.Add(p_SelectedAddItem);
                    OnPropertyChanged("SelectedModels");

                }, param => p_SelectedAddItem != null);
            }
        }
        /// <summary>
        /// Removes the current SelectedRemoveItem if it is present. The command is enabled only
        /// while an item is chosen.
        /// </summary>
        public ICommand RemoveModelCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    if (lstSelectedModelList.Contains(p_SelectedRemoveItem))
                        lstSelectedModelList.Remove(p_SelectedRemoveItem);
                    OnPropertyChanged("SelectedModels");

                }, param => p_SelectedRemoveItem != null);
            }
        }
        /// <summary>
        /// Write-only. It replaces both this class's list and the search's list. SelectedModelList
        /// and SelectedModels return the new list afterwards, but no change notice is raised here.
        /// </summary>
        public ObservableCollection<ModelCollection> SetModelList
        {
            set
            {
                lstSelectedModelList = value;
                Search.SelectedModelList = value;
            }
        }
        /// <summary>
        /// Turns every specific filter off and AllFilesFilter on, sets the date range from the
        /// catalog date to now, marks that no filter is applied, and then reapplies the filters to
        /// the view.
        /// </summary>
        public ICommand ResetFilterCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    SupportFilters.Win64OSFilter = false;
                    SupportFilters.WinOSFilter = false;
                    SupportFilters.LinOSFilter = false;
                    SupportFilters.Lin64OSFilter = false;
                    SupportFilters.BIOSFilter = false;
                    SupportFilters.FirmwareFilter = false;
                    SupportFilters.DriverFilter = false;
                    SupportFilters.UtilFilter = false;
                    SupportFilters.AppFilter = false;
                    SupportFilters.UrgentFilter = false;
                    SupportFilters.RecommendFilter = false;
                    SupportFilters.OPTFilter = false;
                    SupportFilters.AllFilesFilter = true;
                    SupportFilters.NewFilesFilter = false;
                    SupportFilters.MissingFilesFilter = false;
                    SupportFilters.AnyFileFilter = false;
                    SupportFilters.DateRange = false;
                    SupportFilters.StartDate = _catalogDate;
                    SupportFilters.EndDate = DateTime.Now;

                    SupportFilters.NoFilterApplied = true;
                    SupportFilters.FilterUpdates();
                }, param => true);
            }
        }

        /// <summary>
        /// Empties the results, the model pickers, the service tag, the search detail and the
        /// cached group checkboxes, then raises every derived total so bound counters read zero.
        /// </summary>
        public void ClearSearchParams()
        {
            UpdateList.Clear();
            lstModelList.Clear();
            lstSelectedModelList.Clear();
            SvcTag = string.Empty;
            SearchDetail = string.Empty;
            _lstSystemGroupCheckBoxes.Clear();

            OnPropertyChanged("TotalCount");
            OnPropertyChanged("IsEmpty");
            OnPropertyChanged("SelectedCount");
            OnPropertyChanged("TotalSelectedSize");
            OnPropertyChanged("AllSelected");
        }

        /// <summary>
        /// Each execution runs the brand search when models are selected and then the service tag
        /// search when a tag is entered. If both flags are set, both branches run and the tag
        /// search replaces the brand results.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    SearchDetail = string.Empty;
                    SystemsExpanded = true;
                    // Search through platforms
                    if (BrandChecked && (lstSelectedModelList.Count() > 0))
                    {
                        // Old results and group checkboxes are cleared before the dialog opens, so
                        // the new results never mix with the previous set. UpdateTotals pushes the
                        // zeroed counts to the view.
                        UpdateList.Clear();
                        _lstSystemGroupCheckBoxes.Clear();
                        UpdateTotals();
                        RollingMessage = string.Empty;

                        // The empty tag and false select a search over the selected models.
                        // ShowDialog blocks until the search finishes or is cancelled.
                        SearchUpdatesPWaitViewModel pModelView = new SearchUpdatesPWaitViewModel(this, string.Empty, false);
                        PleaseWaitDialog pWaitDialog = new PleaseWaitDialog(pModelView);
                        pWaitDialog.ShowDialog();

                        // A timeout allows one retry at the user's choice. A second timeout ends
                        // the search with an error. The flag is cleared first so the next run
                        // starts clean.
                        if (Search.TimeoutExceeded)
                        {
                            Search.TimeoutExceeded = false;
                            if (Torritix_MessageBox.Show("There was an unknown error while searching for updates.\nDo you want to retry the operation?","Error",MessageBoxButton.YesNo,MessageBoxImage.Error) == MessageBoxResult.Yes)
                            {
                                pModelView = new SearchUpdatesPWaitViewModel(this, string.Empty, false);
                                pWaitDialog = new PleaseWaitDialog(pModelView);
                                pWaitDialog.ShowDialog();

                                if (Search.TimeoutExceeded)
                                {
                                    Search.TimeoutExceeded = false;
                                    Torritix_MessageBox.Show("There was an unknown error while searching for updates.\nPlease retry the operation later.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        
                        // Check if cancel button of please wait dialog was clicked
                        if (pModelView.bCancelClicked)
                            return;

                        // An empty result leaves the list cleared and shows a warning without
                        // updating SearchDetail.
                        if (pModelView.ComponentList.Count == 0)
                        {
                            Torritix_MessageBox.Show("No updates found for the selected platforms", "Searching for new updates", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        else
                        {
                            // Add each update only once per model
                            foreach (LatestComponent component in pModelView.ComponentList)
                            {
                                // Components with a null MD5Hash are dropped entirely, which also
                                // keeps the ToLower comparisons below from throwing.
                                if (component.MD5Hash != null)
                                {
                                    // Duplicates are judged by case-insensitive hash together with
                                    // ModelName. The same hash under two models is kept twice,
                                    // while the same hash repeated under one model is added once.
                                    if ((from file in UpdateList.Where(file => file.MD5Hash.ToLower() == component.MD5Hash.ToLower() && file.ModelName == component.ModelName) select file).Count() == 0)
                                        UpdateList.Add(component);
                                }
                            }
                        }
                        // Builds the summary from the selected models. For models A and B the loop
                        // gives " A, B,", TrimEnd makes it " A, B", and the format below gives "(
                        // A, B )".
                        string strModelText = string.Empty;
                        foreach(ModelCollection model in lstSelectedModelList)
                        {
                            strModelText += " " + model.ModelText + ","; 
                        }
                        strModelText = strModelText.TrimEnd(',');
                        SearchDetail = string.Format(@"({0} )", strModelText);
                        // Reapplies the filters to the newly filled list, then sets ExpandSearch
                        // to false.
                        SupportFilters.FilterUpdates();
                        ExpandSearch = false;

                        // SystemsExpanded stays true unless more than one mapping key has a
                        // non-empty list. For example, 3 keys of which 2 have files turn it off.
                        if (dictModelFileMapping.Count > 1)
                        {
                            if (dictModelFileMapping.Keys.Where(item => dictModelFileMapping[item].Count > 0).Count() > 1)
                                SystemsExpanded = false;
                        }
                    }
                    // Search by Service Tag
                    if (SericeTagChecked && !string.IsNullOrEmpty(SvcTag))
                    {
                        // A service tag search also empties the selected models, so the brand
                        // branch will not run again until models are picked.
                        lstSelectedModelList.Clear();
                        _lstSystemGroupCheckBoxes.Clear();
                        UpdateList.Clear();
                        UpdateTotals();
                        RollingMessage = string.Empty;

                        // The true argument makes the search treat the string as a service tag.
                        SearchUpdatesPWaitViewModel pModelView = new SearchUpdatesPWaitViewModel(this, SvcTag, true);
                        PleaseWaitDialog pWaitDialog = new PleaseWaitDialog(pModelView);
                        pWaitDialog.ShowDialog();

                        if (Search.TimeoutExceeded)
                        {
                            Search.TimeoutExceeded = false;
                            // InvalidServiceTag is cleared on a timeout as well, so an earlier
                            // invalid result is not reported after a retry.
                            Search.InvalidServiceTag = false;
                            if (Torritix_MessageBox.Show("There was an unknown error while searching for updates.\nDo you want to retry the operation?", "Error", MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.Yes)
                            {
                                pModelView = new SearchUpdatesPWaitViewModel(this, SvcTag, true);
                                pWaitDialog = new PleaseWaitDialog(pModelView);
                                pWaitDialog.ShowDialog();

                                if (Search.TimeoutExceeded)
                                {
                                    Search.TimeoutExceeded = false;
                                    Torritix_MessageBox.Show("There was an unknown error while searching for updates.\nPlease retry the operation later.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }

                        // Check if cancel button of please wait dialog was clicked
                        if (pModelView.bCancelClicked)
                            return;

                        // Tags longer than 25 characters are shown as their first 25 characters
                        // plus "...". For example, a 30-character tag shows 25 characters followed
                        // by the ellipsis.
                        if (Search.InvalidServiceTag)
                        {
                            string errorText = string.Format("Service Tag entered: {0}\n\nUnable to verify the entered Service Tag.\nPlease verify your entry and try again.", SvcTag.Length > 25 ? SvcTag.Substring(0,25) + "...": SvcTag);
                            Torritix_MessageBox.Show(errorText, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            Search.InvalidServiceTag = false;
                            return;
                        }
                        if (pModelView.ComponentList.Count == 0)
                        {
                            string resultText = string.Format("Service Tag entered: {0}\n\nNo updates found for entered Service Tag.", SvcTag.Length > 25 ? SvcTag.Substring(0, 25) + "..." : SvcTag);
                            Torritix_MessageBox.Show(resultText, "Searching for new updates", MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                        else
                        {
                            // Unlike the brand branch, every returned component is added with no
                            // hash or duplicate check.
                            foreach (LatestComponent file in pModelView.ComponentList)
                                UpdateList.Add(file);
                        }
                        SupportFilters.FilterUpdates();
                        ExpandSearch = false;
                    }
                    // Raised on every run, including a run where neither branch applied.
                    OnPropertyChanged("TotalCount");
                    OnPropertyChanged("IsEmpty");
                }
                , param => (BrandChecked && (lstSelectedModelList.Count > 0)) ||
                    (ByDateChecked && FromSelectedDate != new DateTime() && ToSelectedDate != new DateTime()) ||
                    ((SericeTagChecked && !string.IsNullOrEmpty(SvcTag))));
            }
        }

        /// <summary>
        /// Passes straight through to the search and raises no notice itself.
        /// </summary>
        public int DUPDetailIndex
        {
            get { return Search.DUPDetailIndex; }
            set { Search.DUPDetailIndex = value; }
        }

        public Dictionary<string, List<LatestComponent>> LatestComponentsPlatformDict
        {
            get
            {
                return latestComponentsPlatform;
            }
        }
        /// <summary>
        /// The constructor attached the change handler and the view source to the collection that
        /// was present then.
        /// </summary>
        public ObservableCollection<LatestComponent> UpdateList
        {
            get { return this._latestComponents; }
            set { this._latestComponents = value; }
        }
        public ObservableCollection<ModelCollection> ModelList
        {
            get { return this.lstModelList; }
        }

        public ObservableCollection<ModelCollection> SelectedModelList
        {
            get { return lstSelectedModelList; }
        }


          /// <summary>
          /// Backing fields for the two picker selections. GetTorritixModels sets p_SelectedAddItem
          /// directly, without a notice.
          /// </summary>
          private ModelCollection p_SelectedAddItem;
          private ModelCollection p_SelectedRemoveItem;
          public ModelCollection SelectedAddItem
          {
              get { return p_SelectedAddItem; }

              set
              {
                  p_SelectedAddItem = value;
                  OnPropertyChanged("SelectedAddItem");
              }
          }
          public ModelCollection SelectedRemoveItem
          {
              get { return p_SelectedRemoveItem; }

              set
              {
                  p_SelectedRemoveItem = value;
                  OnPropertyChanged("SelectedRemoveItem");
              }
          }

          public ObservableCollection<ModelCollection> SelectedModels
          {
              get { return lstSelectedModelList; }
          }

          /// <summary>
          /// Read from the search. ChangeModelSelectedText sets it, and the forwarded change notice
          /// refreshes bindings.
          /// </summary>
          public string SelectedText
          {
              get 
              {
                  return Search.SelectedText; 
              }

          }
        /// <summary>
        /// The filtered and grouped list the UI shows. Filtering changes which items it yields, and
        /// so changes the counts computed over it.
        /// </summary>
        public ICollectionView NewUpdatesView
        {
            get { return this.newUpdVw.View; }
        }

        public ICollectionView ModelCollectionView
        {
            get { return this.modelVw.View; }
        }

        /// <summary>
        /// The getter considers only available visible items: all must be selected, and an empty
        /// set gives false. The setter applies the value to available items, forces unavailable
        /// ones off, and then sets and records every registered group checkbox.
        /// </summary>
        public bool AllSelected
        {
            get
            {
                // For example, 3 available items that are all selected plus 1 unavailable,
                // unselected item give true.
                List<LatestComponent> availableComponents = (from c in NewUpdatesView.OfType<LatestComponent>() where c.IsAvailable select c).ToList();
                if (availableComponents.Count > 0)
                    return availableComponents.All(c => c.IsSelected == true);
                else
                    return false;
            }

            set
            {
                foreach (LatestComponent component in NewUpdatesView.OfType<LatestComponent>())
                {
                    component.IsSelected = component.IsAvailable ? value : false;
                }

                if (_lstSystemGroupCheckBoxes.Count > 0)
                {
                    // The keys are copied first so the loop does not enumerate the live key
                    // collection it writes to.
                    string[] keys = new string[_lstSystemGroupCheckBoxes.Count];
                    _lstSystemGroupCheckBoxes.Keys.CopyTo(keys, 0);
                    foreach (string key in keys)
                    {
                        CheckBox cbx = _lstSystemGroupCheckBoxes[key].Item1;
                        cbx.IsChecked = value;
                        // Written back under the checkbox's Content text, which equals the key for
                        // any checkbox registered through AddSystemGroupCheckBox.
                        _lstSystemGroupCheckBoxes[cbx.Content.ToString()] = Tuple.Create(cbx, value);
                    }
                }
                OnPropertyChanged("AllSelected");
                OnPropertyChanged("TotalSelectedSize");
            }
        }

        /// <summary>
        /// Applies the group checkbox to the visible items of one model, keeping unavailable items
        /// unselected. It then records the checkbox state. Each item change also reaches
        /// SelectSystemGroups through the item handler.
        /// </summary>
        public void CheckGroup(string groupItemName, bool isChecked)
        {
            foreach (LatestComponent component in NewUpdatesView.OfType<LatestComponent>().Where(item => item.ModelName == groupItemName))
                component.IsSelected = component.IsAvailable ? isChecked : false;

            if (_lstSystemGroupCheckBoxes.ContainsKey(groupItemName))
            {
                CheckBox cbx = _lstSystemGroupCheckBoxes[groupItemName].Item1;
                cbx.IsChecked = isChecked;
                _lstSystemGroupCheckBoxes[groupItemName] = Tuple.Create(cbx, isChecked);
            }
            OnPropertyChanged("AllSelected");
        }

        /// <summary>
        /// The first registration of a Content name stores the checkbox and its current state. A
        /// later checkbox with the same name takes over the stored state and replaces the stored
        /// instance, so a recreated header shows what the previous one showed.
        /// </summary>
        public void AddSystemGroupCheckBox(CheckBox groupCheckBox)
        {
            if (!_lstSystemGroupCheckBoxes.ContainsKey(groupCheckBox.Content.ToString()))
                _lstSystemGroupCheckBoxes.Add(groupCheckBox.Content.ToString(), Tuple.Create(groupCheckBox, groupCheckBox.IsChecked == true));
            else
            {
                groupCheckBox.IsChecked = _lstSystemGroupCheckBoxes[groupCheckBox.Content.ToString()].Item2;
                _lstSystemGroupCheckBoxes[groupCheckBox.Content.ToString()] = Tuple.Create(groupCheckBox, groupCheckBox.IsChecked == true);
            }
                
        }

        /// <summary>
        /// Deselecting any item unchecks its model's group. Selecting an item checks the group only
        /// when no component of that model in the whole UpdateList, including filtered-out ones,
        /// remains unselected.
        /// </summary>
        private void SelectSystemGroups(string groupItemName, bool isChecked)
        {
            if (_lstSystemGroupCheckBoxes.ContainsKey(groupItemName))
            {
                if (!isChecked)
                {
                    CheckBox cbx = _lstSystemGroupCheckBoxes[groupItemName].Item1;
                    cbx.IsChecked = false;
                    _lstSystemGroupCheckBoxes[groupItemName] = Tuple.Create(cbx, false);
                }
                else
                {
                    if (_latestComponents.FirstOrDefault(updt => updt.ModelName == groupItemName && updt.IsSelected != true) == null)
                    {
                        CheckBox cbx = _lstSystemGroupCheckBoxes[groupItemName].Item1;
                        cbx.IsChecked = true;
                        _lstSystemGroupCheckBoxes[groupItemName] = Tuple.Create(cbx, true);
                    } 
                }
            }
        }
        
        /// <summary>
        /// Gives the same number as TotalCount: visible items only.
        /// </summary>
        public int TotalComponents
        {
            get { return NewUpdatesView.OfType<LatestComponent>().Count(); }
        }

        public int SelectedComponents
        {
            get
            {
                var selectedFiles = (from c in NewUpdatesView.OfType<LatestComponent>() where c.IsSelected == true select c).ToList();
                if (selectedFiles.Count > 0)
                    return selectedFiles.Count;
                else
                    return 0;
            }
        }

        #endregion

        #region SupportFiles Core methods
        /// <summary>
        /// Server mode queries one catalog. Otherwise the laptop and desktop catalogs are merged,
        /// duplicates are removed with Distinct, and the result is sorted with the default string
        /// comparer. A failed request contributes an empty list rather than an exception.
        /// </summary>
        public List<string> GetBrandList()
        {
            var lstBrands = new List<string>();

            if (RepositoryManager.Utilities.Utility.RMMode.ToLower() == "server")
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(EServerBrandsDetailsURL + DriverapiKey);
                request.Proxy = DownloadManager.Proxy.WebProxy;
                request.Timeout = 5000;

                lstBrands.AddRange(GetTorritixBrands(request));
            }
            else
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ELaptopBrandsDetailsURL + DriverapiKey);
                request.Proxy = DownloadManager.Proxy.WebProxy;
                request.Timeout = 5000;

                lstBrands.AddRange(GetTorritixBrands(request));

                request = (HttpWebRequest)WebRequest.Create(EDesktopBrandsDetailsURL + DriverapiKey);
                request.Proxy = DownloadManager.Proxy.WebProxy;
                request.Timeout = 10000;
                lstBrands.AddRange(GetTorritixBrands(request));
                
                lstBrands = lstBrands.Distinct().ToList();
            }
            lstBrands.Sort();
            return lstBrands;
        }

        /// <summary>
        /// Reads one brand catalog response, finds its XML namespace, and returns the descriptions
        /// of categories that have products and are not excluded. Along the way it records each
        /// description's category path. Errors are logged and give an empty or partial list, and
        /// 401 and 500 errors are retried.
        /// </summary>
        private List<string> GetTorritixBrands(HttpWebRequest request)
        {
            List<string> lstBrands = new List<string>();
            try
            {
                
            
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                using (StreamReader responseStreamReader = new StreamReader(response.GetResponseStream()))
                {
                    string catelogResult = responseStreamReader.ReadToEnd();
                    // Drops any text before the first '<'. If there is no '<' at all, Substring
                    // receives -1 and throws, and the general catch returns an empty list.
                    int index = catelogResult.IndexOf('<');
                    catelogResult = catelogResult.Substring(index, catelogResult.Length - index);

                    XDocument xmlDoc = XDocument.Parse(catelogResult);

                    // Get namespaces
                    var root = xmlDoc.Root.Descendants().ElementAt(3).Descendants().First();
                    // The namespace is taken from the declarations on the first descendant of the
                    // root's fourth descendant. Declarations are grouped by prefix, with an empty
                    // key for the default namespace, and the first entry's value is used. A
                    // shorter document throws and is caught below.
                    var xn = root.Attributes().Where(a => a.IsNamespaceDeclaration).GroupBy(a => a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value)).ToDictionary(g => g.Key, g => g.First());
                    // With no declarations the method returns here, before retryIndex is reset and
                    // before DUPFormat is raised.
                    if (xn.Count() <= 0)
                        return lstBrands;

                    XNamespace catelogNameSpace = xn.First().Value;

                    IEnumerable<XElement> categories = xmlDoc.Descendants(catelogNameSpace + "CatalogCategory");

                    //Populate brands list
                    foreach (XElement category in categories)
                    {
                        XElement categoryPath = category.Descendants(catelogNameSpace + @"CategoryPath").FirstOrDefault();
                        // A missing HasProducts element counts as "false". Only a value of "true",
                        // in any case, lets the category through.
                        string strHasProducts = category.Descendants(catelogNameSpace + "HasProducts").FirstOrDefault() != null ? category.Descendants(catelogNameSpace + "HasProducts").FirstOrDefault().Value : "false";
                        if (!string.IsNullOrEmpty(strHasProducts) && strHasProducts.ToLower() == "true")
                        {
                            // A missing Description becomes an empty string, which is still
                            // checked against the exclusion list and can be listed.
                            string brandDescr = category.Descendants(catelogNameSpace + "Description").FirstOrDefault() != null ? category.Descendants(catelogNameSpace + "Description").FirstOrDefault().Value : string.Empty;

                            if (IsBrandVisible(brandDescr))
                            {
                                // The first category path seen for a description wins. Later
                                // categories with the same description are still listed but do not
                                // replace the path GetTorritixModels will use. This dictionary is
                                // never cleared, so it keeps growing across calls.
                                if (!dictBrandURLs.ContainsKey(brandDescr) && categoryPath != null)
                                    dictBrandURLs.Add(brandDescr, categoryPath.Value);
                                // Descriptions are added even when categoryPath is null. Choosing
                                // such a brand later makes the dictionary lookup in
                                // GetTorritixModels throw.
                                lstBrands.Add(brandDescr);
                            }
                        }
                    }
                }
            }

            }
            catch (WebException we)
            {
                // The retry decision reads "401" or "500" from the message text. The retry calls
                // this method again with the same request object and stops after RETRY_COUNT
                // attempts.
                RollingTrace.TraceError(@"Exception getting Torritix Brands: " + we.Message);
                if (we.Message.Contains("401")
                    || we.Message.Contains("500"))
                {
                    if (retryIndex < RETRY_COUNT)
                    {
                        retryIndex++;
                        return GetTorritixBrands(request);
                    }
                }
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError(@"Exception getting Torritix Brands: " + ex.Message);
            }
            // Reached on success and after handled errors. It resets the shared counter and raises
            // DUPFormat.
            retryIndex = 0;
            OnPropertyChanged("DUPFormat");
            return lstBrands;
        }

        /// <summary>
        /// Fills lstModelList for one brand from that brand's catalog category. Errors are logged,
        /// and 401, 500 and timeouts are retried by calling this method again with a fresh request.
        /// The add selection is always cleared and ModelList raised at the end.
        /// </summary>
        public void GetTorritixModels(string strBrandName)
        {
            try
            {
                // The brand must have been loaded by GetTorritixBrands first. An unknown brand
                // throws KeyNotFoundException before the model list is cleared, so the previous
                // brand's models stay on screen.
                string categoryPath = dictBrandURLs[strBrandName];
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(EModelDetailsURL + categoryPath + EModelsSubURL + DriverapiKey);
                request.Proxy = DownloadManager.Proxy.WebProxy;
                // One second, shorter than either brand request. A timeout here is one of the
                // retried cases.
                request.Timeout = 1000;
                // The old models are cleared only after the request is built, so the earlier
                // lookup failure leaves them in place.
                lstModelList.Clear();

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader responseStreamReader = new StreamReader(response.GetResponseStream()))
                    {
                        string catelogResult = responseStreamReader.ReadToEnd();
                        int index = catelogResult.IndexOf('<');
                        catelogResult = catelogResult.Substring(index, catelogResult.Length - index);

                        XDocument xmlDoc = XDocument.Parse(catelogResult);

                        // Get namespaces
                        var root = xmlDoc.Root.Descendants().ElementAt(3).Descendants().First();
                        var xn = root.Attributes().Where(a => a.IsNamespaceDeclaration).GroupBy(a => a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value)).ToDictionary(g => g.Key, g => g.First());
                        XNamespace categoryNamespace = xn.First().Value;

                        // Every Description element anywhere in the response becomes one model,
                        // ordered by its text. Two equal descriptions give two entries with the
                        // same ID.
                        IEnumerable<XElement> lstDescriptions = xmlDoc.Descendants(categoryNamespace + "Description");
                        IEnumerable<XElement> lstModelID = xmlDoc.Descendants(categoryNamespace +"CatalogProduct");
                        var descriptions = lstDescriptions.OrderBy(product => product.Value);
                        foreach (var desc in descriptions)
                        {
                            var currentModel = new ModelCollection();
                            currentModel.IsSelected = false;
                            currentModel.ModelText = desc.Value;
                            // The model ID is the ProductId of the first CatalogProduct whose own
                            // Description text matches. When none matches, ModelID is null.
                            var withModelID = lstModelID.Where(product => product.Descendants(categoryNamespace + "Description").FirstOrDefault() != null && product.Descendants(categoryNamespace + "ProductId").FirstOrDefault() != null && product.Descendants(categoryNamespace + "Description").FirstOrDefault().Value == desc.Value);
                            var all = withModelID.Select(product => product.Descendants(categoryNamespace + "ProductId").FirstOrDefault().Value);
                            currentModel.ModelID = all.FirstOrDefault();
                            if (IsModelVisible(currentModel.ModelID))
                                lstModelList.Add(currentModel);
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // Timeouts are retried here as well as the 401 and 500 messages. Each retry
                // rebuilds the request through a new call.
                RollingTrace.TraceError(@"Exception getting Torritix Models: " + ex.Message);
                //Retry operation if internal server error occurred
                if (ex.Message.Contains("401")
                    || ex.Message.Contains("500")
                    || ex.Status == WebExceptionStatus.Timeout)
                {
                    if (retryIndex < RETRY_COUNT)
                    {
                        retryIndex++;
                        RollingTrace.TraceWarning(@"Timeout retrieving Torritix models. Retry operation count: " + retryIndex);
                        GetTorritixModels(strBrandName);
                    }
                }
            }
            catch (Exception e)
            {
                RollingTrace.TraceError(@"Exception while retrieving Torritix models: " + e.Message);   
            }
            
            // Clearing the add selection disables SelectModelCommand until the user picks from the
            // new list. ModelList is raised so the picker refreshes.
            retryIndex = 0;
            p_SelectedAddItem = null;
            OnPropertyChanged("ModelList");
        }
        /// <summary>
        /// The ExcludedBrands app setting is a semicolon-separated list compared exactly but
        /// without regard to case. For example, "Alpha;beta" hides "ALPHA" and "Beta" but not
        /// "Alpha Pro". An exception while filtering is logged and the brand stays visible.
        /// </summary>
        private bool IsBrandVisible(string brandDescription)
        {
            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            if (appSettings["ExcludedBrands"] != null && !string.IsNullOrEmpty(appSettings["ExcludedBrands"]))
            {
                try
                {
                    string[] filterBrands = appSettings["ExcludedBrands"].ToLower().Split(';');
                    if (filterBrands.Contains(brandDescription.ToLower()))
                        return false;
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceWarning("Exception filtering brand: " + ex.Message);
                }
            }
            return true;
        }
        /// <summary>
        /// Same rule as IsBrandVisible, but applied to the ExcludedModels setting and the model ID.
        /// A null ID throws inside the try, and the model stays visible.
        /// </summary>
        private bool IsModelVisible(string ModelID)
        {
            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            if (appSettings["ExcludedModels"] != null && !string.IsNullOrEmpty(appSettings["ExcludedModels"]))
            {
                try
                {
                    string[] filterModels = appSettings["ExcludedModels"].ToLower().Split(';');
                    if (filterModels.Contains(ModelID.ToLower()))
                        return false;
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceWarning("Exception filtering Model: " + ex.Message);
                }
            }
            return true;
        }
        /// <summary>
        /// Joins the ModelText of every selected model in lstModelList with commas and no spaces,
        /// then removes the trailing comma. For example, A and B give "A,B". With none selected the
        /// text stays empty.
        /// </summary>
        public void ChangeModelSelectedText()
        {
            Search.SelectedText = string.Empty;
            IEnumerable<ModelCollection> selectedModels = lstModelList.Where(model => model.IsSelected);

            if (selectedModels.Count() > 0)
            {
                StringBuilder strb = new StringBuilder();
                foreach (ModelCollection model in selectedModels)
                {
                    strb.Append(model.ModelText + ",");
                }
                strb.Remove(strb.Length - 1, 1);
                Search.SelectedText = strb.ToString();
            }
        }

        /// <summary>
        /// The search of the support site; the scheduler's automatic search runs it too.
        /// </summary>
        public List<LatestComponent> GetDUPsForPlatform(string strTag, bool bUseSvcTag, CancellationToken token)
        {
            // The search string, mode flag and cancellation token go to the search unchanged, and
            // its list is returned as is.
            return Search.GetDUPsForPlatform(strTag, bUseSvcTag, token);
        }

        #endregion

        /// <summary>
        /// Raises the five derived properties so bound counters and the all-selected box re-read
        /// the current view, for example after the list is cleared.
        /// </summary>
        public void UpdateTotals()
        {
            this.OnPropertyChanged("TotalCount");
            this.OnPropertyChanged("IsEmpty");
            this.OnPropertyChanged("SelectedCount");
            this.OnPropertyChanged("TotalSelectedSize");
            this.OnPropertyChanged("AllSelected");
        }
        
    }
}
