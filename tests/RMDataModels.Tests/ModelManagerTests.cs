/*
 * Checks the lifetime of the wizard and updater model managers and the selection logic of the
 * platform and bundle models. The creation wizard manager stays the same object for all callers
 * until DisposeCreationWizardModelManager, and the next call then returns a new one with default
 * values. The updater manager is never replaced: its Dispose clears the selections in place. The
 * private Platform and Bundle types provide just enough of their interfaces to build PlatformDM
 * and BundleDM without a repository.
 */
using System;
using System.Collections;
using Interfaces.Applications.Objects;
using RMDataModels;
using Xunit;

namespace RMDataModels.Tests
{
    // One class: ModelManager is a process-wide singleton, so these must not run in parallel.
    public class ModelManagerTests : IDisposable
    {
        /// <summary>
        /// Resets only the wizard manager after each test; the updater test clears its own manager.
        /// </summary>
        public void Dispose()
        {
            ModelManager.Instance.DisposeCreationWizardModelManager();
        }

        [Fact]
        public void CreationWizard_StepsShareModelsDuringRun_NewRunStartsEmpty()
        {
            var run = ModelManager.Instance.GetCreationWizardModelManager();
            var repoId = Guid.NewGuid();
            run.GetSourceRepositoryDataModel().SourceRepositoryId = repoId;
            run.GetSystemDataModel().Include11GPlus = true;

            var sameRun = ModelManager.Instance.GetCreationWizardModelManager();
            // A second Get during the same run returns the same manager, so values set by one step
            // are visible to the next.
            Assert.Same(run, sameRun);
            Assert.Equal(repoId, sameRun.GetSourceRepositoryDataModel().SourceRepositoryId);
            Assert.Same(run.GetSummaryDataModel(), sameRun.GetSummaryDataModel());

            ModelManager.Instance.DisposeCreationWizardModelManager();
            var nextRun = ModelManager.Instance.GetCreationWizardModelManager();

            Assert.NotSame(run, nextRun);
            // After the dispose, the new run's models start at their defaults: an empty Guid and
            // false.
            Assert.Equal(Guid.Empty, nextRun.GetSourceRepositoryDataModel().SourceRepositoryId);
            Assert.False(nextRun.GetSystemDataModel().Include11GPlus);
        }

        [Fact]
        public void Updater_DisposeBetweenComparisons_DropsEarlierSelections()
        {
            var updater = ModelManager.Instance.GetUpdateModelManager();
            var devices = updater.GetAddDevicesDataModel();
            var component = new ComponentDM("a.exe", "Urgent", "BIOS", "1.0", "2020-01-01", "R1") { IsSelected = true };
            devices.DeviceComponents.Add(component);
            Assert.Same(devices, ModelManager.Instance.GetUpdateModelManager().GetAddDevicesDataModel());
            // SelectedComponents contains exactly the DeviceComponents whose IsSelected is set.
            Assert.Equal(new[] { component }, devices.SelectedComponents);

            updater.Dispose();

            // Dispose keeps the updater manager object but empties the selections made in the
            // earlier comparison.
            Assert.Same(updater, ModelManager.Instance.GetUpdateModelManager());
            Assert.Empty(updater.GetAddDevicesDataModel().SelectedComponents);
        }

        [Fact]
        public void SystemStep_SelectionFeedsBundleStep_CopiesKeepOwnBundles()
        {
            var systems = ModelManager.Instance.GetCreationWizardModelManager().GetSystemDataModel();
            var r720 = new PlatformDM(new Platform("PowerEdge", "R720", "Rack", "04A1")) { IsSelected = true };
            systems.Systems.Add(r720);
            systems.Systems.Add(new PlatformDM(new Platform("PowerEdge", "T320", "Tower", "04A2")));

            // Only R720 is selected, so T320 stays out of SelectedSystems.
            var selected = systems.SelectedSystems;
            Assert.Equal(new[] { r720 }, selected);
            // The additional components step drops a second entry for the same system.
            Assert.Contains(new PlatformDM(new Platform("PowerEdge", "R720", "Rack", "04A1")), systems.Systems);

            // The copy keeps the selection flag and the same ActualPlatform object but gets its
            // own AvailableBundles list. Bundles added to the copy therefore do not appear on the
            // original.
            var copy = new PlatformDM(r720);
            copy.AvailableBundles.Add(new BundleDM(new Bundle("R720 Windows")) { IsSelected = true });
            copy.AvailableBundles.Add(new BundleDM(new Bundle("R720 Linux")));

            Assert.True(copy.IsSelected);
            Assert.Same(r720.ActualPlatform, copy.ActualPlatform);
            Assert.Empty(r720.AvailableBundles);
            // SelectedBundles filters AvailableBundles by IsSelected, so only the Windows bundle
            // is returned.
            Assert.Equal("R720 Windows", Assert.Single(copy.SelectedBundles).Name);
        }

