/*
 * Shows a modal progress dialog for an IProgressReport model and lets other code close it later.
 * ShowDialog builds the view and a DialogBox on the UI scheduler and waits for the dialog's
 * result. The view's Loaded handler stores the hosting window in _window, which Close then closes.
 * Close does nothing before the view has loaded. WelcomeViewModel connects a model's RequestClose
 * event to Close, so the model ends the dialog when its work finishes.
 */
using System;
using System.Windows;
using Torritix.LORMETO.UI.Core;
using Torritix.LORMETO.UI.Helpers;
using Torritix.LORMETO.UI.ViewModel;
using ControlLibrary.Controls.Dialog;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Controls;
using Torritix.LORMETO.UI;

namespace Torritix.LORMETO.UI.View
{
    /// <summary>
    ///  ProgressDialog is a generic class that pops up a progress view bound to the given view model (DataContext).
    /// </summary>
    public class ProgressDialog
    {
        #region Properties

        public IProgressReport DataContext { get; set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// ShowDialog() is the interface to pop up the dialog
        /// </summary>
        public Nullable<Boolean> ShowDialog()
        {
            Func<Nullable<bool>> func = 
                () =>
                {
                    ProgressDialogView view = new ProgressDialogView() { DataContext = DataContext };
                    WorkspaceViewModel wVm = DataContext as WorkspaceViewModel;
                    string displayName = "Please Wait...";
                    // A WorkspaceViewModel with a non-empty DisplayName supplies the title; any
                    // other model keeps "Please Wait...".
                    if ((wVm != null) && (!String.IsNullOrEmpty(wVm.DisplayName)) && wVm.DisplayName.Length > 0)
                    {
                        displayName = wVm.DisplayName;
                    }

                    ControlLibrary.Controls.Dialog.DialogBox dlg = new ControlLibrary.Controls.Dialog.DialogBox() 
                    {
                        Title = displayName,
                        EnableDoNotShowThisAgain = false,
                        IconType = IconType.Repository,
                        ResizeMode = ResizeMode.NoResize,
                        HorizontalContentAlignment = HorizontalAlignment.Stretch,
                        VerticalContentAlignment = VerticalAlignment.Stretch,
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,

                    };

                    // The window is captured here rather than from dlg so Close acts on the window
                    // that actually hosts the view.
                    view.Loaded += (sender, e) =>
                    {
                        ProgressDialogView pdView = sender as ProgressDialogView;
                        if (pdView == null)
                        {
                            return;
                        }
                        _window = Window.GetWindow(pdView);
                    };

                    dlg.MainContent = view;
                    // With no model the close button is shown; otherwise the model's IsCancelable
                    // decides, e.g. false hides it.
                    dlg.HasClose = (this.DataContext != null) ? this.DataContext.IsCancelable : true;

                    return dlg.ShowDialog();
                };

            // The lambda runs through ApplicationLoader.UiScheduler, and reading Result makes the
            // caller wait until the dialog returns true, false or null.
            return Task<Nullable<bool>>.Factory.StartNew( func, CancellationToken.None, TaskCreationOptions.None, ApplicationLoader.UiScheduler).Result;
        }
                    

        /// <summary>
        /// Close the dialog
        /// </summary>
        public void Close()
        {
            // Calling Close before the view has loaded finds no window and returns without effect.
            if (_window == null)
            {
                return;
            }

            _window.Close();
        }

        #endregion Methods

        #region Private Members

        private Window _window;

        #endregion Private Members
    }
}
