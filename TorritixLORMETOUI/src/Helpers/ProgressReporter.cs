using System;
using System.Threading;
using System.Threading.Tasks;

namespace Torritix.LORMETO.UI.Helpers
{
    /// <summary>
    /// Runs progress updates and completion handlers of background work on the UI scheduler, so
    /// they may change bound properties.
    /// </summary>
    public sealed class ProgressReporter
    {
        private readonly TaskScheduler _scheduler = ApplicationLoader.UiScheduler ?? TaskScheduler.Current;

        /// <summary>
        /// Runs the update on the UI scheduler and waits for it.
        /// </summary>
        public void ReportProgress(Action action)
        {
            Task.Factory.StartNew(action, CancellationToken.None, TaskCreationOptions.None, _scheduler).Wait();
        }

        /// <summary>
        /// Runs the handler on the UI scheduler once the task has ended, however it ended.
        /// </summary>
        public Task RegisterContinuation(Task task, Action action)
        {
            return task.ContinueWith(t => action(), CancellationToken.None, TaskContinuationOptions.None, _scheduler);
        }
    }
}
