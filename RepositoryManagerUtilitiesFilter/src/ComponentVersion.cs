using System;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Class that represents the filter for the Component version in the search
    /// </summary>
    [Serializable]
    public class ComponentVersion : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// Show all
        /// </summary>
        private bool m_bAll;

        /// <summary>
        /// Show most recent
        /// </summary>
        private bool m_bRecent;

        /// <summary>
        /// Show contains
        /// </summary>
        private bool m_bContains;

        /// <summary>
        /// The string to contain
        /// </summary>
        private string m_strContains;
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Empty constructor 
        /// </summary>
        public ComponentVersion()
            : base()
        {
            // The default is All, which renders as an empty string.
            m_bAll = true;
            m_bRecent = false;
            m_bContains = false;
            m_strContains = "";
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.ComponentVersion;
        }

        /// <summary>
        /// Constructor that specifies all variables
        /// </summary>
        /// <param name="bAll">All bool</param>
        /// <param name="bRecent">Recent bool</param>
        /// <param name="bContains">Contains bool</param>
        /// <param name="strContains">Contains string</param>
        public ComponentVersion(bool bAll, bool bRecent, bool bContains, string strContains)
            : base()
        {
            // Flags are stored as given, so more than one of them may be true. ToString then uses
            // the first in the order All, Recent, Contains.
            this.m_bAll = bAll;
            this.m_bRecent = bRecent;
            this.m_bContains = bContains;
            this.m_strContains = strContains;
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.ComponentVersion;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Show all property
        /// </summary>
        public bool All
        {
            get { return m_bAll; }
            set
            {
                m_bAll = value;
                // The setters keep All, Recent and Contains mutually exclusive whenever one of
                // them is set to true.
                if (m_bAll)
                {
                    m_bContains = false;
                    m_bRecent = false;
                }
            }
        }

        /// <summary>
        /// Show most recent property
        /// </summary>
        public bool Recent
        {
            get { return m_bRecent; }
            set
            {
                m_bRecent = value;
                if (m_bRecent)
                {
                    m_bContains = false;
                    m_bAll = false;
                }
            }
        }

        /// <summary>
        /// Show contains property
        /// </summary>
        public bool Contains
        {
            get { return m_bContains; }
            set
            {
                m_bContains = value;
                if (m_bContains)
                {
                    m_bRecent = false;
                    m_bAll = false;
                }
            }
        }

        /// <summary>
        /// Contains string property
        /// </summary>
        public string ContainsString
        {
            get { return m_strContains; }
            set { m_strContains = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns a string of this object
        /// </summary>
        /// <returns>This as a string</returns>
        public override string ToString()
        {
            string str = "";
            // All contributes nothing, leaving str empty.
            if (All)
            {
                str = str ?? "";
            }
            else if (Recent)
            {
                str += "Recent" + "|";
            }
            else if (Contains)
            {
                // The output is the keyword followed by the text, both ending in "|". For example,
                // ContainsString "A01" gives "Contains|A01|". The result is not compacted, so the
                // trailing pipe is kept.
                str += "Contains" + "|";
                str += ContainsString + "|";
            }
            // When no flag is set, the result is an empty string.
            return str;
        }
        #endregion Methods
    }
}
