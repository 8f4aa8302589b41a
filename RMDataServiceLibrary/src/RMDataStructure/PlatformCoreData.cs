namespace RMDataServiceLibrary.RMDataStructure
{
    using Interfaces.Applications.Objects;

    /// <summary>
    /// Class for Core Struct PlatformCoreData
    /// </summary>
    public class PlatformCoreData : IPlatform
    {
        /// <summary>
        /// Every field starts empty instead of null, so consumers of IPlatform can read the values
        /// without null checks.
        /// </summary>
        private string m_BrandName = string.Empty;
        private string m_ModelName = string.Empty;
        private string m_FormFactor = string.Empty;
        private string m_BiosId = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlatformCoreData"/> class.
        /// </summary>
        public PlatformCoreData()
        {
        }

        /// <summary>
        /// Gets or sets the name of the brand.
        /// </summary>
        /// <value>The name of the brand.</value>
        public string BrandName
        {
            get
            {
                return this.m_BrandName;
            }

            set
            {
                this.m_BrandName = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the model.
        /// </summary>
        /// <value>The name of the model.</value>
        public string ModelName
        {
            get
            {
                return this.m_ModelName;
            }

            set
            {
                this.m_ModelName = value;
            }
        }

        /// <summary>
        /// Gets or sets the form factor.
        /// </summary>
        /// <value>The form factor.</value>
        public string FormFactor
        {
            get
            {
                return this.m_FormFactor;
            }

            set
            {
                this.m_FormFactor = value;
            }
        }

        /// <summary>
        /// Gets or sets the bios ID.
        /// </summary>
        /// <value>
        /// The bios ID.
        /// </value>
        public string BiosID
        {
            get
            {
                return this.m_BiosId;
            }

            set
            {
                // The value is stored as given, so a null assigned here replaces the empty
                // default.
                this.m_BiosId = value;
            }
        }
    }
}
