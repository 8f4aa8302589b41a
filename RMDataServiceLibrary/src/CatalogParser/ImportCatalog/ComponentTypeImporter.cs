/*
 * Finds or creates the component type for a component and returns its Id, reusing any type in the
 * shared tables that has the same code.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.CatalogParser.Import;

namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    class ComponentTypeImporter
    {
        private RepositoryTables repositoryTables;

        public ComponentTypeImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }

        internal Guid GetComponentType(ComponentType[] componentTypes)
        {
            // Both stay empty unless the first type has a Display; in that case its value becomes
            // the code and its first Display value becomes the name.
            string name = "";
            string code = "";
            if (!ImporterUtilities.ArrayNullOrEmpty(componentTypes))
            {
                if (!ImporterUtilities.ArrayNullOrEmpty(componentTypes[0].Display))
                {
                    code = componentTypes[0].value;
                    name = componentTypes[0].Display[0].Value;
                }
            }

            // if we already have a componenttype with the same code, reuse it
            RMDatabase.ComponentType ct = (from r in repositoryTables.ComponentTypes where r.Code == code select r).FirstOrDefault();
            // A match on code alone is returned, even if its name differs.
            if (ct != null)
            {
                return ct.Id;
            }
            RMDatabase.ComponentType componentType = new RMDatabase.ComponentType();
            componentType.Id = Guid.NewGuid();
            componentType.Name = name;
            componentType.Code = code;
            repositoryTables.ComponentTypes.Add(componentType);
            return componentType.Id;
        }



    }
}
