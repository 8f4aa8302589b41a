/*
 * Adds one component to a repository. The constructor casts both arguments to the concrete
 * Component and Repository types and creates its own RepositoryActionReceiver, and Execute hands
 * the pair to AddComponentToRepositoryExec and returns that status as it is.
 */
using RepositoryController.Receivers;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    class AddComponentToRepository : Interfaces.Applications.ICommand
    {
        private readonly Repository m_repository;
        private readonly Component m_component;
        private readonly RepositoryActionReceiver repositoryActionReceiver;

        public AddComponentToRepository(IComponent component, IRepository destinationRepo)
        {
            m_repository = (Repository)destinationRepo;
            m_component = (Component)component;
            repositoryActionReceiver = new RepositoryActionReceiver();
        }

        public IStatus Execute()
        {
            return repositoryActionReceiver.AddComponentToRepositoryExec(m_component, m_repository);
        }   
    }
}
