using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Fills the list handed out by the constructor with bundles from the receiver, appending
    /// rather than replacing.
    /// </summary>
    internal class GetBundles : ICommand
    {
        private readonly List<IComponent> m_lstComponents;
        private List<IBundle> m_lstBundles;
        private readonly GetInfoReceiver getInfoReceiver;

        public GetBundles
        (
            List<IComponent> lstComponents,
            ref List<IBundle> lstResults
        )
        {
            //Setup the outgoing list of items...  As well as how the outgoing list was
            //made.  This is setup so that i can multi-thread the call down easily.
            lstResults = new List<IBundle>();
            // The caller's ref variable and this field point at the same list, so results show up
            // there after Execute.
            m_lstBundles = lstResults;

            m_lstComponents = lstComponents;
            getInfoReceiver = new GetInfoReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            var retStatus = getInfoReceiver.GetBundlesExec(m_lstComponents);

            m_lstBundles.AddRange(getInfoReceiver.ResultListBundles);

            return retStatus;
        }

        #endregion
    }
}
