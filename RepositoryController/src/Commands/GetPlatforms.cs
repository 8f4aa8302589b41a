using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Fills the list handed out by the constructor with platforms found by the receiver for the
    /// given components.
    /// </summary>
    internal class GetPlatforms : ICommand
    {
        private readonly List<IComponent> m_lstComponents;
        private List<IPlatform> m_lstPlatforms;
        private readonly GetInfoReceiver getInfoReceiver;

        public GetPlatforms
        (
            List<IComponent> lstComponents,
            ref List<IPlatform> lstResults
        )
        {
            //Setup the outgoing list of items...  As well as how the outgoing list was
            //made.  This is setup so that i can multi-thread the call down easily.
            lstResults = new List<IPlatform>();
            // The caller's ref variable and this field share one list, so platforms appear to the
            // caller after Execute.
            m_lstPlatforms = lstResults;

            m_lstComponents = lstComponents;
            getInfoReceiver = new GetInfoReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            var retStatus = getInfoReceiver.GetPlatformsExec(m_lstComponents);

            m_lstPlatforms.AddRange(getInfoReceiver.ResultListPlatforms);

            return retStatus;
        }

        #endregion
    }
}
