/*
 * Turns a component from the core model into table rows held in RepositoryTables, which collects
 * everything to be saved. CreateComponent either reuses a row with the same Id or copies the
 * core-model attributes into a new one. It then walks the component's device, system and OS ids,
 * handing each match and the component Id to its own creator. Last, it resolves the lookup
 * category, category and component type ids. All steps share the component field, and
 * CreateComponentBundle also records a deduplicated bundle link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Create
{
    public class CreateDbComponent
    {
        private readonly RepositoryCoreModel repositoryCoreModel;
        private readonly RepositoryTables repositoryTables;
        /// <summary>
        /// Starts as a blank Component; CreateComponent either fills it in or swaps it for the
        /// existing row with the same Id, and every later step reads and writes through it.
        /// </summary>
        private Component component;

        public CreateDbComponent(RepositoryTables repositoryTables, RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
            this.repositoryTables = repositoryTables;
            component = new Component();
        }

        /// <summary>
        /// Used when the component belongs directly to a repository, with parentId as that
        /// repository's Id.
        /// </summary>
        public void CreateComponentRepo(ComponentCoreModel componentCoreModel, Guid parentId)
        {
            CreateComponent(componentCoreModel, parentId);
            component.Repository_Id = parentId;
        }

        /// <summary>
        /// Used when the component belongs to a bundle: the component is created under
        /// repositoryId, then linked to bundleId through a BundleComponent row, which needs
        /// component.Id already set by CreateComponent.
        /// </summary>
        public void CreateComponentBundle(ComponentCoreModel componentCoreModel, Guid repositoryId, Guid bundleId)
        {
            CreateComponent(componentCoreModel, repositoryId);

            // Need to make sure that there is only one instance of a BundleComponent in the list of objects to save, so we'll do a check first
            if (!repositoryTables.BundleComponent.Exists(bc => bc.Bundle_Id == bundleId && bc.Components_Id == component.Id))
            {
                repositoryTables.BundleComponent.Add(new BundleComponent()
                    {
                        Bundle_Id = bundleId,
                        Components_Id = component.Id
                    });
            }
            component.Repository_Id = repositoryId;
        }

        public void CreateComponent(ComponentCoreModel componentCoreModel, Guid parentId)
        {
            // Need to check and make sure that the component does not already exist in the list of components since there can only be one occurance of a component
            Component sameComp = repositoryTables.Components.FirstOrDefault(comp => comp.Id == componentCoreModel.Id);
            // A matching row is reused as is: its attributes and important-info text are not
            // copied again, but the device, system and OS links and the lookup ids below are still
            // applied to it.
            if (sameComp != null)
            {
                component = sameComp;
            }
            else
            {
                CreateComponentAttr(componentCoreModel);

                // Add the component for saving
                repositoryTables.Components.Add(component);
            }

            // These run after the if/else because each creator is given component.Id, which is
            // only set once the row is found or filled in.
            IterateDevices(componentCoreModel.DeviceIds);
            IterateSystems(componentCoreModel.SystemIds);
            IterateOperatingSystems(componentCoreModel.OsIds);

            // Each id is kept if its row is already in the tables, otherwise the row is built from
            // the core model; the results overwrite the ids on new and reused components alike.
            component.LuCategory_Id = GetLuCategoryId(componentCoreModel.LuCategoryId);
            component.Category_Id = GetCategoryId(componentCoreModel.Category);
            component.ComponentType_Id = GetComponentTypeId(componentCoreModel.ComponentTypeId);
            component.Repository_Id = parentId;
        }

        private void CreateComponentAttr(ComponentCoreModel compCoreModel)
        {
            component.CreationDate = compCoreModel.CreationDate;
            component.DateAdded = compCoreModel.AddedDate;
            component.TorritixVersion = compCoreModel.TorritixVersion;
            component.Description = compCoreModel.Description;
            component.HashMD5 = compCoreModel.HashMd5;
            component.Id = compCoreModel.Id;
            component.ImportantInfo = compCoreModel.ImportantInfo;

            // Empty or whitespace-only text adds no LargeText row; otherwise the trimmed text is
            // stored under the component Id, so "  notes  " is saved as "notes".
            if (!string.IsNullOrEmpty(compCoreModel.ImportantInfoDisplay) && compCoreModel.ImportantInfoDisplay.Trim().Length > 0)
            {
                repositoryTables.LargeTextSet.Add(ReadLargeText(compCoreModel.ImportantInfoDisplay.Trim(), component.Id));
            }
            component.Name = compCoreModel.Name;
            component.PackageId = compCoreModel.PackageId;
            component.PackageType = compCoreModel.PackageType;
            component.Path = compCoreModel.Path;
            component.ReleaseDate = compCoreModel.ReleaseDate;
            component.ReleaseId = compCoreModel.ReleasedId;
            component.ValidStatus = compCoreModel.ValidStatus;
            component.VendorVersion = compCoreModel.VendorVersion;
            component.VersionHash = compCoreModel.VersionHash;
            component.Criticality = compCoreModel.Criticality;
        }

        private LargeText ReadLargeText(string importInfoText, Guid componentId)
        {
            var result = new LargeText();
            result.Id = Guid.NewGuid();
            // Only text longer than 6000 characters is cut: 6500 characters keep the first 6000,
            // while exactly 6000 pass unchanged and log no warning.
            if (importInfoText.Length > 6000)
            {
                RollingLog.RollingTrace.TraceWarning("Truncating important info text to less than 6000 characters.");

                // Truncate the important info to 6000 if it's too long
                importInfoText = importInfoText.Substring(0, 6000);
            }
            result.LargeTextField = importInfoText;
            result.Parent_Id = componentId;
            return result;
        }

        private void IterateDevices(HashSet<Guid> deviceCoreModelIds)
        {
            // Only core-model devices whose Id is in the set are used; ids with no matching device
            // are skipped without error.
            var devices = repositoryCoreModel.Devices.Where(deviceCoreModel => deviceCoreModelIds.Contains(deviceCoreModel.Id)).ToList();
            foreach (DeviceCoreModel device in devices)
            {
                // A new creator per device, since CreateDbDevice keeps the device it is working on
                // in a field.
                var createDbDevice = new CreateDbDevice(repositoryTables, repositoryCoreModel);
                createDbDevice.CreateDeviceComp(device, component.Id);
            }
        }

        private void IterateOperatingSystems(HashSet<Guid> operatingSystemCoreModelIds)
        {
            var operatingSystems = repositoryCoreModel.OperatingSystems.Where(oscm => operatingSystemCoreModelIds.Contains(oscm.Id)).ToList();
            foreach (OperatingSystemCoreModel operatingSystem in operatingSystems)
            {
                var createDbOperatingSystem = new CreateDbOperatingSystem(repositoryTables, repositoryCoreModel);
                createDbOperatingSystem.CreateOperatingSystemComp(operatingSystem, component.Id);
            }
        }

        private void IterateSystems(HashSet<Guid> systemCoreModelIds)
        {
            var systems = repositoryCoreModel.Systems.Where(sys => systemCoreModelIds.Contains(sys.Id)).ToList();
            foreach (SystemCoreModel system in systems)
            {
                var createDbSystem = new CreateDbSystem(repositoryTables, repositoryCoreModel);
                createDbSystem.CreateSystemComp(system, component.Id);
            }
        }

        /// <summary>
        /// Looks in the tables first, then falls back to the core-model entry with that id and lets
        /// CreateDbLuCategory add it; GetCategoryId follows the same pattern.
        /// </summary>
        private Guid GetLuCategoryId(Guid luCategoryId) 
        {
            if(repositoryTables.LuCategories.Exists(luc => luc.Id == luCategoryId))
            {
                return luCategoryId;
            }
            else
            {
                var createDbLuCategory = new CreateDbLuCategory(repositoryTables);
                var luCat_CoreModel = repositoryCoreModel.LuCategories.FirstOrDefault(luc => luc.Id == luCategoryId);
                return createDbLuCategory.CreateLuCategory(luCat_CoreModel);
            }
        }

        private Guid GetCategoryId(Guid categoryId)
        {
            if(repositoryTables.Categories.Exists(cat => cat.Id == categoryId))
            {
                return categoryId;
            }
            else
            {
                var createDbCategory = new CreateDbCategory(repositoryTables);
                var cat_CoreModel = repositoryCoreModel.Categories.FirstOrDefault(cat => cat.Id == categoryId);
                return createDbCategory.CreateCategory(cat_CoreModel);
            }
        }

        /// <summary>
        /// If no core-model component type has this id, CreateComponentType receives null and
        /// returns the Id of a newly added default system-bundle type, so the component points to
        /// that type.
        /// </summary>
        private Guid GetComponentTypeId(Guid componentTypeId)
        {
            if(repositoryTables.ComponentTypes.Exists(cat => cat.Id == componentTypeId))
            {
                return componentTypeId;
            }
            else
            {
                var createDbComponentType = new CreateDbComponentType(repositoryTables);
                var compType_CoreModel = repositoryCoreModel.ComponentTypes.FirstOrDefault(cat => cat.Id == componentTypeId);
                return createDbComponentType.CreateComponentType(compType_CoreModel);
            }
        }
    }
}
