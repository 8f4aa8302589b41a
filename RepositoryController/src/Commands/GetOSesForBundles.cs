using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;
using RollingLog;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Gets all the Operating Systems listed for any number of IBundles
    /// </summary>
    internal class GetOSesForBundles : ICommand
    {
        private readonly List<IBundle> m_lstBundles;
        private List<IOperatingSystem> m_lstResults;
        private readonly GetInfoReceiver getInfoReceiver = new GetInfoReceiver();

        /// <summary>
        /// Get the distinct list of all operating systems on any number of bundles.
        /// </summary>
        /// <param name="bundles">Any number of interfaces.applications.objects.bundles</param>
        /// <param name="results">REF Distinct list of operating system objects.</param>
        public GetOSesForBundles(List<IBundle> bundles, ref List<IOperatingSystem> results)
        {
            // The caller's variable is replaced with a new empty list, so anything it held before
            // is not kept.
            results = new List<IOperatingSystem>();
            m_lstBundles = bundles;
            m_lstResults = results;
        }

        #region ICommand Members

        public IStatus Execute()
        {
            IStatus retValue = getInfoReceiver.GetOSesForBundlesExec(m_lstBundles);
            // Results arrive only after Execute; before that the list the caller holds stays
            // empty.
            m_lstResults.AddRange(getInfoReceiver.ResultListOS);
            return retValue;
        }
        #endregion
    }
}
