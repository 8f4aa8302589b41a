/*
 * Turns sub-component core models into the sub-component entries of an exported supported device.
 * InputSubComponent maps each model in order and returns a plain array holding one entry per
 * model.
 */
using System.Collections.Generic;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    public class ExportSubComponent
    {
        public ManifestSoftwareComponentSupportedDevicesDeviceSubComponent[] InputSubComponent(List<SubComponentCoreModel> subComponentCoreModels)
        {
            List<ManifestSoftwareComponentSupportedDevicesDeviceSubComponent> subComponentList = new List<ManifestSoftwareComponentSupportedDevicesDeviceSubComponent>();

            foreach (var subComponentCoreModel in subComponentCoreModels)
            {
                subComponentList.Add(MapCoreModel2SubComponent(subComponentCoreModel));
            }

            // Unlike the language and operating system exporters, no container object wraps this
            // result.
            return subComponentList.ToArray();
        }

        /// <summary>
        /// The ID and version are copied as they are; only the name is passed through
        /// ExporterUtilities.SetDisplay to produce the Display value.
        /// </summary>
        private ManifestSoftwareComponentSupportedDevicesDeviceSubComponent MapCoreModel2SubComponent(SubComponentCoreModel subComponentCoreModel)
        {
            ManifestSoftwareComponentSupportedDevicesDeviceSubComponent subComponent = new ManifestSoftwareComponentSupportedDevicesDeviceSubComponent()
            {
                subComponentID = subComponentCoreModel.SubComponentId,
                version = subComponentCoreModel.Version,
                Display = ExporterUtilities.SetDisplay(subComponentCoreModel.Name)
            };

            return subComponent;
        }
    }
}
