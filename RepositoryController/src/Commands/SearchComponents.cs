/*
 * Runs SearchReceiver's component search over a copy of the given components and appends the
 * matches to a list shared with the caller through the constructor's ref parameter.
 */
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    class SearchComponents : ICommand
    {
        private readonly SearchObject m_search;
        private readonly List<IComponent> m_lstComponents;
        private List<IComponent> m_lstResults;
        private readonly SearchReceiver searchReceiver;

        public SearchComponents(ISearch search, List<IComponent> lstComponents, ref List<IComponent> lstResults)
        {
            // A null search becomes a default SearchObject. The as-cast below leaves m_search null
            // for any ISearch that is not a SearchObject.
            if (search == null) search = new SearchObject();
            m_search = search as SearchObject;
            searchReceiver = new SearchReceiver();
            // The list is copied so that later changes to the caller's list do not alter what
            // Execute searches.
            m_lstComponents = new List<IComponent>(lstComponents);
            lstResults      = new List<IComponent>();
            m_lstResults    = lstResults;
        }

        public IStatus Execute()
        {
            var results = new List<IComponent>();
            var statSuccess = searchReceiver.SearchComponentsExec(m_search, m_lstComponents, ref results);

            m_lstResults.AddRange(results);

            return statSuccess;
        }
    }
}
