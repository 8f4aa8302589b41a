/*
 * Lets the user edit an additional-component selection through an AddnComponentViewModel and then
 * keep or discard those edits when the host window closes. On load, the control refills the view
 * model from the data model and subscribes to the host window's Closing event. OK and Cancel only
 * set the commit flag and close the window. The Closing handler then either copies the view model
 * into the data model or reloads it, which drops the edits. The view model must be assigned before
 * the control loads, because the load handler uses it without a null check.
 */
using System.Windows;
using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;
using RMDataModels;

namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for SelectAddnComponent.xaml
    /// </summary>
    public partial class SelectAddnComponent : UserControl
    {
        AddnComponentViewModel addnComponentViewModel;
        Window _window = null;
        /// <summary>
        /// Only OK sets this to true, so closing the window any other way, such as with its
        /// title-bar button, takes the discard path in rootWin_Closing.
        /// </summary>
        bool commit = false;

        public SelectAddnComponent()
        {
            InitializeComponent();
        }

        public AddnComponentViewModel AddnComponentViewModel
        {
            get
            {
                return addnComponentViewModel;
            }
            set
            {
                addnComponentViewModel = value;
                // XAML bindings resolve against the DataContext, so replacing the view model also
                // rebinds the control.
                this.DataContext = addnComponentViewModel;
            }
        }

        #region Private Methods
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Refilling from the data model first means the control opens showing the stored
            // values, not edits left over from an earlier session.
            AddnComponentViewModel.CopyDMToVM();
            _window = Window.GetWindow(this);
            if (_window != null)
            {
                _window.Closing += new System.ComponentModel.CancelEventHandler(rootWin_Closing);
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            commit = true;
            _window.Close();
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Only the view model's state changes here; nothing reaches the data model unless the
            // window later closes through OK.
            AddnComponentViewModel.ClearSelection();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            commit = false;
            _window.Close();
        }

        private void rootWin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (commit)
            {
                // The edits are written back only at closing, so OK does not save anything until
                // the window actually closes.
                AddnComponentViewModel.CopyVMToDM();
            }
            else
            {
                // Reloading from the data model undoes any changes made in the view model.
                AddnComponentViewModel.CopyDMToVM();
            }
        }
        #endregion
    }
}
