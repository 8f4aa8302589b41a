namespace RMDataServiceLibrary.RMDataStructure
{
    using System;

    /// <summary>
    /// Contains Attributes For A Inventory Component.
    /// </summary>
    public class InvComponentCoreModel
    {
        /// <summary>
        /// The id.
        /// </summary>
        private Guid id;

        /// <summary>
        /// The component_ id as supplied by vendor.
        /// </summary>
        private string releaseId;

        /// <summary>
        /// The hash md5.
        /// </summary>
        private string hashMd5;

        /// <summary>
        /// The path.
        /// </summary>
        private string path;

        /// <summary>
        /// The release date.
        /// </summary>
        private DateTime releaseDate;

        /// <summary>
        /// The vendor version.
        /// </summary>
        private string vendorVersion;

        /// <summary>
        /// The torritix version.
        /// </summary>
        private string torritixVersion;

        /// <summary>
        /// The os code.
        /// </summary>
        private string osCode;

        /// <summary>
        /// The size.
        /// </summary>
        private int size;

        /// <summary>
        /// The valid status.
        /// </summary>
        private string validStatus;

        /// <summary>
        /// The version hash.
        /// </summary>
        private string versionHash;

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
                // This is the vendor-supplied component id, not a Guid key.
                this.releaseId = value;
            }
        }

        /// <summary>
        /// Gets or sets the hash md 5.
        /// </summary>
        public string HashMd5
        {
            get
            {
                return this.hashMd5;
            }

            set
            {
                this.hashMd5 = value;
            }
        }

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
        /// Gets or sets the release date.
        /// </summary>
        public DateTime ReleaseDate
        {
            get
            {
                return this.releaseDate;
            }

            set
            {
                this.releaseDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the vendor version.
        /// </summary>
        public string VendorVersion
        {
            get
            {
                return this.vendorVersion;
            }

            set
            {
                this.vendorVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the torritix version.
        /// </summary>
        public string TorritixVersion
        {
            get
            {
                return this.torritixVersion;
            }

            set
            {
                this.torritixVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the os code.
        /// </summary>
        public string OsCode
        {
            get
            {
                return this.osCode;
            }

            set
            {
                this.osCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public int Size
        {
            get
            {
                // Size is an int, unlike the long sizes used by components and files, so it cannot
                // hold a value above about 2 GB.
                return this.size;
            }

            set
            {
                this.size = value;
            }
        }

        /// <summary>
        /// Gets or sets the valid status.
        /// </summary>
        public string ValidStatus
        {
            get
            {
                return this.validStatus;
            }

            set
            {
                this.validStatus = value;
            }
        }

        /// <summary>
        /// Gets or sets the version hash.
        /// </summary>
        public string VersionHash
        {
            get
            {
                return this.versionHash;
            }

            set
            {
                this.versionHash = value;
            }
        }
    }
}
