using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    /// <summary>
    /// Fills the list handed out by the constructor with devices from the receiver for the given
    /// components.
    /// </summary>
    internal class GetDevices : ICommand
    {
        private readonly List<IComponent> m_lstComponents;
        private List<IDevice> m_lstDevices;
        private readonly GetInfoReceiver getInfoReceiver;

        public GetDevices
        (
            List<IComponent> lstComponents,
            ref List<IDevice> lstResults
        )
        {
            //Setup the outgoing list of items...  As well as how the outgoing list was
            //made.  This is setup so that i can multi-thread the call down easily.
            lstResults = new List<IDevice>();
            // The caller's ref variable and this field share one list, so devices appear to the
            // caller after Execute.
            m_lstDevices = lstResults;

            m_lstComponents = lstComponents;
            getInfoReceiver = new GetInfoReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            var retStatus = getInfoReceiver.GetDevicesExec(m_lstComponents);

            m_lstDevices.AddRange(getInfoReceiver.ResultListDevices);

            return retStatus;
        }

        #endregion
    }
}
