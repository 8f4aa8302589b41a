using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    /// <summary>
    /// This class wraps the env.CopyComponentsToBundle() Receiver method call, Produces a summary report 
    /// for all thats needed.
    /// </summary>
    class CopyComponentsToBundle : ICommand
    {
        private readonly List<IComponent> m_lstComponents;
        private readonly Bundle m_bundle;
        //Report to be passed into BundleValidation and then into Receivers.CopyComponentToBundle()
        private IBundleValidation m_report;
        private readonly RepositoryActionReceiver repositoryActionReceiver = new RepositoryActionReceiver();
        private IAdvancedCommandReporter commandReporter;

    /// <summary>
    /// For ADD functionality
    /// </summary>
    /// <param name="lstComponents">List of Components To Copy</param>
    /// <param name="bundle">Bundle To add Components To </param>
    /// <param name="result">REF IBundleValidation report</param>
    /// <param name="comReporter">IAdvancedCommandReporter report for command tracking</param>
    public CopyComponentsToBundle(List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation result, IAdvancedCommandReporter comReporter)
        {
            // With "as", a bundle that is not the concrete Bundle class becomes null and reaches
            // the receiver as null.
            m_bundle = bundle as Bundle;
            m_lstComponents = lstComponents;
            //Instantiate new report
            m_report = new BundleValidation();
            commandReporter = comReporter;
            // The caller gets this report at once through ref, but Execute later replaces
            // m_report, so the caller's reference may not see the receiver's final report.
            result = m_report;
        }

        /// <summary>
        /// Call the Receiver.CopyComponentsToBundle() and return it's report after making the call.
        /// </summary>    
        /// <returns></returns>
        public IStatus Execute()
        {
            IStatus returnValue = repositoryActionReceiver.CopyComponentsToBundleExec(m_lstComponents, m_bundle, ref m_report, commandReporter);
            // The report the receiver exposes after the call takes the place of the one passed by
            // ref.
            m_report = repositoryActionReceiver.ResultValidation;
            return returnValue;
        }
    }
}