        [Theory]
        [InlineData("PowerEdge", "R710", PlatformGeneration.G11)]
        [InlineData("PowerEdge", "M620", PlatformGeneration.G12)]
        [InlineData("PowerEdge", "r740xd", PlatformGeneration.G14)]
        [InlineData("PowerEdge", "R900", PlatformGeneration.NotSupported)]
        [InlineData("PowerEdge", "2950", PlatformGeneration.NotSupported)]
        [InlineData("PowerEdge", "SC1435", PlatformGeneration.NotSupported)]
        [InlineData("OptiPlex", "7010", PlatformGeneration.NotSupported)]
        [InlineData("PowerEdge", "VRTX", PlatformGeneration.Unknown)]
        public void Generation_Only11GAndLaterPowerEdgeIsOffered(string brand, string model, PlatformGeneration expected)
        {
            // Worked cases: R710 gives G11, M620 gives G12, and lower-case r740xd still gives G14.
            // R900, 2950, SC1435 and any model of the other brand give NotSupported, while VRTX
            // gives Unknown.
            Assert.Equal(expected, new PlatformDM(new Platform(brand, model, "", "0001")).Generation);
        }

        [Fact]
        public void Summary_ListsEveryRegisteredStepModel()
        {
            var run = ModelManager.Instance.GetCreationWizardModelManager();
            var nameDescription = run.GetNameDescriptionDataModel();
            nameDescription.Name = "Servers";
            run.GetSourceRepositoryDataModel().RepositoryPath = @"C:\Repos\catalog.xml";
            var summary = run.GetSummaryDataModel();
            // DataModelList decides which step models the summary shows and in what order.
            summary.DataModelList = new ArrayList { nameDescription, run.GetSourceRepositoryDataModel(), run.GetFormFactorDataModel() };

            string text = summary.SummaryText;

            Assert.Contains("Name: Servers", text);
            Assert.Contains(@"C:\Repos\catalog.xml", text);
            // The form factor model lists Blade, Rack and Tower on consecutive lines, in that
            // order.
            Assert.Contains(string.Join(Environment.NewLine, "Blade", "Rack", "Tower"), text);
            // The name appears before the path because its model comes first in DataModelList.
            Assert.True(text.IndexOf("Servers") < text.IndexOf("catalog.xml"));
        }

        /// <summary>
        /// Holds the four values that PlatformDM and the generation check read; they cannot be
        /// changed after construction.
        /// </summary>
        private class Platform : IPlatform
        {
            public Platform(string brand, string model, string formFactor, string biosId)
            {
                BrandName = brand;
                ModelName = model;
                FormFactor = formFactor;
                BiosID = biosId;
            }

            public string BrandName { get; private set; }
            public string ModelName { get; private set; }
            public string FormFactor { get; private set; }
            public string BiosID { get; private set; }
        }

        private class Bundle : IBundle
        {
            public Bundle(string name) { Name = name; }

            public string Name { get; set; }
            /// <summary>
            /// ID returns the name, so each test bundle is identified by the name passed to the
            /// constructor.
            /// </summary>
            public string ID { get { return Name; } }
            public Guid BundleId { get { return Guid.Empty; } }
            public string Description { get { return ""; } }
            public string Date { get { return ""; } }
            public string Version { get; set; }
            public string OSType { get { return ""; } }
            public long Size { get; set; }
            public string Generation { get { return ""; } }
            public string Brand { get { return ""; } }
            public string Author { get { return ""; } }
            public void UpdateValues() { }
        }
    }
}
