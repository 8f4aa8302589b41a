/*
 * Turns bundle records read from the database into API objects, filling OS, platform, generation,
 * brand and author fields. Each public entry point reads bundles through ReadDbBundle and passes
 * each one through MapCoreModel2ApiData. That mapper first loads every system and bundle OS of the
 * repository into two static per-repository caches, which the lookup helpers then search. On a
 * cache miss a helper reads the single record and appends it when found, so the caches grow but
 * are not cleared here.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using RMDataServiceLibrary.RMDataStructure;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.DataServiceAPIDataObjects;

namespace RMDataServiceLibrary.DataServiceAPI
{
    public class ConvertBundle2CoreModel
    {

        /// <summary>
        /// Reads all bundles of the repository and maps each in read order; a null entry from the
        /// read maps to null in the result.
        /// </summary>
        public static List<BundleApiData> GetBundleAllApiData(Guid repositoryId)
        {
            ReadDbBundle readDbBundle = new ReadDbBundle();
            List<BundleCoreModel> lstBundleCoreModel = readDbBundle.ReadAllBundles(repositoryId);
            List<BundleApiData> lstBundleApiData = lstBundleCoreModel.Select(bundle => MapCoreModel2ApiData(bundle, repositoryId)).ToList();
            return lstBundleApiData;
        }

        /// <summary>
        /// Reads only the requested bundle ids, then maps them as GetBundleAllApiData does.
        /// </summary>
        public static List<BundleApiData> GetComponentBundlesApiData(List<Guid> bundleIds, Guid repositoryId)
        {
            ReadDbBundle readDbBundle = new ReadDbBundle();
            List<BundleCoreModel> lstBundleCoreModel = readDbBundle.ReadBundles(repositoryId, bundleIds);
            List<BundleApiData> lstBundleApiData = lstBundleCoreModel.Select(bundle => MapCoreModel2ApiData(bundle, repositoryId)).ToList();
            return lstBundleApiData;
        }

        /// <summary>
        /// Returns null when the read yields null, because the mapper returns null for a null
        /// input.
        /// </summary>
        public static BundleApiData GetBundleApiData(Guid bundleId, Guid repositoryId)
        {
            ReadDbBundle readDbBundle = new ReadDbBundle();
            BundleCoreModel bundleCoreModel = readDbBundle.ReadSingleBundle(repositoryId, bundleId);
            return MapCoreModel2ApiData(bundleCoreModel, repositoryId);
        }

        /// <summary>
        /// Caches keyed by repository id, shared across calls and threads. Each dictionary is its
        /// own lock, and the lists inside are also changed only under that lock.
        /// </summary>
        static Dictionary<Guid, List<SystemCoreModel>> _dicSystemCoreModels = new Dictionary<Guid, List<SystemCoreModel>>();
        static Dictionary<Guid, List<BundleOsCoreModel>> _dicBundleOsCoreModels = new Dictionary<Guid, List<BundleOsCoreModel>>();

        /// <summary>
        /// The cache fill must run before any helper below, since they index the dictionaries by
        /// repositoryId directly.
        /// </summary>
        private static BundleApiData MapCoreModel2ApiData(BundleCoreModel bundleCoreModel, Guid repositoryId)
        {
            if (bundleCoreModel == null)
            {
                return null;
            }
            // The check and the add sit in one lock, so two first calls for the same repository
            // cannot both add the key.
            lock (_dicSystemCoreModels)
            {
                if (!_dicSystemCoreModels.ContainsKey(repositoryId))
                {
                    ReadDbSystem readDbSystem = new ReadDbSystem();
                    _dicSystemCoreModels.Add(repositoryId, readDbSystem.ReadAllSystems(repositoryId));
                }
            }
            lock (_dicBundleOsCoreModels)
            {
                if (!_dicBundleOsCoreModels.ContainsKey(repositoryId))
                {
                    ReadDbBundeOs readDbBundeOs = new ReadDbBundeOs();
                    _dicBundleOsCoreModels.Add(repositoryId, readDbBundeOs.ReadAllBundleOses(repositoryId));
                }
            }

            BundleApiData bundleApiData = new BundleApiData();
            bundleApiData.Description = bundleCoreModel.Description;
            bundleApiData.Id = bundleCoreModel.Id;
            bundleApiData.Name = bundleCoreModel.Name;
            bundleApiData.VendorVersion = bundleCoreModel.VendorVersion;
            bundleApiData.BundlePath = bundleCoreModel.Path;
            bundleApiData.BundleDateTime = bundleCoreModel.AddedDate;
            bundleApiData.ReleaseId = bundleCoreModel.ReleaseId;
            bundleApiData.Size = bundleCoreModel.Size;
            bundleApiData.Category = bundleCoreModel.Category;
            bundleApiData.CategoryId = bundleCoreModel.CategoryId;
            if (bundleCoreModel.SupportedOsIds != null)
            {
                if (bundleCoreModel.SupportedOsIds.Count > 0)
                {
                    bundleApiData.OsTypeIds = new List<PairApiData>();
                    lock (_dicBundleOsCoreModels)
                    {
                        // The join keeps only ids that exist in the cached OS list and follows
                        // that list's order. Ids with no cached match are left out, so OsTypeIds
                        // can be shorter than SupportedOsIds.
                        bundleApiData.OsTypeIds.AddRange(_dicBundleOsCoreModels[repositoryId].Join(bundleCoreModel.SupportedOsIds, osCoreModel => osCoreModel.Id, supportedOsId => supportedOsId, (osCoreModel, supportedOsId) => new PairApiData { Id = osCoreModel.Id, Value = osCoreModel.OsName }));
                    }
                    // Only the first supported OS decides OsType: the matching vendor literal
                    // gives the one OS name, and any other vendor, including an empty one from the
                    // placeholder, gives the other.
                    var vendor = GetBundleOsVendor(repositoryId, bundleCoreModel.SupportedOsIds[0]);
                    if (vendor == "Microsoft")
                    {
                        bundleApiData.OsType = "Windows";
                    }
                    else
                    {
                        bundleApiData.OsType = "Linux";
                    }
                    bundleApiData.OsTypeId = bundleCoreModel.SupportedOsIds[0];
                }
                else
                {
                    // A null list and an empty list get the same result: no OS pairs and "Any".
                    // OsTypeId keeps its default in both cases.
                    bundleApiData.OsTypeIds = new List<PairApiData>();
                    bundleApiData.OsType = "Any";
                }
            }
            else
            {
                bundleApiData.OsTypeIds = new List<PairApiData>();
                bundleApiData.OsType = "Any";
            }
            // Gets one entry per system id, in order; an unknown id comes back as a placeholder
            // with empty names, so it still counts here.
            List<SystemCoreModel> lstPlatforms = GetPlatforms(repositoryId, bundleCoreModel.SystemIds);
            bundleApiData.PlatformIds = new List<PairApiData>();
            if (lstPlatforms.Count > 0)
            {
                bundleApiData.PlatformIds.AddRange(lstPlatforms.Select(systemCoreModel => new PairApiData { Id = systemCoreModel.Id, Value = systemCoreModel.ModelName }));
            }
            bundleApiData.ComponentIds = bundleCoreModel.ComponentIds;

            if (lstPlatforms.Count == 0)
            {
                bundleApiData.Generation = "None";
                bundleApiData.Brand = "None";
            }
            else
            {
                bundleApiData.Generation = GetGenerationString(lstPlatforms);
                // A single generation such as "00014G" ends with "G", and a mixed one such as
                // "Mixed (13G,14G)" ends with "G)". Either gets the fixed brand literal; otherwise
                // several platforms give "Mixed" and one gives its own BrandName.
                if (bundleApiData.Generation.EndsWith("G") || bundleApiData.Generation.EndsWith("G)"))
                {
                    bundleApiData.Brand = "PowerEdge";
                }
                else
                {
                    bundleApiData.Brand = lstPlatforms.Count > 1 ? "Mixed" : lstPlatforms[0].BrandName;
                }
            }

            // IsMatch is not anchored, so a match anywhere counts. For example, "R21" or "xPH5"
            // matches because of an R followed by a digit or a PH, while "abc" does not.
            Regex regex = new Regex(@"PH[0-9,A-Z]*.*|PH[0-9,A-Z]*_WIN.*|PH[0-9,A-Z]*_LIN.*|[rR][0-9][0-9]*");
            if (regex.IsMatch(bundleCoreModel.ReleaseId))
            {
                bundleApiData.Author = "TORRITIX";
            }
            else
            {
                bundleApiData.Author = "User";
            }
            return bundleApiData;
        }

        /// <summary>
        /// Builds a list of generation labels. Non-"PE" prefixes are added as they are, and repeats
        /// are allowed. "PE" systems are turned into generations such as "14G" with duplicates
        /// removed, and a "PE" prefix is used when the generation is unknown.
        /// </summary>
        private static string GetGenerationString(List<SystemCoreModel> lstSystemCoreModel)
        {
            ArrayList generation = new ArrayList();
            string finalString = string.Empty;
            foreach (SystemCoreModel model in lstSystemCoreModel)
            {
                if (!(model.BrandPrefix == "PE"))
                {

                    generation.Add(model.BrandPrefix);
                }
                else
                {
                    string powerGeneration = GetPowerEdgeGeneration(model.BrandName, model.ModelName);
                    if (powerGeneration == "unknown")
                        powerGeneration = model.BrandPrefix;
                    if (!generation.Contains(powerGeneration))
                    {
                        generation.Add(powerGeneration);
                    }
                }
            }

            switch (generation.Count)
            {
                case 0:
                    finalString = "Unknown";
                    break;
                case 1:
                    // A lone generation ending in "G" is zero-padded to at least six characters:
                    // "14G" becomes "00014G". Other lone labels pass through unchanged.
                    if (generation[0].ToString().EndsWith("G"))
                    {
                        int maxLength = Math.Max(6, generation[0].ToString().Length);
                        finalString = generation[0].ToString().PadLeft(maxLength, '0');
                    }
                    else
                    {
                        finalString = generation[0].ToString();
                    }
                    break;
                case 2:
                    // With exactly two labels, insertion order is kept; for example, systems
                    // giving 14G then 13G produce "Mixed (14G,13G)".
                    finalString = string.Format("Mixed ({0},{1})", generation[0], generation[1]);
                    break;
                default:
                    // Padding to four characters lets a string sort follow numeric order:
                    // "9G"→"009G" sorts before "13G"→"013G". After sorting, the ends are trimmed
                    // back, so {14G, 9G, 13G} gives "Mixed (9G~14G)".
                    for (int i = 0; i < generation.Count; i++)
                    {
                        generation[i] = generation[i].ToString().PadLeft(4, '0');
                    }
                    generation.Sort();
                    string generationFinalString = "Mixed ({0}~{1})";
                    string firstGeneration = generation[0].ToString().TrimStart('0');
                    finalString = string.Format(generationFinalString, firstGeneration, generation[generation.Count - 1].ToString().TrimStart('0'));
                    break;
            }

            return finalString;
        }

        /// <summary>
        /// Derives a generation from the model text and returns "unknown" for any brand other than
        /// the one literal checked, compared in upper case.
        /// </summary>
        private static string GetPowerEdgeGeneration(string Brand, string model)
        {
            model = model.ToUpperInvariant();
            if (!(Brand.ToUpper() == "POWEREDGE"))
            {
                return "unknown";
            }

            // Normalises "SC" models before parsing. Text after a '/' is dropped, a trailing "SC"
            // is cut at the first 'S' ("1600SC"→"1600"), and a leading "SC" is stripped
            // ("SC1430"→"1430").
            if (Brand.ToUpper() == "POWEREDGE" && (model.Contains("SC")))
            {
                if (model.Contains('/'))
                {
                    model = model.Substring(0, model.IndexOf('/')).TrimEnd();
                }

                if (model.EndsWith("SC"))
                {
                    model = model.Substring(0, model.IndexOf('S'));
                }

                if (model.StartsWith("SC"))
                {
                    model = model.Substring(2, model.Length - 2);
                }
            }
            //T/M/R
            if (model.Length > 3 && (model[0].Equals('T') || model[0].Equals('R') || model[0].Equals('M')) && Char.IsDigit(model[1]) && char.IsDigit(model[2]) && char.IsDigit(model[3]))
            {
                int gen = 0;
                // For letter-plus-three-digit models, the second digit plus 10 is the generation:
                // "R740" reads '4' and gives "14G", and "T630" gives "13G".
                if (int.TryParse(model[2].ToString(), out gen))
                {
                    return string.Format("{0}G", (10 + gen).ToString());
                }
                else
                {
                    return "unknown";
                }
            }
            else
            {
                int gen = 0;
                // Other models use the second character as the generation, so "2950" gives "9G".
                // Models shorter than four characters use the first character instead, so "830"
                // gives "8G". A zero result, or a non-digit where a digit is read, gives
                // "unknown".
                if (!Int32.TryParse(model[1].ToString(), out gen))
                {
                    return "unknown";
                }

                if (model.Length < 4)
                {
                    if (!Int32.TryParse(model[0].ToString(), out gen))
                    {
                        return "unknown";
                    }
                }

                if (gen == 0)
                {
                    return "unknown";
                }

                return string.Format("{0}G", gen.ToString());
            }
        }

        /// <summary>
        /// GetBundleOsCode, GetBundleOsVendor and GetBundleOsName share one lookup pattern. They
        /// search the repository's cached OS list, then fall back to a single-record read that is
        /// cached if found. When that read finds nothing, they return a field of an uncached
        /// placeholder, which is an empty string.
        /// </summary>
        private static string GetBundleOsCode(Guid repositoryId, Guid bundlOsId)
        {
            BundleOsCoreModel bundleOsCoreModel;
            lock (_dicBundleOsCoreModels)
            {
                // Indexing by repositoryId requires MapCoreModel2ApiData to have filled this
                // repository's entry first, or the indexer throws.
                bundleOsCoreModel = _dicBundleOsCoreModels[repositoryId].FirstOrDefault(cat => cat.Id == bundlOsId);
                if (bundleOsCoreModel == null)
                {
                    ReadDbBundeOs readDbBundeOs = new ReadDbBundeOs();
                    bundleOsCoreModel = readDbBundeOs.ReadSingleBundleOs(bundlOsId);
                    if (bundleOsCoreModel == null)
                    {
                        bundleOsCoreModel = new BundleOsCoreModel { Id = bundlOsId, OsCode = "", OsName = "", OsVendor = "" };
                    }
                    else
                    {
                        _dicBundleOsCoreModels[repositoryId].Add(bundleOsCoreModel);
                    }
                }
            }
            return bundleOsCoreModel.OsCode;
        }

        private static string GetBundleOsVendor(Guid repositoryId, Guid bundlOsId)
        {
            BundleOsCoreModel bundleOsCoreModel;
            lock (_dicBundleOsCoreModels)
            {
                bundleOsCoreModel = _dicBundleOsCoreModels[repositoryId].FirstOrDefault(cat => cat.Id == bundlOsId);
                if (bundleOsCoreModel == null)
                {
                    ReadDbBundeOs readDbBundeOs = new ReadDbBundeOs();
                    bundleOsCoreModel = readDbBundeOs.ReadSingleBundleOs(bundlOsId);
                    if (bundleOsCoreModel == null)
                    {
                        bundleOsCoreModel = new BundleOsCoreModel { Id = bundlOsId, OsCode = "", OsName = "", OsVendor = "" };
                    }
                    else
                    {
                        _dicBundleOsCoreModels[repositoryId].Add(bundleOsCoreModel);
                    }
                }
            }
            return bundleOsCoreModel.OsVendor;
        }

        private static string GetBundleOsName(Guid repositoryId, Guid bundleOSId)
        {
            BundleOsCoreModel bundleOsCoreModel;
            lock (_dicBundleOsCoreModels)
            {
                bundleOsCoreModel = _dicBundleOsCoreModels[repositoryId].FirstOrDefault(cat => cat.Id == bundleOSId);
                if (bundleOsCoreModel == null)
                {
                    ReadDbBundeOs readDbBundeOs = new ReadDbBundeOs();
                    bundleOsCoreModel = readDbBundeOs.ReadSingleBundleOs(bundleOSId);
                    if (bundleOsCoreModel == null)
                    {
                        bundleOsCoreModel = new BundleOsCoreModel { Id = bundleOSId, OsCode = "", OsName = "", OsVendor = "" };
                    }
                    else
                    {
                        _dicBundleOsCoreModels[repositoryId].Add(bundleOsCoreModel);
                    }
                }
            }
            return bundleOsCoreModel.OsName;
        }

        /// <summary>
        /// Holds the system cache lock for the whole loop, so database reads for missing ids also
        /// happen under it.
        /// </summary>
        private static List<SystemCoreModel> GetPlatforms(Guid repositoryId, List<Guid> lstSystemIds)
        {
            List<SystemCoreModel> lstPlatform = new List<SystemCoreModel>();
            SystemCoreModel platform;
            lock (_dicSystemCoreModels)
            {
                foreach (var systemId in lstSystemIds)
                {
                    platform = _dicSystemCoreModels[repositoryId].FirstOrDefault(cat => cat.Id == systemId);
                    if (platform == null)
                    {
                        ReadDbSystem readDbSystem = new ReadDbSystem();
                        platform = readDbSystem.ReadSingleSystem(repositoryId, systemId);
                        if (platform == null)
                        {
                            // The placeholder is not cached, so a later call with the same id
                            // reads the database again.
                            platform = new SystemCoreModel { Id = systemId, BrandKey = "", BrandName = "", BrandPrefix = "", ModelName = "" };
                        }
                        else
                        {
                            _dicSystemCoreModels[repositoryId].Add(platform);
                        }
                    }
                    lstPlatform.Add(platform);
                }
            }
            return lstPlatform;
        }
    }

}
