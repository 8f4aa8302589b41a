/*
 * Builds SubComponent rows in the in-memory RepositoryTables.SubComponentSet list from
 * SubComponentCoreModel values, reusing a row whose Id already matches. CreateSubComponentDevice
 * picks or creates the row through CreateSubComponent, which leaves it in the shared subComponent
 * field, and then sets Device_Id on it.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Create
{
    class CreateDbSubComponent
    {
        private readonly RepositoryTables repositoryTables;
        private SubComponent subComponent;

        public CreateDbSubComponent(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
            subComponent = new SubComponent();
        }

        private Guid CreateSubComponent(SubComponentCoreModel subComponentCoreModel)
        {
            
            var temp = repositoryTables.SubComponentSet.FirstOrDefault(sc => sc.Id == subComponentCoreModel.Id);
            if (temp != null)
            {
                subComponent = temp;
            }
            else
            {
                // Using a new object for each insert keeps the attribute copy from changing a row
                // already in the list.
                subComponent = new SubComponent();
                CreateSubComponentAttr(subComponentCoreModel);
                repositoryTables.SubComponentSet.Add(subComponent);
            }
            return subComponent.Id;
        }

        private void CreateSubComponentAttr(SubComponentCoreModel subComponentCoreModel)
        {
            subComponent.Id = subComponentCoreModel.Id;
            subComponent.SubComponentId = subComponentCoreModel.SubComponentId;
            subComponent.Version = subComponentCoreModel.Version;
            subComponent.Name = subComponentCoreModel.Name;
        }

        public void CreateSubComponentDevice(SubComponentCoreModel subComponentCoreModel, Guid deviceId)
        {
            CreateSubComponent(subComponentCoreModel);
            // This also applies to reused rows, so an existing row's Device_Id is replaced.
            subComponent.Device_Id = deviceId;
        }
    }
}
