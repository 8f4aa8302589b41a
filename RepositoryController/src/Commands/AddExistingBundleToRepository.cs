/*
 * Adds an existing bundle to a repository. The constructor casts to the concrete Bundle and
 * Repository types, so other implementations fail with InvalidCastException when the command is
 * built. Execute passes both objects and the unchanged bCreateNewBundleIdOnImport flag to
 * AddExistingBundleToRepositoryExec and returns its status.
 */
using RepositoryController.Receivers;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    class AddExistingBundleToRepository : Interfaces.Applications.ICommand
    {
        private readonly Repository m_repository;
        private readonly Bundle m_bundle;
        private readonly bool m_bCreateNewBundleIdOnImport;
        private readonly RepositoryActionReceiver repositoryActionReceiver;

        public AddExistingBundleToRepository(IBundle bundle, IRepository destinationRepo, bool bCreateNewBundleIdOnImport)
        {
            m_repository = (Repository)destinationRepo;
            m_bundle = (Bundle)bundle;
            m_bCreateNewBundleIdOnImport = bCreateNewBundleIdOnImport;
            repositoryActionReceiver = new RepositoryActionReceiver();
        }

        public IStatus Execute()
        {
            return repositoryActionReceiver.AddExistingBundleToRepositoryExec(m_bundle, m_repository, m_bCreateNewBundleIdOnImport);
        }   
    }
}
