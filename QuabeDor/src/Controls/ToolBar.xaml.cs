using System.Windows;
using System.Windows.Controls;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace QuabeDor
{
    /// <summary>
    /// Toolbar of the bundles view: the repository and filter shown, and the commands on the
    /// selected bundles. Its buttons work once a repository is shown.
    /// </summary>
    public partial class ToolBar : UserControl
    {
        public ToolBar()
        {
            InitializeComponent();
            SharedEvents.OnRefreshBundlesToolBar += SharedEvents_OnRefreshBundlesToolBar;
            SharedEvents.OnResetBundlesToolBar += SharedEvents_OnResetBundlesToolBar;
        }

        private void SharedEvents_OnRefreshBundlesToolBar(SearchFilters filters, IRepository repository, bool bDirtyFlag)
        {
            // For example "Rack Servers   Filter: DRVR|BIOS".
            string strFilter = (filters != null) ? filters.ToString() : string.Empty;
            txtInfo.Text = Utility.GetRepositoryName(repository) + (strFilter.Length > 0 ? "   Filter: " + strFilter : string.Empty);
            buttons.IsEnabled = repository != null;
        }

        private void SharedEvents_OnResetBundlesToolBar()
        {
            txtInfo.Text = string.Empty;
            buttons.IsEnabled = false;
        }

        private void btnProperties_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.BundleProperties();
        }

        private void btnClone_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.CloneBundles();
        }

        private void btnCompare_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.CompareBundles();
        }
    }
}
