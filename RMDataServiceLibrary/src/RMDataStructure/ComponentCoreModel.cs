namespace RMDataServiceLibrary.RMDataStructure
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Contains Attributes For A Component.
    /// </summary>
    public class ComponentCoreModel
    {
        /// <summary>
        /// The reserved data for generic table data.
        /// </summary>
        private readonly List<string> _reservedData = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentCoreModel"/> class. Initializes a new instance of the
        ///     COMPONENT_CORE_MODEL async model class.
        ///     Sets the name.
        /// </summary>
        public ComponentCoreModel()
        {
            // Every string property starts empty except FileName, Criticality, SubCodeDisplay and
            // ImportantInfoDisplay, which start null.
            this.Name = string.Empty;
            this.ReleasedId = string.Empty;
            this.PackageId = string.Empty;
            this.HashMd5 = string.Empty;
            this.Path = string.Empty;
            this.VendorVersion = string.Empty;
            this.TorritixVersion = string.Empty;
            this.PackageType = string.Empty;
            this.Description = string.Empty;
            this.ComponentTypeId = Guid.Empty;
            this.ComponentType = string.Empty;
            this.ComponentTypeCode = string.Empty;            
            this.ValidStatus = string.Empty;
            this.VersionHash = string.Empty;
            this.ImportantInfo = string.Empty;
            // Category and LuCategoryId are Guids. The string forms of the lookup category are
            // kept in LuCategory and LuCategoryCode.
            this.Category = Guid.Empty;
            this.LuCategoryId = Guid.Empty;
            this.LuCategory = string.Empty;
            this.LuCategoryCode = string.Empty;
            this.SubCode = string.Empty;
            this.SubCodeDisplay = string.Empty;

            // Id sets are HashSets, so adding the same id twice keeps one copy. They start empty
            // but can be replaced with null through the setters.
            this.DeviceIds = new HashSet<Guid>();
            this.OsIds = new HashSet<Guid>();
            this.SystemIds = new HashSet<Guid>();
            this.BundleIds = new HashSet<Guid>();
        }

        /// <summary>
        /// Gets or sets the SubCode.
        /// </summary>
        public string SubCode { get; set; }

        /// <summary>
        /// SubCodeDisplay has no documentation and starts null.
        /// </summary>
        public string SubCodeDisplay { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the released id.
        /// </summary>
        public string ReleasedId { get; set; }

        /// <summary>
        /// Gets or sets the package id.
        /// </summary>
        public string PackageId { get; set; }

        /// <summary>
        /// Gets or sets the hash md5.
        /// </summary>
        public string HashMd5 { get; set; }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the creation date.
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Gets or sets the release date.
        /// </summary>
        public DateTime ReleaseDate { get; set; }

        /// <summary>
        /// Gets or sets the added date.
        /// </summary>
        public DateTime AddedDate { get; set; }

        /// <summary>
        /// Gets or sets the vendor version.
        /// </summary>
        public string VendorVersion { get; set; }

        /// <summary>
        /// Gets or sets the torritix version.
        /// </summary>
        public string TorritixVersion { get; set; }

        /// <summary>
        /// Gets or sets the package type.
        /// </summary>
        public string PackageType { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the component type id.
        /// </summary>
        public Guid ComponentTypeId { get; set; }

        /// <summary>
        /// Gets or sets the component type.
        /// </summary>
        public string ComponentType { get; set; }

        /// <summary>
        /// Gets or sets the component type code.
        /// </summary>
        public string ComponentTypeCode { get; set; }

        /// <summary>
        /// Gets or sets the valid status.
        /// </summary>
        public string ValidStatus { get; set; }
        
        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public long Size { get; set; }

        /// <summary>
        /// Gets or sets the re versionhash.
        /// </summary>
        public string VersionHash { get; set; }

        /// <summary>
        /// Gets or sets the importantinfo.
        /// </summary>
        public string ImportantInfo { get; set; }

        /// <summary>
        /// ImportantInfoDisplay starts null, unlike ImportantInfo.
        /// </summary>
        public string ImportantInfoDisplay { get; set; }


        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        public Guid Category { get; set; }

        /// <summary>
        /// Gets or sets the LuCategoryId.
        /// </summary>
        public Guid LuCategoryId { get; set; }
        
        /// <summary>
        /// Gets or sets the LuCategory.
        /// </summary>
        public string LuCategory { get; set; }

        /// <summary>
        /// Gets or sets the LuCategoryCode.
        /// </summary>
        public string LuCategoryCode { get; set; }
        
        /// <summary>
        /// Gets the generic reserved data that can be filled for easy export to excel,
        /// no need to change the structure
        /// </summary>
        public List<string> ReservedData
        {
            // There is no setter, so the same list instance lasts for the object's lifetime.
            // Callers fill it in place.
            get
            {
                return this._reservedData;
            }
        }

        /// <summary>
        /// DeviceIds, OsIds, SystemIds and BundleIds link this component to other records by id
        /// only.
        /// </summary>
        public HashSet<Guid> DeviceIds { get; set; }

        public HashSet<Guid> OsIds { get; set; }

        public HashSet<Guid> SystemIds { get; set; }

        public HashSet<Guid> BundleIds { get; set; }

        /// <summary>
        /// Gets or sets the Criticality.
        /// </summary>
        public string Criticality { get; set; }
    }
}
