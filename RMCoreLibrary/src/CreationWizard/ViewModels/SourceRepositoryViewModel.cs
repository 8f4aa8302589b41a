/*
 * Drives the creation wizard's source repository step, writing the chosen base repository and
 * catalog kind (Ftp, Local or Recent) into a SourceRepositoryDataModel. The constructor fills
 * RepositoriesIds from the data service and checks whether any FTP-type sources exist. StepModel
 * then picks a mode, and HandleSelectionChange clears both selections and sets that mode's catalog
 * flags and path. Each selection setter sets ReloadRepository on the shared source model, and
 * LoadSourceRepositoryRule clears it after loading. The UsageMode-driven members show or clear the
 * configured default and source repository settings.
 */
#region Using Directives
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using RepositoryController.Objects;
using RMDataModels;
using RMDataModels.BrandTreeDataModel.Config;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RepositoryManager.Utilities;

#endregion

namespace RMCoreLibrary.CreationWizard.ViewModels
{
    public class SourceRepositoryViewModel : CreationStepViewModel
    {
        #region Members

        /// <summary>
        /// The step's data model, set through StepModel. While it is null, HandleSelectionChange
        /// and SelectedRepositoryIdentity skip their model updates.
        /// </summary>
        private SourceRepositoryDataModel sourceDataModel;

        /// <summary>
        /// A plain flag with no change notice. When it is true, choosing Ftp uses the configured
        /// remote repository path instead of querying the data service.
        /// </summary>
        public bool IsSourceRepositorySetting
        {
            get { return _IsSourceRepositorySetting; }
            set { _IsSourceRepositorySetting = value; }
        }

        /// <summary>
        /// Repositories listed by the data service. Only the constructor fills this collection.
        /// </summary>
        private ObservableCollection<RepositoryIdentity> repositoriesIds;
        public ObservableCollection<RepositoryIdentity> RepositoriesIds
        {
            get { return repositoriesIds; }
            private set { repositoriesIds = value; }
        }

