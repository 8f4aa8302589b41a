using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using RMCoreLibrary.CreationWizard;
using RMCoreLibrary.CreationWizard.Rules;
using RMDataModels;
using Xunit;

namespace RMCoreLibrary.Tests
{
    /// <summary>
    /// Job 9, custom repository: the generic wizard's rules from a local source catalog to the
    /// ImportData the new repository is built from. Left out (see the report): the step views,
    /// GetSelectedBundlesRule (it opens a wait dialog) and CreateRepositoryRule (dialogs and the
    /// database); the test picks the bundle as the bundle step would.
    /// </summary>
    public class GenericCreationTests : TestCatalogs
    {
        [Fact]
        public void RulesTakeTheChosenOsAndModelIntoTheImportData()
        {
            CreationWizardModelManager models = ModelManager.Instance.GetCreationWizardModelManager();
            IRepository source = Load(WriteCatalog("source", ("a.exe", "1.0", "AAA", "WIN"), ("b.exe", "1.0", "BBB", "WIN"), ("c.bin", "1.0", "CCC", "LIN")));
            models.GetNameDescriptionDataModel().Name = "Custom";
            models.GetSourceRepositoryDataModel().SourceRepository = source;
            models.GetOsSelectDataModel().OSSelected = OsSelection.Windows;

            // OS step: only the Windows bundle and its system are offered.
            Assert.True(new GetBundlesSystemRule().Execute());
            IBundle windowsBundle = Assert.Single(models.GetSourceRepositoryDataModel().Bundles);
            Assert.Equal("source WIN bundle", windowsBundle.Name);
            IPlatform system = Assert.Single(models.GetSourceRepositoryDataModel().Systems);
            Assert.Equal("0A1", system.BiosID);

            // System and bundle steps: the model and its bundle are picked.
            models.GetSystemDataModel().AllSystems = false;
            models.GetSystemDataModel().Systems.Add(new PlatformDM(system) { IsSelected = true });
            var bundleSystem = new PlatformDM(system);
            bundleSystem.AvailableBundles.Add(new BundleDM(windowsBundle) { IsSelected = true });
            models.GetBundleDataModel().SelectedSystems.Add(bundleSystem);
            Assert.True(new SetSelectedBundlesRule().Execute());

            ImportData importData = new ImportDataFactory().GetImportData();

            Assert.Equal("Custom", importData.Name);
            Assert.Same(source, importData.Repository);
            Assert.Equal(OperatingSystemFilter.Windows, importData.OsFilter);
            Assert.Equal(new[] { windowsBundle }, importData.SelectedBundles);
            Assert.False(importData.AllSystemModels);
            Assert.Equal("0A1", Assert.Single(importData.SelectedSystemModels).BiosID);
        }

        /// <summary>
        /// Job 12, client repository: in client mode the OS step's rule offers only the systems of
        /// the chosen lines of business.
        /// </summary>
        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 0)]
        public void ClientModeOffersOnlySystemsOfTheChosenLinesOfBusiness(bool latitude, int systems)
        {
            Utility.RMMode = "Client";
            SystemBrand = "Latitude";
            CreationWizardModelManager models = ModelManager.Instance.GetCreationWizardModelManager();
            models.GetSourceRepositoryDataModel().SourceRepository = Load(WriteCatalog("client", ("a.exe", "1.0", "AAA", "WIN")));
            models.GetOsSelectDataModel().OSSelected = OsSelection.Windows;
            models.GetLineofBusinessDataModel().IsLatitude = latitude;

            Assert.True(new GetBundlesSystemRule().Execute());

            Assert.Equal(systems, models.GetSourceRepositoryDataModel().Systems.Count);
            Assert.Equal(latitude, models.GetSourceRepositoryDataModel().AdditionalComponents);
        }
    }
}
