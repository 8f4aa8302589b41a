namespace RepositoryManager.Utilities
{
    /// <summary>
    /// Every value is a C# const, so the compiler copies it into each caller. Changing a value here
    /// has no effect on other assemblies until they are rebuilt. Several values pack more than one
    /// code into a single string separated by '|', for example PERC ("SF|SG"), HARD_DISK ("SA|AS")
    /// and APPLICATION ("APP|APAC"). An exact string comparison against one of these will never
    /// match a lone code such as "SF", so the consumer has to split on the '|' or read it as
    /// alternation. The values also mix lowercase words with uppercase codes, and an ordinal
    /// comparison will fail if the case differs. The driver pack values are digit strings and
    /// should be compared as text.
    /// </summary>
    public static class SearchStrings
    {
        /// <summary>
        /// Search strings used to find PERC components
        /// </summary>
        public const string PERC = "SF|SG";

        /// <summary>
        /// Search strings used to find NIC components
        /// </summary>
        public const string NIC = "NI";
        
        /// <summary>
        /// Search strings used to find HARD_DISK components
        /// </summary>
        public const string HARD_DISK = "SA|AS";
        
        /// <summary>
        /// Search strings used to find VIDEO components
        /// </summary>
        public const string VIDEO = "VI";

        /// <summary>
        /// Search strings used to find AUDIO components
        /// </summary>
        public const string AUDIO = "AU";

        /// <summary>
        /// Search strings used to find CHIPSET components
        /// </summary>
        public const string CHIPSET = "CS";
      
        /// <summary>
        /// Search string for finding 'optional' components
        /// </summary>
        public const string OPTIONAL = "optional";

        /// <summary>
        /// Search string for finding 'urgent' components
        /// </summary>
        public const string URGENT = "urgent";
     
        /// <summary>
        /// Search string for finding 'recommended' components
        /// </summary>
        public const string RECOMMENDED = "recommended";
     
        /// <summary>
        /// Search string for finding 'rack'
        /// </summary>
        public const string RACK = "rack";
      
        /// <summary>
        /// Search string for finding 'tower'
        /// </summary>
        public const string TOWER = "tower";

        /// <summary>
        /// Search string for finding 'blade'
        /// </summary>
        public const string BLADE = "blade";
 
        /// <summary>
        /// Search string for finding 'optiplex'
        /// </summary>
        public const string OPTIPLEX = "optiplex";
      
        /// <summary>
        /// Search string for finding 'latitude'
        /// </summary>
        public const string LATITUDE = "latitude";
      
        /// <summary>
        /// Search string for finding 'precision'
        /// </summary>
        public const string PRECISION = "precision";
      
        /// <summary>
        /// Search string for finding component of type 'Driver'
        /// </summary>
        public const string DRIVER = "DRVR";

        /// <summary>
        /// Search string for finding component of type 'Firmware'
        /// </summary>
        public const string FIRMWARE = "FRMW";

        /// <summary>
        /// Search string for finding component of type 'Bios'
        /// </summary>
        public const string BIOS = "BIOS";

        /// <summary>
        /// Search string for finding component of type 'Application'
        /// </summary>
        public const string APPLICATION = "APP|APAC";

        /// <summary>
        /// Search string for finding component of type 'Utility'
        /// </summary>
        public const string UTILITY = "UTIL";

        /// <summary>
        /// Search string for finding component of type 'Windows'
        /// </summary>
        public const string WINDOWS = "windows";

        /// <summary>
        /// Search string for finding component of type 'Linux'
        /// </summary>
        public const string LINUX = "linux";

        /// <summary>
        /// Search string for finding linux components
        /// </summary>
        public const string LINUX_COMPONENT = "LLXP";

        /// <summary>
        /// Seacrh string for finding windows components
        /// </summary>
        public const string WINDOWS_COMPONENT = "LWXP";

        /// <summary>
        /// Search string for finding cmc componenets
        /// </summary>
        public const string CMC_COMPONENT = "MCP";

        /// <summary>
        /// Search string for finding the selected platforms
        /// </summary>
        public const string SELECTED_PLATFORM = "selected";

        /// <summary>
        /// Search string for finding any selections
        /// </summary>
        public const string ANY = "ANY";

        /// <summary>
        /// Search string for finding the PEDriverpack
        /// </summary>
        public const string PEDRIVERPACK = "26896";

        /// <summary>
        /// Search string for finding the USCDriverpack
        /// </summary>
        public const string USCDRIVERPACK = "18981";
    }
}
