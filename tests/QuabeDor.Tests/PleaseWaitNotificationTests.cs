/*
 * Checks that a progress report reaches CompareRepoPleaseWaitViewModel's listeners as property
 * changes. The view model is reached only through INotifyPropertyChanged, as a binding would reach
 * it. A progress callback hands out two queued reports, and the view model runs on this thread's
 * dispatcher until it asks to close. Each change is recorded as name=value, with the value read by
 * reflection at the moment the event fires.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;
using Interfaces.Applications.Objects;
using QuabeDor.Dialogs;
using RepositoryController.Objects;
using Xunit;

namespace QuabeDor.Tests
{
    /// <summary>
    /// PleaseWaitForm's bindings follow their DataContext, the view model, only if it is an
    /// INotifyPropertyChanged (IPleaseWaitViewModel's base); the progress and the rolling text
    /// reach the form only through it.
    /// </summary>
    public class PleaseWaitNotificationTests
    {
        [Fact]
        public void TheProgressOfTheWorkIsRaisedThroughTheInterfaceTheFormBindsTo()
        {
            // The first report, 1 of 2, should give ProgressValue 50, and the second, 2 of 2,
            // should give 100 and completion. A third call to the callback would throw on the
            // empty queue.
            Queue<Progress> reports = new Queue<Progress>(new[]
            {
                new Progress { Status = eStatus.Success, Completed = 1, Total = 2, Message = "Comparing bundles" },
                new Progress { Status = eStatus.Success, Completed = 2, Total = 2, Message = "Compared" },
            });
            // The last argument is the thread doing the work; it is null here because the callback
            // alone supplies the progress.
            PleaseWaitViewModelBase viewModel = new CompareRepoPleaseWaitViewModel("Compare", (ref Progress progress) => progress = reports.Dequeue(), "Comparing repositories...", false, null);
            // The binding engine's test of its source.
            INotifyPropertyChanged notifier = (object)viewModel as INotifyPropertyChanged;
            Assert.NotNull(notifier);
            List<string> changed = new List<string>();
            // The value is read inside the handler, so each entry shows the property as it was
            // when the event was raised.
            notifier.PropertyChanged += (s, e) => changed.Add(e.PropertyName + "=" + s.GetType().GetProperty(e.PropertyName).GetValue(s));

            bool bClosed = false;
            viewModel.RequestClose += (s, e) => bClosed = true;
            // PushFrame runs a nested dispatcher loop on this thread so the view model's queued
            // work gets processed. The timer ends that loop once RequestClose has fired or 30
            // seconds have passed.
            DispatcherFrame frame = new DispatcherFrame();
            DateTime timeout = DateTime.Now.AddSeconds(30);
            DispatcherTimer watch = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };
            watch.Tick += (s, e) => frame.Continue = !bClosed && DateTime.Now < timeout;
            watch.Start();
            viewModel.Execute();
            Dispatcher.PushFrame(frame);
            watch.Stop();
            // This is set after the run, so its change must come last in the list.
            viewModel.WarningMessage = "Some files were skipped";

            // Each report raises RollingMessage, then ProgressValue, then RollingMessage again;
            // the final report also raises IsComplete before the second RollingMessage.
            Assert.Equal(new[]
            {
                "RollingMessage=Comparing bundles", "ProgressValue=50", "RollingMessage=Comparing bundles",
                "RollingMessage=Compared", "ProgressValue=100", "IsComplete=True", "RollingMessage=Compared",
                "WarningMessage=Some files were skipped",
            }, changed);
        }
    }
}
