/*
 * Collects the platforms of a set of bundles. The constructor replaces the caller's list with a
 * new one that it keeps, so the caller reads the results from its own variable. Execute appends
 * the receiver's ResultListPlatforms to that list whatever status the receiver returns, and every
 * further Execute appends again.
 */
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    #region Generate List of Platforms associated to a Bundle
    internal class GetPlatformsForBundles : ICommand
    {
        private readonly List<IBundle> m_lstBundles;
        private List<IPlatform> m_lstResults;

        private readonly GetInfoReceiver getInfoReceiver;

        public GetPlatformsForBundles(List<IBundle> lstBundles, ref List<IPlatform> lstResults)
        {
            lstResults = new List<IPlatform>();

            m_lstBundles = lstBundles;
            m_lstResults = lstResults;
            getInfoReceiver = new GetInfoReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            IStatus cs = getInfoReceiver.GetPlatformsForBundlesExec(m_lstBundles);
            m_lstResults.AddRange(getInfoReceiver.ResultListPlatforms);

            return cs;   
        }

        #endregion
    }
#endregion
}
