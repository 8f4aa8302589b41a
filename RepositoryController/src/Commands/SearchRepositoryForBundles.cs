/*
 * Searches a repository for bundles that match an ISearch through SearchReceiver, appending the
 * found bundles to a list that the constructor hands back to the caller by ref.
 */
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    internal class SearchRepositoryForBundles : ICommand
    {
        private readonly ISearch m_search;

        private readonly SearchReceiver searchReceiver;
        private readonly Repository m_repository;
        private List<IBundle> m_lstResults;
        
        public SearchRepositoryForBundles(ISearch search, IRepository repository, ref List<IBundle> lstResults)
        {
            lstResults = new List<IBundle>();
            m_lstResults = lstResults;

            searchReceiver = new SearchReceiver();
            // A null search is replaced by a default SearchObject before it is stored, so Execute
            // never passes a null search to the receiver.
            if (search == null) search = new SearchObject();
            m_search       = search;
            // The direct cast throws InvalidCastException at construction if the IRepository is
            // not a Repository.
            m_repository   = (Repository)repository;
        }

        public IStatus Execute()
        {
            var results = new List<IBundle>();
            var statSuccess = searchReceiver.SearchRepositoryForBundlesExec(m_search, m_repository, ref results);

            m_lstResults.AddRange(results);

            return statSuccess;
        }
    }
}
