using System;
using System.IO;
using RepositoryManager.Utilities;
using RMCoreLibrary.CreationWizard.Rules;
using RMDataModels;
using Xunit;

namespace RMCoreLibrary.Tests
{
    /// <summary>
    /// Job 38, Settings: source repository. The settings wizard's rule writes the chosen source
    /// catalog and the auto-check flag to user.config and asks for a new catalog check.
    /// </summary>
    public class SourceRepositorySettingTests : TestCatalogs
    {
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private int catalogChecks;

        public SourceRepositorySettingTests()
        {
            // user.config lives under the local application data folder; point it into the test folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Dir, "data")).FullName);
            SharedEvents.OnSourceCatalogUpdateCheck += CountCheck;
        }

        public override void Dispose()
        {
            SharedEvents.OnSourceCatalogUpdateCheck -= CountCheck;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            base.Dispose();
        }

        private void CountCheck(object sender, EventArgs e)
        {
            catalogChecks++;
        }

        [Fact]
        public void SetCompareRepositoryRuleStoresTheSourceAndChecksOnlyOnAChange()
        {
            string catalog = WriteCatalog("source", ("a.exe", "1.0", "AAA", "WIN")).ToLowerInvariant();
            SourceRepositoryDataModel model = ModelManager.Instance.GetCreationWizardModelManager().GetSourceRepositoryDataModel();
            model.RepositoryPath = catalog;
            model.IsAutoCheckSourceRepo = false;

            Assert.True(new SetCompareRepositoryRule().Execute());
            Assert.Equal(catalog, Utility.SourceRepositoryPath);
            Assert.Equal("False", Utility.IsAutoCheckSourceRepo);
            Assert.Equal(1, catalogChecks);

            // The same choice again changes nothing and starts no check.
            Assert.True(new SetCompareRepositoryRule().Execute());
            Assert.Equal(1, catalogChecks);
        }

        [Fact]
        public void SetCompareRepositoryRuleWithoutAPathStoresNothing()
        {
            ModelManager.Instance.GetCreationWizardModelManager().GetSourceRepositoryDataModel().RepositoryPath = "";

            Assert.False(new SetCompareRepositoryRule().Execute());
            Assert.Equal(Utility.RemoteRepositoryPath, Utility.SourceRepositoryPath);
            Assert.Equal(0, catalogChecks);
        }
    }
}
