using System;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.Utilities
{
    /// <summary>
    /// Class that represents the structure of a filter name and the filters associated
    /// with that name.
    /// </summary>
    [Serializable]
    public class SerializedFilter
    {
        #region Private Variables
        /// <summary>
        /// Filter name
        /// </summary>
        private string m_strFilterName;

        /// <summary>
        /// The filters as SeachFilters
        /// </summary>
        private SearchFilters m_searchFilters;

        /// <summary>
        /// The name of the file that the filter was serialized in.
        /// </summary>
        private string m_strFileName;

        /// <summary>
        /// The filter description
        /// </summary>
        private string m_strDescription;
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Empty constructor that sets defaults
        /// </summary>
        public SerializedFilter()
        {
            // The parameterless constructor sets every field to an empty value.
            m_strFilterName = "";
            m_searchFilters = new SearchFilters();
            m_strFileName = "";
            m_strDescription = "";
        }

        /// <summary>
        /// Constructor that sets vars
        /// </summary>
        /// <param name="strFilterName">Filter name</param>
        /// <param name="strDescription">Filter description</param>
        /// <param name="filters">The filters as SearchFilters</param>
        public SerializedFilter(string strFilterName, string strDescription, SearchFilters filters)
        {
            // The filters are stored by reference, not copied. This constructor leaves FileName
            // null.
            m_strFilterName = strFilterName;
            m_searchFilters = filters;
            m_strDescription = strDescription;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Filter name property
        /// </summary>
        public string FilterName
        {
            get { return m_strFilterName; }
            set { m_strFilterName = value; }
        }

        /// <summary>
        /// Filters property
        /// </summary>
        public SearchFilters Filters
        {
            get { return m_searchFilters; }
            set { m_searchFilters = value; }
        }

        /// <summary>
        /// Filename property
        /// </summary>
        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        public string Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Overriden equals method that checks if this SearchFilter is the same object as another.
        /// </summary>
        /// <param name="obj">Object to compare with</param>
        /// <returns>True if the object is the same, else false</returns>
        public override bool Equals(object obj)
        {
            // Two instances are equal when FilterName matches. Description, FileName and Filters
            // are ignored.
            if (obj != null)
            {
                if (obj is SerializedFilter)
                {
                    SerializedFilter sFilter = (SerializedFilter)obj;
                    return this.FilterName == sFilter.FilterName;
                }
                else
                {
                    return false;
                }
            }
            // A null obj falls through to reference equality, which returns false.
            return base.Equals(obj);
        }

        /// <summary>
        /// Overriden Get hash code
        /// </summary>
        /// <returns>Hash code of the filter name</returns>
        public override int GetHashCode()
        {
            // The hash code is based on FilterName, matching Equals.
            return m_strFilterName == null ? 0 : m_strFilterName.GetHashCode();
        }
        #endregion Methods
    }
}
