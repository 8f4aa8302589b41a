/*
 * Shows a caller-supplied table of bundle export errors and warnings in a grid and closes its host
 * window with a positive dialog result.
 */
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Data;

namespace Torritix.LORMETO.UI.Forms
{
    /// <summary>
    /// Interaction logic for BundleExportErrorForm.xaml
    /// </summary>
    public partial class BundleExportErrorForm
    {
        private Window _window;
        private readonly DataTable _errors;

        public BundleExportErrorForm(DataTable dterrors)
        {
            InitializeComponent();
            _errors = dterrors;
        }

        private void UserControlLoaded(object sender, RoutedEventArgs e)
        {
            // The design-mode flag is read from the property's default metadata, so the host
            // window is looked up only at run time.
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
                _window = Window.GetWindow(this);
            dgErrorsWarnings.ItemsSource = _errors.DefaultView;
            // Moving the current item to null leaves no row selected when the grid first appears.
            CollectionViewSource.GetDefaultView(_errors.DefaultView).MoveCurrentTo(null);
        }
        
        private void BtnCloseClick(object sender, RoutedEventArgs e)
        {
            _window.DialogResult = true;
        }
    }
}
