/*
 * Adds operating systems to a bundle. The constructor casts the bundle to Bundle and copies the
 * given list into m_lstOperatingSystemsToRemove, so the caller may change its own list afterwards.
 * Execute passes that copy first to the receiver's AddOperatingSystemsToBundleExec, then to the
 * bundle's own AddOperatingSystems, and returns a SUCCESS status it creates itself.
 */
using System.Collections.Generic;

using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    internal sealed class AddOperatingSystemsToBundle : ICommand
    {
        private readonly Bundle m_bundle;
        private readonly List<IOperatingSystem> m_lstOperatingSystemsToRemove;
        private readonly RepositoryActionReceiver repositoryActionReceiver;

        public AddOperatingSystemsToBundle(IBundle bundleToModify, List<IOperatingSystem> lstOperatingSystemsToAdd)
        {
            m_bundle = (Bundle)bundleToModify;
            m_lstOperatingSystemsToRemove = new List<IOperatingSystem>(lstOperatingSystemsToAdd);
            repositoryActionReceiver = new RepositoryActionReceiver();
        }

        public IStatus Execute()
        {
            repositoryActionReceiver.AddOperatingSystemsToBundleExec(m_bundle, m_lstOperatingSystemsToRemove);
            m_bundle.AddOperatingSystems(m_lstOperatingSystemsToRemove);

            return new CommandStatus(eStatus.SUCCESS);
        }
    }
}
