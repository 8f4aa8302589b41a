using System;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Firmware ID filter
    /// </summary>
    [Serializable]
    public class ReleaseID : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// Firmware ID
        /// </summary>
        private string m_strReleaseID;
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public ReleaseID()
            : base()
        {
            // These constructors never set SearchCriteria, so it keeps the enum default.
            m_strReleaseID = "";
        }

        /// <summary>
        /// Constructor that takes firmware id
        /// </summary>
        /// <param name="strReleaseID">Firmware ID string</param>
        public ReleaseID(string strReleaseID)
            : base()
        {
            m_strReleaseID = strReleaseID;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Property for the firmware ID
        /// </summary>
        public string ReleaseIDString
        {
            get { return m_strReleaseID; }
            set { m_strReleaseID = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Return this object as a string
        /// </summary>
        /// <returns>THis object as a string</returns>
        public override string ToString()
        {
            // Returned without compaction. A null ID makes ToString return null.
            return m_strReleaseID;
        }
        #endregion Methods
    }
}
