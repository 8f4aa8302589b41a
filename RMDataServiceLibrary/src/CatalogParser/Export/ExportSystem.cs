/*
 * Converts system core models into export brand lists for both bundles and components.
 * InputBundleSystems and InputComponentSystems run the same loop through MapCoreModel2Brand. They
 * differ only in the container type that wraps the brands, and each returns that container as a
 * single-element array. Every system becomes its own Brand holding exactly one Model, so two
 * systems of the same brand produce two Brand entries, not one shared entry.
 */
using System.Collections.Generic;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    public class ExportSystem
    {
        public ManifestSoftwareBundleTargetSystems[] InputBundleSystems(List<SystemCoreModel> systemCoreModels)
        {
            List<Brand> brandList = new List<Brand>();

            foreach (var systemCoreModel in systemCoreModels)
            {
                brandList.Add(MapCoreModel2Brand(systemCoreModel));
            }

            ManifestSoftwareBundleTargetSystems manifestSoftwareComponentSupportedSystems = new ManifestSoftwareBundleTargetSystems()
            {
                Brand = brandList.ToArray()
            };

            return new ManifestSoftwareBundleTargetSystems[] { manifestSoftwareComponentSupportedSystems };
        }

        public ManifestSoftwareComponentSupportedSystems[] InputComponentSystems(List<SystemCoreModel> systemCoreModels)
        {
            List<Brand> brandList = new List<Brand>();

            foreach (var systemCoreModel in systemCoreModels)
            {
                brandList.Add(MapCoreModel2Brand(systemCoreModel));
            }

            ManifestSoftwareComponentSupportedSystems manifestSoftwareComponentSupportedSystems = new ManifestSoftwareComponentSupportedSystems()
            {
                Brand = brandList.ToArray()
            };

            return new ManifestSoftwareComponentSupportedSystems[] { manifestSoftwareComponentSupportedSystems };
        }

        /// <summary>
        /// Brand fields come from BrandKey, BrandPrefix and BrandName; the model carries ModelName
        /// as its Display, plus SystemId.
        /// </summary>
        private Brand MapCoreModel2Brand(SystemCoreModel systemCoreModel)
        {
            Brand brand = new Brand
            {
                key = systemCoreModel.BrandKey,
                prefix = systemCoreModel.BrandPrefix,
                Display = ExporterUtilities.SetDisplay(systemCoreModel.BrandName)
            };

            BrandModel brandModel = new BrandModel()
            {
                Display = ExporterUtilities.SetDisplay(systemCoreModel.ModelName),
                systemID = systemCoreModel.SystemId,
            };
            // The Model array has one element because each system core model describes a single
            // model.
            brand.Model = new[] {brandModel};
            return brand;
        }
    }
}
