/*
 * Turns a bundle model into a ManifestSoftwareBundle, resolving its type, category, systems,
 * operating systems and component files against a repository model. InputBundle first stores both
 * models in fields, then builds the base manifest and hands it to five setters that read those
 * fields and fill in the rest. The setters run only after both fields are assigned, so calling any
 * of them without going through InputBundle would fail on unset fields.
 */
namespace RMDataServiceLibrary.CatalogParser.Export
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Collections.Generic;
    using RMDataServiceLibrary.RMDataStructure;

    public class ExportBundle
    {
        private BundleCoreModel bundleCoreModel;
        private RepositoryCoreModel repositoryCoreModel;

        /// <summary>
        /// Each setter leaves its manifest part unassigned when the repository has no match, except
        /// SetComponents, which always assigns Contents.
        /// </summary>
        public ManifestSoftwareBundle InputBundle(BundleCoreModel _bundleCoreModel, RepositoryCoreModel _repositoryCoreModel)
        {
            bundleCoreModel = _bundleCoreModel ;
            repositoryCoreModel = _repositoryCoreModel ;

            ManifestSoftwareBundle manifestSoftwareBundle = MapCoreModel2SoftwareBundle(bundleCoreModel);
            SetComponentType(manifestSoftwareBundle);
            SetCategory(manifestSoftwareBundle);
            SetSystems(manifestSoftwareBundle);
            SetBundleOs(manifestSoftwareBundle);
            SetComponents(manifestSoftwareBundle);

            return manifestSoftwareBundle;
        }

        #region MapCoreModel2SoftwareBundle
        /// <summary>
        /// create return ManifestSoftwareBundle object by bundleCoreModel
        /// </summary>
        private ManifestSoftwareBundle MapCoreModel2SoftwareBundle(BundleCoreModel _bundleCoreModel)
        {
            ManifestSoftwareBundle manifestSoftwareBundle = new ManifestSoftwareBundle
            {
                dateTime = ExporterUtilities.DateTimeToString(_bundleCoreModel.AddedDate),
                releaseID = _bundleCoreModel.ReleaseId,
                bundleID = _bundleCoreModel.ReleaseId,
                vendorVersion = _bundleCoreModel.VendorVersion,
                path = _bundleCoreModel.Path,
                Name = ExporterUtilities.SetName(_bundleCoreModel.Name),
                Description = ExporterUtilities.SetDescription(_bundleCoreModel.Description),
                ImportantInfo = ExporterUtilities.SetImportantInfo(_bundleCoreModel.ImportantInfo, string.Empty),
                schemaVersion = "1.0",
                RevisionHistory = SetRevisionHistory(_bundleCoreModel.RevisionHistory)
            };

            return manifestSoftwareBundle;
        }
        #endregion MapCoreModel2SoftwareBundle

        /// <summary>
        /// Always returns a one-element array whose single entry wraps the whole revision history
        /// string as its Display.
        /// </summary>
        private ManifestSoftwareBundleRevisionHistory[] SetRevisionHistory(string revisionHistory)
        {
            string langRH = revisionHistory;
            ManifestSoftwareBundleRevisionHistory revH = new ManifestSoftwareBundleRevisionHistory();
            revH.Display = ExporterUtilities.SetDisplay(langRH);
            ManifestSoftwareBundleRevisionHistory[] bundleRevH = { revH };
            return bundleRevH;
        }
        private void SetComponentType(ManifestSoftwareBundle manifestSoftwareBundle)
        {
            // The first component type whose Id equals the bundle's TypeId wins; with no match
            // ComponentType keeps whatever the mapping left.
            ComponentTypeCoreModel componentTypeCoreModel = repositoryCoreModel.ComponentTypes.FirstOrDefault(ctype => ctype.Id == bundleCoreModel.TypeId);
            if (componentTypeCoreModel != null)
            {
                manifestSoftwareBundle.ComponentType = ExporterUtilities.SetComponentType(componentTypeCoreModel);
            }
        }
        private void SetCategory(ManifestSoftwareBundle manifestSoftwareBundle)
        {
            // Same lookup rule as SetComponentType, keyed on CategoryId.
            CategoryCoreModel categoryCoreModel = repositoryCoreModel.Categories.FirstOrDefault(cat => cat.Id == bundleCoreModel.CategoryId);
            if (categoryCoreModel != null)
            {
                manifestSoftwareBundle.Category = ExporterUtilities.SetCategory(categoryCoreModel);
            }
        }
        private void SetSystems(ManifestSoftwareBundle manifestSoftwareBundle)
        {
            // Walks the repository's systems rather than SystemIds, so a repeated id in SystemIds
            // does not repeat a system, and ids with no repository system are dropped.
            IEnumerable<SystemCoreModel> systemCoreModels = repositoryCoreModel.Systems.Where(sys => bundleCoreModel.SystemIds.Contains(sys.Id)).ToList().Distinct();
            // With no matching system TargetSystems is not assigned at all.
            if (systemCoreModels.Count() > 0)
            {
                ExportSystem exportSystem = new ExportSystem();
                manifestSoftwareBundle.TargetSystems = exportSystem.InputBundleSystems(systemCoreModels.ToList());
            }
        }
        private void SetBundleOs(ManifestSoftwareBundle manifestSoftwareBundle)
        {
            // Keeps bundle OS entries whose Id is listed in SupportedOsIds, in repository order,
            // and leaves TargetOSes unassigned when none match.
            List<BundleOsCoreModel> bundleOsCoreModels = repositoryCoreModel.BundleOs.Where(bunos => bundleCoreModel.SupportedOsIds.Contains(bunos.Id)).ToList();
            if (bundleOsCoreModels.Count > 0)
            {
                ExportBundleOs exportBundleOs = new ExportBundleOs();
                manifestSoftwareBundle.TargetOSes = exportBundleOs.InputBundleOs(bundleOsCoreModels, repositoryCoreModel);
            }
        }
        private void SetComponents(ManifestSoftwareBundle manifestSoftwareBundle)
        {
            // Pairs every component id with every repository component and keeps pairs whose Ids
            // are equal, so paths follow ComponentIds order. For ComponentIds [3, 1] and
            // components {1: a.exe, 3: b.exe} the list is [b.exe, a.exe]. An id listed twice gives
            // its path twice, and an unknown id gives nothing.
            List<string> fileNames = bundleCoreModel.ComponentIds.SelectMany(componentId => repositoryCoreModel.Components, (componentId, componentCoreModel) => new { componentCoreModel, componentId })
                .Where(a => a.componentCoreModel.Id == a.componentId)
                .Select(a => a.componentCoreModel.FileName).ToList();
            List<ManifestSoftwareBundleContentsPackage> bundleContentsPackageList = new List<ManifestSoftwareBundleContentsPackage>();
            foreach (string fName in fileNames)
            {
                ManifestSoftwareBundleContentsPackage bundleContentsPackage = new ManifestSoftwareBundleContentsPackage();
                bundleContentsPackage.path = fName;
                bundleContentsPackageList.Add(bundleContentsPackage);
            }
            // Contents is set even when no file name was found, leaving one contents entry with an
            // empty Package array.
            ManifestSoftwareBundleContents content = new ManifestSoftwareBundleContents() { Package = bundleContentsPackageList.ToArray() };
            manifestSoftwareBundle.Contents = new ManifestSoftwareBundleContents[] { content };
        }
    }
}
