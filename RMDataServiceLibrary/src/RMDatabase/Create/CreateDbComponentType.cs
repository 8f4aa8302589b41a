using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Create
{
    /// <summary>
    /// Builds ComponentType rows. When built with a context, each new row is also saved to the
    /// database at once.
    /// </summary>
    public class CreateDbComponentType
    {
        private ComponentType componentType;
        private readonly RepositoryTables repositoryTables;
        private RM15DatabaseEntities dbContext;

        public CreateDbComponentType(RepositoryTables repositoryTables, RM15DatabaseEntities context)
        {
            this.repositoryTables = repositoryTables;
            this.componentType = new ComponentType();
            this.dbContext = context;
        }
        public CreateDbComponentType(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
            this.componentType = new ComponentType();
            this.dbContext = null;
        }

        public Guid CreateComponentType(ComponentTypeCoreModel componentTypeCoreModel)
        {
            // If the component type isn't found, create the default.
            if (componentTypeCoreModel == null)
            {
                // A model that is not found yields a new default type with a fresh Guid on every
                // call, so repeated misses add several default rows.
                return this.CreateDefaultTorritixComponentType();
            }

            // Need to check and make sure that the component type does not already exist in the list of component types since there can only be one occurance of a component type
            ComponentType sameCompType = repositoryTables.ComponentTypes.FirstOrDefault(cat => cat.Id == componentTypeCoreModel.Id);
            if (sameCompType != null)
            {
                // An existing row is reused and is not saved to the context again.
                componentType = sameCompType;
            }
            else
            {
                CreateComponentTypeAttr(componentTypeCoreModel);

                // Add the component type for saving
                repositoryTables.ComponentTypes.Add(componentType);
            }

            return componentType.Id;
        }


        private void CreateComponentTypeAttr(ComponentTypeCoreModel componentTypeCoreModel)
        {
            componentType.Id = componentTypeCoreModel.Id;
            componentType.Code = componentTypeCoreModel.Code;
            componentType.Name = componentTypeCoreModel.Name;
     
            // Only the constructor that takes a context saves here; the other one only fills
            // repositoryTables.
            if (dbContext != null)
            {
                dbContext.ComponentTypes.AddObject(componentType);
                dbContext.SaveChanges();
            }

        }

        /// <summary>
        /// Adds the row to repositoryTables without any duplicate check, because the new Guid
        /// cannot match an existing one.
        /// </summary>
        private Guid CreateDefaultTorritixComponentType()
        {
            // Default systems in Update Packages are "system bundles".
            componentType.Code = "SBDL";
            componentType.Id = Guid.NewGuid();
            componentType.Name = "Torritix System Bundle";

            this.repositoryTables.ComponentTypes.Add(componentType);
            if (dbContext != null)
            {
                dbContext.ComponentTypes.AddObject(componentType);
                dbContext.SaveChanges();
            }

            return this.componentType.Id;
        }

    }
}
