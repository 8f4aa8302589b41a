using System;
using System.Collections.Generic;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// The selected platform names are turned into pipe-separated search terms, using the same
    /// rules as BrandNames.
    /// </summary>
    [Serializable]
    public class SupportedPlatforms : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// Bool for all
        /// </summary>
        private bool m_bAll;
        
        /// <summary>
        /// Bool for selected platforms
        /// </summary>
        private bool m_bSelected;

        /// <summary>
        /// List of selected platforms
        /// </summary>
        private List<string> m_lstSelectedPlatforms;
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Empty constructor that sets to all
        /// </summary>
        public SupportedPlatforms()
            : base()
        {
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.SupportedPlatforms;
            m_bAll = true;
            m_bSelected = false;
            m_lstSelectedPlatforms = new List<string>();
        }

        /// <summary>
        /// Constructor that specifies option
        /// </summary>
        /// <param name="bAll">Bool for all</param>
        /// <param name="bSelected">Bool for selected</param>
        /// <param name="lstSelectedPlatforms">List of selected objects</param>
        public SupportedPlatforms(bool bAll, bool bSelected, List<string> lstSelectedPlatforms)
        {
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.SupportedPlatforms;
            this.m_bSelected = bSelected;
            // Both flags are stored as given, so the setters' exclusivity is not applied here.
            this.m_bAll = bAll;
            if (lstSelectedPlatforms != null)
            {
                // The list is copied, so later changes to the caller's list do not affect this
                // filter.
                m_lstSelectedPlatforms = new List<string>();
                m_lstSelectedPlatforms.AddRange(lstSelectedPlatforms);
            }
            else
                m_lstSelectedPlatforms = new List<string>();
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Property for All of the supported platforms
        /// </summary>
        public bool All
        {
            get { return m_bAll; }
            set
            {
                m_bAll = value;
                if (m_bAll)
                {
                    m_bSelected = false;
                }
            }
        }

        /// <summary>
        /// Property for specific supported platforms
        /// </summary>
        public bool Selected
        {
            get { return m_bSelected; }
            set
            {
                m_bSelected = value;
                if (m_bSelected)
                {
                    m_bAll = false;
                }
            }
        }

        /// <summary>
        /// List of selected platforms
        /// </summary>
        public List<string> SelectedPlatforms
        {
            get { return m_lstSelectedPlatforms; }
            set { m_lstSelectedPlatforms = value; }
        }
        #endregion Properties
        #region Methods
        /// <summary>
        /// The output depends only on SelectedPlatforms. The All and Selected flags are not read.
        /// </summary>
        public override string ToString()
        {
            string strPlatformames = GetPlatformNames();
            strPlatformames = CompactString(strPlatformames, "|");

            return strPlatformames;
        }

        /// <summary>
        /// This methods build a search string based on the selected platforms such as Optplex, Latitude,Precision & Inspiron. and removes
        /// the word "Torritix","Inspiron","Latitude","Optiplex"," " if these are part of the original string.
        /// And joins two or more words as one word as regex to search that word.
        /// </summary>
        /// <returns>Search String as requirement for the Search procedure. The logic is one word between "|" is used to find a match</returns>
        private string GetPlatformNames()
        {
            string strPlatformNames = "";
            foreach (string str in SelectedPlatforms)
            {
                //remove Torritix from Torritix Inspiron /Latitude/ Optiplex
                //removes Latitude from Latitude E
                //removes Inspiron from Inspiron 9400

                string[] arrString = str.Split(new char[] { ' ', '/' });

                // A single word is anchored as an exact match. For example, "Precision" becomes
                // "^Precision$|".
                if (arrString.Length == 1)
                    strPlatformNames += "^" + arrString[0] + "$" + "|";
                else if (arrString.Length == 2)
                    strPlatformNames += "^" + arrString[1] + "$" + "|";
                else if (arrString.Length > 2)
                {
                    // With three or more parts, the first is dropped and the rest are added
                    // unanchored. Empty parts are skipped. For example, "X Latitude E" becomes
                    // "Latitude|E|".
                    for (int i = 1; i < arrString.Length; i++)
                    {
                        //removes any empty items from out resultant array
                        if (!string.IsNullOrEmpty(arrString[i]))
                            strPlatformNames += arrString[i] + "|";
                    }
                }
                else
                    strPlatformNames += "^" + str + "$" + "|";
            }

            // The trailing pipe is removed afterwards by CompactString in ToString.
            return strPlatformNames;
        }
        #endregion Methods
    }
}
