/*
 * Adds platforms to a bundle. The bundle is cast to Bundle and the platform list is copied at
 * construction, so later changes to the caller's list are not seen. Execute returns the receiver's
 * AddPlatformsToBundleExec status.
 */
using System.Collections.Generic;
using RepositoryController.Receivers;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    internal sealed class AddPlatformsToBundle : ICommand
    {
        private readonly Bundle m_bundle;
        private readonly List<IPlatform> m_lstPlatformsToAdd;
        private readonly RepositoryActionReceiver repositoryActionReceiver;

        public AddPlatformsToBundle(IBundle bundleToModify, List<IPlatform> lstPlatformsToAdd)
        {
            m_bundle = (Bundle)bundleToModify;
            m_lstPlatformsToAdd = new List<IPlatform>(lstPlatformsToAdd);
            repositoryActionReceiver = new RepositoryActionReceiver();
        }

        public IStatus Execute()
        {
            return repositoryActionReceiver.AddPlatformsToBundleExec(m_bundle, m_lstPlatformsToAdd);
        }
    }
}
