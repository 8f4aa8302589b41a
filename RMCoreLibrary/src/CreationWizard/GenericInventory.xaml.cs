/*
 * A WPF wizard page that records two choices in a view model that is also its DataContext: whether
 * an inventory file is used, and whether updates are fetched for all devices or only out-of-date
 * ones. One pair of radio handlers sets UseInventory and enables or disables the filename box,
 * browse button and message box. Another pair sets GetAllDeviceUpdates. The browse button fills
 * the filename box from a file dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;
using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for GenericInventory.xaml
    /// </summary>
    public partial class GenericInventory : UserControl
    {

        #region Private members
        private GenericInventoryViewModel genericInventoryViewModel;
        #endregion Private members

        #region Public properties
        public GenericInventoryViewModel GenericInventoryViewModel
        {
            get
            {
                return genericInventoryViewModel;
            }
            // Assigning the view model also makes it the DataContext, so XAML bindings resolve
            // against it; assigning null leaves the bindings with no source.
            set
            {
                genericInventoryViewModel = value;
                this.DataContext = genericInventoryViewModel;
            }
        }
        #endregion Public properties
        #region Public members
        public GenericInventory()
        {
            InitializeComponent();

        }
        #endregion Public members

        #region Private members

        /// <summary>
        /// Only writes the chosen path into filenameTextBox; if the dialog is cancelled, the box
        /// keeps its previous text.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();
            openFileDialog1.DefaultExt = ".xml";
            openFileDialog1.Filter = "XML File (.xml)|*.xml";

            if (openFileDialog1.ShowDialog().Value)
            {
                this.filenameTextBox.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Mirror of noButton_Checked. The null checks let the handler run before the named
        /// controls or the view model exist, in which case those steps are skipped.
        /// </summary>
        private void yesButton_Checked(object sender, RoutedEventArgs e)
        {
            if (this.filenameTextBox != null)
            {
                this.filenameTextBox.IsEnabled = true;
            }
            if (this.browseButton != null)
            {
                this.browseButton.IsEnabled = true;
            }
            if (this.messageTextBox != null)
            {
                this.messageTextBox.IsEnabled = true;
            }

            // If no view model is assigned yet, UseInventory is not updated even though the
            // controls are enabled.
            if (this.genericInventoryViewModel != null)
            {
                this.genericInventoryViewModel.UseInventory = true;
            }
        }

        private void noButton_Checked(object sender, RoutedEventArgs e)
        {
            if (this.filenameTextBox != null)
            {
                this.filenameTextBox.IsEnabled = false;
            }
            if (this.browseButton != null)
            {
                this.browseButton.IsEnabled = false;
            }
            if (this.messageTextBox != null)
            {
                this.messageTextBox.IsEnabled = false;
            }
            if (this.genericInventoryViewModel != null)
            {
                this.genericInventoryViewModel.UseInventory = false;
            }
        }


        /// <summary>
        /// With rdLatestUpdatesForOuofDateDevs_Checked, this keeps GetAllDeviceUpdates true only
        /// while this option is checked.
        /// </summary>
        private void rdLatestUpdatesForAllDevices_Checked(object sender, RoutedEventArgs e)
        {
            if (this.GenericInventoryViewModel != null)
            {
                this.GenericInventoryViewModel.GetAllDeviceUpdates = true;
            }
        }

        private void rdLatestUpdatesForOuofDateDevs_Checked(object sender, RoutedEventArgs e)
        {
            if (this.GenericInventoryViewModel != null)
            {
                this.GenericInventoryViewModel.GetAllDeviceUpdates = false;
            }
        }

        #endregion Private members

    }


}
