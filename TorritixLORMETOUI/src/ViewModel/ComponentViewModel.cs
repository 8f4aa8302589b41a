using System;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.DataAccess;
using Interfaces.Applications.Objects;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// View over one IComponent; every property reads or writes the wrapped component directly, so
    /// it holds no copy of the package data.
    /// </summary>
    public class ComponentViewModel : WorkspaceViewModel
    {
        #region Equality

        private readonly IComponent _component;
        private readonly IRepositoryDataStore _repositoryDataStore;

        public bool Equals(ComponentViewModel other)
        {
            if (ReferenceEquals(null, other)) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            // Equality also requires base.Equals, so two views over the same component are equal
            // only if the base class agrees as well.
            return base.Equals(other) && Equals(other._component, _component);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            return Equals(obj as ComponentViewModel);
        }

        public override int GetHashCode()
        {
            // Must stay consistent with Equals: it mixes the base hash with the component hash,
            // multiplying by 397 to spread the bits before the XOR.
            return (base.GetHashCode() * 397) ^ (_component != null ? _component.GetHashCode() : 0);
        }

        /// <summary>
        /// Goes through object.Equals, which handles null on either side before calling the
        /// override, so comparing with null does not throw.
        /// </summary>
        public static bool operator ==(ComponentViewModel left, ComponentViewModel right) { return Equals(left, right); }
        public static bool operator !=(ComponentViewModel left, ComponentViewModel right) { return !Equals(left, right); }

        #endregion Equality

        #region Constructors

        public ComponentViewModel(IComponent component, IRepositoryDataStore repositoryDataStore)
        {
            // Both arguments are required because the properties dereference _component without
            // null checks.
            if (component == null) { throw new ArgumentNullException("component"); }
            if (repositoryDataStore == null) { throw new ArgumentNullException("repositoryDataStore"); }

            _component = component;
            _repositoryDataStore = repositoryDataStore;
            // The display name is taken once here, so a later change to the file name is not
            // reflected in DisplayName.
            base.DisplayName = Name;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Name/FilePath of the component
        /// </summary>
        public string Name
        {
            get { return _component.FileName; }
        }

        /// <summary>
        /// Gets the update type of the component.
        /// </summary>
        public string UpdateType
        {
            get { return _component.UpdateType; }
        }

        /// <summary>
        /// Description of the component
        /// </summary>
        public string Description
        {
            get { return _component.Description; }
        }

        /// <summary>
        /// Urgency of the component
        /// </summary>
        public string Urgency
        {
            get { return _component.Urgency; }
        }

        /// <summary>
        /// ReleaseId of the component
        /// </summary>
        public string ReleaseId
        {
            get { return _component.ReleaseID; }
        }

        /// <summary>
        /// Version of the component
        /// </summary>
        public string Version
        {
            get { return _component.Version; }
        }

        /// <summary>
        /// Release date of the component
        /// </summary>
        public DateTime ReleaseDate
        {
            // Convert.ToDateTime parses using the current culture and throws on a string it cannot
            // parse; a null value yields DateTime.MinValue.
            get { return Convert.ToDateTime(_component.Date); }
        }

        /// <summary>
        /// Category of the component
        /// </summary>
        public string Category
        {
            get { return _component.Category; }
        }

        /// <summary>
        /// Size of the component
        /// </summary>
        public long Size
        {
            get { return _component.Size; }
            // Writes through to the component, then raises the notification so bound views
            // refresh; no other property raises one.
            set { _component.Size = value; OnPropertyChanged("Size"); }
        }

        /// <summary>
        /// Md5Hash of the component
        /// </summary>
        public string MD5Hash
        {
            get { return _component.MD5Hash; }
        }

        /// <summary>
        /// ID of the component
        /// </summary>
        public Guid ID
        {
            get { return _component.ID; }
        }

        /// <summary>
        /// Actual component data object
        /// </summary>
        public IComponent ComponentObject
        {
            get { return _component; }
        }

        #endregion properties
    }
}
