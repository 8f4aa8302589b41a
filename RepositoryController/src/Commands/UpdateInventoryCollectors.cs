/*
 * Writes a list of inventory collectors into a repository. The constructor casts the repository to
 * the concrete Repository and converts every entry with TypeConverter.ArbitraryCast. A null list
 * throws when ConvertAll is called on it. Execute passes each collector to
 * UpdateInventoryComponent in list order and always reports success, and an empty list changes
 * nothing.
 */
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities;

namespace RepositoryController.Commands
{
    #region Updates the inventory collectors in a repository defined List<IInventoryComponent>

    internal class UpdateInventoryCollectors : ICommand
    {
        private Repository m_repo;
        private List<Repository.InventoryComponent> m_lstInvCols;

        public UpdateInventoryCollectors(IRepository repo, List<IInventoryComponent> lstInventoryComponents)
        {
            m_repo = (Repository)repo;
            m_lstInvCols =
                lstInventoryComponents.ConvertAll(TypeConverter.ArbitraryCast<IInventoryComponent, Repository.InventoryComponent>());
        }

        #region ICommand Members

        public IStatus Execute()
        {
            foreach (Repository.InventoryComponent invCol in m_lstInvCols)
            {
                m_repo.UpdateInventoryComponent(invCol);
            }

            return new CommandStatus(eStatus.SUCCESS);
        }

        #endregion
    }

    #endregion
}
