/*
 * Describes a progress display with a fixed general message and a changing rolling message, plus a
 * cancel command that can be switched on.
 */
using System.Windows.Input;

namespace Torritix.LORMETO.UI.Helpers
{
    public interface IProgressReport
    {
        string GeneralMessage
        {
            get;
            set;
        }
        string RollingMessage
        {
            get;
            set;
        }
        bool IsCancelable
        {
            get;
            set;
        }
        ICommand CancelCommand { get; }
    }

}
