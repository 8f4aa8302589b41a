using System;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Criticality of the file
    /// </summary>
    [Serializable]
    public class Criticality : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// The bool to filter optional
        /// </summary>
        private bool m_bOptional;

        /// <summary>
        /// The bool to filter urgent
        /// </summary>
        private bool m_bUrgent;

        /// <summary>
        /// The bool to filter recommended
        /// </summary>
        private bool m_bRecommended;
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public Criticality()
            : base()
        {
            // When nothing is set, ToString returns an empty string.
            m_bOptional = false;
            m_bUrgent = false;
            m_bRecommended = false;
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.Criticality;
        }

        /// <summary>
        /// Constructor that takes the bools as a param
        /// </summary>
        /// <param name="bOptional">Bool for optional filtering</param>
        /// <param name="bRecommended">Bool for recommended filtering</param>
        /// <param name="bUrgent">Bool for urgent filtering</param>
        public Criticality(bool bOptional, bool bRecommended, bool bUrgent)
            : base()
        {
            // Each positional argument is stored in its matching flag.
            this.m_bOptional = bOptional;
            this.m_bUrgent = bUrgent;
            this.m_bRecommended = bRecommended;
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.Criticality;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Property for the Optional property. If true, filter out optional.
        /// </summary>
        public bool Optional
        {
            get { return m_bOptional; }
            set { m_bOptional = value; }
        }

        /// <summary>
        /// Property for the Urgent property. If true, filter out urgent.
        /// </summary>
        public bool Urgent
        {
            get { return m_bUrgent; }
            set { m_bUrgent = value; }
        }

        /// <summary>
        /// Property for the Recommended property. If true, filter out recommended.
        /// </summary>
        public bool Recommended
        {
            get { return m_bRecommended; }
            set { m_bRecommended = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns a string from this object
        /// </summary>
        /// <returns>This object as a string</returns>
        public override string ToString()
        {
            string str = "";
            // The output order is always recommended, then urgent, then optional. For example, if
            // all three are set, the result is "recommended|urgent|optional".
            if (m_bRecommended)
            {
                str += "recommended|";
            }

            if (m_bUrgent)
            {
                str += "urgent|";
            }

            if (m_bOptional)
            {
                str += "optional|";
            }

            // Removes the trailing pipe left by the last term that was added.
            str = CompactString(str, "|");
            return str;
        }
        #endregion Methods
    }
}
