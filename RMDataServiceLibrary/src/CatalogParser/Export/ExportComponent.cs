/*
 * Converts one ComponentCoreModel into a ManifestSoftwareComponent. InputComponent stores the
 * component and the repository in fields, and the private Set helpers read them. The helpers
 * therefore rely on InputComponent having run first. An instance can be reused, because each call
 * overwrites both fields. Scalar values are copied directly, and the important-info text is read
 * from the database once per component. Type, category, LU category, systems, devices and
 * operating systems are looked up by ID in the repository's lists and converted through
 * ExporterUtilities, ExportSystem, ExportDevice and ExportOperatingSystem. When a lookup finds
 * nothing, the matching manifest property stays unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.RMDataStructure;
using RM15DatabaseEntities = RMDataServiceLibrary.RMDatabase.RM15DatabaseEntities;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    public class ExportComponent
    {
        /// <summary>
        /// This field and the next one are set by InputComponent and read by every Set helper
        /// during the same call.
        /// </summary>
        private ComponentCoreModel componentCoreModel;
        private RepositoryCoreModel repositoryCoreModel;

        public ManifestSoftwareComponent InputComponent(ComponentCoreModel _componentCoreModel, RepositoryCoreModel _repositoryCoreModel)
        {
            componentCoreModel = _componentCoreModel;
            repositoryCoreModel = _repositoryCoreModel;
            var manifestSoftwareComponent = MapCoreModel2Component(componentCoreModel);

            return manifestSoftwareComponent;
        }

        // get lagre text by component id
        private LargeText GetImportantInfo(Guid componentId)
        {
            LargeText largetext = null;
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                largetext = context.LargeTextSet.Where(lt => lt.Parent_Id == componentId).FirstOrDefault();
            }
            return largetext;
        }

        private ManifestSoftwareComponent MapCoreModel2Component(ComponentCoreModel componentModel)
        {
            var manifestSoftwareComponent = new ManifestSoftwareComponent();
            // The creation date is written as a UTC string, not in the release-date format used
            // below.
            manifestSoftwareComponent.dateTime = ExporterUtilities.DateTimeToString(componentModel.CreationDate);
            manifestSoftwareComponent.torritixVersion = componentModel.TorritixVersion;
            manifestSoftwareComponent.hashMD5 = componentModel.HashMd5;
            manifestSoftwareComponent.packageID = componentModel.PackageId;
            manifestSoftwareComponent.packageType = componentModel.PackageType;
            manifestSoftwareComponent.path = componentModel.Path;
            // The format is the full month name, a two-digit day, a comma and a four-digit year.
            // The month name follows the current culture.
            manifestSoftwareComponent.releaseDate = componentModel.ReleaseDate.ToString("MMMM dd, yyyy");
            manifestSoftwareComponent.releaseID = componentModel.ReleasedId;
            // The schema version is fixed for every exported component.
            manifestSoftwareComponent.schemaVersion = "1.0";
            manifestSoftwareComponent.vendorVersion = componentModel.VendorVersion;
            manifestSoftwareComponent.Name = ExporterUtilities.SetName(componentModel.Name);
            manifestSoftwareComponent.Description = ExporterUtilities.SetDescription(componentModel.Description);
            LargeText largetext = GetImportantInfo(componentModel.Id);
            string largetextstr = null;
            if (largetext != null)
            {
                largetextstr = largetext.LargeTextField;
            }
            // The URL always comes from the model. Display text is added only when a LargeText row
            // was found.
            manifestSoftwareComponent.ImportantInfo = ExporterUtilities.SetImportantInfo(componentModel.ImportantInfo, largetextstr);
            manifestSoftwareComponent.Criticality = this.SetCriticality(componentModel.Criticality);

            this.SetComponentType(manifestSoftwareComponent);
            this.SetCategory(manifestSoftwareComponent);
            this.SetLuCategory(manifestSoftwareComponent);
            this.SetSystems(manifestSoftwareComponent);
            this.SetDevices(manifestSoftwareComponent);
            this.SetOperatingSystems(manifestSoftwareComponent);
            return manifestSoftwareComponent;
        }

        private const string CRITICALITY_RECOMMENDED = "Recommended-Torritix recommends applying this update during your next scheduled update cycle. The update contains feature enhancements or changes that will help keep your system software current and compatible with other system modules (firmware, BIOS, drivers and software).";
        private const string CRITICALITY_OPTIONAL = "Optional-Torritix recommends the customer review specifics about the update to determine if it applies to your system. The update contains changes that impact only certain configurations, or provides new features that may/may not apply to your environment.";
        private const string CRITICALITY_URGENT = "Urgent-Torritix highly recommends applying this update as soon as possible. The update contains changes to improve the reliability and availability of your Torritix system.";

        // conversion criticality
        private ManifestSoftwareComponentCriticality[] SetCriticality(string criticality)
        {
            string inputCriticality = String.Empty;
            string criticalityUpdate = String.Empty;

            if (criticality == "Recommended")
            {
                criticalityUpdate = CRITICALITY_RECOMMENDED;
                inputCriticality = "1";
            }
            if (criticality == "Urgent")
            {
                criticalityUpdate = CRITICALITY_URGENT;
                inputCriticality = "2";
            }
            if (criticality == "Optional")
            {
                criticalityUpdate = CRITICALITY_OPTIONAL;
                inputCriticality = "3";
            }

            var exportCriticality = new ManifestSoftwareComponentCriticality { Display = ExporterUtilities.SetDisplay(criticalityUpdate), value = inputCriticality };
            return new[] { exportCriticality };
        }

        /// <summary>
        /// ComponentType is set only when a type with the component's ComponentTypeId exists in the
        /// repository.
        /// </summary>
        private void SetComponentType(ManifestSoftwareComponent manifestSoftwareComponent)
        {
            ComponentTypeCoreModel mappingCoreModel = repositoryCoreModel.ComponentTypes.FirstOrDefault(ctype => ctype.Id == this.componentCoreModel.ComponentTypeId);
            if (mappingCoreModel != null)
            {
                manifestSoftwareComponent.ComponentType = ExporterUtilities.SetComponentType(mappingCoreModel);
            }
        }
        private void SetCategory(ManifestSoftwareComponent manifestSoftwareComponent)
        {
            // The category is matched on the component's Category property, not on a separate ID
            // field.
            CategoryCoreModel mappingCoreModel = repositoryCoreModel.Categories.FirstOrDefault(cat => cat.Id == this.componentCoreModel.Category);
            if (mappingCoreModel != null)
            {
                manifestSoftwareComponent.Category = ExporterUtilities.SetCategory(mappingCoreModel);
            }
        }
        private void SetLuCategory(ManifestSoftwareComponent manifestSoftwareComponent)
        {
            LuCategoryCoreModel mappingCoreModel = repositoryCoreModel.LuCategories.FirstOrDefault(cat => cat.Id == this.componentCoreModel.LuCategoryId);
            if (mappingCoreModel != null)
            {
                manifestSoftwareComponent.LUCategory = ExporterUtilities.SetLuCategory(mappingCoreModel);
            }
        }

        /// <summary>
        /// Collects every repository device whose ID appears in the component's DeviceIds, in
        /// repository order. ExportDevice then puts them all into a single SupportedDevices entry.
        /// </summary>
        private void SetDevices(ManifestSoftwareComponent manifestSoftwareComponent)
        {
            List<DeviceCoreModel> mappingCoreModels = repositoryCoreModel.Devices.Where(dev => this.componentCoreModel.DeviceIds.Contains(dev.Id)).ToList();
            if (mappingCoreModels.Count > 0)
            {
                var exportDevice = new ExportDevice(repositoryCoreModel);
                manifestSoftwareComponent.SupportedDevices = exportDevice.InputDevice(mappingCoreModels);
            }
        }

        private void SetSystems(ManifestSoftwareComponent manifestSoftwareComponent)
        {
            // Systems are matched on the component's SystemIds and keep the repository's order.
            // Distinct drops repeated entries from the resulting sequence.
            List<SystemCoreModel> mappingCoreModels = repositoryCoreModel.Systems.Where(sys => this.componentCoreModel.SystemIds.Contains(sys.Id)).Distinct().ToList();
            if (mappingCoreModels.Count > 0)
            {
                var exportSystem = new ExportSystem();
                manifestSoftwareComponent.SupportedSystems = exportSystem.InputComponentSystems(mappingCoreModels);
            }
        }

        private void SetOperatingSystems(ManifestSoftwareComponent manifestSoftwareComponent)
        {
            // Operating systems are matched on OsIds. The repository is passed on so
            // ExportOperatingSystem can make its own lookups.
            List<OperatingSystemCoreModel> mappingCoreModels = repositoryCoreModel.OperatingSystems.Where(os => this.componentCoreModel.OsIds.Contains(os.Id)).ToList();
            if (mappingCoreModels.Count > 0)
            {
                var exportOperatingSystem = new ExportOperatingSystem();
                manifestSoftwareComponent.SupportedOperatingSystems = exportOperatingSystem.InputOperatingSystem(mappingCoreModels, repositoryCoreModel);
            }
        }
    }
}
