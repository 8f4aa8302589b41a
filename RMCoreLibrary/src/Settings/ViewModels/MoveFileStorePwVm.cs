/*
 * Drives a please-wait dialog for moving the file store by fronting a FileStoreViewModel that does
 * the actual work. Execute starts that work and the base class's dispatcherTimer. Each tick copies
 * the worker's progress and message into this view model. Once the worker reports completion, the
 * timer stops and the dialog asks to close. Title and general message are fixed, while rolling
 * message, progress and completion are stored only in the wrapped view model.
 */
using System;

namespace RMCoreLibrary.Settings.ViewModels
{
    public class MoveFileStorePwVm : QuabeDor.Dialogs.PleaseWaitViewModelBase
    {
        private readonly FileStoreViewModel _fileStoreViewModel;

        public MoveFileStorePwVm(FileStoreViewModel fileStoreViewModel)
        {
            // The wrapped view model is the only store for the forwarded properties, so it must be
            // present.
            if (fileStoreViewModel == null) throw new ArgumentNullException("fileStoreViewModel");

            _fileStoreViewModel = fileStoreViewModel;
        }

        public override string Title
        {
            get { return "FileStore"; }
        }

        public override string GeneralMessage
        {
            get { return "Moving to new FileStore location..."; }
        }

        public override string RollingMessage
        {
            get { return _fileStoreViewModel.RollingMessage; }
            set
            {
                _fileStoreViewModel.RollingMessage = value;
                OnPropertyChanged("RollingMessage");
            }
        }

        public override int ProgressValue
        {
            get { return _fileStoreViewModel.ProgressValue; }
            set
            {
                _fileStoreViewModel.ProgressValue = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        public override bool IsComplete
        {
            get { return _fileStoreViewModel.IsComplete; }
            set
            {
                _fileStoreViewModel.IsComplete = value;
                OnPropertyChanged("IsComplete");
            }
        }

        public override void Cancel()
        {
            // Shown at once; while work is still running, the next tick replaces it with the
            // worker's own message.
            RollingMessage = "Cancelling ...";
            _fileStoreViewModel.CancelWorkTkn();
        }

        public override void Execute()
        {
            _fileStoreViewModel.StartWork();
            dispatcherTimer.Start();
        }

        public override void AlternateAction()
        {
        }

        public override void Undo()
        {
        }

        protected override void DispatcherTimerTick(object sender, EventArgs e)
        {
            if (!_fileStoreViewModel.IsComplete)
            {
                // Writing back the value just read is what raises PropertyChanged, since the
                // setters are where the notification happens.
                ProgressValue = _fileStoreViewModel.ProgressValue;
                RollingMessage = _fileStoreViewModel.RollingMessage;
            }
            else
            {
                // Stopping the timer before requesting close keeps later ticks from requesting it
                // again.
                RollingMessage = "";
                dispatcherTimer.Stop();
                OnRequestClose();
            }
        }
    }
}
