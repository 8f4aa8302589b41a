/*
 * Looks up a system's brand key, prefix and system id from its brand and model names, trying
 * several sources in order. The order is a local support-file lookup by full system name, the
 * downloaded and signature-checked catalog, the BIOS package at the given link, and finally the
 * repository's system-name database. A hit from any source after the first is saved under the full
 * system name, so a later call with that name is answered by the first lookup. Catalog and package
 * results both go through FindMatchingBrand, and only the package search allows the single-model
 * fallback.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDatabase;
using RollingLog;
using RMDataServiceLibrary.RMDatabase.Create;

namespace RMCoreLibrary.RMCore
{
    public class ModelInfo
    {
        /// <summary>
        /// Returns the first match in the source order described above, or null when no source
        /// knows the system. An empty biosFileLink skips the package step entirely.
        /// </summary>
        public SystemCoreModel GetModelInfo(string fullSystemName, string BrandName, string ModelName, string biosFileLink)
        {
            ReadDbSupportFileSystems dbSupportFile = new ReadDbSupportFileSystems();
            SystemCoreModel system = dbSupportFile.ReadSupportSystem(fullSystemName);
            if (system != null)
                return system;

            // Look in the current catalog
            system = GetMatchingCatalogModels(BrandName, ModelName);
            if (system != null)
            {
                CreateDbSupportFileSystem.SaveSystem(fullSystemName, system);
                return system;
            }

            if (!string.IsNullOrEmpty(biosFileLink))
            {
                // Get the BIOS component from the Catalog and see if the id is there
                system = GetSystemIdFromBiosDUP(biosFileLink, BrandName, ModelName);
                if (system != null)
                {
                    CreateDbSupportFileSystem.SaveSystem(fullSystemName, system);
                    return system;
                }
            }
            
            // Look in the repository Systems Names database
            ReadDbSystem dbSystem = new ReadDbSystem();
            system = dbSystem.ReadSystem(BrandName, ModelName);

            if (system != null)
            {
                CreateDbSupportFileSystem.SaveSystem(fullSystemName, system);
                return system;
            }

            return null;
        }

        /// <summary>
        /// Downloads the catalog cab into a temporary directory and checks that it exists and
        /// passes the signature check. It then extracts the cab and reads the manifest. Bundle
        /// target systems are searched before component supported systems, so a bundle match wins
        /// even if a component also matches. Names must match exactly, without the fallback. Any
        /// exception is logged as a warning and yields null, so GetModelInfo moves on to the next
        /// source.
        /// </summary>
        private SystemCoreModel GetMatchingCatalogModels(string brandName, string modelName)
        {
            try
            {
                using (Utilities.BRIVOVO.TemporaryDirectory tempDir = new Utilities.BRIVOVO.TemporaryDirectory())
                {
                    String fileName;
                    // The mode setting is compared case-insensitively and chooses the cab.
                    // "Server" or "server" downloads Catalog.cab from the server URL; any other
                    // mode downloads CatalogPC.cab.
                    bool isServer = (RepositoryManager.Utilities.Utility.RMMode.ToLower() == "server" ? true : false);
                    String path = tempDir.TempDirectoryString;
                    fileName = path + System.IO.Path.DirectorySeparatorChar + (isServer == true ? "Catalog.cab" : "CatalogPC.cab");

                    System.Net.WebClient fileDownloader = new System.Net.WebClient();
                    fileDownloader.Proxy = DownloadManager.Proxy.WebProxy;
                    if (isServer == true)
                        fileDownloader.DownloadFile("http://ftp.vendor.example/catalog/catalog.cab", fileName);
                    else
                        fileDownloader.DownloadFile("http://ftp.vendor.example/catalog/catalogpc.cab", fileName);

                    if (!System.IO.File.Exists(fileName))
                    {
                        RollingTrace.TraceError("Temporary Catalog download failed");
                        return null;
                    }

                    // Nothing is extracted or parsed unless the downloaded cab passes
                    // verification; a failed check logs an error and returns null.
                    if (!new ObteRel.Secure().Verify(fileName))
                    {
                        RollingTrace.TraceError("Temporary Catalog signature check failed");
                        return null;
                    }

                    using (Utilities.BRIVOVO.TemporaryDirectory extractTempDir = new Utilities.BRIVOVO.TemporaryDirectory())
                    {
                        System.IO.FileInfo downloadedFile = new System.IO.FileInfo(fileName);
                        if (downloadedFile.Exists)
                        {
                            Utilities.BRIVOVO.CabUtilities.ExtractCab(fileName, extractTempDir);

                            // Catalog.xml is tried first. If it is absent, the xml name is taken
                            // from the cab's own name, so CatalogPC.cab gives CatalogPC.xml. If
                            // neither exists, the method returns null.
                            String catalogFileName = String.Format("{0}\\{1}", extractTempDir.TempDirectoryString, "Catalog.xml");
                            System.IO.FileInfo xmlFileInfo = new System.IO.FileInfo(catalogFileName);

                            if (!xmlFileInfo.Exists)
                            {
                                // Construct catalog file name as CatalogPC.xml
                                catalogFileName = String.Format("{0}\\{1}", extractTempDir.TempDirectoryString,
                                    System.IO.Path.GetFileNameWithoutExtension(downloadedFile.FullName) + ".xml");
                                xmlFileInfo = new System.IO.FileInfo(catalogFileName);

                                if (!xmlFileInfo.Exists)
                                {
                                    RollingTrace.TraceError("Catalog File Not Found In Cab: " + fileName);
                                    return null;
                                }
                            }

                            // A fresh table set is created only so the importer can be built; the
                            // code here uses only the manifest it reads.
                            RepositoryTables tables = new RepositoryTables();
                            RMDataServiceLibrary.CatalogParser.ImportCatalog.CatalogImporter importer = new RMDataServiceLibrary.CatalogParser.ImportCatalog.CatalogImporter(tables);
                            RMDataServiceLibrary.CatalogParser.Manifest manifest = importer.ReadManifest(catalogFileName);

                            if (!ArrayNullOrEmpty(manifest.SoftwareBundle))
                            {
                                foreach (RMDataServiceLibrary.CatalogParser.ManifestSoftwareBundle softBundle in manifest.SoftwareBundle)
                                {
                                    if (!ArrayNullOrEmpty(softBundle.TargetSystems))
                                    {
                                        foreach (RMDataServiceLibrary.CatalogParser.ManifestSoftwareBundleTargetSystems system in softBundle.TargetSystems)
                                        {
                                            SystemCoreModel matchingSystem = FindMatchingBrand(system.Brand, brandName, modelName, false);
                                            if (matchingSystem != null)
                                                return matchingSystem;
                                        }
                                    }
                                }
                            }

                            if (!ArrayNullOrEmpty(manifest.SoftwareComponent))
                            {
                                foreach (RMDataServiceLibrary.CatalogParser.ManifestSoftwareComponent softComponent in manifest.SoftwareComponent)
                                {
                                    if (!ArrayNullOrEmpty(softComponent.SupportedSystems))
                                    {
                                        foreach (RMDataServiceLibrary.CatalogParser.ManifestSoftwareComponentSupportedSystems system in softComponent.SupportedSystems)
                                        {
                                            SystemCoreModel matchingSystem = FindMatchingBrand(system.Brand, brandName, modelName, false);
                                            if (matchingSystem != null)
                                                return matchingSystem;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                RollingTrace.TraceWarning("Catalog search failed with exception: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Treats null and zero-length arrays alike, so the manifest arrays can be tested with one
        /// call before iterating.
        /// </summary>
        internal static bool ArrayNullOrEmpty(Array array)
        {
            if (array == null)
                return true;

            return array.Length == 0;
        }
    
        /// <summary>
        /// Walks the brands in order, and each brand's models in order. For each model it takes the
        /// first display value of the brand and of the model, or an empty string when there is
        /// none. It returns a new SystemCoreModel when both values equal the requested names under
        /// the current culture, ignoring case. For example, brand display "Alpha" with model
        /// display "X1" matches a request for "alpha" and "x1". Returns null for a null or empty
        /// brands array, or when nothing matches.
        /// </summary>
        internal static SystemCoreModel FindMatchingBrand(RMDataServiceLibrary.CatalogParser.Brand[] brands, string brandName, string modelName, bool ignoreNameMatch)
        {
            if (!ArrayNullOrEmpty(brands))
            {
                foreach (RMDataServiceLibrary.CatalogParser.Brand brand in brands)
                {
                    foreach (RMDataServiceLibrary.CatalogParser.BrandModel model in brand.Model)
                    {
                        // Reset for every model, so a missing display never carries over the
                        // previous model's name and an empty name matches only an empty request.
                        string brandNameFromCat = string.Empty;
                        string modelNameFromCat = string.Empty;

                        if (!ArrayNullOrEmpty(brand.Display))
                            brandNameFromCat = brand.Display[0].Value;

                        if (!ArrayNullOrEmpty(model.Display))
                            modelNameFromCat = model.Display[0].Value;

                        if (StringComparer.CurrentCultureIgnoreCase.Equals(brandNameFromCat, brandName) &&
                            StringComparer.CurrentCultureIgnoreCase.Equals(modelNameFromCat, modelName))
                        {
                            return new SystemCoreModel
                            {
                                BrandKey = brand.key,
                                BrandPrefix = brand.prefix,
                                SystemId = model.systemID,
                                BrandName = brandNameFromCat,
                                ModelName = modelNameFromCat
                            } ;
                        }
                    }

                    // There will be some cases where the model is found matches to a single system even though the Brand and Model fields
                    // don't match.
                    if (brand.Model.Count() == 1 && ignoreNameMatch)
                    {
                        return new SystemCoreModel
                            {
                                BrandKey = brand.key,
                                BrandPrefix = brand.prefix,
                                SystemId = brand.Model[0].systemID,
                                BrandName = brand.Display[0].Value,
                                ModelName = brand.Model[0].Display[0].Value
                            };
                    }
                }
            }
            
            return null;
        }

        /// <summary>
        /// Downloads the package into a temporary directory under its own file name and reads the
        /// package xml path from it. A failed download or a null path gives null. The xml is
        /// deserialized as a manifest, with DTDs ignored and no resolver, so no external resources
        /// are fetched while parsing.
        /// </summary>
        private SystemCoreModel GetSystemIdFromBiosDUP(string biosFileLink, string brandName, string modelName)
        {
            if (!string.IsNullOrEmpty(biosFileLink))
            {
                using (Utilities.BRIVOVO.TemporaryDirectory tempDir = new Utilities.BRIVOVO.TemporaryDirectory())
                {
                    String tempDirPathAndFile;
                    String path = tempDir.TempDirectoryString;
                    tempDirPathAndFile = path + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(biosFileLink);

                    DownloadManager.Downloader bioslinkdownload = new DownloadManager.Downloader();
                    DownloadManager.Token biosToken = bioslinkdownload.DownloadFile(biosFileLink, tempDirPathAndFile);

                    if (biosToken.Result == DownloadManager.Result.Success)
                    {
                        Writers.DUPAddition package = new Writers.DUPAddition();
                        string fileName = package.ReadPackageXml(tempDirPathAndFile, tempDir);
                        if (fileName == null)
                            return null;

                        using (System.IO.StreamReader sr = new System.IO.StreamReader(fileName))
                        using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(sr, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Ignore, XmlResolver = null }))
                        {
                            System.Xml.Serialization.XmlSerializer reader = new System.Xml.Serialization.XmlSerializer(typeof(RMDataServiceLibrary.CatalogParser.Manifest));
                            RMDataServiceLibrary.CatalogParser.Manifest manifest = (RMDataServiceLibrary.CatalogParser.Manifest)reader.Deserialize(xmlReader);

                            if (manifest != null)
                            {
                                // Only the first software component is examined, and its supported
                                // systems are matched with ignoreNameMatch on, so a brand with a
                                // single model matches even when the names differ.
                                RMDataServiceLibrary.CatalogParser.ManifestSoftwareComponent biosComponent = manifest.SoftwareComponent.FirstOrDefault();
                                if (biosComponent != null && !ArrayNullOrEmpty(biosComponent.SupportedSystems))
                                {
                                    foreach (RMDataServiceLibrary.CatalogParser.ManifestSoftwareComponentSupportedSystems system in biosComponent.SupportedSystems)
                                    {
                                        SystemCoreModel matchingSystem = FindMatchingBrand(system.Brand, brandName, modelName, true);
                                        if (matchingSystem != null)
                                            return matchingSystem;
                                    }
                                }
                            }


                        }
                    }

                }
            }

            return null;
        }
    }
}
