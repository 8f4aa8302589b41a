/*
 * Base type for every search filter. It holds the search criterion that identifies the filter
 * kind, and offers a helper that strips a separator from both ends of a built string. Subclasses
 * set SearchCriteria in their constructors and call CompactString from ToString.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities.Filters
{
    [Serializable]
    public class SearchFilterBase
    {
        protected eSearchCriteria m_eSearchType;

        protected SearchFilterBase()
        {
            // Stays at the enum default until a subclass assigns SearchCriteria.
            m_eSearchType = default(eSearchCriteria);
        }

        protected SearchFilterBase(eSearchCriteria criteria)
        {
            m_eSearchType = criteria;
        }

        #region Properties
        public eSearchCriteria SearchCriteria
        {
            get { return m_eSearchType; }
            set { m_eSearchType = value; }
        }
        #endregion Properties

        /// <summary>
        /// Compacts a string, removing strCompactValues from the front and end
        /// </summary>
        /// <param name="strInput">Input string</param>
        /// <param name="strCompactValue">Compacting value</param>
        /// <returns>The compacted string</returns>
        public static string CompactString(string strInput, string strCompactValue)
        {
            if (string.IsNullOrEmpty(strInput)) { return strInput; }

            // The loop repeats, so every trailing copy is removed: "rack|tower|" becomes
            // "rack|tower". Separators inside the string are untouched.
            while (strInput.EndsWith(strCompactValue))
            {
                strInput = strInput.Remove(strInput.Length - strCompactValue.Length);
            }

            while (strInput.StartsWith(strCompactValue))
            {
                strInput = strInput.Remove(0, strCompactValue.Length);
            }

            return strInput;
        }
    }
}