        private RepositoryIdentity selectedRepositoryIdentity;
        public RepositoryIdentity SelectedRepositoryIdentity
        {
            get { return selectedRepositoryIdentity; }
            set 
            { 
                // Set before the value is stored, even when the same identity is assigned again,
                // so any assignment requests a reload.
                ModelManager.Instance.GetCreationWizardModelManager().GetSourceRepositoryDataModel().ReloadRepository = true;

                selectedRepositoryIdentity = value;
                if (sourceDataModel != null)
                {
                    // Null clears the path to an empty string and the id to Guid.Empty, which
                    // makes LoadSourceRepositoryRule return false. The brand tree is reset so that
                    // a tree built for an earlier repository is not kept.
                    sourceDataModel.RepositoryPath = selectedRepositoryIdentity != null ? selectedRepositoryIdentity.Location : "";
                    sourceDataModel.SourceRepositoryId = selectedRepositoryIdentity != null ? selectedRepositoryIdentity.Id : System.Guid.Empty;
                    ModelManager.Instance.GetCreationWizardModelManager().GetBrandingDataModel().BrandTree = null;
                }
                OnPropertyChanged("SelectedRepositoryIdentity");
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        /// <summary>
        /// The last local path chosen through SelectedLoadedRepo, restored when Local mode is
        /// picked again.
        /// </summary>
        private string _strLocalRepoPath = string.Empty;
        private string selectedLoadedRepo;
        private SourceOptions selectedSource;
        private bool _IsSourceRepositorySetting;
        /// <summary>
        /// Whether any FTP or SFTP repository exists (plus local ones in client mode). It is
        /// exposed as SourceEnable and inverted as IsSourceRepoNotAvailable.
        /// </summary>
        private bool SourceEnabled;
        #endregion

        #region Constructor

        public SourceRepositoryViewModel()
        {
            var dataServiceApi = DataServiceApi.Instance;
            // Client mode lists local repositories; otherwise remote ones are listed.
            var repoCode = Utility.IsClientMode ? RepoCode.Local : RepoCode.Remote;

            var repositories = dataServiceApi.GetRepositories(repoCode);

            var repoIds = repositories.Select(repo =>
                    new RepositoryIdentity(repo.Name, repo.Location, repo.Id)
                );

            repositoriesIds = new ObservableCollection<RepositoryIdentity>(repoIds);

            // Goes through SelectedSource, which flags a reload. With no data model set yet, a
            // mode change here only clears the two selections and raises notices.
            IsFtpRepo = true;

            // RepoCode values combine as flags, so this queries FTP and SFTP repositories, plus
            // local ones in client mode.
            var fullQuery = RepoCode.Ftp | RepoCode.Sftp;
            if (Utility.IsClientMode)
            {
                fullQuery |= RepoCode.Local;
            }

            List<RepositoryApiData> sourceRepository = DataServiceApi.Instance.GetRepositories(fullQuery);

            // A null or empty result disables the source choice. Otherwise Ftp is assigned again,
            // which only flags a reload because IsFtpRepo above has already set it.
            if (sourceRepository != null && sourceRepository.Count > 0)
            {
                SourceEnabled = true;
                SelectedSource = SourceOptions.Ftp;
            }
            else
            {
                SourceEnabled = false;
            }
        }

        #endregion

        #region Properties

        public override object StepModel
        {
            get
            {
                return sourceDataModel;
            }
            set
            {
                // A value of another type leaves sourceDataModel null, so the mode handling below
                // skips its model updates.
                sourceDataModel = value as SourceRepositoryDataModel;

                var cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
                var sourceRepositoryDataModel = cwModelManager.GetSourceRepositoryDataModel();

                // Reads the id from the model manager's shared source model, not from the value
                // passed in. With no id yet, Recent mode is chosen; otherwise Ftp is.
                if (sourceRepositoryDataModel.SourceRepositoryId == System.Guid.Empty)
                {
                    // IsRecentRepo goes through SelectedSource, which already calls
                    // HandleSelectionChange when the mode changes, so the call below can run a
                    // second time.
                    IsRecentRepo = true;
                    HandleSelectionChange(SourceOptions.Recent);
                }
                else
                {
                    // Applies the Ftp handling to the model directly, without changing
                    // SelectedSource or raising its notices.
                    HandleSelectionChange(SourceOptions.Ftp);
                }
            }
        }

        public override bool IsRequiredComplete
        {
            get
            {
                // Throws while no data model is set.
                return sourceDataModel.HasData;
            }
        }

        public string SelectedLoadedRepo
        {
            get { return selectedLoadedRepo; }
            set
            {
                ModelManager.Instance.GetCreationWizardModelManager().GetSourceRepositoryDataModel().ReloadRepository = true;

                selectedLoadedRepo = value;

                // Null, as sent by HandleSelectionChange, leaves the model path and the remembered
                // local path untouched. Any other value requires sourceDataModel to be set.
                if (selectedLoadedRepo != null)
                {
                    sourceDataModel.RepositoryPath = selectedLoadedRepo;

                    _strLocalRepoPath = selectedLoadedRepo;
                }
                OnPropertyChanged("SelectedLoadedRepo");
                OnPropertyChanged("IsRequiredComplete");
            }
        }

        public SourceOptions SelectedSource
        {
            get { return selectedSource; }
            set
            {
                // The reload flag is set before the equality check, so even re-selecting the
                // current mode requests a reload.
                ModelManager.Instance.GetCreationWizardModelManager().GetSourceRepositoryDataModel().ReloadRepository = true;

                if (selectedSource == value)
                    return;

                selectedSource = value;
                HandleSelectionChange(value);

                // All three mode flags are notified, because selecting one mode turns the other
                // two false.
                OnPropertyChanged("SelectedSource");

                OnPropertyChanged("IsFtpRepo");
                OnPropertyChanged("IsLocalRepo");
                OnPropertyChanged("IsRecentRepo");
                OnPropertyChanged("IsRequiredComplete"); 
            }
        }

        public bool IsFtpRepo
        {
            get { return SelectedSource == SourceOptions.Ftp; }
            // False keeps the current mode, so a mode is switched only by setting another flag to
            // true. For example, setting IsLocalRepo to true while in Ftp selects Local, and
            // IsFtpRepo then reads false.
            set { SelectedSource = value ? SourceOptions.Ftp : SelectedSource; }
        }

        public bool SourceEnable
        {
            get { return SourceEnabled; }
            set { SourceEnabled = value; }
        }

        public bool IsSourceRepoNotAvailable
        {
            get { return !SourceEnabled; }
        }

        public bool IsLocalRepo
        {
            get { return SelectedSource == SourceOptions.Local; }
            set { SelectedSource = value ? SourceOptions.Local : SelectedSource; }
        }

        public bool IsRecentRepo
        {
            get { return SelectedSource == SourceOptions.Recent; }
            set { SelectedSource = value ? SourceOptions.Recent : SelectedSource; }
        }
        public bool IsAutoChkSourceRepo
        {
            // Reads and writes the model directly, so it throws while no data model is set and
            // raises no change notice.
            get { return sourceDataModel.IsAutoCheckSourceRepo; }
            set { sourceDataModel.IsAutoCheckSourceRepo = value; }
        }
        #endregion

        #region Private Methods

        private void HandleSelectionChange(SourceOptions options)
        {
            // Clearing both selections runs their setters first. These flag a reload, reset the
            // model's path, id and brand tree, and raise notices before the chosen mode sets its
            // own values.
            SelectedRepositoryIdentity = null;
            SelectedLoadedRepo = null;

            switch (options)
            {
                case SourceOptions.Ftp:

                    if (sourceDataModel != null)
                    {
                        sourceDataModel.LocalCatalog = false;
                        sourceDataModel.RecentCatalog = false;
                        sourceDataModel.FtpCatalog = true;

                        // With the setting flag on, the path comes from the configured remote
                        // repository and the id keeps the Guid.Empty set above. Otherwise the
                        // first repository from the data service supplies both.
                        if (_IsSourceRepositorySetting)
                        {
                            sourceDataModel.RepositoryPath = RepositoryManager.Utilities.Utility.RemoteRepositoryPath;
                        }
                        else
                        {
                            GetMainSourceRepository();
                        }
                    }
                    break;

                case SourceOptions.Local:

                    if (sourceDataModel != null)
                    {
                        sourceDataModel.RecentCatalog = false;
                        // Restores the last local path by writing the field directly, which skips
                        // the SelectedLoadedRepo setter and its reload flag; the two notices below
                        // refresh the bindings instead.
                        selectedLoadedRepo = _strLocalRepoPath;
                        sourceDataModel.RepositoryPath = _strLocalRepoPath;
                        sourceDataModel.FtpCatalog = false;
                        sourceDataModel.LocalCatalog = true;

                        OnPropertyChanged("SelectedLoadedRepo");
                        OnPropertyChanged("IsRequiredComplete");
                    }
                    break;

                case SourceOptions.Recent:

                    if (sourceDataModel != null)
                    {
                        // Recent leaves the path empty and, after the clearing above, the id at
                        // Guid.Empty.
                        sourceDataModel.RepositoryPath = "";
                        sourceDataModel.FtpCatalog = false;
                        sourceDataModel.LocalCatalog = false;
                        sourceDataModel.RecentCatalog = true;
                    }
                    break;
            }
        }

        private void GetMainSourceRepository()
        {
            var dataServiceApi = DataServiceApi.Instance;
            // Queries local or remote repositories by mode together with FTP and SFTP ones, and
            // takes the first one returned. If none is returned, the path and id stay as cleared.
            var repoCode = (Utility.IsClientMode ? RepoCode.Local : RepoCode.Remote) | RepoCode.Sftp | RepoCode.Ftp;

            var mainRepo = dataServiceApi.GetRepositories(repoCode).FirstOrDefault();

            if (mainRepo != null)
            {
                sourceDataModel.RepositoryPath = mainRepo.Location;
                sourceDataModel.SourceRepositoryId = mainRepo.Id;
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Only SelectSource and LoadRepository have a prompt. Other modes give an empty string,
        /// and UserMessageVisibility collapses the message for them.
        /// </summary>
        public string UserMessage
        {
            get
            {
                string msg = "";
                switch (UsageMode)
                {
                    case UsageMode.SelectSource:
                        msg = "Choose the repository that you would like to use as a base for your new repository.";
                        break;
                    case UsageMode.LoadRepository:
                        msg = "Select a repository from the list below.";
                        break;
                }
                return msg;
            }
        }

        public Visibility UserMessageVisibility
        {
            get
            {
                switch (UsageMode)
                {
                    case UsageMode.SelectSource:
                    case UsageMode.LoadRepository:
                        return Visibility.Visible;
                    case UsageMode.SetDefault:
                    case UsageMode.SetSourceRepo:
                    case UsageMode.SetCompare:
                    default:
                        return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Set by the caller. Changing it raises no notices for the properties that depend on the
        /// mode.
        /// </summary>
        public UsageMode UsageMode
        {
            get;
            set;
        }

        /// <summary>
        /// Clearing is offered only for SetDefault and SetSourceRepo, and only while that setting
        /// is present.
        /// </summary>
        public bool IsClearEnabled
        {
            get
            {
                switch (UsageMode)
                {
                    case UsageMode.SetDefault:
                        return RepositoryManager.Utilities.Utility.IsDefaultRepositorySet;

                    case UsageMode.SetSourceRepo:
                        return RepositoryManager.Utilities.Utility.IsSourceRepositorySet;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Falls back to the path when the stored name is empty, then shortens anything over 43
        /// characters. For example, a 50-character name shows as its first 43 characters plus
        /// "...", 46 characters in all.
        /// </summary>
        public string DefaultRepositoryName
        {
            get
            {
                string repoName = "Not Set";
                if (RepositoryManager.Utilities.Utility.IsDefaultRepositorySet)
                {
                    repoName = RepositoryManager.Utilities.Utility.DefaultRepositoryName;
                    if (repoName.Length == 0)
                        repoName = RepositoryManager.Utilities.Utility.DefaultRepositoryPath;
                }

                if (repoName.Length > 43)
                {
                    return repoName.Substring(0, 43) + "...";
                }
                return repoName;
            }
        }

        public string DefaultRepositoryPath
        {
            get
            {
                return RepositoryManager.Utilities.Utility.IsDefaultRepositorySet ? RepositoryManager.Utilities.Utility.DefaultRepositoryPath : "Not Set";
            }
        }

        public string SourceRepositoryPath
        {
            get
            {
                return RepositoryManager.Utilities.Utility.IsSourceRepositorySet ? RepositoryManager.Utilities.Utility.SourceRepositoryPath : RepositoryManager.Utilities.Utility.RemoteRepositoryPath;
            }
        }
        /// <summary>
        /// In SetSourceRepo mode, the name and the path both show SourceRepositoryPath.
        /// </summary>
        public string ConfigRepositoryName
        {
            get
            {
                switch (UsageMode)
                {
                    case UsageMode.SetDefault:
                        return DefaultRepositoryName;

                    case UsageMode.SetSourceRepo:
                        return SourceRepositoryPath;

                    default:
                        return "";
                }
            }
        }
        public string ConfigRepositoryPath
        {
            get
            {
                switch (UsageMode)
                {
                    case UsageMode.SetDefault:
                        return DefaultRepositoryPath;

                    case UsageMode.SetSourceRepo:
                        return SourceRepositoryPath;

                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Empties the stored setting for the current mode, then raises notices so IsClearEnabled
        /// and the displayed name and path refresh. Any exception returns false; other modes change
        /// nothing and return true.
        /// </summary>
        public bool ClearRepo()
        {
            try
            {
                switch (UsageMode)
                {
                    case UsageMode.SetDefault:
                        RepositoryManager.Utilities.Utility.DefaultRepositoryPath = string.Empty;
                        RepositoryManager.Utilities.Utility.DefaultRepositoryName = string.Empty;
                        break;

                    case UsageMode.SetSourceRepo:
                        RepositoryManager.Utilities.Utility.SourceRepositoryPath = string.Empty;
                        break;
                }
                OnPropertyChanged("IsClearEnabled");
                OnPropertyChanged("ConfigRepositoryName");
                OnPropertyChanged("ConfigRepositoryPath");
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// SetCompare and any other mode show "?", and for the same modes CurrentSettingVisibility
        /// returns Collapsed.
        /// </summary>
        public string ConfigSettingCaption
        {
            get
            {
                switch (UsageMode)
                {
                    case UsageMode.SetDefault:
                        return "Current Default";

                    case UsageMode.SetSourceRepo:
                        return "Current Source Repository";

                    case UsageMode.SetCompare:
                    default:
                        return "?";
                }
            }
        }

        public Visibility CurrentSettingVisibility
        {
            get
            {
                switch (UsageMode)
                {
                    case UsageMode.SetDefault:
                    case UsageMode.SetSourceRepo:
                        return Visibility.Visible;

                    case UsageMode.SetCompare:
                    default:
                        return Visibility.Collapsed;
                }
            }
        }


        #endregion
    }
}
