using System.Windows;
using System.Windows.Controls;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace QuabeDor
{
    /// <summary>
    /// Toolbar of the components view: the repository and filter shown, and the commands on the
    /// selected components. Its buttons work once a repository is shown.
    /// </summary>
    public partial class ComponentsToolBarControl : UserControl
    {
        public ComponentsToolBarControl()
        {
            InitializeComponent();
            SharedEvents.OnRefreshComponentsToolBar += SharedEvents_OnRefreshComponentsToolBar;
            SharedEvents.OnResetComponentsToolBar += SharedEvents_OnResetComponentsToolBar;
        }

        private void SharedEvents_OnRefreshComponentsToolBar(SearchFilters filters, IRepository repository, bool bDirtyFlag)
        {
            // For example "Rack Servers   Filter: DRVR|BIOS".
            string strFilter = (filters != null) ? filters.ToString() : string.Empty;
            txtInfo.Text = Utility.GetRepositoryName(repository) + (strFilter.Length > 0 ? "   Filter: " + strFilter : string.Empty);
            buttons.IsEnabled = repository != null;
        }

        private void SharedEvents_OnResetComponentsToolBar()
        {
            txtInfo.Text = string.Empty;
            buttons.IsEnabled = false;
        }

        private void btnProperties_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.ComponentProperties();
        }

        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.DownloadComponents();
        }
    }
}
