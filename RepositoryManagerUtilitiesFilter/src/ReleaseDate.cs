using System;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Class that represents the filter for the Release Date in the search
    /// </summary>
    [Serializable]
    public class ReleaseDate : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// Show exact date bool
        /// </summary>
        private bool m_bExactDate;
        
        /// <summary>
        /// Show prior to bool
        /// </summary>
        private bool m_bPriorTo;

        /// <summary>
        /// Show most recent bool
        /// </summary>
        private bool m_bMostRecent;

        /// <summary>
        /// Show all bool
        /// </summary>
        private bool m_bAll;

        /// <summary>
        /// Date to filter
        /// </summary>
        private DateTime m_releaseDate;
        #endregion Private Variables
        
        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public ReleaseDate()
            : base()
        {
            // The default is All with today's date. All, or no flag at all, renders as an empty
            // string.
            m_bAll = true;
            m_bExactDate = false;
            m_bPriorTo = false;
            m_bMostRecent = false;
            m_releaseDate = DateTime.Now.Date;
        }

        /// <summary>
        /// Constructor that specifies all variables
        /// </summary>
        /// <param name="bAll">Show all bool</param>
        /// <param name="bExactDate">Show exact date bool</param>
        /// <param name="bPriorTo">Show prior to bool</param>
        /// <param name="bMostRecent">Show most recent bool</param>
        /// <param name="releaseDate">Date to filter</param>
        public ReleaseDate(bool bAll, bool bExactDate, bool bPriorTo, bool bMostRecent, DateTime releaseDate)
            : base()
        {
            m_bAll = bAll;
            m_bExactDate = bExactDate;
            m_bPriorTo = bPriorTo;
            m_bMostRecent = bMostRecent;
            // The time of day is dropped here, but not in the ComponentReleaseDate setter.
            m_releaseDate = releaseDate.Date;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Property for Show all
        /// </summary>
        public bool All
        {
            get { return m_bAll; }
            set
            {
                m_bAll = value;
                // Each setter, when given true, clears the other three mode flags, so at most one
                // mode stays active through the setters.
                if (m_bAll)
                {
                    m_bExactDate = false;
                    m_bMostRecent = false;
                    m_bPriorTo = false;
                }
            }
        }

        /// <summary>
        /// Property for show exact date
        /// </summary>
        public bool ExactDate
        {
            get { return m_bExactDate; }
            set
            {
                m_bExactDate = value;
                if (m_bExactDate)
                {
                    m_bMostRecent = false;
                    m_bPriorTo = false;
                    m_bAll = false;
                }
            }
        }

        /// <summary>
        /// Property for show prior to
        /// </summary>
        public bool PriorTo
        {
            get { return m_bPriorTo; }
            set
            {
                m_bPriorTo = value;
                if (m_bPriorTo)
                {
                    m_bMostRecent = false;
                    m_bExactDate = false;
                    m_bAll = false;
                }
            }
        }

        /// <summary>
        /// Property for show most recent
        /// </summary>
        public bool MostRecent
        {
            get { return m_bMostRecent; }
            set
            {
                m_bMostRecent = value;
                if (m_bMostRecent)
                {
                    m_bPriorTo = false;
                    m_bExactDate = false;
                    m_bAll = false;
                }
            }
        }

        /// <summary>
        /// Property for the date to filter
        /// </summary>
        public DateTime ComponentReleaseDate
        {
            get { return m_releaseDate; }
            // The value is stored with its time component. ToString still uses only the date.
            set
            {
                m_releaseDate = value;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Returns the obj as a string
        /// </summary>
        /// <returns>this as a string</returns>
        public override string ToString()
        {
            string str = "";
            // The checks run in the order exact, prior-to, most recent, so if the constructor set
            // several flags, the first one checked wins.
            if (ExactDate)
            {
                str += "exact" + "|";
                // DateTime.ToString() uses the current culture, so the date text depends on the
                // machine's regional settings.
                str += m_releaseDate.Date.ToString() + "|";
            }
            else if (PriorTo)
            {
                str += "priorto" + "|";
                str += m_releaseDate.Date.ToString() + "|";
            }
            else if (MostRecent)
            {
                str += "mostrecent" + "|";
            }
            // A trailing "|" is kept. For example, exact mode gives "exact|<date>|".
            return str;
        }
        #endregion Methods
    }
}
