using System;
using System.Collections.Generic;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Contains a list of search filters and methods to manipulate them.
    /// 
    /// Inside the list is one of each different filter type. If you want to add more than one of a type, 
    /// first remove the one that is already in the list. Same thing for updating the filter.
    /// </summary>
    [Serializable]
    public class SearchFilters
    {
        #region Privvate Variables
        /// <summary>
        /// List of all the Search filters.
        /// </summary>
        private List<SearchFilterBase> m_lstSearchFilters;
        #endregion Private Variables
        #region Constructors
        /// <summary>
        /// Empty constructor that initializes the variables.
        /// </summary>
        public SearchFilters()
        {
            m_lstSearchFilters = new List<SearchFilterBase>();
        }
        #endregion Constructors
        #region Methods
        /// <summary>
        /// Method that adds a filter to the list. 
        /// </summary>
        /// <param name="filter">Filter to add</param>
        /// <returns>If true, added properly, else false</returns>
        public bool AddFilter(SearchFilterBase filter)
        {
            // Contains uses the filter's Equals method, which these filter classes do not
            // override, so only the same instance counts as already present.
            if(!m_lstSearchFilters.Contains(filter))
            {
                // Returns true even when a filter renders empty and is therefore not added. A
                // filter that is null throws here.
                if(filter.ToString().Trim() != "")
                    m_lstSearchFilters.Add(filter);
                return true;
            }
            else
            {
                // A filter already in the list that now renders empty is removed. The method still
                // returns false in that case.
                if(filter.ToString().Trim() == "")
                    RemoveFilter(filter);
                
            }
            return false;
        }

        /// <summary>
        /// Removes a filter from the list
        /// </summary>
        /// <param name="filter">Filter to remove</param>
        /// <returns>True if removed, else false</returns>
        public bool RemoveFilter(SearchFilterBase filter)
        {
            return m_lstSearchFilters.Remove(filter);
        }
        #endregion Methods
        #region Properties
        /// <summary>
        /// Property for the list of filters
        /// </summary>
        public List<SearchFilterBase> Filters
        {
            get 
            { 
                return m_lstSearchFilters; 
            }
            set
            { 
                // The setter appends to the existing list rather than replacing it. A null value
                // is ignored.
                if(value != null)
                    m_lstSearchFilters.AddRange(value); 
            }
        }
        #endregion Properties
        #region Methods
        /// <summary>
        /// Overriden to return this object as a string
        /// </summary>
        /// <returns>This object as a string</returns>
        public override string ToString()
        {
            string str = "";
            foreach(SearchFilterBase filter in m_lstSearchFilters)
            {
                // Filters that render empty still add a "|", which can leave pipes doubled in the
                // middle. Only the leading and trailing ones are trimmed below.
                str += filter.ToString() + "|";
            }
            // remove the last "|"
            while (str.EndsWith("|"))
                str = str.Remove(str.Length - 1);

            // remove any leading "|"
            while (str.StartsWith("|"))
                str = str.Remove(0, 1);
            // Filters appear in the order they were added. For example, "DRVR|BIOS" and "rack"
            // give "DRVR|BIOS|rack".
            return str;
        }
        #endregion Methods
    }
}
