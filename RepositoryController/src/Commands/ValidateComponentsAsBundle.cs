/*
 * Validates a list of components against a bundle through RepositoryActionReceiver and exposes the
 * outcome as an IBundleValidation.
 */
using System.Collections.Generic;
using RepositoryController.Receivers;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    class ValidateComponentsAsBundle : ICommand
    {
        // Validates a list of components as a pseudo-bundle.
        private readonly List<IComponent> m_lstComponents;
        private readonly Bundle m_bundle;
        private IBundleValidation m_result;

        private readonly RepositoryActionReceiver repositoryActionReceiver;

        public ValidateComponentsAsBundle(List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation result)
        {
            m_lstComponents = lstComponents;
            // The validation object is created here and given to the caller by ref before Execute
            // runs, so the caller holds this instance.
            m_result = new BundleValidation();
            result = m_result;
            m_bundle = bundle as Bundle;
            repositoryActionReceiver = new RepositoryActionReceiver();

        }

        public IStatus Execute()
        {
            var statSuccess = repositoryActionReceiver.ValidateComponentsAsBundleExec(m_lstComponents, m_bundle, ref m_result);
            // After the receiver call, the field is pointed at the receiver's ResultValidation;
            // this assignment does not update the caller's reference from the constructor.
            m_result = repositoryActionReceiver.ResultValidation;
            return statSuccess;

        }
    }
}
