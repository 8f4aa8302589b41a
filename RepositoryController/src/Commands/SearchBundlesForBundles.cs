using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Allows us to search a list of bundles against a search and search criteria.  As oppossed to using a bundle's Search function.
    /// </summary>
    internal class SearchBundlesForBundles : ICommand
    {
        private readonly ISearch m_search;
        //Incoming params
        private readonly List<IBundle> m_lstBundles;
        private List<IBundle> m_lstSearchResults;
        private readonly SearchReceiver searchReceiver;

        public SearchBundlesForBundles
        (
            ISearch search,
            List<IBundle> lstBundles,
            ref List<IBundle> lstResults
        )
        {
            m_search = search;
            searchReceiver = new SearchReceiver();
            //Save off incoming params
            m_lstBundles = new List<IBundle>(lstBundles);

            //Setup the outgoing list of items...  As well as how the outgoing list was
            //made.  This is setup so that i can multi-thread the call down easily.
            lstResults = new List<IBundle>();
            // The caller's ref variable and this field share one list, so matching bundles appear
            // after Execute.
            m_lstSearchResults = lstResults;
        }

        #region ICommand Members

        public IStatus Execute()
        {
            //This function does a search looking for bundles that meet the criteria of m_search.

            List<IBundle> lstResults = new List<IBundle>();
            var retStatus = searchReceiver.SearchBundlesForBundlesExec(m_search, m_lstBundles, ref lstResults);

            // Results are appended rather than replaced, so running Execute again adds duplicate
            // entries.
            m_lstSearchResults.AddRange(lstResults);

            return retStatus;
        }

        #endregion
    }
}
