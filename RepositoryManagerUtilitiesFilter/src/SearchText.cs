using System;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Class that to allow for the searching of titles
    /// </summary>
    [Serializable]
    public class SearchText : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// The string to search
        /// </summary>
        private string m_strSearch;
        #endregion Private Variables
        
        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public SearchText()
            : base()
        {
            // These constructors never set SearchCriteria, so it keeps the enum default.
            m_strSearch = "";
        }

        /// <summary>
        /// Constructor that takes a search string as a param
        /// </summary>
        /// <param name="strSearch">Search string</param>
        public SearchText(string strSearch)
            : base()
        {
            m_strSearch = strSearch;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// SearchString property
        /// </summary>
        public string SearchString
        {
            get { return m_strSearch; }
            set { m_strSearch = value; }
        }
        #endregion Properties
        #region Methods
        /// <summary>
        /// Overriden to return as a string instead of an object
        /// </summary>
        /// <returns>This object as a string</returns>
        public override string ToString()
        {
            // The text is returned exactly as stored, with no compaction. Any pipes inside it act
            // as separators in the combined string.
            return m_strSearch;
        }
        #endregion Methods
    }
}
