/*
 * Removes a bundle from a repository by handing both to the repository action receiver and
 * returning its status unchanged.
 */
using Interfaces.Applications;
using RepositoryController.Receivers;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    internal class RemoveBundleFromRepository : ICommand
    {
        private readonly Bundle m_bundle;
        private readonly Repository m_repository;
        private readonly RepositoryActionReceiver repositoryActionReceiver;

        public RemoveBundleFromRepository
        (
            IBundle bundle,
            IRepository repository
        )
        {
            // The casts run at construction, so an IBundle or IRepository of another
            // implementation throws InvalidCastException here rather than in Execute.
            m_bundle = (Bundle)bundle;
            m_repository = (Repository)repository;
            repositoryActionReceiver = new RepositoryActionReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            return repositoryActionReceiver.RemoveBundleFromRepositoryExec(m_bundle, m_repository);
        }

        #endregion
    }
}
