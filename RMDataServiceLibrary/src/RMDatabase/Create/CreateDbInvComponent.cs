/*
 * Copies InvComponentCoreModel data into InventoryComponent rows held in
 * RepositoryTables.InvComponents, adding a row only when no row with the same Id is present. The
 * inventoryComponent field carries the chosen row between calls. CreateInvComponent points it at
 * the existing or newly filled row, and CreateInvComponentRepo then sets that row's Repository_Id
 * from parentId.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

/*
  Creates InvComponentEntity in the memory and later is inserted into the db.
*/

namespace RMDataServiceLibrary.RMDatabase.Create
{
    
    public class CreateDbInvComponent
    {
        private readonly RepositoryCoreModel repositoryCoreModel;
        private readonly RepositoryTables repositoryTables;
        private InventoryComponent inventoryComponent;

        public CreateDbInvComponent(RepositoryTables repositoryTables, RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;            
            this.repositoryTables = repositoryTables;
            inventoryComponent = new InventoryComponent();
        }

        /// <summary>
        /// parentId becomes the row's Repository_Id; CreateInvComponent also receives it but never
        /// reads it.
        /// </summary>
        public void CreateInvComponentRepo(InvComponentCoreModel invComponentCoreModel, Guid parentId)
        {            
            CreateInvComponent(invComponentCoreModel, parentId);
            // This is set after the lookup, so a reused row also gets its Repository_Id replaced.
            inventoryComponent.Repository_Id = parentId;
        }
        
        /*Creates a new InvComponent to the list only the first time, after gets the existent*/
        public void CreateInvComponent(InvComponentCoreModel invComponentCoreModel, Guid parentId)
        {
            // Rows are found by Id alone, so an existing row keeps its stored values and is not
            // refreshed from the model.
            var existing = repositoryTables.InvComponents.FirstOrDefault(invc => invc.Id == invComponentCoreModel.Id);

            if (existing != null)
               {
                   inventoryComponent = existing;
               }
               else
               {
                   CreateInvComponentAttr(invComponentCoreModel);            
                   repositoryTables.InvComponents.Add(inventoryComponent);
               }            
        }

        /// <summary>
        /// Copies eleven fields one-to-one; the model's HashMd5 feeds the entity's HashMD5.
        /// </summary>
        private void CreateInvComponentAttr(InvComponentCoreModel invComponentCoreModel)
        {
            inventoryComponent.ReleaseDate = invComponentCoreModel.ReleaseDate;
            inventoryComponent.TorritixVersion = invComponentCoreModel.TorritixVersion;
            inventoryComponent.HashMD5 = invComponentCoreModel.HashMd5;
            inventoryComponent.Id = invComponentCoreModel.Id;
            inventoryComponent.OsCode = invComponentCoreModel.OsCode;
            inventoryComponent.Path = invComponentCoreModel.Path;
            inventoryComponent.ReleaseId = invComponentCoreModel.ReleaseId;
            inventoryComponent.Size = invComponentCoreModel.Size;
            inventoryComponent.ValidStatus = invComponentCoreModel.ValidStatus;
            inventoryComponent.VendorVersion = invComponentCoreModel.VendorVersion;
            inventoryComponent.VersionHash = invComponentCoreModel.VersionHash;
        }
    }
}
