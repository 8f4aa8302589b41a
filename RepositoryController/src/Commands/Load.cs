using System.Threading;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Loads a catalog into a repository object created up front and handed to the caller through
    /// the ref parameter.
    /// </summary>
    internal class Load : ICommand
    {
        private IRepository m_Repository;
        private LoadSaveReceiver loadSaveReceiver;
        private string m_strCatalogURI = "";
        private Thread loadThread;

        public Load
        (
            string strCatalogURI,
            ref IRepository repository
        )
        {
            //Setup the outgoing list of items...  As well as how the outgoing list was
            //made.  This is setup so that i can multi-thread the call down easily.
            m_Repository = new Objects.Repository();
            // The caller gets this instance right away; if the receiver replaces m_Repository by
            // ref, the caller's reference is not updated.
            repository = m_Repository;

            m_strCatalogURI = strCatalogURI;
            loadSaveReceiver = new LoadSaveReceiver();

            loadThread = new Thread(ThreadExecute);
        }

        private void ThreadExecute()
        {
             loadSaveReceiver.Load(m_strCatalogURI, ref m_Repository);
        }

        #region ICommand Members

        public IStatus Execute()
        {
            // Loads synchronously on the calling thread.
            return loadSaveReceiver.Load(m_strCatalogURI, ref m_Repository);
            
        }

        #endregion
    }
}
