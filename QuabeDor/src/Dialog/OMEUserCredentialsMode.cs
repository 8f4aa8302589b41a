/*
 * Declares a two-value enum that chooses between showing a user name and showing a host name.
 */
using ControlLibrary.Controls.Dialog;
using System.Windows.Controls;

namespace QuabeDor.Dialog
{
    public enum OMEUserCredentialsMode
    {
        ShowUserName,
        ShowHostName
    }
}
