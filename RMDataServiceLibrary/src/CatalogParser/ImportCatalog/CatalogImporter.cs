/*
 * Loads a catalog, either a plain XML file or a cab holding one, into the in-memory
 * RepositoryTables. ReadCatalog finds and deserializes the manifest, adds one Repository and loads
 * existing UpdateFiles from the database. It then imports software components, inventory
 * components and bundles, in that order. Software components are deduplicated by lowercased file
 * name: the first is kept and is flagged as corrupt when a duplicate appears. Bundles come last
 * because BundleImporter links packages through the DicComponents map that component import fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using RMDataServiceLibrary.CatalogParser.Import;
using RMDataServiceLibrary.RMDatabase;
using RollingLog;
using Utilities.BRIVOVO;

namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    /// <summary>
    /// Class used to import catalog to VC Database
    /// Use ReadCatalog(catalogPath) to read the catalog file and returns populated table.
    /// </summary>
    public class CatalogImporter
    {
        /// <summary>
        /// These are the tables every importer in ReadCatalog fills; ReadCatalog returns this same
        /// instance.
        /// </summary>
        private readonly RepositoryTables repositoryTables;

        public CatalogImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }

        public Manifest ReadManifest(string catalogPath)
        {
            var serializer = new XmlSerializer(typeof(Manifest));
            // XmlResolver is null, so the reader does not fetch external resources the document
            // references; only significant whitespace is kept, and normalization is on. A missing
            // file, or XML that does not fit Manifest, throws out of this method.
            using (TextReader textReader = new StreamReader(catalogPath))
            using (var xmlReader = new XmlTextReader(textReader) { WhitespaceHandling = WhitespaceHandling.Significant, Normalization = true, XmlResolver = null })
            {
                var manifest = (Manifest)serializer.Deserialize(xmlReader);
                return manifest;
            }
        }

        /// <summary>Reads the catalog.</summary>
        /// <param name="catalogPath">The catalog path. Path can formed like "c:\Repository\catalog.cab" or "c:\Repository\catalog.xml". Function is developed to support both types.</param>
        /// <param name="sourcePublishDate"> Date when repository was published or last modified </param>
        /// <param name="sourcePublishPath">From UNC path where repository was published originally</param>
        /// <returns>memory collection of repositoryTables. This List can be used for insert into database</returns>
        public RepositoryTables ReadCatalog(string catalogPath, DateTime? sourcePublishDate, string sourcePublishPath)
        {
            var extractedCatalogPath = catalogPath;
            var catalogFile = new FileInfo(catalogPath);
            TemporaryDirectory tempFolder = null;
            // The cab check ignores the case of the extension and requires the file to exist; any
            // other path, including a missing file, goes straight to ReadManifest.
            if (catalogFile.Exists && catalogFile.Extension.ToLower() == ".cab")
            {
                tempFolder = new TemporaryDirectory();
                CabUtilities.ExtractCab(catalogPath, tempFolder);
                extractedCatalogPath = string.Format("{0}\\{1}", tempFolder.TempDirectoryString, "Catalog.xml");

                //first, try expanding the predefined catalog name
                var expandedManifestPath = new FileInfo(extractedCatalogPath);
                // The fallback name comes from the cab itself: for Repo.cab, the second candidate
                // is Repo.xml in the extracted folder. If neither file exists, the import returns
                // null before anything is added to the tables.
                if (!expandedManifestPath.Exists)
                {
                    //if catalog name is different from repository.xml attempt to find based on that name
                    extractedCatalogPath = string.Format("{0}\\{1}", tempFolder.TempDirectoryString, Path.GetFileNameWithoutExtension(catalogFile.FullName) + ".xml");
                    expandedManifestPath = new FileInfo(extractedCatalogPath);
                    if (!expandedManifestPath.Exists)
                    {
                        RollingTrace.TraceError("Catalog File Not Found In Cab: " + catalogPath);
                        return null;
                    }
                }
            } 

            var manifest = ReadManifest(extractedCatalogPath);
            // Read Repository
            var repository = ReadRepository(manifest, sourcePublishDate, sourcePublishPath);
            var repositoryId = repository.Id;
            repositoryTables.Repositories.Add(repository);
            // All existing UpdateFiles are loaded into memory before any component is read, so the
            // list is already in place for the rest of the import.
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                repositoryTables.ExistUpdateFiles = context.UpdateFiles.ToList();
            }

            // Read Components
            ComponentImporter componentImporter = new ComponentImporter(repositoryTables);
            //Dictionary If Repository Contains Same Component twice
            Dictionary<string, Component> dupComponent = new Dictionary<string, Component>();

            if (!ImporterUtilities.ArrayNullOrEmpty(manifest.SoftwareComponent))
            {
                foreach (var componentXml in manifest.SoftwareComponent)
                {
                    var component = componentImporter.ReadComponent(componentXml, repositoryId);
                    // Components are keyed by lowercased file name only, so "a\Setup.EXE" and
                    // "b/setup.exe" collide as "setup.exe".
                    var path = GetFileName(component.Path);
                    // Should never be more than one version of the component for the same path.
                    if (!repositoryTables.DicComponents.ContainsKey(path))
                    {
                        repositoryTables.Components.Add(component);
                        repositoryTables.DicComponents.Add(path, component.Id);
                    }
                    else
                    {
                        //Record Duplicate Component in Collection
                        if (!dupComponent.ContainsKey(path))
                        {
                            // Later copies are never added to Components; the first duplicate per
                            // name is kept here only as a marker for the error pass below.
                            dupComponent.Add(path, component);
                        }

                    }
                }
            }

            //Record Duplicate Error
            var dupComponentQuery = from cmp in repositoryTables.Components
                                    where dupComponent.ContainsKey(GetFileName(cmp.Path))
                                    select cmp;

            // The error pass queries Components, not the discarded copies, so each CorruptObject
            // points at a component that was kept for a duplicated name; no records are made for
            // the copies themselves.
            var dupNameGrouped = dupComponentQuery.ToLookup(cmp => GetFileName(cmp.Path), cmp => cmp);

            foreach (var group in dupNameGrouped)
            {
                foreach (var component in group)
                {
                    RecordComponentDuplicateError(component);
                }
            }
            //Read Inventory Components
            if (!ImporterUtilities.ArrayNullOrEmpty(manifest.InventoryComponent))
            {
                foreach (var invComponent in manifest.InventoryComponent)
                {
                    // Inventory components are added as they are read, without the file-name
                    // duplicate check and without entries in DicComponents, so bundles cannot link
                    // to them.
                    repositoryTables.InvComponents.Add(componentImporter.ReadComponent(invComponent, repositoryId));
                }
            }

            // Read Bundle
            BundleImporter bundleImporter = new BundleImporter(repositoryTables);

            if (!ImporterUtilities.ArrayNullOrEmpty(manifest.SoftwareBundle))
            {
                foreach (var bundleXml in manifest.SoftwareBundle)
                {
                    repositoryTables.Bundles.Add(bundleImporter.ReadBundle(bundleXml, repositoryId));
                }
            }
            

            
            return repositoryTables;
        }

        /// <summary>
        /// Flags a component that was found more than once, with its repository as parent.
        /// </summary>
        private void RecordComponentDuplicateError(Component component)
        {
            string reason = string.Format("Component: {0} was found multiple times in the catalog.", component.Path);
            CorruptObject corruptObject = new CorruptObject
            {
                Id = Guid.NewGuid(),
                ObjectId = component.Id,
                ObjectType = "Component",
                ParentId = component.Repository_Id,
                ParentType = "Repository",
                Repository_Id = component.Repository_Id,
                Reason = reason
            };
            repositoryTables.CorruptObjects.Add(corruptObject);
        }

        private Repository ReadRepository(Manifest manifest, DateTime? sourcePublishDate, string sourcePublishPath)
        {
            var repository = new Repository();
            repository.ReleaseId = manifest.releaseID;
            repository.Id = Guid.NewGuid();
            if (!string.IsNullOrEmpty(manifest.name))
            {
                repository.Name = manifest.name;
                //check for that repository name which is already exist in database
                using (RM15DatabaseEntities databaseContext = DatabaseSetup.CreateContext())
                {
                    var existingRepostories = databaseContext.Repositories.ToList();

                    // Names are compared case-insensitively against every repository in the
                    // database. On a clash, the current local time is appended, giving the
                    // manifest name followed by " - Imported Repository: " and the time.
                    var tempRepository = existingRepostories.FirstOrDefault(existingRepository => existingRepository.Name.ToUpper() == manifest.name.ToUpper());

                    if (tempRepository!= null)
                    {
                        repository.Name = manifest.name + string.Format(" - Imported Repository: {0}", DateTime.Now);
                    }
                }
            }
            else
            {
                // Without a manifest name, the repository is named from the current time alone.
                repository.Name = string.Format("Imported Repository: {0}", DateTime.Now);
            }
            repository.Description = manifest.description;
            repository.BaseLocation = manifest.baseLocation;
            // Convert.ToDateTime throws on an unparsable dateTime, which ends the whole import,
            // while a null value gives DateTime.MinValue; creation and modified dates start out
            // equal.
            repository.CreationDate = repository.ModifiedDate = Convert.ToDateTime(manifest.dateTime);
            repository.ImportDate = DateTime.Now;
            repository.PublishDate = sourcePublishDate;
            repository.Location = sourcePublishPath;
            return repository;
        }

        /// <summary>
        /// Returns the lowercased text after the last backslash or slash: "C:\Repo\Sub/Tool.EXE"
        /// gives "tool.exe", and a path with no separator is lowercased whole.
        /// </summary>
        private static string GetFileName(string path)
        {
            char[] delims = new[] { '\\', '/' };
            int newIndex = path.LastIndexOfAny(delims);
            newIndex = newIndex == -1 ? 0 : newIndex + 1;
            path = path.Substring(newIndex).ToLower();
            return path;
        }
    }
}
