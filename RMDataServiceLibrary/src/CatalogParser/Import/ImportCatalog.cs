/*
 * Reads a catalog file, either a plain XML manifest or a .cab that holds one, and builds a new
 * RepositoryCoreModel from it. ReadCatalog extracts the cab if needed, deserializes the Manifest
 * and creates the repository header. It then imports software components, inventory components and
 * finally bundles, recording every new id in the header. The order matters because bundles are
 * linked to components by matching file names against the Components already in the model. The
 * model is kept in a field that ReadRepository replaces on each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;
using Utilities.BRIVOVO;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    public class ImportCatalog
    {
        /// <summary>
        /// Replaced with a new model on each ReadCatalog call; all importers created during that
        /// call share the instance current at that time.
        /// </summary>
        private RepositoryCoreModel repositoryCoreModel;

        /// <summary>
        /// Deserializes the manifest with DTDs ignored and no XmlResolver, so no external resources
        /// are fetched while reading.
        /// </summary>
        public Manifest ReadManifest(string catalogPath)
        {
            var serializer = new XmlSerializer(typeof(Manifest));
            using (TextReader reader = new StreamReader(catalogPath))
            using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                var currentManifest = (Manifest)serializer.Deserialize(xmlReader);
                return currentManifest;
            }
        }

        /// <summary>
        /// Returns null when a .cab holds no catalog XML under either expected name; otherwise
        /// returns the filled model. Callers must check for null, because that case is reported
        /// only through the trace log.
        /// </summary>
        public RepositoryCoreModel ReadCatalog(string catalogPath, DateTime sourcePublishDate, string sourcePublishPath)
        {
            var xmlCatalogPath = catalogPath;
            var catalogInfo = new FileInfo(catalogPath);
            TemporaryDirectory tempDirectory = null;
            
            // If the catalog is a Catalog_xml.cab then extract (which contains a Catalog.xml file)
            if (catalogInfo.Exists && catalogInfo.Extension.ToLower() == ".cab")
            {
                // Reached only for an existing file whose extension, compared case-insensitively,
                // is .cab; any other path is read directly as XML.
                tempDirectory = new TemporaryDirectory();
                CabUtilities.ExtractCab(catalogPath, tempDirectory);
                // Old pre-u11 catalogs do not have a filename of Catalog.xml, check if the InputName is Catalog.xml, 
                // otherwise we should try the filename of the cab (e.g. 'WebPackagePublishPath.xml') as well
                //The catalog xml file is either Catalog.xml or
                //the file name of the containing cab file. This function checks the
                //file existence of both cases.
                xmlCatalogPath = tempDirectory.TempDirectoryString + "\\" + "Catalog.xml";

                var info = new FileInfo(xmlCatalogPath);
                    
                if (!info.Exists)
                {
                    // The fallback name is built from the cab's own name: Updates.cab, for
                    // example, gives Updates.xml inside the temp directory.
                    xmlCatalogPath = tempDirectory.TempDirectoryString + "\\" + Path.GetFileNameWithoutExtension(catalogInfo.FullName) + ".xml";
                    info = new FileInfo(xmlCatalogPath);

                    // if the info file does not exist
                    if (!info.Exists)
                    {
                        // we should fail here and say the catalog file is not present
                        RollingTrace.TraceError("Catalog File Not Found In Cab: " + catalogPath);
                        return null;
                    }
                }
            }

           
            // Deserialization errors from XmlSerializer are not caught here and reach the caller.
            var manifest = ReadManifest(xmlCatalogPath);

            // The header dates come from manifest.dateTime through Convert.ToDateTime, so a
            // malformed value throws before any component is read.
            repositoryCoreModel = ReadRepository(manifest, sourcePublishDate, sourcePublishPath);

            if (String.IsNullOrEmpty(repositoryCoreModel.RepoHeader.Name))
            {
                // The fallback name uses the local time of the import.
                repositoryCoreModel.RepoHeader.Name = string.Format("Imported Repository: {0}", DateTime.Now);
            }

            // One importer serves both component kinds; the overload is chosen by the type of
            // manifest element passed in.
            var importComponent = new ImportComponent(repositoryCoreModel);
            if (!ImporterUtilities.ArrayNullOrEmpty(manifest.SoftwareComponent))
            {
                foreach (var manifestComponent in manifest.SoftwareComponent)
                {
                    repositoryCoreModel.Components.Add(importComponent.ReadComponent(manifestComponent));
                }
                // Adds the ids of every component in the model; because the model was created
                // fresh for this call, these are exactly the components just read.
                repositoryCoreModel.RepoHeader.ComponentIds.AddRange(repositoryCoreModel.Components.Select(comp => comp.Id));
            }

            if (!ImporterUtilities.ArrayNullOrEmpty(manifest.InventoryComponent))
            {
                foreach (var manifestComponent in manifest.InventoryComponent)
                {
                    var invComponent = importComponent.ReadComponent(manifestComponent);
                    repositoryCoreModel.RepoHeader.InvComponentIds.Add(invComponent.Id);
                    // Inventory components go only into InvComponents, so bundle content matching
                    // never sees them.
                    repositoryCoreModel.InvComponents.Add(invComponent);
                }
            }

            // Must come after the component import, because ReadBundle joins bundle packages
            // against repositoryCoreModel.Components.
            var importBundle = new ImportBundle(repositoryCoreModel);
            if (!ImporterUtilities.ArrayNullOrEmpty(manifest.SoftwareBundle))
            {
                foreach (var manifestBundle in manifest.SoftwareBundle)
                {
                    repositoryCoreModel.Bundles.Add(importBundle.ReadBundle(manifestBundle));
                }
                repositoryCoreModel.RepoHeader.BundleIds.AddRange(repositoryCoreModel.Bundles.Select(bun => bun.Id));
            }

            return repositoryCoreModel;
        }

        /// <summary>
        /// Creates a fresh model with only the header filled and also stores it in the field.
        /// Location is set from the given publish path, while BaseLocation comes from the manifest.
        /// </summary>
        private RepositoryCoreModel ReadRepository(Manifest manifest, DateTime sourcePublishDate, string sourcePublishPath)
        {
            repositoryCoreModel = new RepositoryCoreModel();
            repositoryCoreModel.RepoHeader = new RepoHeaderCoreModel();
            repositoryCoreModel.RepoHeader.ReleaseId = manifest.releaseID;
            repositoryCoreModel.RepoHeader.Id = Guid.NewGuid();
            repositoryCoreModel.RepoHeader.Name = manifest.name;
            repositoryCoreModel.RepoHeader.Description = manifest.description;
            repositoryCoreModel.RepoHeader.BaseLocation = manifest.baseLocation;
            // CreationDate and ModifiedDate start equal. Convert.ToDateTime returns
            // DateTime.MinValue for a null string and throws FormatException for an unparseable
            // one.
            repositoryCoreModel.RepoHeader.CreationDate = repositoryCoreModel.RepoHeader.ModifiedDate = Convert.ToDateTime(manifest.dateTime);
            repositoryCoreModel.RepoHeader.Location = sourcePublishPath;
            return repositoryCoreModel;
        }
    }
}
