using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.RMDataStructure;
using Xunit;

namespace RMDataServiceLibrary.Tests
{
    public class DataServiceApiTests
    {
        /// <summary>
        /// A bundle read through the API gets its OS type from the vendor of its first OS, its
        /// generation and brand from its systems' model names, and its author from its release id.
        /// The repository's bundles, systems and bundle OSes are put in the caches the converter
        /// reads first, so no database is opened.
        /// </summary>
        [Theory]
        [InlineData("Microsoft", "PE:R720|PE:R620", "R7", "Windows", "00012G", "PowerEdge", "TORRITIX")]
        [InlineData("Red Hat", "PE:R720|PE:R610", "ABC", "Linux", "Mixed (12G,11G)", "PowerEdge", "User")]
        [InlineData("Microsoft", "OP:7010", "PH0A1_WIN", "Windows", "OP", "OptiPlex", "TORRITIX")]
        [InlineData(null, "", "XYZ", "Any", "None", "None", "User")]
        public void GetBundleDerivesOsTypeGenerationBrandAndAuthor(string osVendor, string systems, string releaseId,
            string osType, string generation, string brand, string author)
        {
            Guid repositoryId = Guid.NewGuid();
            var systemModels = systems.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Split(':'))
                .Select(s => new SystemCoreModel
                                 {
                                     Id = Guid.NewGuid(),
                                     BrandPrefix = s[0],
                                     BrandName = s[0] == "PE" ? "PowerEdge" : "OptiPlex",
                                     BrandKey = "1",
                                     ModelName = s[1]
                                 }).ToList();
            var bundleOses = new List<BundleOsCoreModel>();
            if (osVendor != null)
            {
                bundleOses.Add(new BundleOsCoreModel { Id = Guid.NewGuid(), OsCode = "WIN", OsVendor = osVendor, OsName = osVendor + " OS" });
            }
            var bundle = new BundleCoreModel
                             {
                                 Id = Guid.NewGuid(),
                                 Name = "Bundle",
                                 ReleaseId = releaseId,
                                 SystemIds = systemModels.Select(s => s.Id).ToList(),
                                 SupportedOsIds = bundleOses.Select(os => os.Id).ToList()
                             };
            RMDatabaseCache.Instance.GetBundles(repositoryId).Add(bundle);
            SeedConverterCache("_dicSystemCoreModels", repositoryId, systemModels);
            SeedConverterCache("_dicBundleOsCoreModels", repositoryId, bundleOses);

            BundleApiData bundleApiData = DataServiceApi.Instance.GetBundle(repositoryId, bundle.Id);

            Assert.Equal(osType, bundleApiData.OsType);
            Assert.Equal(generation, bundleApiData.Generation);
            Assert.Equal(brand, bundleApiData.Brand);
            Assert.Equal(author, bundleApiData.Author);
            Assert.Equal(bundleOses.Select(os => os.OsName), bundleApiData.OsTypeIds.Select(pair => pair.Value));
            Assert.Equal(systemModels.Select(s => s.ModelName), bundleApiData.PlatformIds.Select(pair => pair.Value));
        }

        /// <summary>
        /// The publish date of a catalog file is its last write time to the minute, the value the
        /// source check compares with the stored one; a missing file gives MinValue, which the check
        /// treats as "no newer catalog".
        /// </summary>
        [Fact]
        public void SourcePublishDateIsTheCatalogFileTimeToTheMinute()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string catalogPath = Path.Combine(folder, "Catalog.xml");
                File.WriteAllText(catalogPath, "<Manifest />");
                File.SetLastWriteTime(catalogPath, new DateTime(2020, 3, 5, 10, 42, 37));

                Assert.Equal(new DateTime(2020, 3, 5, 10, 42, 0), DataServiceApi.Instance.GetSourcePublishDate(catalogPath));

                File.SetLastWriteTime(catalogPath, new DateTime(2021, 1, 2, 8, 15, 59));
                Assert.Equal(new DateTime(2021, 1, 2, 8, 15, 0), DataServiceApi.Instance.GetSourcePublishDate(catalogPath));

                Assert.Equal(DateTime.MinValue, DataServiceApi.Instance.GetSourcePublishDate(Path.Combine(folder, "Missing.xml")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private static void SeedConverterCache<T>(string fieldName, Guid repositoryId, List<T> values)
        {
            var cache = (Dictionary<Guid, List<T>>)typeof(ConvertBundle2CoreModel)
                .GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            lock (cache)
            {
                cache[repositoryId] = values;
            }
        }
    }
}
