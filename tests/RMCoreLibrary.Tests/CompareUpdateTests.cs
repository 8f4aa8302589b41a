/*
 * Runs the compare-and-update flow end to end on repositories loaded from catalog files. The
 * updater model manager is a process-wide singleton, so the tab view models, the hand-built
 * entries and UpdateDirector all read and write the same data models. The destination and source
 * repositories must be set on the summary model before any tab calls GetData, because the tabs
 * compare those two. The first test drives the tabs and then the director. The other two put
 * single entries straight into the data models so the director meets files it cannot find.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RMCoreLibrary.Updater.Updater;
using RMCoreLibrary.Updater.ViewModels;
using RMDataModels;
using RMDataModels.UpdaterDataModels;
using Xunit;

namespace RMCoreLibrary.Tests
{
    /// <summary>
    /// Job 17, compare a repository with a newer source and update it, as the compare form runs
    /// it: each tab's GetData and Load, the user's picks, then UpdateDirector. The New Devices tab
    /// (AddDevicesViewModel) filters through a WPF CollectionViewSource, so its pick is put into
    /// its model directly. The repositories are built from catalogs without the database, so the
    /// update's changes to their records (which need the database) are not checked here.
    /// </summary>
    public class CompareUpdateTests : TestCatalogs
    {
        /// <summary>
        /// Sorts the names so the assertion does not depend on the order in which a tab lists its
        /// entries.
        /// </summary>
        private static List<string> FileNames(IEnumerable<IComponent> components)
        {
            return components.Select(c => c.FileName).OrderBy(n => n).ToList();
        }

        [Fact]
        public void CompareFindsTheChangesAndTheUpdateRunsThePickedOnes()
        {
            // The destination has three files: x_A01 is superseded by x_A02 in the source (both
            // name device D-x in WriteCatalog), y.exe keeps its name but its MD5 changes from BBB
            // to EEE, and w.exe is absent from the source. The source-only z.exe is the new-device
            // candidate.
            var destination = (Repository)Load(WriteCatalog("Old", ("x_A01.exe", "1.0", "AAA", "WIN"), ("y.exe", "1.0", "BBB", "WIN"), ("w.exe", "1.0", "CCC", "WIN")));
            var source = (Repository)Load(WriteCatalog("New", ("x_A02.exe", "2.0", "DDD", "WIN"), ("y.exe", "1.0", "EEE", "WIN"), ("z.exe", "1.0", "FFF", "WIN")));
            UpdaterModelManager models = ModelManager.Instance.GetUpdateModelManager();
            models.GetUpdateSummaryDataModel().DestinationRepository = destination;
            models.GetUpdateSummaryDataModel().SourceRepository = source;
            var versions = new UpdateVersionViewModel();
            var changed = new ChangedFilesViewModel();
            var removed = new RemoveFilesViewModel();
            // Each tab needs GetData, which reads the two repositories, before Load, which fills
            // its Components.
            foreach (IUpdateViewModel tab in new IUpdateViewModel[] { versions, changed, removed })
            {
                tab.GetData();
                tab.Load();
            }

            // Only the x pair counts as a newer version; y.exe has the same version on both sides.
            UpdateVersionComponentInfo newer = Assert.Single(versions.Components);
            Assert.Equal("x_A02.exe", newer.SourceFileName);
            Assert.Equal("x_A01.exe", newer.DestinationFileName);
            // The changed entry carries the source's hash, EEE, not the destination's BBB.
            Assert.Equal("EEE", Assert.Single(changed.Components).MD5Hash);
            // The superseded file is also no longer in the source.
            Assert.Equal(new[] { "w.exe", "x_A01.exe" }, FileNames(removed.Components));

            // Records which properties the changed tab announces while the picks are made across
            // all four models.
            var raised = new List<string>();
            changed.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            newer.IsSelected = true;
            changed.Components.Single().IsSelected = true;
            removed.Components.Single(c => c.FileName == "w.exe").IsSelected = true;
            models.GetAddDevicesDataModel().DeviceComponents.Add(new ComponentDM(source.Components.Single(c => c.FileName == "z.exe")) { IsSelected = true });
            // Selecting the changed tab's one entry raises SelectedComponents once, and the picks
            // in the other tabs and in the device model raise nothing on this tab.
            Assert.Equal(new[] { "SelectedComponents" }, raised);
            // One pick per tab, so the three counts sum to 3; the New Devices pick is not part of
            // this sum.
            Assert.Equal(3, versions.SelectedComponents + changed.SelectedComponents + removed.SelectedComponents);

            var progress = new List<long>();
            // The callback receives a progress value and a message; only the value is kept, so the
            // last report can be checked.
            var director = new UpdateDirector((value, message) => progress.Add(value));
            director.Update();

            Assert.False(director.AnyErrors());
            Assert.Equal(100, progress.Last());
            // One updater per picked entry in each of the four kinds.
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { director.UpdateVersionComponentUpdaters.Count, director.ChangedFilesComponentUpdaters.Count, director.RemoveFilesComponentUpdaters.Count, director.AddComponentsComponentUpdaters.Count });
            // Done entries are deselected so that a second update does not repeat them.
            Assert.True(newer.IsCompleted && newer.IsSuccessful && !newer.IsSelected);
            // Both counts return to zero once their entries are done and deselected.
            Assert.Equal(0, changed.SelectedComponents + removed.SelectedComponents);
        }

        [Fact]
        public void AChangedFileNoLongerInTheDestinationIsReportedAndLeftUnselected()
        {
            // v.exe exists only in the source, so a changed-file update finds no destination file
            // to replace.
            var destination = Load(WriteCatalog("Old", ("y.exe", "1.0", "BBB", "WIN")));
            var source = (Repository)Load(WriteCatalog("New", ("v.exe", "1.0", "EEE", "WIN")));
            UpdaterModelManager models = ModelManager.Instance.GetUpdateModelManager();
            models.GetUpdateSummaryDataModel().DestinationRepository = destination;
            models.GetUpdateSummaryDataModel().SourceRepository = source;
            var gone = new ComponentDM(source.Components.Single()) { IsSelected = true };
            // Fresh collections, so the director acts only on this entry, and the remove list is
            // empty.
            models.GetChangedFilesDataModel().ChangedComponents = new ObservableCollection<ComponentDM> { gone };
            models.GetRemoveFilesDataModel().RemoveComponents = new ObservableCollection<ComponentDM>();

            var director = new UpdateDirector((value, message) => { });
            director.Update();

            // AnyErrors reports true even though the only error is a warning.
            Assert.True(director.AnyErrors());
            UpdateActionError error = Assert.Single(Assert.Single(director.ChangedFilesComponentUpdaters).ActionErrors);
            Assert.Equal(UpdateErrorLevel.Warning, error.ErrorLevel);
            // A failed entry is still marked completed and is deselected, like a successful one.
            Assert.True(gone.IsCompleted && !gone.IsSuccessful && !gone.IsSelected);
        }

        [Fact]
        public void ANewerVersionWhoseFilesAreGoneIsReportedAndLeftUnselected()
        {
            UpdaterModelManager models = ModelManager.Instance.GetUpdateModelManager();
            models.GetUpdateSummaryDataModel().DestinationRepository = Load(WriteCatalog("Old", ("y.exe", "1.0", "BBB", "WIN")));
            models.GetUpdateSummaryDataModel().SourceRepository = Load(WriteCatalog("New", ("v.exe", "1.0", "EEE", "WIN")));
            // Neither file name exists in either repository.
            var gone = new UpdateVersionComponentInfo { SourceFileName = "x_A02.exe", DestinationFileName = "x_A01.exe", IsSelected = true };
            models.GetUpdateVersionDataModel().ComponentList.Add(gone);
            models.GetChangedFilesDataModel().ChangedComponents = new ObservableCollection<ComponentDM>();
            models.GetRemoveFilesDataModel().RemoveComponents = new ObservableCollection<ComponentDM>();

            var director = new UpdateDirector((value, message) => { });
            director.Update();

            UpdateActionError error = Assert.Single(Assert.Single(director.UpdateVersionComponentUpdaters).ActionErrors);
            Assert.Equal("x_A02.exe", error.ComponentName);
            Assert.True(gone.IsCompleted && !gone.IsSuccessful && !gone.IsSelected);
            // The report is built with an error present; the test passes as long as ToHtml does
            // not throw.
            new ComponentUpdateReport(director).ToHtml();
        }
    }
}
