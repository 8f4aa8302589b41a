/*
 * Gathers inventory component data for one repository by handing the work to a GetInfoReceiver and
 * copying its results into a list the caller receives through a ref parameter. The constructor
 * gives the caller a new empty list and keeps the same reference, so the list fills only when
 * Execute runs, and each Execute call appends to it.
 */
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using System.Collections.Generic;
using RepositoryController.Objects;


namespace RepositoryController.Commands
{
    internal sealed class GetInventoryCollectorData : Interfaces.Applications.ICommand 
    {
        #region Private Data

        private readonly Repository m_repository;

        private List<Interfaces.Applications.Objects.IInventoryComponent> m_colInventoryData;

        private readonly Receivers.GetInfoReceiver getInfoReceiver;

        #endregion Private Data

        #region Public Methods


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inputRepository"></param>
        /// <param name="colInventoryData"></param>
        /// <returns></returns>
        public GetInventoryCollectorData(IRepository inputRepository, ref List<IInventoryComponent> colInventoryData)
        {
            colInventoryData = new List<IInventoryComponent>();
            m_colInventoryData = colInventoryData;
            // The cast throws if the repository passed in is not this project's Repository type.
            m_repository = (Repository)inputRepository;
            getInfoReceiver = new Receivers.GetInfoReceiver();
        }

        /// <summary>
        /// Execute
        /// </summary>
        public IStatus Execute()
        {
            IStatus status = getInfoReceiver.GetInventoryCollectorDataExec(m_repository);
            // Results are appended whatever the returned status reports, so the caller should
            // check the status before trusting the list.
            m_colInventoryData.AddRange(getInfoReceiver.ResultListInvComp);
            return status;
        }

        #endregion Public Methods
    }
}
