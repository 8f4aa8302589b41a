/*
 * Deletes one component from a repository through a RepositoryActionReceiver when Execute runs.
 * The constructor downcasts the interfaces to the concrete Component and Repository types with as,
 * so an argument of any other implementing type reaches the receiver as null.
 */
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    #region Delete Component From Repository

    internal class DeleteComponentFromRepository : ICommand
    {
        private readonly Component m_component;
        private readonly Repository m_repository;

        private readonly RepositoryActionReceiver repositoryActionReceiver;
        public DeleteComponentFromRepository(IComponent component, IRepository repository)
        {
            m_component = component as Component;
            m_repository = repository as Repository;
            repositoryActionReceiver = new RepositoryActionReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            return repositoryActionReceiver.DeleteComponentFromRepositoryExec(m_component, m_repository);    
        }

        #endregion
    }

    #endregion
}
