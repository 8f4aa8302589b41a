/*
 * Runs a component search over a repository through SearchReceiver and delivers the matches in the
 * list that the constructor creates and returns to the caller by ref.
 */
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    internal class SearchCommand : ICommand
    {
        private List<IComponent> m_lstResults;
        private readonly ISearch m_search;
        private readonly IRepository m_repository;
        private readonly SearchReceiver searchReceiver;

        public SearchCommand
        (
            ISearch search,
            IRepository repository,
            ref List<IComponent> lstResults
        )
        {
            lstResults = new List<IComponent>();
            m_lstResults = lstResults;
            searchReceiver = new SearchReceiver();

            m_search = search;
            m_repository = repository;
        }

        #region ICommand Members

        public IStatus Execute()
        {
            List<IComponent> lstResults = new List<IComponent>();
            IStatus retStatus = searchReceiver.SearchExec(m_search, m_repository, ref lstResults); 

            // Matches are appended rather than assigned, so the caller's list stays the same
            // object; running Execute twice appends the matches a second time.
            m_lstResults.AddRange(lstResults);

            return retStatus;
        }

        #endregion
    }
}
