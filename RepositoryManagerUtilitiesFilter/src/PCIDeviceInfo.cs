using System;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Class that represents the filter for the PCI device info in the search
    /// </summary>
    [Serializable]
    public class PCIDeviceInfo : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// PCI device info
        /// </summary>
        private string m_strDeviceInfo;

        /// <summary>
        /// Show All bool
        /// </summary>
        private bool m_bAll;

        /// <summary>
        /// Show Contains bool
        /// </summary>
        private bool m_bContains;
        #endregion Private Variables

        #region Coonstructors
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public PCIDeviceInfo()
            : base()
        {
            // These constructors never set SearchCriteria, so it keeps the enum default.
            m_strDeviceInfo = "";
            m_bAll = true;
            m_bContains = false;
        }

        /// <summary>
        /// Constructor that specifies all vars
        /// </summary>
        /// <param name="strDeviceInfo">Device info string</param>
        /// <param name="bAll">Show All bool</param>
        /// <param name="bContains">Show Contains bool</param>
        public PCIDeviceInfo(string strDeviceInfo, bool bAll, bool bContains)
            : base()
        {
            // Flags are stored as given. If both are true, ToString uses All.
            m_strDeviceInfo = strDeviceInfo;
            m_bAll = bAll;
            m_bContains = bContains;
        }
        #endregion Coonstructors
        
        #region Properties
        /// <summary>
        /// PCI device info property
        /// </summary>
        public string PCIDeviceInfoString
        {
            get { return m_strDeviceInfo; }
            set { m_strDeviceInfo = value; }
        }

        /// <summary>
        /// Show All bool property
        /// </summary>
        public bool All
        {
            get { return m_bAll; }
            set
            {
                m_bAll = value;
                // Setting All to true clears Contains, and setting Contains to true clears All.
                if (m_bAll)
                {
                    m_bContains = false;
                }
            }
        }

        /// <summary>
        /// Show contains bool property
        /// </summary>
        public bool Contains
        {
            get { return m_bContains; }
            set
            {
                m_bContains = value;
                if (m_bContains)
                {
                    m_bAll = false;
                }
            }
        }
        #endregion Properties
        
        #region Methods
        /// <summary>
        /// Returns a string of this object
        /// </summary>
        /// <returns>This object as a string</returns>
        public override string ToString()
        {
            string str = "";
            // All contributes nothing. If neither flag is set, the result is also empty.
            if (All)
            {
                str = "";
            }
            else if (Contains)
            {
                // The result is the keyword and the device text, each followed by "|". For
                // example, "8086" gives "contains|8086|".
                str = "contains" + "|";
                str += m_strDeviceInfo + "|";
            }
            return str;
        }
        #endregion Methods
    }
}
