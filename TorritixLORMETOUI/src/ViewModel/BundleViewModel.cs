using System;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Interfaces.Applications.Objects;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Bundle View Model.
    /// </summary>
    public class BundleViewModel : WorkspaceViewModel
    {
        #region Members

        /// <summary>
        /// Null only for placeholder instances built from a name; every member that reads it
        /// without a check throws NullReferenceException on a placeholder.
        /// </summary>
        private readonly IBundle _bundle;
        private readonly IRepositoryDataStore _repositoryDataStore;

        #endregion

        /// <summary>
        /// BundleViewModel Constructor
        /// </summary>
        public BundleViewModel(IBundle bundle, IRepositoryDataStore repositoryDataStore)
        {
            if (bundle == null)
            {
                throw new ArgumentNullException("bundle");
            }
            if (repositoryDataStore == null)
            {
                throw new ArgumentNullException("repositoryDataStore");
            }
            _bundle = bundle;
            _repositoryDataStore = repositoryDataStore;
            // Name reads from the bundle here, so the caption starts as the bundle's own name.
            DisplayName = Name;
            IsDummy = false;
        }

        /// <summary>
        /// BundleViewModel Constructor with dummy bundle
        /// </summary>
        public BundleViewModel(string dummyName)
        {
            // Placeholders keep no bundle, so Name and ID fall back to this caption.
            DisplayName = dummyName;
            IsDummy = true;
        }

        /// <summary>
        /// Get and Set Bundle Name.
        /// </summary>
        public string Name
        {
            get
            {
                if (_bundle == null)
                {
                        // A placeholder has no bundle of its own, so its caption stands in for the
                        // name.
                        return DisplayName;
                    }
                return _bundle.Name;
            }
            set
            {
                // Placeholders ignore renames, and a change of letter case alone raises no
                // notification, since names compare without regard to case.
                if (_bundle == null ||
                    String.Compare(_bundle.Name, value, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return;
                }
                _bundle.Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Get Bundle OS.
        /// </summary>
        public string OSType
        {
            get
            {
                return _bundle.OSType;
            }
        }

        /// <summary>
        /// Get Bundle Description.
        /// </summary>
        public string Description
        {
            get
            {
                return _bundle.Description;
            }
        }

        /// <summary>
        /// Get Bundle Package ID.
        /// </summary>
        public string ID
        {
            get
            {
                // A placeholder is identified by its name, so two placeholders with names like
                // "New" and "new" compare equal.
                if (_bundle == null || IsDummy)
                {
                    return Name;
                }
                return _bundle.BundleId.ToString();
            }
        }

        /// <summary>
        /// Get Bundle Package version.
        /// </summary>
        public string Version
        {
            get
            {
                return _bundle.Version;
            }
            set
            {
                // A change of letter case alone is ignored, so "1.0A" does not replace "1.0a".
                if (String.Compare(_bundle.Version, value, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return;
                }
                _bundle.Version = value;
                OnPropertyChanged("Version");
            }
        }

        /// <summary>
        /// Get Bundle Date.
        /// </summary>
        public DateTime ReleaseDate
        {
            get
            {
                // Convert.ToDateTime parses text with the current culture's rules, so the same
                // stored date can read differently from one machine to another.
                return Convert.ToDateTime(_bundle.Date);
            }
        }

        /// <summary>
        /// Gets Bundle Size.
        /// </summary>
        public long Size { 
            get
            {
                return _bundle.Size;
            } 
            // Unlike Name and Version, this setter always raises a notification, even when the
            // size is unchanged.
            set
            {
                _bundle.Size=value;
                this.OnPropertyChanged("Size");
            }
        }

        /// <summary>
        /// Gets Bundle.
        /// </summary>
        public IBundle BundleObject
        {
            get
            {
                return _bundle;
            }
        }

        /// <summary>
        /// Get Bundle Generation.
        /// </summary>
        public string Generation
        {
            get
            {
                return _bundle.Generation;
            }
        }

        /// <summary>
        /// Get Bundle Brand.
        /// </summary>
        public string Brand
        {
            get
            {
                return _bundle.Brand;
            }
        }

        /// <summary>
        /// Gets Bundle Author.
        /// </summary>
        public string Author
        {
            get
            {
                return _bundle.Author;
            }
        }

        /// <summary>
        /// Get Bundle ID.
        /// </summary>
        public Guid BundleID
        {
            get
            {
                return _bundle.BundleId;
            }
        }

        /// <summary>
        /// Gets Release ID.
        /// </summary>
        public string ReleaseId
        {
            get
            {
                return _bundle.ID;
            }
        }

        public bool IsDummy { get; private set; }
        public override bool Equals(object obj)
        {
            // obj could be in different memory location, but if its the same bundle then they are still equals
            if (obj == null)
            {
                return false;
            }
            var other = obj as BundleViewModel;
            if (other == null)
            {
                return false;
            } 
            // Equality rests on ID alone and ignores case, so a real bundle and a placeholder
            // whose name matches the bundle's Guid text count as equal.
            return string.Compare(ID, other.ID, true) == 0;
        }

        /// <summary>
        /// This hashes ID the same case-insensitive way Equals compares it, so instances that are
        /// equal by ID have the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            var id = ID;
            return id == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(id);
        }
    }
}
