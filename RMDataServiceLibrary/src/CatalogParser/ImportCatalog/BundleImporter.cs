/*
 * Builds Bundle rows from manifest software bundles and records their links in the shared
 * RepositoryTables. ReadBundle copies the scalar fields and resolves component type and category
 * through their importers. It hands target systems and operating systems to SystemImporter and
 * BundleOsImporter, then links packaged components by looking up their paths in DicComponents.
 * Because of that lookup, components must be in RepositoryTables before bundles are read.
 * BundleOsImporter shares OS rows across bundles, keyed by OS code and vendor.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.CatalogParser.Import;
using RMDataServiceLibrary.RMDatabase;
using RollingLog;

namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    public class BundleImporter
    {
        /// <summary>
        /// Shared in-memory tables, passed on to every sub-importer that ReadBundle creates.
        /// </summary>
        private readonly RepositoryTables repositoryTables;

        public BundleImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }

        public Bundle ReadBundle(ManifestSoftwareBundle manifestBundle, Guid repositoryId)
        {
            Bundle bundle = new Bundle();
            // A fresh Guid is made on each call, so reading the same manifest bundle twice yields
            // two distinct bundles; every link made below uses this Id.
            bundle.Id = Guid.NewGuid();
            DateTime creationDate;
            // An unparsable or missing dateTime leaves DateAdded at its default value instead of
            // failing the import.
            if (DateTime.TryParse(manifestBundle.dateTime, out creationDate))
            {
                bundle.DateAdded = creationDate;
            }
            
            bundle.Description = ImporterUtilities.GetDescription(manifestBundle.Description);
            bundle.ImportantInfoDescription = ImporterUtilities.GetImportantInfo(manifestBundle.ImportantInfo);
            bundle.Name = ImporterUtilities.GetName(manifestBundle.Name);
            bundle.Path = manifestBundle.path;
            bundle.ReleaseId = manifestBundle.releaseID;
            bundle.RevisionHistory = GetRevisionHistory(manifestBundle.RevisionHistory);
            bundle.VendorVersion = manifestBundle.vendorVersion;
            bundle.Repository_Id = repositoryId;

            if(!ImporterUtilities.ArrayNullOrEmpty(manifestBundle.ComponentType))
            {
                ComponentTypeImporter componentTypeImporter = new ComponentTypeImporter(repositoryTables);
                bundle.ComponentType_Id = componentTypeImporter.GetComponentType(manifestBundle.ComponentType);
            }

            CategoryImporter bundleCategory = new CategoryImporter(repositoryTables);

            if (!ImporterUtilities.ArrayNullOrEmpty(manifestBundle.Category))
            {
                bundle.Category_Id = bundleCategory.GetCatalog(manifestBundle.Category);
            }

            

            if (!ImporterUtilities.ArrayNullOrEmpty(manifestBundle.TargetSystems))
            {
                SystemImporter systemImporter = new SystemImporter(repositoryTables);
                systemImporter.ReadSystem(manifestBundle.TargetSystems, bundle.Id);
            }
            // Only the first TargetOSes entry is read; any further entries are ignored.
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestBundle.TargetOSes) && !ImporterUtilities.ArrayNullOrEmpty(manifestBundle.TargetOSes[0].OperatingSystem))
            {
                BundleOsImporter osImporter = new BundleOsImporter(repositoryTables);
                osImporter.ReadOperatingSystems(manifestBundle.TargetOSes[0].OperatingSystem, bundle.Id);
            }

            // Likewise, only the packages of the first Contents entry are linked.
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestBundle.Contents) && !ImporterUtilities.ArrayNullOrEmpty(manifestBundle.Contents[0].Package))
            {
                foreach (var packageRef in manifestBundle.Contents[0].Package)
                {
                    var bundleComponent = new BundleComponent();
                    bundleComponent.Bundle_Id = bundle.Id;
                    // DicComponents keys are lowercased file names, so the lowercased package path
                    // must equal a component's file name exactly to match.
                    if (repositoryTables.DicComponents.ContainsKey(packageRef.path.ToLower()))
                    {
                        bundleComponent.Components_Id = repositoryTables.DicComponents[packageRef.path.ToLower()];
                    }
                    else
                    {
                        RecordComponentMissing(bundle, packageRef.path);
                        // When any package is missing, ReleaseId is replaced by the bundle's own
                        // Id string; that package gets no link and the loop moves on.
                        bundle.ReleaseId = bundle.Id.ToString();
                        continue;
                    }
                    // A second link for the same bundle and component, such as from a package
                    // listed twice, is not added; only a warning is traced.
                    if (repositoryTables.BundleComponent.Where(bc => bc.Bundle_Id == bundleComponent.Bundle_Id && bc.Components_Id == bundleComponent.Components_Id).Count() == 0)
                    {
                        repositoryTables.BundleComponent.Add(bundleComponent);
                    }
                    else
                    {
                        RollingTrace.TraceWarning("Catalog import warning: Duplicate component found in bundle package contents.");
                    }

                }
            }


            return bundle;
        }

        /// <summary>
        /// Records the missing component against the bundle in CorruptObjects, with the repository
        /// as parent; the reason text names the bundle and the unresolved path.
        /// </summary>
        private void RecordComponentMissing(Bundle bundle1, string path)
        {
            string reason = string.Format("Bundle: {0}. Component {1} is missing from the catalog", bundle1.Name, path);
            CorruptObject corruptObject = new CorruptObject
            {
                Id = Guid.NewGuid(),
                ObjectId = bundle1.Id,
                ObjectType = "Bundle",
                ParentId = bundle1.Repository_Id,
                ParentType = "Repository",
                Repository_Id = bundle1.Repository_Id,
                Reason = reason
            };
            repositoryTables.CorruptObjects.Add(corruptObject);
        }

        /// <summary>
        /// Takes only the first Display value of the first revision history entry; null or empty
        /// arrays give an empty string.
        /// </summary>
        private static string GetRevisionHistory(ManifestSoftwareBundleRevisionHistory[] revisionHistories)
        {
            string versionHist= string.Empty;
            if (revisionHistories != null && revisionHistories.Length > 0 && revisionHistories[0].Display !=null && revisionHistories[0].Display.Length > 0)
            {
                versionHist = revisionHistories[0].Display[0].Value;
            }

            return versionHist;
        }

    }

    public class BundleOsImporter
    {
        private readonly RepositoryTables repositoryTables;

        public BundleOsImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }

        internal void ReadOperatingSystems(OperatingSystem[] operatingSystems, Guid bundleId)
        {
            if (!ImporterUtilities.ArrayNullOrEmpty(operatingSystems))
            {
                foreach (var os in operatingSystems)
                {
                    var osCode = os.osCode;
                    var osVendor = os.osVendor;
                    // The match runs over every BundleO in the tables, not just this bundle's,
                    // using OsCode and OsVendor. A new row is created only when none matches, and
                    // its Name comes from the first Display value, if there is one.
                    var osForBundle = repositoryTables.BundleOs.FirstOrDefault(bunos => bunos.OsCode == osCode && bunos.OsVendor == osVendor);
                    if (osForBundle == null)
                    {
                        osForBundle = new BundleO();
                        osForBundle.Id = Guid.NewGuid();
                        osForBundle.OsCode = os.osCode;
                        osForBundle.OsVendor = os.osVendor;
                        if(!ImporterUtilities.ArrayNullOrEmpty(os.Display))
                        {
                            osForBundle.Name = os.Display[0].Value;
                        }
                        repositoryTables.BundleOs.Add(osForBundle);
                    }
                    // A link row is added for every OS in the array, whether its BundleO was found
                    // or created.
                    var bundleOs = new BundleBundleO();
                    bundleOs.Bundle_Id = bundleId;
                    bundleOs.BundleOS_Id = osForBundle.Id;
                    repositoryTables.BundleBundleOs.Add(bundleOs);

                }
            }
        }
    }
}
