/*
 * Builds the target operating system list for a bundle manifest from its bundle OS entries.
 * Entries coded WIN or LIN are mapped directly from the entry's own code, vendor and name. Any
 * other code is looked up among the repository's operating systems and converted by
 * ExportOperatingSystem. The result keeps input order and is always wrapped in a single TargetOSes
 * element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    public class ExportBundleOs
    {
        public ManifestSoftwareBundleTargetOSes[] InputBundleOs(List<BundleOsCoreModel> bundleOsCoreModels, RepositoryCoreModel repositoryCoreModel)
        {
            List<OperatingSystem> OperatingSystems = new List<OperatingSystem>();
            foreach (BundleOsCoreModel bundleOsCoreModel in bundleOsCoreModels)
            {
                // The code check is an exact, case-sensitive comparison, so "win" goes through the
                // repository lookup instead of direct mapping.
                if (bundleOsCoreModel.OsCode != "WIN" && bundleOsCoreModel.OsCode != "LIN")
                {
                    OperatingSystemCoreModel operatingSystemCoreModel = repositoryCoreModel.OperatingSystems.FirstOrDefault(os => os.OsCode == bundleOsCoreModel.OsCode);
                    // An entry whose code has no repository operating system is skipped, so the
                    // output can be shorter than the input.
                    if (operatingSystemCoreModel != null)
                    {
                        ExportOperatingSystem exportOperatingSystem = new ExportOperatingSystem();
                        OperatingSystem BOs = exportOperatingSystem.GetOperatingSystems(operatingSystemCoreModel, repositoryCoreModel);
                        OperatingSystems.Add(BOs);
                    }
                }
                else
                {
                    OperatingSystems.Add(MapCoreModel2BundleOs(bundleOsCoreModel));
                }
            }
            // With an empty input or no matches this still returns one element holding an empty
            // OperatingSystem array.
            ManifestSoftwareBundleTargetOSes manifestSoftwareBundleTargetOSes = new ManifestSoftwareBundleTargetOSes() { OperatingSystem = OperatingSystems.ToArray() };
            ManifestSoftwareBundleTargetOSes[] manifestSoftwareBundleTargetOSess = { manifestSoftwareBundleTargetOSes };
            return manifestSoftwareBundleTargetOSess;
        }
        private OperatingSystem MapCoreModel2BundleOs(BundleOsCoreModel bundleOsCoreModel)
        {
            OperatingSystem operatingSystem = new OperatingSystem() { osCode = bundleOsCoreModel.OsCode, osVendor = bundleOsCoreModel.OsVendor, Display = ExporterUtilities.SetDisplay(bundleOsCoreModel.OsName) };
            return operatingSystem;
        }
    }
}
