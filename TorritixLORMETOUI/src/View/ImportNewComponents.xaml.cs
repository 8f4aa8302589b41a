/*
 * Hosts the component import view. It binds to its own ImportNewComponentViewModel and passes that
 * model the AllBundlesViewModel once the view has loaded. Checkbox clicks are forwarded as
 * selection changes, and OK closes the hosting window with a true DialogResult.
 */
using System.Windows;
using System.Windows.Controls;
using Torritix.LORMETO.UI.ViewModel;

namespace Torritix.LORMETO.UI.View
{
    /// <summary>
    /// Interaction logic for ImportNewComponents.xaml
    /// </summary>
    public partial class ImportNewComponents : UserControl
    {
        /// <summary>
        /// Must be assigned before the control raises Loaded, because WindowLoaded hands it to
        /// ViewLoaded at that moment.
        /// </summary>
        public AllBundlesViewModel AllBundleViewModelInstance;

        private Window _window;

        public ImportNewComponentViewModel NewComponentViewModel = new ImportNewComponentViewModel();


        public ImportNewComponents()
        {
            InitializeComponent();

            this.DataContext = NewComponentViewModel;
            this.Loaded += WindowLoaded;

        }
       
        private void OkClicked(object sender, RoutedEventArgs e)
        {
            _window.DialogResult = true;
            _window.Close();
        }


        void WindowLoaded(object o, RoutedEventArgs e)
        {
            if (NewComponentViewModel != null) NewComponentViewModel.ViewLoaded(AllBundleViewModelInstance);
            // The hosting window is only reachable after Loaded; OkClicked uses it to set
            // DialogResult and close.
            _window = Window.GetWindow(this);
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (NewComponentViewModel != null) NewComponentViewModel.TriggerSelectedChange();
        }

    }
}
