using System;
using System.Collections.Generic;
using System.Linq;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Operating systems filter
    /// </summary>
    [Serializable]
    public class OperatingSystems : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// List of selected operating systems as in an OS filter for filtering
        /// </summary>
        private List<string> m_lstSelectedOses;

        /// <summary>
        /// Filter for how the Oses display.
        /// Have these because of the older implementation.
        /// </summary>
        private OperatingSystemFilter osFilter;
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Empty constructor
        /// </summary>
        public OperatingSystems()
            : base()
        {
            // All with no selected operating systems renders as an empty string.
            osFilter = OperatingSystemFilter.All;
            m_lstSelectedOses = new List<string>();
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.OperatingSystems;
        }

        /// <summary>
        /// Constructor that sets vars
        /// </summary>
        /// <param name="osFilter">Type of filter</param>
        /// <param name="lstSelectedOses">List of selected operating systems</param>
        public OperatingSystems(OperatingSystemFilter osFilter, List<string> lstSelectedOses)
            : base()
        {
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.OperatingSystems;
            this.osFilter = osFilter;
            // The list is copied, and null becomes an empty list.
            if (lstSelectedOses != null)
            {
                m_lstSelectedOses = new List<string>();
                m_lstSelectedOses.AddRange(lstSelectedOses);
            }
            else
                m_lstSelectedOses = new List<string>();
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Property for all the options for how the oses display
        /// </summary>
        public OperatingSystemFilter OSFilter
        {
            get { return osFilter; }
            set { osFilter = value; }
        }

        /// <summary>
        /// Property for the list of selected operating systems.
        /// </summary>
        public List<string> SelectedOSes
        {
            get { return m_lstSelectedOses; }
            set { m_lstSelectedOses = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Method to return the selected operating system names as a string
        /// </summary>
        private string GetOSNames()
        {
            // Each name is followed by "|". For example, ["A","B"] gives "A|B|".
            return SelectedOSes.Aggregate("", (current, os) => current + (os + "|"));
        }

        /// <summary>
        /// Returns a string from this object
        /// </summary>
        /// <returns>Object as a string</returns>
        public override string ToString()
        {
            string str = "", strOSNames = GetOSNames();
            switch (osFilter)
            {
                case OperatingSystemFilter.All:
                    // All with no names returns an empty string early, before compaction.
                    if (string.IsNullOrEmpty(strOSNames))
                        return "";
                    else
                        str = strOSNames;
                    break;
                case OperatingSystemFilter.Windows:
                    // When nothing is selected, Windows and Linux fall back to a fixed code. When
                    // names are selected, the names are used instead.
                    str = string.IsNullOrEmpty(strOSNames) ? "LWXP" : strOSNames;
                    break;
                case OperatingSystemFilter.Linux:
                    str = string.IsNullOrEmpty(strOSNames) ? "LLXP" : strOSNames;
                    break;
                case OperatingSystemFilter.Other:
                    // Other always yields "ANY" and ignores any selected names.
                    str = "ANY";
                    break;
            }

            // An OSFilter value that matches no case leaves str empty.
            return CompactString(str, "|");
        }
        #endregion Methods
    }
}
