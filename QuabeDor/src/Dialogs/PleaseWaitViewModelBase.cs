using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace QuabeDor.Dialogs
{
    /// <summary>
    /// Base of the please-wait view models. A subclass starts its work in Execute and starts
    /// dispatcherTimer; each tick polls the work through DispatcherTimerTick, and the subclass
    /// raises RequestClose when the work has ended. It carries IPleaseWaitViewModel's members and
    /// its INotifyPropertyChanged, through which PleaseWaitForm's bindings follow the work; the
    /// interface itself is not named, since its Visibility members would then be virtual.
    /// </summary>
    public abstract class PleaseWaitViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Report severities shown by the report dialog; any other value shows no icon.
        /// </summary>
        public static class ReportSeverityType
        {
            public const int None = -1;
            public const int Success = 0;
            public const int Information = 1;
            public const int Warning = 2;
            public const int Error = 3;
        }

        /// <summary>
        /// Polls the work; created on the thread that creates the view model, so its ticks run on
        /// that thread's dispatcher.
        /// </summary>
        protected DispatcherTimer dispatcherTimer;

        // The visibilities are held as their integer values and the members stay non-virtual, so
        // the work of a view model can run where no WPF assembly is loaded.
        private string warningMessage;
        private int showWarningIcon = (int)Visibility.Collapsed;
        private string cancelText = "Cancel";
        private string alternateText = string.Empty;
        private int alternateVisible = (int)Visibility.Hidden;

        protected PleaseWaitViewModelBase()
        {
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Interval = TimeSpan.FromMilliseconds(100);
            dispatcherTimer.Tick += DispatcherTimerTick;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler RequestClose;

        public abstract string Title { get; }
        public abstract string GeneralMessage { get; }
        public abstract string RollingMessage { get; set; }
        public abstract int ProgressValue { get; set; }
        public abstract bool IsComplete { get; set; }

        public string WarningMessage
        {
            get { return warningMessage; }
            set { warningMessage = value; OnPropertyChanged("WarningMessage"); }
        }

        public Visibility ShowWarningIcon
        {
            get { return (Visibility)showWarningIcon; }
            set { showWarningIcon = (int)value; OnPropertyChanged("ShowWarningIcon"); }
        }

        public string CancelText
        {
            get { return cancelText; }
            set { cancelText = value; OnPropertyChanged("CancelText"); }
        }

        public string AlternateText
        {
            get { return alternateText; }
            set { alternateText = value; OnPropertyChanged("AlternateText"); }
        }

        public Visibility AlternateVisible
        {
            get { return (Visibility)alternateVisible; }
            set { alternateVisible = (int)value; OnPropertyChanged("AlternateVisible"); }
        }

        public abstract void Cancel();
        public abstract void Execute();
        public abstract void AlternateAction();
        public abstract void Undo();

        protected abstract void DispatcherTimerTick(object sender, EventArgs e);

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Asks the hosting dialog to close; may be called from a worker thread.
        /// </summary>
        protected void OnRequestClose()
        {
            EventHandler handler = RequestClose;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
