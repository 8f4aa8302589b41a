/*
 * Builds a Manifest from a repository core model and can also write it to an XML file. Each
 * ExportManifest overload starts from the repository header in MapRepository2Manifest, where the
 * public setting fields can override values. It then fills inventory components, bundles and
 * software components, passing each item to ExportInvComponent, ExportBundle or ExportComponent.
 * The bundle-ID overload exports only the listed bundles. It collects the component IDs those
 * bundles reference and then exports only those components, so the bundle step must run before the
 * component step. Set the public fields before calling ExportManifest. The filtered path can
 * rewrite bundle and component Name and Path on the model that was passed in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    public class ExportCatalog
    {
        /// <summary>
        /// Only the bundle-ID overload of ExportManifest reads this flag. The other two overloads
        /// always export inventory components.
        /// </summary>
        public bool NeedInvComponents = true;
        /// <summary>
        /// In the filtered export, a bundle with an empty name gets a generated name starting with
        /// this prefix, but only when the prefix is non-empty.
        /// </summary>
        public string BundleNamePrefix = string.Empty;
        /// <summary>
        /// A non-empty value replaces the repository header description. An empty value keeps the
        /// header description.
        /// </summary>
        public string Description = string.Empty;

        /// <summary>
        /// A non-empty value replaces the repository header name.
        /// </summary>
        public string RepoName = string.Empty;

        /// <summary>
        /// A non-empty value replaces the header base location. If EmptyBaselocation is true, that
        /// setting wins over this one.
        /// </summary>
        public string NewBaseLocation = string.Empty;

        /// <summary>
        /// Only the filtered export uses this flag. It cuts bundle and component paths down to the
        /// file name, so "folder/sub/pkg.exe" becomes "pkg.exe". The change is made on the model
        /// itself.
        /// </summary>
        public bool FlatPath = false;

        /// <summary>
        /// When true, the base location is written as an empty string, whatever NewBaseLocation
        /// holds.
        /// </summary>
        public bool EmptyBaselocation;

        /// <summary>
        /// Serializes the manifest as UTF-16 XML (Encoding.Unicode) to catalogPath. An existing
        /// file is overwritten, because append is false.
        /// </summary>
        public void WriteManifest(string catalogPath, Manifest manifest)
        {
            var serializer = new XmlSerializer(typeof(Manifest));
            using (TextWriter fileStream = new StreamWriter(catalogPath, false, Encoding.Unicode))
            {
                //Remove Namespaces
                var xsmn = new XmlSerializerNamespaces();
                // Mapping an empty prefix to an empty namespace stops XmlSerializer from adding
                // its default xsi and xsd namespace declarations to the root element.
                xsmn.Add("", "");

                serializer.Serialize(fileStream, manifest, xsmn);
            }
        }

        /// <summary>
        /// Full export of every inventory component, bundle and software component. The manifest is
        /// returned in memory and no file is written.
        /// </summary>
        public Manifest ExportManifest(RMDataServiceLibrary.RMDataStructure.RepositoryCoreModel repositoryCoreModel)
        {
            Manifest manifest = MapRepository2Manifest(repositoryCoreModel.RepoHeader);

            manifest.InventoryComponent = ExportInvComponents(repositoryCoreModel);

            manifest.SoftwareBundle = ExportBundles(repositoryCoreModel);
            manifest.SoftwareComponent = ExportComponents(repositoryCoreModel);

            return manifest;
        }

        /// <summary>
        /// Same full export as the in-memory overload, but the result is written to catalogPath
        /// through WriteManifest instead of being returned.
        /// </summary>
        public void ExportManifest(RMDataServiceLibrary.RMDataStructure.RepositoryCoreModel repositoryCoreModel, string catalogPath)
        {
            Manifest manifest = MapRepository2Manifest(repositoryCoreModel.RepoHeader);

            manifest.InventoryComponent = ExportInvComponents(repositoryCoreModel);

            manifest.SoftwareBundle = ExportBundles(repositoryCoreModel);
            manifest.SoftwareComponent = ExportComponents(repositoryCoreModel);

            WriteManifest(catalogPath, manifest);
        }

        /// <summary>
        /// Iniate the task to read the data that are coming from database and creating the manifest that will be used as a export catalog.
        /// </summary>
        /// <param name="repositoryCoreModel">Repository data that are coming from database.</param>
        /// <param name="arrBundleIds">List of bundleIds pick from Custom catalog creator, that will be use to create export catalogs for these software bundles.</param>
        public Manifest ExportManifest(RMDataServiceLibrary.RMDataStructure.RepositoryCoreModel repositoryCoreModel, string[] arrBundleIds)
        {
            Manifest manifest = MapRepository2Manifest(repositoryCoreModel.RepoHeader);

            // When the flag is false, manifest.InventoryComponent is left unset.
            if (NeedInvComponents)
            {
                manifest.InventoryComponent = ExportInvComponents(repositoryCoreModel);
            }

            // ExportSpecificBundles fills this list and ExportSpecificComponents reads it, so the
            // bundle call must come first. Because the list is passed by ref, the caller gets back
            // the de-duplicated list.
            List<Guid> lstComponents = new List<Guid>();
            manifest.SoftwareBundle = ExportSpecificBundles(repositoryCoreModel, arrBundleIds, ref lstComponents);
            manifest.SoftwareComponent = ExportSpecificComponents(repositoryCoreModel, lstComponents);

            return manifest;
        }

        /// <summary>
        /// Copies header values into a new Manifest, then lets the non-empty public setting fields
        /// override the description, base location and name.
        /// </summary>
        private Manifest MapRepository2Manifest(RMDataServiceLibrary.RMDataStructure.RepoHeaderCoreModel repoHeaderCoreModel)
        {
            Manifest manifest = new Manifest();
            manifest.baseLocation = repoHeaderCoreModel.BaseLocation;
            // The modification time is written as a UTC string; see
            // ExporterUtilities.DateTimeToString.
            manifest.dateTime = ExporterUtilities.DateTimeToString(repoHeaderCoreModel.ModifiedDate);

            if (String.IsNullOrEmpty(Description))
            {
                manifest.description = repoHeaderCoreModel.Description;
            }
            else
            {
                manifest.description = Description;
            }

            // EmptyBaselocation is checked first, so it wins over NewBaseLocation. If neither is
            // set, the header base location copied above stays.
            if (EmptyBaselocation)
            {
                manifest.baseLocation = "";
            }
            else if (!string.IsNullOrEmpty(NewBaseLocation))
            {
                manifest.baseLocation = NewBaseLocation;
            }

            if (!String.IsNullOrEmpty(RepoName))
            {
                manifest.name = RepoName;
            }
            else
            {
                manifest.name = repoHeaderCoreModel.Name;

            }

            manifest.releaseID = repoHeaderCoreModel.ReleaseId;

            return manifest;
        }

        /// <summary>
        /// Exports every bundle in repository order, using a new ExportBundle instance for each
        /// one.
        /// </summary>
        private ManifestSoftwareBundle[] ExportBundles(RMDataServiceLibrary.RMDataStructure.RepositoryCoreModel repositoryCoreModel)
        {
            List<ManifestSoftwareBundle> listManifestSoftwareBundle = new List<ManifestSoftwareBundle>();
            foreach (RMDataServiceLibrary.RMDataStructure.BundleCoreModel bundleCoreModel in repositoryCoreModel.Bundles)
            {
                var exportBundle = new ExportBundle();
                listManifestSoftwareBundle.Add(exportBundle.InputBundle(bundleCoreModel, repositoryCoreModel));
            }

            return listManifestSoftwareBundle.ToArray();
        }

        /// <summary>
        /// Create manifest.SoftwareBundle for these software bundles that in the specific list.
        /// </summary>
        /// <param name="repositoryCoreModel">Repository data that are coming from database.</param>
        /// <param name="arrBundleIds">List of bundleIds pick from Custom catalog creator, that will be use to create export catalogs for these software bundles.</param>
        /// <returns>Return the content for manifest.SoftwareBundle.</returns>
        private ManifestSoftwareBundle[] ExportSpecificBundles(RMDataServiceLibrary.RMDataStructure.RepositoryCoreModel repositoryCoreModel,
            string[] arrBundleIds, ref List<Guid> lstComponents)
        {
            List<ManifestSoftwareBundle> listManifestSoftwareBundle = new List<ManifestSoftwareBundle>();
            string OsCode;
            // IDs are handled in the order given. A string that is not in a valid Guid format
            // makes the Guid constructor throw.
            foreach (string bundleid in arrBundleIds)
            {
                var bundle = repositoryCoreModel.Bundles.FirstOrDefault(bndl => bndl.Id == new Guid(bundleid));

                // A bundle that is not found, or that lists no supported OS IDs, is skipped
                // silently. Its component IDs are then not collected either.
                if (bundle != null && bundle.SupportedOsIds != null && bundle.SupportedOsIds.Count() > 0)
                {
                    // The generated name uses the bundle's first system ID and first supported OS
                    // ID. For example, prefix "Pack-", brand "B", model "M" and OS code "LIN" give
                    // "Pack-B M (Linux)". Any other OS code gives "Windows". If no system matches,
                    // the name is just the prefix. The name is stored on the bundle model, so it
                    // stays on repositoryCoreModel.
                    if (String.IsNullOrEmpty(bundle.Name) && !string.IsNullOrEmpty(BundleNamePrefix))
                    {
                        Guid sysid = bundle.SystemIds.FirstOrDefault();
                        RMDataServiceLibrary.RMDataStructure.SystemCoreModel model = repositoryCoreModel.Systems.FirstOrDefault(system => system.Id == sysid);
                        OsCode = repositoryCoreModel.BundleOs.FirstOrDefault(bos => bos.Id == bundle.SupportedOsIds.FirstOrDefault()).OsCode == "LIN" ? "Linux" : "Windows";
                        if (model != null)
                        {
                            bundle.Name = BundleNamePrefix + model.BrandName + " " + model.ModelName + " (" + OsCode + ")";
                        }
                        else
                        {
                            bundle.Name = BundleNamePrefix;
                        }
                    }

                    if (FlatPath)
                    {
                        bundle.Path = Path.GetFileName(bundle.Path);
                    }

                    var exportBundle = new ExportBundle();
                    listManifestSoftwareBundle.Add(exportBundle.InputBundle(bundle, repositoryCoreModel));
                    // The same component ID can appear in several bundles. The Distinct step after
                    // the loop removes the repeats before components are exported.
                    lstComponents.AddRange(bundle.ComponentIds);
                }
            }

            //Remove duplicated id.
            lstComponents = lstComponents.Select(comp => comp).Distinct().ToList();
            return listManifestSoftwareBundle.ToArray();
        }

        /// <summary>
        /// One ExportComponent instance is reused for all components. InputComponent overwrites its
        /// stored state on each call.
        /// </summary>
        private ManifestSoftwareComponent[] ExportComponents(RMDataServiceLibrary.RMDataStructure.RepositoryCoreModel repositoryCoreModel)
        {
            List<ManifestSoftwareComponent> listManifestSoftwareComponent = new List<ManifestSoftwareComponent>();
            var exportComponent = new ExportComponent();
            foreach (var componentCoreModel in repositoryCoreModel.Components)
            {
                listManifestSoftwareComponent.Add(exportComponent.InputComponent(componentCoreModel, repositoryCoreModel));
            }

            return listManifestSoftwareComponent.ToArray();
        }

        /// <summary>
        /// Output order follows the ID list, which is bundle order and then component order within
        /// each bundle. An ID with no matching component is skipped.
        /// </summary>
        private ManifestSoftwareComponent[] ExportSpecificComponents(RMDataServiceLibrary.RMDataStructure.RepositoryCoreModel repositoryCoreModel,
            List<Guid> lstComponentIds)
        {
            List<ManifestSoftwareComponent> listManifestSoftwareComponent = new List<ManifestSoftwareComponent>();
            var exportComponent = new ExportComponent();
            foreach (Guid componentId in lstComponentIds)
            {
                var component = repositoryCoreModel.Components.FirstOrDefault(comp => comp.Id == componentId);
                if (component != null)
                {
                    if (FlatPath)
                    {
                        // As with bundles, the path is shortened on the shared model itself.
                        component.Path = Path.GetFileName(component.Path);
                    }

                    listManifestSoftwareComponent.Add(exportComponent.InputComponent(component, repositoryCoreModel));
                }
            }
            return listManifestSoftwareComponent.ToArray();
        }

        /// <summary>
        /// Maps each inventory component one to one, in repository order.
        /// </summary>
        private ManifestInventoryComponent[] ExportInvComponents(RMDataServiceLibrary.RMDataStructure.RepositoryCoreModel repositoryCoreModel)
        {
            List<ManifestInventoryComponent> listManifestInvComponent = new List<ManifestInventoryComponent>();
            foreach (var invComponentCoreModel in repositoryCoreModel.InvComponents)
            {
                var exportInvComponent = new ExportInvComponent();
                listManifestInvComponent.Add(exportInvComponent.InputInvComponent(invComponentCoreModel));
            }

            return listManifestInvComponent.ToArray();
        }
    }
}
