/*
 * Each button handler only raises the matching SharedEvents call, with no arguments and no check
 * of its own. Whatever code subscribes to those events does the import, removal or export, and
 * picks the repository and the components to act on.
 */
using System.Windows;
using System.Windows.Controls;
using RepositoryManager.Utilities;

namespace QuabeDor
{
    /// <summary>
    /// Imports components into the selected repository, or removes or exports the selected
    /// components.
    /// </summary>
    public partial class ComponentsActionButtonsControl : UserControl
    {
        public ComponentsActionButtonsControl()
        {
            InitializeComponent();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.AddComponents();
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.RemoveComponents();
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            SharedEvents.ExportComponents();
        }
    }
}
