/*
 * Drives a master-detail inventory display: picking a system in any system list shows that
 * system's devices in DeviceViewList and marks the expander holding that list as current. The
 * current expander's header gets an italic " *" suffix, the previously marked header is restored,
 * and selectedExpander remembers which expander carries the mark. Through the expander's Tag, each
 * system list is also tied to a collection whose changes clear the device view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Xml.Linq;
using System.Xml.XPath;
using Torritix.LORMETO.UI.ViewModel;
using RMCoreLibrary.RMCore;
using RollingLog;
using RMDataModels;
using System.Collections.Specialized;

namespace Torritix.LORMETO.UI.View
{
    /// <summary>
    /// Interaction logic for AllInventoryView.xaml
    /// </summary>
    public partial class AllInventoryView : UserControl
    {
        public XDocument InventoryXML = new XDocument();
        /// <summary>
        /// Expander whose header currently carries the italic " *" mark; null until the first
        /// system is picked.
        /// </summary>
        private Expander selectedExpander;

        public AllInventoryView()
        {
            InitializeComponent();
        }

        private void SelectedSystem_Changed(object sender, SelectionChangedEventArgs e)
        {
            SysItem selectedSys = (SysItem)((ListBox)sender).SelectedItem;
            if (selectedSys != null)
            {
                DeviceViewList.ItemsSource = selectedSys.DeviceList;
                // Expects each system ListBox to hold its Expander in Tag, with that Expander
                // holding a ListBox in its own Tag; any other Tag value makes the cast throw.
                Expander xpdr = (Expander)((ListBox)sender).Tag;
                ListBox lsbox = xpdr.Tag as ListBox;
                // Unsubscribing before subscribing keeps exactly one handler attached, however
                // many times a system is picked from this list.
                if (lsbox != null)
                {
                    ((INotifyCollectionChanged)lsbox.ItemsSource).CollectionChanged -= AllInventoryView_CollectionChanged;
                    ((INotifyCollectionChanged)lsbox.ItemsSource).CollectionChanged += AllInventoryView_CollectionChanged;
                }

                TextBlock block= xpdr.Header as TextBlock;
                if (block != null)
                {
                    // The Normal check stops the suffix from stacking: "Lab" becomes "Lab *" once
                    // and stays that way on later picks in the same list.
                    if (block.FontStyle == FontStyles.Normal)
                    {
                        block.Text = block.Text.Trim() + " *";
                        block.FontStyle = FontStyles.Italic;
                    }
                }

                if (selectedExpander != null && selectedExpander!= xpdr)
                {
                    TextBlock block2 = selectedExpander.Header as TextBlock;
                    if (block2 != null)
                    {
                            block2.FontStyle = FontStyles.Normal;
                            // TrimEnd strips every trailing '*' and space, turning "Lab *" back
                            // into "Lab".
                            block2.Text = block2.Text.TrimEnd(new char[]{'*',' '});
                    }
                    selectedExpander = xpdr;

                }
                else
                {
                    if (selectedExpander == null)
                    {
                        selectedExpander = xpdr;
                    }
                }
            }
        }

        void AllInventoryView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            DeviceViewList.ItemsSource = null;
        }

        /// <summary>
        /// Clearing the selection on focus lets a click on the already-selected system raise
        /// SelectionChanged again; the null selection this causes is skipped by the null check in
        /// SelectedSystem_Changed.
        /// </summary>
        private void ListBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((ListBox)sender).SelectedItem = null;
        }

    }
}
