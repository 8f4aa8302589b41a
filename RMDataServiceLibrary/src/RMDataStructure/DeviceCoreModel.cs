namespace RMDataServiceLibrary.RMDataStructure
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Contains Attributes For A Device.
    /// </summary>
    public class DeviceCoreModel
    {
        /// <summary>
        /// The id.
        /// </summary>
        private Guid id;



        /// <summary>
        /// The a/o "dsdid": torritix supported device id
        /// </summary>
        private string componentId;

        /// <summary>
        /// The component name.
        /// </summary>
        private string name;

        /// <summary>
        /// The embedded.
        /// </summary>
        private bool embedded;

        /// <summary>
        /// The pc info id.
        /// </summary>
        private HashSet<Guid> pcInfoId;

        /// <summary>
        /// The dependency ids.
        /// </summary>
        private HashSet<Guid> dependencyIds;

        /// <summary>
        /// The subcomponents ids.
        /// </summary>
        private HashSet<Guid> subComponentIds;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceCoreModel"/> class. Initializes a new instance of the
        /// The device core model clas. 
        /// </summary>
        public DeviceCoreModel()
        {
            // componentId holds the supported device id as a string, separate from the Guid Id,
            // which is not set and starts as Guid.Empty.
            this.componentId = string.Empty;
            this.name = string.Empty;
            this.embedded = false;
            // The three id sets start empty. Being HashSets, they ignore duplicate ids.
            this.pcInfoId = new HashSet<Guid>();
            this.dependencyIds = new HashSet<Guid>();
            this.subComponentIds = new HashSet<Guid>();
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
        /// Gets or sets the dependency ids.
        /// </summary>
        public HashSet<Guid> DependencyIds
        {
            get
            {
                return this.dependencyIds;
            }

            set
            {
                // The set is stored by reference. A null value replaces the empty set, and callers
                // of the getter must allow for it.
                this.dependencyIds = value;
            }
        }

        /// <summary>
        /// Gets or sets the subcomponent ids.
        /// </summary>
        public HashSet<Guid> SubComponentIds
        {
            get
            {
                return this.subComponentIds;
            }

            set
            {
                this.subComponentIds = value;
            }
        }

        /// <summary>
        /// Gets or sets the "torritix supported device id" which is required to be embedded in the component
        /// </summary>
        public string ComponentId
        {
            get
            {
                return this.componentId;
            }

            set
            {
                // The value is stored as given, with no check on format or emptiness.
                this.componentId = value;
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

        /// <summary>
        /// Gets or sets a value indicating whether embedded.
        /// </summary>
        public bool Embedded
        {
            get
            {
                return this.embedded;
            }

            set
            {
                this.embedded = value;
            }
        }

        /// <summary>
        /// Gets or sets the pc info id.
        /// </summary>
        public HashSet<Guid> PcInfoId
        {
            get
            {
                return this.pcInfoId;
            }

            set
            {
                // The set is stored by reference, not copied, so changes made by the caller
                // afterwards show up here.
                this.pcInfoId = value;
            }
        }
    }
}
