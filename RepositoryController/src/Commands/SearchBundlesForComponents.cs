/*
 * Searches a list of bundles for components that match an ISearch, delegating the work to
 * SearchReceiver and handing the results back through a list created in the constructor.
 */
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    internal class SearchBundlesForComponents : ICommand
    {
        private List<IComponent> m_lstResults;
        private readonly ISearch searchObj;
        private readonly SearchReceiver searchReceiver;
        private readonly List<IBundle> m_lstBundles;

        public SearchBundlesForComponents(ISearch search, List<IBundle> lstBundles, ref List<IComponent> lstResults)
        {
            // The caller's ref variable is replaced by a new list that this command also keeps, so
            // results added by Execute appear in the caller's list. Calling Execute twice appends
            // a second set of results.
            lstResults = new List<IComponent>();
            m_lstResults = lstResults;

            searchObj = search;

            m_lstBundles = lstBundles;

            searchReceiver = new SearchReceiver();
        }

        public IStatus Execute()
        {
            var results = new List<IComponent>();
            var statSuccess = searchReceiver.SearchBundlesForComponentsExec(searchObj, m_lstBundles, ref results);

            m_lstResults.AddRange(results);

            return statSuccess;
        }
    }
}
