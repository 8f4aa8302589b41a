namespace RMDataServiceLibrary.RMDataStructure
{
    using System;
    using System.Collections.Generic;

    using RMDataServiceLibrary.DataServiceAPI;

    /// <summary>
    /// Contains Attributes For Bundle, Including Component Composition, System Types And Supported Operating Systems.
    /// </summary>
    public class BundleCoreModel
    {
        // Members
        /// <summary>
        /// The identifier.
        /// </summary>
        private Guid id;

        /// <summary>
        /// The name.
        /// </summary>
        private string name;

        /// <summary>
        /// The description.
        /// </summary>
        private string description;

        /// <summary>
        /// The type id.
        /// </summary>
        private Guid typeId;

        /// <summary>
        /// The category id.
        /// </summary>
        private Guid categoryId;

        /// <summary>
        /// The path.
        /// </summary>
        private string path;

        /// <summary>
        /// Important Information
        /// </summary>
        private string importantInfo;

        /// <summary>
        /// Smart Download Revision History
        /// </summary>
        private string revisionHistory;

        /// <summary>
        /// The added date.
        /// </summary>
        private DateTime addedDate;

        /// <summary>
        /// The release id.
        /// </summary>
        private string releaseId;

        /// <summary>
        /// The size.
        /// </summary>
        private long size;

        /// <summary>
        /// The vendor version.
        /// </summary>
        private string vendorVersion;

        /// <summary>
        /// The system ids.
        /// </summary>
        private List<Guid> systemIds;

        /// <summary>
        /// ids of OS supported (list of bios ids)
        /// </summary>
        private List<Guid> supportedOsIds;

        /// <summary>
        /// The ids of the components contained in this bundle.
        /// </summary>
        private List<Guid> componentIds;

        /// <summary>
        /// Initializes a new instance of the <see cref="BundleCoreModel"/> class. 
        /// Initialize a new instance of the BUndle_Core_Model
        /// </summary>
        public BundleCoreModel()
        {
            // Strings start empty instead of null, so consumers can use them without null checks.
            // VendorVersion is not set here and starts null.
            this.name = string.Empty;
            this.description = string.Empty;
            // categoryId and addedDate are not set here and keep their default values, Guid.Empty
            // and DateTime.MinValue.
            this.typeId = Guid.Empty;
            this.path = string.Empty;
            this.importantInfo = string.Empty;
            this.revisionHistory = string.Empty;
            this.releaseId = string.Empty;
            this.Category = string.Empty;
            // Size starts at the DupSizer.UPDATING_SIZE marker instead of 0, so a bundle that has
            // not been sized can be told apart from one of size zero.
            this.size = DupSizer.UPDATING_SIZE;
            // The id lists start empty, never null. The setters below still accept null.
            this.componentIds = new List<Guid>();
            this.supportedOsIds = new List<Guid>();
            this.systemIds = new List<Guid>();
        }

        // Accessors
        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public long Size
        {
            get { return this.size; }
            // No check is made on the value, so any negative value is stored as given.
            // UPDATING_SIZE is the only marker value set by the class itself.
            set { this.size = value; }
        }

        /// <summary>
        /// Gets or sets the vendor version.
        /// </summary>
        public string VendorVersion
        {
            get { return this.vendorVersion; }
            set { this.vendorVersion = value; }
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
        /// Gets or sets the release id.
        /// </summary>
        public string ReleaseId
        {
            get
            {
                return this.releaseId;
            }

            set
            {
                this.releaseId = value;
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
        /// Gets or sets the description.
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Gets or sets the type id.
        /// </summary>
        public Guid TypeId
        {
            get
            {
                return this.typeId;
            }

            set
            {
                this.typeId = value;
            }
        }

        /// <summary>
        /// Gets or sets the category id.
        /// </summary>
        public Guid CategoryId
        {
            get
            {
                return this.categoryId;
            }

            set
            {
                this.categoryId = value;
            }
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        public string Path
        {
            get
            {
                return this.path;
            }

            set
            {
                this.path = value;
            }
        }

        /// <summary>
        /// Gets or sets the important info (Update Message for AutoPublish)
        /// </summary>
        public string ImportantInfo
        {
            get
            {
                return this.importantInfo;
            }

            set
            {
                this.importantInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the revision history.
        /// </summary>
        public string RevisionHistory
        {
            get
            {
                return this.revisionHistory;
            }

            set
            {
                this.revisionHistory = value;
            }
        }

        /// <summary>
        /// Gets or sets the added date.
        /// </summary>
        public DateTime AddedDate
        {
            get
            {
                return this.addedDate;
            }

            set
            {
                this.addedDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the system ids.
        /// </summary>
        public List<Guid> SystemIds
        {
            get
            {
                return this.systemIds;
            }

            set
            {
                // The list is stored by reference, not copied, so later changes by the caller show
                // up here.
                this.systemIds = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of operating system ids supported
        /// </summary>
        public List<Guid> SupportedOsIds
        {
            get
            {
                return this.supportedOsIds;
            }
            
            set
            {
                this.supportedOsIds = value;
            }
        }

        /// <summary>
        /// Gets or sets the component ids.
        /// </summary>
        public List<Guid> ComponentIds
        {
            get
            {
                return this.componentIds;
            }

            set
            {
                this.componentIds = value;
            }
        }
    }
}
