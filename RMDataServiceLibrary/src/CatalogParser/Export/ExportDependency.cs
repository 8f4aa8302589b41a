/*
 * Maps dependency core models one to one, in input order, into Dependency manifest elements. The
 * dependency name becomes a single English Display entry, and an empty input list gives an empty
 * array.
 */
using System.Collections.Generic;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    internal class ExportDependency
    {
        public Dependency[] InputDependencies(List<DependencyCoreModel> dependencyCoreModels)
        {
            var manifestSoftwareComponentDependency = new List<Dependency>();
            foreach (var dependencyCoreModel in dependencyCoreModels)
            {
                manifestSoftwareComponentDependency.Add(MapCoreModel2Dependency(dependencyCoreModel));
            }

            return manifestSoftwareComponentDependency.ToArray();
        }

        /// <summary>
        /// Component ID, type and version are copied unchanged. Only the name is wrapped by
        /// SetDisplay.
        /// </summary>
        private Dependency MapCoreModel2Dependency(DependencyCoreModel dependencyCoreModel)
        {
            var dependency = new Dependency
            {
                componentID = dependencyCoreModel.ComponentId,
                componentType = dependencyCoreModel.ComponentType,
                version = dependencyCoreModel.Version,
                Display = ExporterUtilities.SetDisplay(dependencyCoreModel.Name)
            };
            return dependency;
        }
    }
}
