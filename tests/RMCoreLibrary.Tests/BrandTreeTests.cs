using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RepositoryManager.Utilities;
using RMCoreLibrary.CreationWizard.ViewModels;
using RMDataModels;
using RMDataServiceLibrary.RMDatabase;
using Xunit;
using DbSystem = RMDataServiceLibrary.RMDatabase.System;

namespace RMCoreLibrary.Tests
{
    /// <summary>
    /// Jobs 9-12, the wizards' Branding and Systems steps: the brand tree comes from the shipped
    /// BrandTreeDataModel/Config/CreationWizardMetaData.xml and the source repository's systems,
    /// and the Systems step offers the systems of the brands left chosen. The source repository's
    /// systems are put in the database cache as its queries fill it; no database is opened.
    /// </summary>
    public class BrandTreeTests : TestCatalogs
    {
        private readonly Guid sourceId = Guid.NewGuid();

        public BrandTreeTests()
        {
            ModelManager.Instance.GetCreationWizardModelManager().GetSourceRepositoryDataModel().SourceRepositoryId = sourceId;
        }

        public override void Dispose()
        {
            RMDatabaseCache.Instance.ResetCache(sourceId);
            base.Dispose();
        }

        /// <summary>
        /// The systems of the source repository, given as (catalog brand key, brand, model), as
        /// both the component and the bundle systems.
        /// </summary>
        private void SeedSystems(params (string Key, string Brand, string Model)[] systems)
        {
            List<DbSystem> list = systems.Select((s, i) => DbSystem.CreateSystem(Guid.NewGuid(), s.Key, "", s.Brand, i.ToString("X4"), s.Model)).ToList();
            object tables = typeof(RMDatabaseCache).GetMethod("GetRMDatabaseTables", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(RMDatabaseCache.Instance, new object[] { sourceId });
            foreach (string table in new[] { "Systems", "Bundlesystems" })
            {
                ((List<DbSystem>)tables.GetType().GetProperty(table).GetValue(tables)).AddRange(list);
            }
        }

        private static string[] Offered(SystemModelViewModel systemsStep)
        {
            systemsStep.Load();
            return systemsStep.Platforms.Select(p => p.BrandName + " " + p.ModelName).ToArray();
        }

        [Fact]
        public void ServerBrandsAndFormsGiveTheSystemsStepTheModelsOfTheChosenBrands()
        {
            SeedSystems(("1", "PowerEdge", "R720"), ("1", "PowerEdge", "T320"), ("1", "PowerEdge", "M620"),
                        ("3", "OptiPlex", "7010"), ("99", "Unlisted", "U1"));
            var brandingStep = new BrandingViewModel();
            brandingStep.Load();
            var systemsStep = new SystemModelViewModel();

            Assert.Equal(new[] { "Servers", "Client Systems" }, brandingStep.BrandTypes.Select(t => t.Name));
            BrandingBrandViewModel powerEdge = Assert.Single(brandingStep.BrandTypes[0].Brands);
            Assert.Equal(new[] { "Rack", "Tower", "Blade" }, powerEdge.BrandForms.Select(f => f.Name));
            Assert.Equal("OptiPlex", Assert.Single(brandingStep.BrandTypes[1].Brands).Name);
            // A brand key the metadata does not name is not offered.
            Assert.Equal(new[] { "OptiPlex 7010", "PowerEdge M620", "PowerEdge R720", "PowerEdge T320" }, Offered(systemsStep));

            brandingStep.BrandTypes[1].IsSelected = false;
            powerEdge.BrandForms[1].IsSelected = false;

            Assert.Equal(new[] { "PowerEdge M620", "PowerEdge R720" }, Offered(systemsStep));
        }

        /// <summary>
        /// Job 12: the client wizard's Branding step builds the tree from the repository's
        /// component systems, so the Systems step after it offers the client lines' models.
        /// </summary>
        [Fact]
        public void ClientBrandingStepGivesTheSystemsStepTheClientLinesModels()
        {
            Utility.RMMode = "Client";
            SeedSystems(("4", "Latitude", "E6440"), ("3", "OptiPlex", "7010"), ("2", "Precision", "T3600"));
            new BrandingViewModel().Load();

            Assert.Equal(new[] { "Latitude E6440", "OptiPlex 7010", "Precision T3600" }, Offered(new SystemModelViewModel()));
        }

        [Fact]
        public void ABrandingStepLoadedAgainShowsTheTreeItsModelHolds()
        {
            SeedSystems(("1", "PowerEdge", "R720"), ("3", "OptiPlex", "7010"));
            var first = new BrandingViewModel();
            first.Load();
            first.BrandTypes[1].IsSelected = false;

            var again = new BrandingViewModel();
            again.Load();

            Assert.Equal(new[] { "Servers", "Client Systems" }, again.BrandTypes.Select(t => t.Name));
            Assert.False(Assert.Single(again.BrandTypes[1].Brands).IsSelected);
        }

        [Fact]
        public void CheckingABrandTypeChecksEveryBrandWhenItsFirstBrandIsCheckedAlready()
        {
            BrandingBrandViewModel[] brands = new[] { true, false, false }.Select(s => new BrandingBrandViewModel(
                new[] { new BrandingBrandFormViewModel { IsSelected = s } }, new RMDataModels.BrandTreeDataModel.Config.BrandTreeBrand { IsSelected = s })).ToArray();
            var clientSystems = new BrandingBrandTypeViewModel(brands, "Client Systems", null);

            clientSystems.IsSelected = true;

            Assert.True(clientSystems.IsSelected);
            Assert.All(brands, b => Assert.True(b.IsSelected));
        }
    }
}
