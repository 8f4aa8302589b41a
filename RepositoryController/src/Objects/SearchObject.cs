/*
 * Holds a named set of search criteria, with one string value per criterion.
 */
using System.Collections.Generic;
using Interfaces.Applications.Objects;
using ObteRel;

namespace RepositoryController.Objects
{
    internal class SearchObject : ISearch
    {
        private Dictionary<eSearchCriteria, string> m_searchDictionary = new Dictionary<eSearchCriteria, string>();
        private string m_strName = "";

        public SearchObject()
        {
        }

        /// <summary>
        /// Copies the criteria entries into this object's own dictionary, so adding or removing
        /// entries on one object leaves the other unchanged, and Name stays empty.
        /// </summary>
        public SearchObject(SearchObject copy)
        {
            foreach(KeyValuePair<eSearchCriteria, string> item in copy.Criteria)
            {
                this.m_searchDictionary.Add(item.Key, item.Value);
            }
        }

        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public Dictionary<eSearchCriteria, string> Criteria
        {
            get { return m_searchDictionary; }
            // Stores the given dictionary itself without copying it.
            set { m_searchDictionary = value; }
        }

    }

}
