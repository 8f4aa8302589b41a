/*
 * Resolves the brand/model system lists of bundles and components into SystemCoreModel Ids in the
 * shared repository. Both ReadSystem overloads read only the first systems element and concatenate
 * the results of ReadBrand for each of its brands. ReadBrand logs through RollingTrace and throws
 * when the brand key, prefix, Model array, a systemID or a model Display is missing. It builds one
 * model per system with the brand fields copied, plus any dependencies from ImportDependency.
 * LookupSystem deduplicates by brand key plus system id, so the same system reached from several
 * bundles shares one Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    internal class ImportSystem
    {
        private readonly RepositoryCoreModel repositoryCoreModel;

        internal ImportSystem(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

        //Returns Id List of SystemCoreModel
        internal List<Guid> ReadSystem(ManifestSoftwareBundleTargetSystems[] systems)
        {
            //Do not need to use Hashset as Manifest has unique entries
            var systemIds = new List<Guid>();
            // Null or empty input, or a first element without brands, returns an empty list;
            // elements after the first are ignored.
            if (systems != null && systems.Length > 0)
            {
                if (systems[0].Brand != null && systems[0].Brand.Length > 0)
                {
                    foreach (var brand in systems[0].Brand)
                    {
                        systemIds.AddRange(ReadBrand(brand));
                    }
                }
            }
            return systemIds;
        }

        /// <summary>
        /// Same walk as the bundle overload, applied to a component's SupportedSystems.
        /// </summary>
        internal List<Guid> ReadSystem(ManifestSoftwareComponentSupportedSystems[] systems)
        {
            //Do not need to use Hashset as Manifest has unique entries
            var systemIds = new List<Guid>();
            if (systems != null && systems.Length > 0)
            {
                if (systems[0].Brand != null && systems[0].Brand.Length > 0)
                {
                    foreach (var brand in systems[0].Brand)
                    {
                        systemIds.AddRange(ReadBrand(brand));
                    }
                }
            }
            return systemIds;
        }

        private List<Guid> ReadBrand(Brand brand)
        {
            // systemModel only carries the brand fields copied into each per-model entry below; it
            // is never added to the repository.
            var systemModel = new SystemCoreModel();
            var systemIds = new List<Guid>(); //Do not need to use Hashset as Manifest has unique entries
            // Missing key or prefix aborts the whole call after logging. Ids already gathered are
            // lost, but systems already added to the repository by earlier brands stay there.
            if (string.IsNullOrEmpty(brand.key) || string.IsNullOrEmpty(brand.prefix))
            {
                RollingTrace.TraceError("Error reading SupportedSystems tag from Component in xml: Brand key/prefix missing");
                throw new Exception("Error reading SupportedSystems tag from Component in xml: Brand key/prefix missing");
            }

            systemModel.BrandKey = brand.key;
            systemModel.BrandPrefix = brand.prefix;
            // Display is optional, so a brand with no Display element leaves BrandName unset.
            if (!ImporterUtilities.ArrayNullOrEmpty(brand.Display))
            {
                systemModel.BrandName = brand.Display[0].Value;
            }

            // A missing Model array is an error, but an empty one is not: such a brand simply
            // contributes no Ids.
            if (brand.Model == null)
            {
                RollingTrace.TraceError("Error reading SupportedSystems tag from Component in xml: Model missing");
                throw new Exception("Error reading SupportedSystems tag from Component in xml: Model missing");
            }

            if (brand.Model.Length > 0)
            {
                foreach (var model in brand.Model)
                {
                    // Validation runs model by model, so models before a failing one have already
                    // been added to the repository.
                    if (string.IsNullOrEmpty(model.systemID))
                    {
                        RollingTrace.TraceError(
                            "Error reading SupportedSystems tag from Component in xml: sysID missing");
                        throw new Exception(
                            "Error reading SupportedSystems tag from Component in xml: sysID missing");
                    }
                    var systemCoreModel = new SystemCoreModel();
                    systemCoreModel.BrandKey = systemModel.BrandKey;
                    systemCoreModel.BrandName = systemModel.BrandName;
                    systemCoreModel.BrandPrefix = systemModel.BrandPrefix;
                    systemCoreModel.SystemId = model.systemID;
                    // Unlike the brand, a model must have a Display; its first value becomes
                    // ModelName.
                    if (!ImporterUtilities.ArrayNullOrEmpty(model.Display))
                    {
                        systemCoreModel.ModelName = model.Display[0].Value;
                    }
                    else
                    {
                        RollingTrace.TraceError(
                            "Error reading SupportedSystems tag from Component in xml: Model info missing");
                        throw new Exception(
                            "Error reading SupportedSystems tag from Component in xml: Model info missing");
                    }

                    // Dependencies are read before the lookup, so they are imported even when the
                    // system already exists and the existing Id is returned.
                    if (!ImporterUtilities.ArrayNullOrEmpty(model.Dependency))
                    {
                        var importDependency = new ImportDependency(repositoryCoreModel);
                        systemCoreModel.SysDependencySet.AddRange(
                            importDependency.ReadSysDependency(model.Dependency));
                    }

                    systemIds.Add(LookupSystem(systemCoreModel));
                }
            }

            return systemIds;
        }

        /// <summary>
        /// Returns the Id of the repository system with the same BrandKey and SystemId, or gives
        /// the passed model a new Guid and adds it. For example, a second model with key "X" and
        /// systemID "S1" gets the first one's Id, and its ModelName and dependencies are not
        /// stored.
        /// </summary>
        private Guid LookupSystem(SystemCoreModel systemCoreModel)
        {
            var systemModel =
                repositoryCoreModel.Systems.Where(
                    sys => sys.BrandKey == systemCoreModel.BrandKey && sys.SystemId == systemCoreModel.SystemId).
                    FirstOrDefault();
            Guid systemId;
            if (systemModel == null)
            {
                systemCoreModel.Id = Guid.NewGuid();
                repositoryCoreModel.Systems.Add(systemCoreModel);
                systemId = systemCoreModel.Id;
            }
            else
            {
                systemId = systemModel.Id;
            }
            return systemId;
        }
    }
}
