/*
 * Shows a view model's progress form in a modal dialog box and ties the dialog's result and
 * closing to the view model's work. The constructor picks a dispatcher once and builds three
 * actions that close the window or set its result. ShowDialog runs on that dispatcher, builds the
 * form, and starts the work through Execute only after the form has loaded and its window is
 * known. The view model ends the dialog by raising RequestClose, the Cancel button ends it as
 * failed, and closing the window any other way before completion cancels the work.
 */
namespace QuabeDor.Dialogs
{
    using System;
    using QuabeDor.Dialogs.PleaseWaitControls;

    public class PleaseWaitDialog
    {
        #region Constructor

        public PleaseWaitDialog(PleaseWaitViewModelBase pleaseWaitViewModel)
        {
            if (pleaseWaitViewModel == null)
            {
                throw new ArgumentNullException("pleaseWaitViewModel");
            }

            _pleaseWaitViewModel = pleaseWaitViewModel;
            var currentApp = System.Windows.Application.Current;
            // The application's dispatcher is preferred, so the dialog is shown on its thread even
            // when this object is built elsewhere; without an application the calling thread's
            // dispatcher is used.
            currentDispatcher = currentApp != null && currentApp.Dispatcher != null ? currentApp.Dispatcher : System.Windows.Threading.Dispatcher.CurrentDispatcher;

            CloseAction = () =>
            {
                if (_window == null)
                {
                    return;
                }

                _window.Close();
            };

            CompletedAction = () =>
            {
                // The HasValue guard keeps the first result, so a later close request or a cancel
                // after completion does not overwrite a result already set.
                if ((_window != null) && (!_window.DialogResult.HasValue))
                {
                    _window.DialogResult = true;
                }
            };

            ErrorAction = () =>
            {
                if ((_window != null) && (!_window.DialogResult.HasValue))
                {
                    _window.DialogResult = false;
                }
            };
        }

        #endregion Constructor

        public bool? ShowDialog()
        {
            Func<bool?> act = () =>
            {
                var pieceOfUI = new PleaseWaitForm();
                pieceOfUI.DataContext = _pleaseWaitViewModel;

                _pleaseWaitViewModel.RequestClose += (s, e) =>
                {
                    // RequestClose may be raised off the UI thread, so the outcome is recorded
                    // here and the window work is queued on the dispatcher. The result action is
                    // queued before the close, so the result is set first. isCompleted also lets
                    // the Closing handler skip cancelling finished work.
                    isCompleted = _pleaseWaitViewModel.IsComplete;
                    currentDispatcher.BeginInvoke(_pleaseWaitViewModel.IsComplete ? CompletedAction : ErrorAction);
                    currentDispatcher.BeginInvoke(CloseAction);
                };

                var dialog = new ControlLibrary.Controls.Dialog.DialogBox();
                dialog.Title = _pleaseWaitViewModel.Title;
                dialog.EnableDoNotShowThisAgain = false;
                dialog.IconType = ControlLibrary.Controls.Dialog.IconType.Modeless;
                dialog.ResizeMode = System.Windows.ResizeMode.NoResize;
                dialog.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                dialog.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
                dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                dialog.MainContent = pieceOfUI;

                // Execute runs at the end of this handler, so _window is assigned and the buttons
                // are wired before the work can raise RequestClose.
                pieceOfUI.Loaded += (sender, e) =>
                {
                    var view = sender as PleaseWaitForm;
                    if (view == null)
                    {
                        return;
                    }

                    _window = System.Windows.Window.GetWindow(view);
                    view.btnCancel.Click += (s1, e1) =>
                    {
                        // The user's cancel is marked first so the Closing handler does not call
                        // Cancel a second time. The false result is queued, the view model's
                        // Cancel runs at once, and then the close is queued.
                        m_bcancel = true;
                        currentDispatcher.BeginInvoke(ErrorAction);
                        _pleaseWaitViewModel.Cancel();
                        currentDispatcher.BeginInvoke(CloseAction);
                    };

                    //Click event for the alternate button.
                    view.btnAlternate.Click+= (s2,e2)=>
                    {
                        _pleaseWaitViewModel.AlternateAction();
                    };

                    // This is for when user clicked on the "x"
                    if (_window != null)
                    {
                        _window.Closing += (s3, e3) =>
                        {
                            // Closing by any other route while the work is neither cancelled nor
                            // complete, such as with the title bar's close button, cancels the
                            // work.
                            if (!m_bcancel && !isCompleted)
                            {
                                _pleaseWaitViewModel.Cancel();
                            }
                        };
                    }

                    // Call execute method.
                    _pleaseWaitViewModel.Execute();
                };

                return dialog.ShowDialog();
            };

            // Invoke runs the whole dialog synchronously on the chosen dispatcher's thread and
            // returns its result: true for completion, false for an error or a cancel, or whatever
            // the dialog box returns when it is closed another way.
            return currentDispatcher == null ? act() : (bool?)currentDispatcher.Invoke(act);
        }

        private bool isCompleted;
        private readonly PleaseWaitViewModelBase _pleaseWaitViewModel;
        private readonly System.Action CloseAction;
        private readonly System.Action CompletedAction;
        private readonly System.Action ErrorAction;

        private readonly System.Windows.Threading.Dispatcher currentDispatcher;
        private System.Windows.Window _window;

        private bool m_bcancel;
    }
}
