using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    ///<summary>
    /// This class wraps the Receivers.RepositoryActionReceiver.RemovePlatformsFromBundle() Receiver method call, Produces a summary report 
    /// for all thats needed.
    ///</summary>
    sealed class RemovePlatformsFromBundle : ICommand
    {
        private readonly Bundle m_bundle;
        private readonly List<IPlatform> m_lstPlatformsToRemove;

        //Create a private repository action receiver
        private readonly RepositoryActionReceiver repositoryActionReceiver = new RepositoryActionReceiver();

        /// <summary>
        /// Initializes a new instance of the <see cref="RemovePlatformsFromBundle"/> class.
        /// </summary>
        /// <param name="bundleToModify">bundle on which platform(s) have to be deleted</param>
        /// <param name="lstPlatformsToRemove">List of Platform(s) to be removed</param>
        public RemovePlatformsFromBundle(IBundle bundleToModify, List<IPlatform> lstPlatformsToRemove)
        {
            // A direct cast, so a bundle that is not the concrete Bundle class throws
            // InvalidCastException here rather than in Execute.
            m_bundle = (Bundle) bundleToModify;
            // Copies the list so that later changes to the caller's list do not alter what Execute
            // removes; a null list throws here.
            m_lstPlatformsToRemove = new List<IPlatform>(lstPlatformsToRemove);
        }

        /// <summary>
        /// Executes the Command And returns a Status object saying how it went
        /// </summary>
        /// <returns></returns>
        public IStatus Execute()
        {
            return repositoryActionReceiver.RemovePlatformsFromBundleExec(m_bundle, m_lstPlatformsToRemove);
        }
    }

}
