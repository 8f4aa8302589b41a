/*
 * Base for the filter controls. It holds the filter object in m_searchFilterBase and raises
 * SearchFilterChanged with it whenever a subclass reports a change. SearchString returns that
 * filter's ToString, so a subclass must set m_searchFilterBase before SearchString is read.
 */
using System.Windows.Forms;
using RepositoryManager.Utilities.Filters;
using System;

namespace RepositoryManager.Controls.SearchFilterControls
{
    public class ctrlSeachFilterbase : UserControl
    {
        public event SearchFilterChangedDelegate SearchFilterChanged;
        private string m_strSearch = "";
        protected SearchFilterBase m_searchFilterBase;

        public ctrlSeachFilterbase()
        {
        }

        /// <summary>
        /// Keeps m_strSearch as the Tags of the checked controls joined by "|", then raises
        /// SearchFilterChanged. Example: checking A then B gives "A|B"; unchecking B finds "|B" and
        /// leaves "A"; unchecking A finds no "|A", so the bare "A" is removed and the string
        /// becomes empty.
        /// </summary>
        protected void MakeSearchString(Control ctrl, bool bChecked)
        {
            if (bChecked)
            {
                if (String.IsNullOrEmpty(this.m_strSearch))
                {
                    this.m_strSearch = ctrl.Tag.ToString();
                }
                else
                {
                    this.m_strSearch += "|" + ctrl.Tag.ToString();
                }
            }
            else
            {
                int nIndex = this.m_strSearch.IndexOf("|" + ctrl.Tag.ToString());
                if (nIndex != -1)
                {
                    this.m_strSearch = this.m_strSearch.Replace("|" + ctrl.Tag.ToString(), "");
                }
                else
                {
                    this.m_strSearch = this.m_strSearch.Replace(ctrl.Tag.ToString(), "");
                }
            }
            // The null test skips raising the event when nobody has subscribed.
            if (SearchFilterChanged != null)
            {
                SearchFilterChanged(m_searchFilterBase);
            }
        }

        public void FilterChanged()
        {
            if (SearchFilterChanged != null)
            {
                SearchFilterChanged(m_searchFilterBase);
            }
        }

        public string SearchString
        {
            get
            {
                return m_searchFilterBase.ToString();
            }
        }
    }
}
