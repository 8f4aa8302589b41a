using System;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Class that contains the filtering based on the release type
    /// </summary>
    [Serializable]
    public class ReleaseType : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// Driver bool
        /// </summary>
        private bool m_bDriver;

        /// <summary>
        /// Firmware bool
        /// </summary>
        private bool m_bFirmware;

        /// <summary>
        /// BIOS bool
        /// </summary>
        private bool m_bBios;

        /// <summary>
        /// Applications bool
        /// </summary>
        private bool m_bApplications;

        /// <summary>
        /// Utilities bool
        /// </summary>
        private bool m_bUtilities;
        #endregion Private Variables
        
        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public ReleaseType()
            : base()
        {
            // All flags start false, so a new instance renders as an empty string.
            m_bDriver = false;
            m_bFirmware = false;
            m_bBios = false;
            m_bApplications = false;
            m_bUtilities = false;
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.ReleaseType;
        }

        /// <summary>
        /// Constructor that just takes the bools specified
        /// </summary>
        /// <param name="bDriver">Driver bool</param>
        /// <param name="bFirmware">Firmware bool</param>
        /// <param name="bBios">BIOS bool</param>
        /// <param name="bApplications">Application bool</param>
        /// <param name="bUtilities">Utility bool</param>
        public ReleaseType(bool bDriver, bool bFirmware, bool bBios, bool bApplications, bool bUtilities)
            : base()
        {
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.ReleaseType;
            this.m_bDriver = bDriver;
            this.m_bFirmware = bFirmware;
            this.m_bBios = bBios;
            this.m_bApplications = bApplications;
            this.m_bUtilities = bUtilities;
        }
        #endregion Constructors
        
        #region Properties
        /// <summary>
        /// Property for the Driver filter
        /// </summary>
        public bool Driver
        {
            get { return m_bDriver; }
            set { m_bDriver = value; }
        }

        /// <summary>
        /// Property for the firmware filter
        /// </summary>
        public bool Firmware
        {
            get { return m_bFirmware; }
            set { m_bFirmware = value; }
        }

        /// <summary>
        /// Property for the BIOS filter
        /// </summary>
        public bool BIOS
        {
            get { return m_bBios; }
            set { m_bBios = value; }
        }

        /// <summary>
        /// Property for the applicaton filter
        /// </summary>
        public bool Applications
        {
            get { return m_bApplications; }
            set { m_bApplications = value; }
        }

        /// <summary>
        /// Property for the utility filter
        /// </summary>
        public bool Utilities
        {
            get { return m_bUtilities; }
            set { m_bUtilities = value; }
        }
        #endregion Properties
        
        #region Methods
        /// <summary>
        /// Return this object as a string
        /// </summary>
        /// <returns>This object as a string</returns>
        public override string ToString()
        {
            string str = "";
            // Codes are added in the order DRVR, FRMW, BIOS, APP, UTIL. For example, Driver and
            // BIOS give "DRVR|BIOS".
            if (m_bDriver)
            {
                str += "DRVR" + "|";
            }

            if (m_bFirmware)
            {
                str += "FRMW" + "|";
            }

            if (m_bBios)
            {
                str += "BIOS" + "|";
            }

            if (m_bApplications)
            {
                // Applications adds two codes, "APP|APAC", so one flag matches both of them.
                str += "APP" + "|" + "APAC" + "|";
            }

            if (m_bUtilities)
            {
                str += "UTIL" + "|";
            }

            // Removes the trailing pipe. When no flags are set, the result is an empty string.
            str = CompactString(str, "|");

            return str;
        }
        #endregion Methods
    }
}
