using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    ///<summary>
    /// This class wraps the Receivers.RepositoryActionReceiver.RemoveOperatingSystemsFromBundle() Receiver method call, Produces a summary report 
    /// for all thats needed.
    ///</summary>
    sealed class RemoveOperatingSystemsFromBundle : ICommand
    {
        private readonly Bundle m_bundle;
        private readonly List<IOperatingSystem> m_lstOperatingSystemsToRemove;

        private readonly RepositoryActionReceiver repositoryActionReceiver = new RepositoryActionReceiver();

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveOperatingSystemsFromBundle"/> class.
        /// </summary>
        /// <param name="bundleToModify">bundle on which OperatingSystems(s) have to be deleted</param>
        /// <param name="lstOperatingSystemsToRemove">List of OperatingSystem(s) to be removed</param>
        public RemoveOperatingSystemsFromBundle(IBundle bundleToModify, List<IOperatingSystem> lstOperatingSystemsToRemove)
        {
            // A direct cast, so a bundle that is not the concrete Bundle class throws
            // InvalidCastException here rather than in Execute.
            m_bundle = (Bundle) bundleToModify;
            // Copies the list so that later changes to the caller's list do not alter what Execute
            // removes; a null list throws here.
            m_lstOperatingSystemsToRemove = new List<IOperatingSystem>(lstOperatingSystemsToRemove);
        }

        /// <summary>
        /// Executes the Command And returns a Status object saying how it went
        /// </summary>
        /// <returns></returns>
        public IStatus Execute()
        {
            return repositoryActionReceiver.RemoveOperatingSystemsFromBundleExec(m_bundle, m_lstOperatingSystemsToRemove);
        }
    }
}
