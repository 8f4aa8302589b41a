using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Fills the list handed out by the constructor with operating systems found by the receiver
    /// for the given components.
    /// </summary>
    internal class GetOperatingSystems : ICommand
    {
        private readonly List<IComponent> m_lstComponents;
        private List<IOperatingSystem> m_lstOperatingSystems;
        private readonly GetInfoReceiver getInfoReceiver;

        public GetOperatingSystems
        (
            List<IComponent> lstComponents,
            ref List<IOperatingSystem> lstResults
        )
        {
            //Setup the outgoing list of items...  As well as how the outgoing list was
            //made.  This is setup so that i can multi-thread the call down easily.
            lstResults = new List<IOperatingSystem>();
            // The caller's ref variable and this field share one list, so results appear to the
            // caller once Execute runs.
            m_lstOperatingSystems = lstResults;

            m_lstComponents = lstComponents;
            getInfoReceiver = new GetInfoReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            var retStatus = getInfoReceiver.GetOperatingSystemsExec(m_lstComponents);

            m_lstOperatingSystems.AddRange(getInfoReceiver.ResultListOS);

            return retStatus;
        }

        #endregion
    }
}
