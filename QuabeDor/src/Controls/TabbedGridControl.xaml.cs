using System.Windows;
using System.Windows.Controls;
using RepositoryManager.Utilities;

namespace QuabeDor
{
    /// <summary>
    /// The Bundles and Components tabs of the main window with the selected repository's counts;
    /// a count link opens its tab with the repository's content.
    /// </summary>
    public partial class TabbedGridControl : UserControl
    {
        public TabbedGridControl()
        {
            InitializeComponent();
            SelectTab(true);
            SharedEvents.OnRefreshRepositorySummary += SharedEvents_OnRefreshRepositorySummary;
            SharedEvents.OnSelectBundlesTab += () => SelectTab(true);
            SharedEvents.OnSelectComponentsTab += () => SelectTab(false);
        }

        /// <summary>
        /// Shows the chosen tab as the current one.
        /// </summary>
        protected void SelectTab(bool bBundles)
        {
            btnBundlesTab.FontWeight = bBundles ? FontWeights.Bold : FontWeights.Normal;
            btnComponentsTab.FontWeight = bBundles ? FontWeights.Normal : FontWeights.Bold;
        }

        private void SharedEvents_OnRefreshRepositorySummary(RepositoryInformation info)
        {
            runBundlesCount.Text = info.NumBundles.ToString();
            runComponentsCount.Text = info.NumComponents.ToString();
        }

        private void btnBundlesTab_Click(object sender, RoutedEventArgs e)
        {
            SelectTab(true);
            SharedEvents.BundlesTabClick();
        }

        private void btnComponentsTab_Click(object sender, RoutedEventArgs e)
        {
            SelectTab(false);
            SharedEvents.ComponentsTabClick();
        }

        private void lnkBundlesCount_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.BundlesCountClick();
        }

        private void lnkComponentsCount_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.ComponentsCountClick();
        }
    }
}
