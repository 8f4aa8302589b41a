/*
 * Resolves a component type array to a Guid in the shared repository model, adding a new
 * ComponentTypes entry only when no existing entry has the same Code.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    internal class ImportComponentType
    {
        private readonly RepositoryCoreModel repositoryCoreModel;

        internal ImportComponentType(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

        /// <summary>
        /// Returns Guid.Empty for a null or empty array. Otherwise it returns the id of the
        /// existing entry, or the id of the object from ImporterUtilities.GetComponentType, which
        /// is added to ComponentTypes as it is.
        /// </summary>
        internal Guid GetComponentType(ComponentType[] componentTypes)
        {
            var id = Guid.Empty;
            if (!ImporterUtilities.ArrayNullOrEmpty(componentTypes))
            {
                var componentType = ImporterUtilities.GetComponentType(componentTypes);
                var dbComponent = repositoryCoreModel.ComponentTypes.Where(ctype => ctype.Code == componentType.Code).FirstOrDefault();
                if (dbComponent != null)
                {
                    id = dbComponent.Id;
                }
                else
                {
                    repositoryCoreModel.ComponentTypes.Add(componentType);
                    id = componentType.Id;
                }
            }
            return id;
        }
    }
}
