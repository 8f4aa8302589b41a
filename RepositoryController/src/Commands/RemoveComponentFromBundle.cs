/*
 * Removes one component from a bundle by passing both to the repository action receiver and
 * returning the status it gives.
 */
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    internal class RemoveComponentFromBundle : ICommand
    {
        private readonly IComponent m_component;
        private readonly Objects.Bundle m_bundle;
        private readonly RepositoryActionReceiver repositoryActionReceiver;

        public RemoveComponentFromBundle
        (
            IComponent component,
            IBundle bundle
        )
        {
            m_component = component;
            // Only the bundle is cast to the concrete type, at construction; the component stays
            // an interface and goes to the receiver as given.
            m_bundle = (Objects.Bundle)bundle;
            repositoryActionReceiver = new RepositoryActionReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            return repositoryActionReceiver.RemoveComponentFromBundleExec(m_component, m_bundle);
        }

        #endregion
    }
}
