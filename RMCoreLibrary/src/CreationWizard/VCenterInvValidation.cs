/*
 * Holds one host name string behind a read/write property that stores and returns the value
 * unchanged; the class's other members take no arguments beyond event data and return nothing.
 */
using System.Windows;
using System.Windows.Controls;
using RMDataModels;
using ControlLibrary.Controls.Dialog;
using QuabeDor.Dialog;
using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.CreationWizard
{
    public class VCenterInvValidation
    {
        private string hostName;
        public string HostName
        {
            get
            {
                return hostName;
            }
            set
            {
                hostName = value;
            }
        }

        public void Connect_Click()
        {

        }

        private void ResyncButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void PopulateHostDetails()
        {

        }
    }
}
