namespace RMDataServiceLibrary.RMDataStructure
{
    using System;
    using Interfaces.Applications.Objects;

    /// <summary>
    /// Class for Core Data Structure Operating System
    /// </summary>
    public class OperatingSystemCoreData : IOperatingSystem, IEquatable<OperatingSystemCoreData>
    {
        /// <summary>
        /// All string fields start empty instead of null.
        /// </summary>
        private string m_Vendor = string.Empty;
        private string m_Version = string.Empty;
        private string m_Architecture = string.Empty;
        private string m_Description = string.Empty;
        private string m_OSCode = string.Empty;
        private string m_MajorVersion = string.Empty;
        private string m_MinorVersion = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatingSystemCoreData"/> class.
        /// </summary>
        public OperatingSystemCoreData()
        {
        }

        /// <summary>
        /// Gets or sets the operating system id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the vendor.
        /// </summary>
        /// <value>Operating System Vendor Name.</value>
        public string Vendor
        {
            get
            {
                return this.m_Vendor;
            }

            set
            {
                this.m_Vendor = value;
            }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>Operating System Version.</value>
        public string Version
        {
            get
            {
                return this.m_Version;
            }

            set
            {
                this.m_Version = value;
            }
        }

        /// <summary>
        /// Gets or sets the major version.
        /// </summary>
        /// <value>Operating System Major Version.</value>
        public string MajorVersion
        {
            get
            {
                return this.m_MajorVersion;
            }

            set
            {
                this.m_MajorVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the minor version.
        /// </summary>
        /// <value>Operating System Minor Version.</value>
        public string MinorVersion
        {
            get
            {
                return this.m_MinorVersion;
            }

            set
            {
                this.m_MinorVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets the architecture.
        /// </summary>
        /// <value>Operating System Architecture.</value>
        public string Architecture
        {
            get
            {
                return this.m_Architecture;
            }

            set
            {
                this.m_Architecture = value;
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>Operating System Description.</value>
        public string Description
        {
            get
            {
                return this.m_Description;
            }

            set
            {
                this.m_Description = value;
            }
        }

        /// <summary>
        /// Gets or sets the OS code.
        /// </summary>
        /// <value>Operating System Code.</value>
        public string OSCode
        {
            get
            {
                return this.m_OSCode;
            }

            set
            {
                this.m_OSCode = value;
            }
        }

        /// <summary>
        /// Two systems are equal when their OSCode values match, whatever their vendor, version or
        /// architecture. Two null codes also compare equal.
        /// </summary>
        public bool Equals (OperatingSystemCoreData other)
        {
            // Check whether the compared object is null.
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            // Check whether the compared object reference the same data.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Check whether the OS codes are equal.
            return this.OSCode == other.OSCode;
        }
        
        /// <summary>
        /// The hash uses only OSCode, the same field as Equals, so equal systems fall into the same
        /// hash bucket. Object.Equals is not overridden, so non-generic comparisons still use
        /// reference equality.
        /// </summary>
        public override int GetHashCode()
        {
            // Get hash code for the OSCode field if it is not null.
            int hashbundlecode = this.OSCode == null ? 0 : this.OSCode.GetHashCode();

            return hashbundlecode;
        }
    }
}
