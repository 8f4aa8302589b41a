/*
 * Shows a report view model's form in a modal dialog box that uses the report title and is centred
 * on its owner. It wires no events and starts no work, so the form's bindings and the dialog box
 * alone decide when it closes.
 */
namespace QuabeDor.Dialogs
{
    using System;
    using QuabeDor.Dialogs.PleaseWaitControls;

    public class PleaseWaitReportDialog
    {
        public PleaseWaitReportDialog(IReportViewModel pleaseWaitViewModel)
        {
            _pleaseWaitViewModel = pleaseWaitViewModel;
        }

        public bool? ShowDialog()
        {
            Func<bool?> act = () =>
            {
                var pieceOfUI = new PleaseWaitReportForm();
                pieceOfUI.DataContext = _pleaseWaitViewModel;

                var dialog = new ControlLibrary.Controls.Dialog.DialogBox();
                dialog.Title = _pleaseWaitViewModel.ReportTitle; 
                dialog.EnableDoNotShowThisAgain = false;
                dialog.IconType = ControlLibrary.Controls.Dialog.IconType.Modeless;
                dialog.ResizeMode = System.Windows.ResizeMode.NoResize;
                dialog.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
                dialog.VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch;
                dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                dialog.MainContent = pieceOfUI;

                return dialog.ShowDialog();
            };

            var currentApp = System.Windows.Application.Current;

            // With an application, the dialog is shown through that application's dispatcher, and
            // the caller is blocked until it closes; otherwise it is shown on the calling thread.
            return currentApp != null && currentApp.Dispatcher != null ? (bool?)currentApp.Dispatcher.Invoke(act) : act();
        }

        private readonly IReportViewModel _pleaseWaitViewModel;

    }
}
