/*
 * Declares two view-model contracts. IPleaseWaitViewModel describes a waiting dialog: a fixed
 * title and message, changeable rolling and warning text, icon visibility, a progress value and
 * completion flag, cancel, execute and an optional alternate action, plus change notification and
 * a RequestClose event. IReportViewModel exposes a report title, an editable body, and status text
 * and icon.
 */
using ControlLibrary.Controls.Dialog;
using QuabeDor.Dialog;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace QuabeDor.Dialogs
{
    public interface IPleaseWaitViewModel : INotifyPropertyChanged
    {
        string Title { get; }
        string GeneralMessage { get; }
        string RollingMessage { get; set; }
        string WarningMessage { get; set; }
        Visibility ShowWarningIcon { get; set; }
        int ProgressValue { get; set; }
        bool IsComplete { get; set; }
        string CancelText { get; set; }
        void Cancel();
        void Execute();

        string AlternateText { get; set; }
        Visibility AlternateVisible { get; set; }
        void AlternateAction();
        event System.EventHandler RequestClose;
    }

    public interface IReportViewModel
    {
        string ReportTitle { get; }
        string ReportBody { get; set; }
        string StatusIcon { get; }
        string StatusMessage { get; }
    }
}
