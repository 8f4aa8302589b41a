/*
 * Loads inventory component rows from the database context and maps them to InvComponentCoreModel,
 * either all rows for a repository or one row by id. Entities are loaded inside a per-call context
 * and mapped after it is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public class ReadDbInvComponent
    {
        public List<InvComponentCoreModel> ReadInvComponents(Guid repositoryId)
        {
            List<InventoryComponent> invComponents; 
            using (var ctx = DatabaseSetup.CreateContext())
            {
                invComponents = ctx.InventoryComponents.Where(invcomp => invcomp.Repository_Id == repositoryId).ToList();
            }

            // A repository with no rows yields an empty list, not null.
            return invComponents.Select(MapDbInvComponent2CoreModel).ToList();
        }

        public InvComponentCoreModel ReadSingleInvComponent(Guid componentId)
       {
            InventoryComponent invComponent;
            using (var ctx = DatabaseSetup.CreateContext())
            {
                invComponent = ctx.InventoryComponents.FirstOrDefault(invcomp => invcomp.Id == componentId);
            }

            if (invComponent == null)
            {
                return null;
            }

            return MapDbInvComponent2CoreModel(invComponent);
        }

        private RMDataStructure.InvComponentCoreModel MapDbInvComponent2CoreModel(InventoryComponent inventoryComponent)
        {
            // Copies each field one to one, with HashMD5 going to HashMd5. A missing ReleaseDate
            // is replaced by the local current time at mapping. For example, a row without a date
            // that is read twice gets two different ReleaseDate values.
            return new RMDataStructure.InvComponentCoreModel
            {
                TorritixVersion = inventoryComponent.TorritixVersion,
                HashMd5 = inventoryComponent.HashMD5,
                Id = inventoryComponent.Id,
                OsCode = inventoryComponent.OsCode,
                Path = inventoryComponent.Path,
                ReleaseDate = inventoryComponent.ReleaseDate ?? DateTime.Now,
                ReleaseId = inventoryComponent.ReleaseId,
                Size = inventoryComponent.Size,
                ValidStatus = inventoryComponent.ValidStatus,
                VendorVersion = inventoryComponent.VendorVersion,
                VersionHash = inventoryComponent.VersionHash
            };
        }
    }
}
