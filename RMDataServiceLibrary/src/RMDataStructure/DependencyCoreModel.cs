namespace RMDataServiceLibrary.RMDataStructure
{
    using System;

    /// <summary>
    /// Contains Attributes For Dependency.
    /// </summary>
    public class DependencyCoreModel
    {
        /// <summary>
        /// The id.
        /// </summary>
        private Guid id;

        /// <summary>
        /// The component type.
        /// </summary>
        private string componentType;

        /// <summary>
        /// The component id.
        /// </summary>
        private string componentId;

        /// <summary>
        /// The version.
        /// </summary>
        private string version;

        /// <summary>
        /// The name.
        /// </summary>
        private string name;

        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyCoreModel"/> class. Initializes a new instance of the
        ///     Dependency_Core_Model class.
        ///     Named Constructor fills fields with empty strings.
        /// </summary>
        public DependencyCoreModel()
        {
            // Every string field starts empty, but id starts as Guid.Empty.
            this.componentType = string.Empty;
            this.componentId = string.Empty;
            this.version = string.Empty;
            this.name = string.Empty;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }

        /// <summary>
        /// Gets or sets the component type.
        /// </summary>
        public string ComponentType
        {
            get
            {
                return this.componentType;
            }

            set
            {
                this.componentType = value;
            }
        }

        /// <summary>
        /// Gets or sets the component id.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return this.componentId;
            }

            set
            {
                this.componentId = value;
            }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        public string Version
        {
            get
            {
                return this.version;
            }

            set
            {
                // The version is kept as a string, so versions compare as text, not by number.
                this.version = value;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }
    }
}
