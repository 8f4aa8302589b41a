/*
 * Turns one software bundle from a parsed catalog manifest into a BundleCoreModel and links it to
 * records in the shared RepositoryCoreModel. ReadBundle copies the scalar fields, then hands
 * category, target systems, component type and operating systems to the small importer classes.
 * Each of those importers finds an existing record in the repository model by code or adds a new
 * one, and returns its Guid. Bundle contents are matched against components already in the model
 * by file name, so components must be imported before bundles. ImportBundleOs resolves the
 * bundle's operating systems and also forwards OS codes other than WIN and LIN to
 * ImportOperatingSystem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    public class ImportBundle
    {
        /// <summary>
        /// Shared repository model: every lookup and insert made by this class and by the importers
        /// it creates goes into this one instance, so the ids resolved here refer to records in it.
        /// </summary>
        private readonly RepositoryCoreModel repositoryCoreModel;

        public ImportBundle(RepositoryCoreModel repositoryCoreModel){
            this.repositoryCoreModel = repositoryCoreModel;
        
        }
        /// <summary>
        /// Creates a new bundle with a fresh Guid on each call, so importing the same manifest
        /// bundle twice gives two bundles with different ids.
        /// </summary>
        public BundleCoreModel ReadBundle(ManifestSoftwareBundle manifestBundle)
        {
            var bundleCoreModel = new BundleCoreModel
                {
                    Id = Guid.NewGuid(),
                    Name = ImporterUtilities.GetName(manifestBundle.Name),
                    Path = manifestBundle.path,
                    ReleaseId = manifestBundle.releaseID,
                    ImportantInfo = ImporterUtilities.GetImportantInfo(manifestBundle.ImportantInfo),
                    Description = ImporterUtilities.GetDescription(manifestBundle.Description),
                    RevisionHistory = GetRevisionHistory(manifestBundle.RevisionHistory),
                    VendorVersion = manifestBundle.vendorVersion
                };
            DateTime addedDate;
            // A missing or unparseable date leaves AddedDate at its default instead of throwing,
            // unlike the component dates in ImportComponent.
            if (DateTime.TryParse(manifestBundle.dateTime, out addedDate))
            {
                bundleCoreModel.AddedDate = addedDate;
            }
            var importCategory = new ImportCategory(repositoryCoreModel);
            // Runs even when the manifest has no category; the lookup then uses an empty code, so
            // all such bundles share one category record with an empty code.
            bundleCoreModel.CategoryId = importCategory.GetCatalog(manifestBundle.Category);
            var importSystem = new ImportSystem(repositoryCoreModel);
            bundleCoreModel.SystemIds = importSystem.ReadSystem(manifestBundle.TargetSystems);
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestBundle.ComponentType))
            {
                var importComponentType = new ImportComponentType(repositoryCoreModel);
                bundleCoreModel.TypeId = importComponentType.GetComponentType(manifestBundle.ComponentType);
            }
            // Only the operating systems in the first TargetOSes entry are read; any further
            // entries are ignored.
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestBundle.TargetOSes) && !ImporterUtilities.ArrayNullOrEmpty(manifestBundle.TargetOSes[0].OperatingSystem))
            {
                var importBundleOs = new ImportBundleOs(repositoryCoreModel);
                bundleCoreModel.SupportedOsIds = new List<Guid>(importBundleOs.ReadOperatingSystems(manifestBundle.TargetOSes[0].OperatingSystem));
            }

            // Package Reference
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestBundle.Contents) && !ImporterUtilities.ArrayNullOrEmpty(manifestBundle.Contents[0].Package))
            {
                // Runs after Id is assigned because each matched component gets this id added to
                // its BundleIds; only the first Contents entry's packages are used.
                bundleCoreModel.ComponentIds = new List<Guid>(GetComponentsForBundles(manifestBundle.Contents[0].Package, bundleCoreModel.Id));
            }

            return bundleCoreModel;
        }

        /// <summary>
        /// Returns the first display value of the first revision history, or an empty string when
        /// either array is null or empty.
        /// </summary>
        static private string GetRevisionHistory(ManifestSoftwareBundleRevisionHistory[] revisionHistories)
        {
            var importantInfo = string.Empty;
            if (revisionHistories != null && revisionHistories.Length > 0 && revisionHistories[0].Display != null && revisionHistories[0].Display.Length > 0)
            {
                importantInfo = revisionHistories[0].Display[0].Value;
            }
            return importantInfo;
        }

        private List<Guid> GetComponentsForBundles(ManifestSoftwareBundleContentsPackage[] packages, Guid bundleId)
        {
            var componentIds = new List<Guid>();
            if (!ImporterUtilities.ArrayNullOrEmpty(packages))
            {
                // Case-insensitive join of each package path against component FileName, which
                // holds only the text after the last slash of the component path. For example,
                // package path "App_A01.EXE" matches a component whose path is
                // "Folder/app_a01.exe". A component matched by two packages appears twice in the
                // result.
                var components = from pack in packages
                               join comp in repositoryCoreModel.Components
                               on pack.path.ToLower() equals comp.FileName.ToLower()
                               select comp;
                componentIds = components.Select(comp => comp.Id).ToList();

                var joinedComponents = components.ToList();
                // Sets the link in the other direction: each matched component records this
                // bundle, so bundle and component refer to each other.
                joinedComponents.ForEach(comp => comp.BundleIds.Add(bundleId));
              
            }

            return componentIds;
        }
    }

    public class ImportBundleOs
    {
        private readonly RepositoryCoreModel repositoryCoreModel;

        public ImportBundleOs(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

        /// <summary>
        /// Returns one id per input entry, in input order, and a repeated code/vendor pair yields
        /// the same id again. A new BundleOsCoreModel is built on each pass but is stored only when
        /// no entry in BundleOs has the same OsCode and OsVendor.
        /// </summary>
        internal List<Guid> ReadOperatingSystems(OperatingSystem[] operatingSystems)
        {
            var osIds = new List<Guid>();
            if (!ImporterUtilities.ArrayNullOrEmpty(operatingSystems))
            {
                var newOses = new List<OperatingSystem>(); //OSes that need to be added to main OperatingSystems table

                foreach (var operatingSystem in operatingSystems)
                {
                    var osCoreModel = new BundleOsCoreModel();
                    osCoreModel.Id = Guid.NewGuid();
                    osCoreModel.OsCode = operatingSystem.osCode;
                    osCoreModel.OsVendor = operatingSystem.osVendor;
                    if (!ImporterUtilities.ArrayNullOrEmpty(operatingSystem.Display))
                    {
                        osCoreModel.OsName = operatingSystem.Display[0].Value;
                    }
                    var existingOs = repositoryCoreModel.BundleOs.FirstOrDefault(os => os.OsCode == osCoreModel.OsCode && os.OsVendor == osCoreModel.OsVendor);
                    if (existingOs == null)
                    {
                        repositoryCoreModel.BundleOs.Add(osCoreModel);
                        osIds.Add(osCoreModel.Id);
                    }
                    else
                    {
                        osIds.Add(existingOs.Id);
                    }


                    //Spec requires FileSystemOSes do not show up as operating systems of devices
                    //MATCH filesystem os names with operatingsystem os's
                    if (osCoreModel.OsCode != "WIN" && osCoreModel.OsCode != "LIN")
                    {
                        // Codes other than WIN and LIN are collected here, compared
                        // case-sensitively, including ones that were already known as bundle OSes,
                        // and passed on after the loop.
                        newOses.Add(operatingSystem);
                    }
                }

                if (newOses.Count > 0)
                {
                    var importOs = new ImportOperatingSystem(repositoryCoreModel);
                    // The ids returned by this call are not used here; the bundle keeps only the
                    // BundleOs ids collected above.
                    importOs.ReadOperatingSystems(newOses.ToArray());
                }

            }
            return osIds;
        }
    }
}
