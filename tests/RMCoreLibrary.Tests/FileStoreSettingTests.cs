using System;
using System.IO;
using System.Reflection;
using System.Threading;
using RMCoreLibrary.Settings.ViewModels;
using Xunit;

namespace RMCoreLibrary.Tests
{
    /// <summary>
    /// Settings: FileStore. The move's work runs as the please-wait dialog starts and cancels it;
    /// without the database it stops at the pending-jobs check, so the token a run gets is read
    /// from the view model.
    /// </summary>
    public class FileStoreSettingTests : TestCatalogs
    {
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public FileStoreSettingTests()
        {
            // The current FileStore's default folder lies under the local application data folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Dir, "data")).FullName);
        }

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            base.Dispose();
        }

        [Fact]
        public void AMoveAfterACancelledMoveIsNotCancelled()
        {
            using (var viewModel = new FileStoreViewModel { NewLocation = Path.Combine(Dir, "new") })
            {
                viewModel.StartWork();
                viewModel.CancelWorkTkn();
                Assert.True(SpinWait.SpinUntil(() => viewModel.IsComplete, 30000));

                viewModel.StartWork();
                var source = (CancellationTokenSource)typeof(FileStoreViewModel).GetField("cancelSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewModel);
                Assert.False(source.Token.IsCancellationRequested);
                Assert.True(SpinWait.SpinUntil(() => viewModel.IsComplete, 30000));
            }
        }
    }
}
