using System;
using System.Windows.Input;
using System.Collections.Generic;
namespace Torritix.LORMETO.UI.Core
{
    /// <summary>
    /// A ViewModel that is meant to be presented within a
    /// workspace, such as a Document, or a Tool window.
    /// </summary>
    public abstract class WorkspaceViewModel : ViewModelBase
    {
        /// <summary>
        /// Grid refresh tuning: derived views pause 100 ms between batches of 100 rows.
        /// </summary>
        protected const int GridRefreshSleepTime = 100; // In miliseconds
        protected const int GridRowBatchSize = 100;

        protected const int SizePollingRetryCount = 60;
        /// <summary>
        /// 60 retries at 30 s each gives up to 30 minutes of size polling.
        /// </summary>
        protected const int SizePollingDelayMs = 30 * 1000; // 30 seconds

        private readonly object _loadLock = new object();
        private int _loadGeneration;

        /// <summary>
        /// Starts a new load of the grid and returns its number; any earlier load is then stale.
        /// </summary>
        protected int BeginLoad()
        {
            lock (_loadLock) return ++_loadGeneration;
        }

        /// <summary>
        /// Runs addBatch only while the given load is still the newest, so a refresh that starts
        /// during an earlier load does not also get that load's rows. Returns false for a stale
        /// load, which should then stop.
        /// </summary>
        protected bool AddBatchIfCurrent(int generation, Action addBatch)
        {
            lock (_loadLock)
            {
                if (generation != _loadGeneration)
                    return false;
                addBatch();
                return true;
            }
        }

        #region Constructor

        protected WorkspaceViewModel()
            : this(true)
        {
        }

        /// <summary>
        /// Starts busy, so NotIsBusy-bound controls stay disabled until a derived class clears the
        /// flag after loading.
        /// </summary>
        private bool _isBusy = true;

        protected WorkspaceViewModel(bool isCloseable)
        {
            // Only settable here; the parameterless constructor makes the workspace closeable.
            IsCloseable = isCloseable;
        }

        #endregion // Constructor

        #region CloseCommand

        RelayCommand _closeCommand;

        /// <summary>
        /// Returns the command that, when invoked, attempts
        /// to remove this workspace from the user interface.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                // Created lazily once and reused, so bindings always get the same command
                // instance.
                if (_closeCommand == null)
                    _closeCommand = new RelayCommand(param => this.OnRequestClose());

                return _closeCommand;
            }
        }

        #endregion // CloseCommand

        #region RequestClose [event]

        /// <summary>
        /// Raised when this workspace should be removed from the UI.
        /// </summary>
        public event EventHandler RequestClose;

        void OnRequestClose()
        {
            // Copied to a local so a handler unsubscribing between the check and the call cannot
            // cause a null invoke.
            EventHandler handler = this.RequestClose;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion // RequestClose [event]

        #region IsCloseable

        public bool IsCloseable
        {
            get; private set;
        }

        #endregion IsCloseable

        #region IsSelected

        bool _isSelected;

        public virtual bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                // Raised on every set, even when the value has not changed.
                base.OnPropertyChanged("IsSelected");
            }
        }

        #endregion

        #region IsBusy

        public virtual bool IsBusy
        {
            get { return _isBusy; }
            protected set
            {
                _isBusy = value;
                base.OnPropertyChanged("IsBusy");
                // NotIsBusy has no setter of its own, so its change must be raised here for
                // bindings to refresh.
                base.OnPropertyChanged("NotIsBusy");
            }
        }

        public bool NotIsBusy
        {
            get { return !this.IsBusy; }
        }
        #endregion

        #region IsDeleted
        bool _isDeleted;

        public virtual bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                _isDeleted = value;
                base.OnPropertyChanged("IsDeleted");
                // NotIsDeleted is derived, so it is notified together with IsDeleted.
                base.OnPropertyChanged("NotIsDeleted");
            }
        }

        public bool NotIsDeleted
        {
            get { return !this.IsDeleted; }
        }
        #endregion

        #region Drag and drop support
        /// <summary>
        /// Identity used by Equals; when null, the display name identifies the workspace instead.
        /// </summary>
        public Nullable<Guid> InternalId
        {
            get;
            protected set;
        }
        #endregion

        #region Public Methods
        public virtual void EnsureDataAvailable() { }

        public virtual void FilterData<T>(List<T> list)
        {
        }

        #endregion

        #region Image
        /// <summary>
        /// Gets/sets the tab icon resource
        /// </summary>
        public virtual string TabIconResource { get; set; }

        #endregion

        #region Equality checks for identifying different repository/group workspaces

        #region Object.Equals override

        /// <summary>
        /// Check for equality of two objects
        /// </summary>
        /// <param name="obj">Object to check with</param>
        /// <returns>True if equal/False otherwise</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            WorkspaceViewModel workspace = obj as WorkspaceViewModel;
            if (workspace == null)
                return false;

            // A workspace with an id and one without compare the id's text against the display
            // name, so they normally differ.
            string currentWorkspaceId = (InternalId != null) 
                                            ? InternalId.Value.ToString() 
                                            : DisplayName;

            string workspaceId = (workspace.InternalId != null) 
                                    ? workspace.InternalId.Value.ToString() 
                                    : workspace.DisplayName;

            // Case-insensitive, so two untagged workspaces named "Repo" and "repo" count as the
            // same tab.
            return String.Compare(currentWorkspaceId, workspaceId, ignoreCase: true) == 0;
        }

        /// <summary>
        /// Returns this object's hashcode
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Keeps reference hashing, so two equal workspaces can have different hash codes;
            // hashed collections will not find one by the other.
            return base.GetHashCode();
        }

        #endregion
        #endregion
    }
}
