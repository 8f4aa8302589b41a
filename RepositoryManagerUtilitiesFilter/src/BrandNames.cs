using System;
using System.Collections.Generic;

namespace RepositoryManager.Utilities.Filters
{
    /// <summary>
    /// Brand names filter
    /// </summary>
    [Serializable]
    public class BrandNames : SearchFilterBase
    {
        #region Private Variables
        /// <summary>
        /// Bool for all
        /// </summary>
        private bool m_bAll;

        /// <summary>
        /// Bool for selected brands
        /// </summary>
        private bool m_bSelected;

        /// <summary>
        /// List of selected brand names
        /// </summary>
        private List<string> mLstSelectedBrands;
        #endregion Private Variables

        #region Constructors
        /// <summary>
        /// Empty constructor that sets to all
        /// </summary>
        public BrandNames()
        {
            // The default is All with no brands selected, which renders as an empty string.
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.BrandNames;
            m_bAll = true;
            m_bSelected = false;
            mLstSelectedBrands = new List<string>();
        }

        /// <summary>
        /// Constructor that specifies option
        /// </summary>
        /// <param name="bAll">Bool for all</param>
        /// <param name="bSelected">Bool for selected</param>
        /// <param name="lstSelectedBrands">List of selected objects</param>
        public BrandNames(bool bAll, bool bSelected, List<string> lstSelectedBrands)
        {
            SearchCriteria = Interfaces.Applications.Objects.eSearchCriteria.BrandNames;
            m_bSelected = bSelected;
            // Both flags are stored as given, so the exclusivity that the All and Selected setters
            // enforce is not applied here.
            this.m_bAll = bAll;
            if (lstSelectedBrands != null)
            {
                // The list is copied, so later changes to the caller's list do not affect this
                // filter.
                mLstSelectedBrands = new List<string>();
                mLstSelectedBrands.AddRange(lstSelectedBrands);
            }
            else
                mLstSelectedBrands = new List<string>();
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Property for all of the brands
        /// </summary>
        public bool All
        {
            get { return m_bAll; }
            set
            {
                m_bAll = value;
                // Setting All to true clears Selected. Setting All to false leaves Selected as it
                // was.
                if (m_bAll)
                {
                    m_bSelected = false;
                }
            }
        }

        /// <summary>
        /// Property for specific brands
        /// </summary>
        public bool Selected
        {
            get { return m_bSelected; }
            set
            {
                m_bSelected = value;
                // Setting Selected to true clears All, so the two flags cannot both be true
                // through the setters.
                if (m_bSelected)
                {
                    m_bAll = false;
                }
            }
        }

        /// <summary>
        /// List of selected brands
        /// </summary>
        public List<string> SelectedBrands
        {
            get { return mLstSelectedBrands; }
            set { mLstSelectedBrands = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// The output depends only on SelectedBrands. The All and Selected flags are not read here.
        /// </summary>
        public override string ToString()
        {
            string strBrandNames = GetBrandNames();
            // Removes the trailing "|" that GetBrandNames always appends after the last entry.
            strBrandNames = CompactString(strBrandNames, "|");

            return strBrandNames;
        }

        /// <summary>
        /// This methods build a search string based on the selected Brand Names. This is then used for the Search procedures to filter the results.
        /// And removes the word "Torritix","Inspiron","Latitude","Optiplex"," " if these are part of the original string.
        /// And joins two or more words as one word as regex to search that word.
        /// </summary>
        /// <returns>Search String as requirement for the Search procedure. The logic is one word between "|" is used to find a match</returns>
        private string GetBrandNames()
        {
            string strBrandNames = "";
            foreach (string str in SelectedBrands)
            {
                //remove Torritix from Torritix Inspiron /Latitude/ Optiplex
                //removes Latitude from Latitude E
                //removes Inspiron from Inspiron 9400

                string[] arrString = str.Split(new char[] { ' ', '/' });

                // A single word is anchored as an exact match. For example, "Latitude" becomes
                // "^Latitude$|".
                if (arrString.Length == 1)
                    strBrandNames += "^" + arrString[0] + "$" + "|";
                else if (arrString.Length == 2)
                    strBrandNames += "^" + arrString[1] + "$" + "|";
                else if (arrString.Length > 2)
                {
                    // With three or more parts, the first part is dropped and the rest are added
                    // unanchored, one per pipe. Empty parts left by a double space or by " /" are
                    // skipped. For example, "A B/C" becomes "B|C|".
                    for (int i = 1; i < arrString.Length; i++)
                    {
                        //removes any empty items from out resultant array
                        if (!string.IsNullOrEmpty(arrString[i]))
                            strBrandNames += arrString[i] + "|";
                    }
                }
                else
                    strBrandNames += "^" + str + "$" + "|";
            }

            // The result ends with "|" whenever at least one brand was processed.
            return strBrandNames;
        }
        #endregion Methods
    }
}
