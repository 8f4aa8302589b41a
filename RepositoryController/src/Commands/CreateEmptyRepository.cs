/*
 * Creates an empty repository as soon as the command is constructed, not when Execute runs. The
 * constructor asks a RepositoryActionReceiver to build it, writes the resulting repository back
 * through the ref parameter and keeps the returned status. Execute only hands back that stored
 * status, so callers already hold the repository before Execute and use Execute to learn whether
 * creation worked.
 */
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    #region Create Empty Repository

    internal class CreateEmptyRepository : ICommand
    {
        private readonly RepositoryActionReceiver repositoryActionReceiver;

        private readonly string m_strRepoName;
        private IStatus status = null;

        public CreateEmptyRepository(ref IRepository repository, string strRepoName, bool isClient)
        {
            m_strRepoName = strRepoName;
            this.repositoryActionReceiver = new RepositoryActionReceiver();
            // The Client flag is OR-ed into whatever code the new receiver already holds; with
            // isClient false, None is OR-ed in instead.
            this.repositoryActionReceiver.RepositoryRepoCode |= (isClient ? RMDataServiceLibrary.DataServiceAPI.RepoCode.Client : RMDataServiceLibrary.DataServiceAPI.RepoCode.None);
            this.status = repositoryActionReceiver.CreateEmptyRepositoryExec(repository, m_strRepoName);
            repository = repositoryActionReceiver.ResultRepository;
        }

        public CreateEmptyRepository(ref IRepository repository, string strRepoName)
            : this(ref repository, strRepoName, false)
        {            
        }

        #region ICommand Members

        public IStatus Execute()
        {
            return this.status;
        }

        #endregion
    }

    #endregion
}
