using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Loads a remote target into a repository object that is created here and handed to the caller
    /// through the ref parameter.
    /// </summary>
    internal class LoadRemoteRepository : ICommand
    {
        private IRepository m_Repository;
        private LoadSaveReceiver loadSaveReceiver;
        private string m_strTarget = "";

        public LoadRemoteRepository
        (
            string strTarget,
            ref IRepository repository
        )
        {
            //Setup the outgoing list of items...  As well as how the outgoing list was
            //made.  This is setup so that i can multi-thread the call down easily.
            m_Repository = new Objects.Repository();
            // If the receiver assigns a new object through ref, the caller still holds the
            // original instance.
            repository = m_Repository;

            m_strTarget = strTarget;
            loadSaveReceiver = new LoadSaveReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            return loadSaveReceiver.LoadRemoteRepository(m_strTarget, ref m_Repository);
        }

        #endregion
    }
}
