/*
 * Command whose Execute hands the stored repository to a RepositoryActionReceiver to clear its
 * location.
 */
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands {

	internal sealed class ClearLocation : ICommand {
        IRepository m_repository;
		readonly RepositoryActionReceiver repositoryActionReceiver;

		public ClearLocation(ref IRepository repository) {
			repositoryActionReceiver = new RepositoryActionReceiver();
			// Only a copy of the reference is kept, so the caller's variable is not updated if
			// ClearLocationExec replaces it.
			m_repository = repository;

		}

		public IStatus Execute() {
			return repositoryActionReceiver.ClearLocationExec(ref m_repository);
		}
	}
}
