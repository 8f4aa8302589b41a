/*
 * Lists the operating systems in the shared export data's repository that match the OS type chosen
 * earlier, and copies the user's picks back into that shared data when either window raises its
 * next-click event. Loaded maps ExportData.SelectedOS to a filter and calls SetOSesList, which
 * fills the list box once and is skipped on later loads unless the OS type has changed in between.
 * The next-click handler turns each selected list item back into an IOperatingSystem by matching
 * its text against m_lstOSes, so the list must have been filled first.
 */
namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Interfaces.Applications.Objects;
    using RepositoryManager.Utilities;
    using RepositoryManager.Utilities.Filters;

    /// <summary>
    /// Interaction logic for ctrlBundleOperatingSystems.xaml
    /// </summary>
    public partial class ctrlBundleOperatingSystems : UserControl
    {
        #region Members

        /// <summary>
        /// Holds the same ExportData object as the other wizard steps, so writes here are seen by
        /// them.
        /// </summary>
        private ExportData m_exportData;
        private IWizard m_parent;
        private RepositoryManager.Utilities.Filters.OperatingSystems m_OsFilter;
        private List<IOperatingSystem> m_lstOSes;
        /// <summary>
        /// True once SetOSesList has run; Loaded resets it when SelectedOS differs from currOsType,
        /// which forces the list to be rebuilt.
        /// </summary>
        private bool isLoaded;
        private OSType currOsType = OSType.Windows;

        #endregion

        #region Constructors

        /// <summary>
        /// Parent Wizard Control
        /// </summary>
        /// <param name="exportData">Export data shared between the wizard steps</param>
        /// <param name="parent">Instance of the parent wizard</param>
        public ctrlBundleOperatingSystems(ref ExportData exportData, IWizard parent)
        {
            InitializeComponent();

            m_exportData = exportData;
            m_parent = parent;
            isLoaded = false;

            // options
            this.listBoxOperatingSystems.IsEnabled = false;

            m_OsFilter = new RepositoryManager.Utilities.Filters.OperatingSystems();

            // register for events
            SharedEvents.OnImportBundleWindowNextClick += this.SharedEventsSelectOsForNewBundle;
            // Both events run one handler, so a next click from either window rewrites the shared
            // OS list.
            SharedEvents.OnExportComponentWindowNextClick += this.SharedEventsSelectOsForNewBundle;
        }

        #endregion

        #region Events/Delegates

        /// <summary>
        /// Executes when either radio button is clicked
        /// </summary>
        /// <param name="sender">object that was clicked</param>
        /// <param name="e">event associated with the click</param>
        private void RbtClick(object sender, RoutedEventArgs e)
        {
            bool rbtEnable = this.listBoxOperatingSystems.IsEnabled;
            this.listBoxOperatingSystems.IsEnabled = this.radioButtonSelectOS.IsChecked ?? false;

            // When the list goes from disabled to enabled, any earlier selection is dropped so the
            // user starts from nothing.
            if (rbtEnable == false && this.listBoxOperatingSystems.IsEnabled)
            {
                this.listBoxOperatingSystems.SelectedItems.Clear();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Select Operating System");

            // A change of OS type, for example Windows to Linux, invalidates the loaded list,
            // because the filter set below will differ.
            if (this.currOsType != m_exportData.SelectedOS)
            {
                this.currOsType = m_exportData.SelectedOS;
                this.isLoaded = false;
            }

            // Any OSType not listed here leaves the filter at its previous value.
            switch (m_exportData.SelectedOS)
            {
                case OSType.All:
                    this.m_OsFilter.OSFilter = OperatingSystemFilter.All;
                    break;
                case OSType.Linux:
                    this.m_OsFilter.OSFilter = OperatingSystemFilter.Linux;
                    break;
                case OSType.Windows:
                    this.m_OsFilter.OSFilter = OperatingSystemFilter.Windows;
                    break;
            }

            this.SetOSesList(ref this.m_OsFilter);
        }

        /// <summary>
        /// Sets the list with the operating systems.
        /// </summary>
        /// <param name="filter">Custom filter of operating systems.</param>
        private void SetOSesList(ref RepositoryManager.Utilities.Filters.OperatingSystems filter)
        {
            // default options
            if (this.isLoaded)
            {
                // The list is already filled for the current OS type, so the user's selection is
                // kept.
                return;
            }

            if (this.listBoxOperatingSystems == null)
            {
                return;
            }

            this.listBoxOperatingSystems.Items.Clear();

            // Fills m_lstOSes by reference. If this returns false, the list box stays empty, yet
            // isLoaded is still set, so no retry happens until the OS type changes.
            if (Utility.GetOSesForRepository(m_exportData.Repository as RepositoryController.Objects.Repository, filter, ref this.m_lstOSes))
            {
                // With no operating systems there is nothing to pick, so both the radio button and
                // the list are disabled.
                if (this.m_lstOSes.Count == 0)
                {
                    this.listBoxOperatingSystems.IsEnabled = false;
                    this.radioButtonSelectOS.IsEnabled = false;
                }
                else
                {
                    // Sorts a copy by description for display only; m_lstOSes keeps its original
                    // order.
                    List<IOperatingSystem> osList = this.m_lstOSes.OrderBy(os => os.Description).ToList();
                    this.radioButtonSelectOS.IsEnabled = true;
                    // The list is enabled only if the user has already chosen to pick operating
                    // systems.
                    if (this.radioButtonSelectOS.IsChecked ?? false)
                    {
                        this.listBoxOperatingSystems.IsEnabled = true;
                    }

                    foreach (IOperatingSystem existingOs in osList)
                    {
                        var listItem = new ListItem(existingOs.Description, existingOs.OSCode);

                        if (!this.listBoxOperatingSystems.Items.Contains(listItem))
                        {
                            this.listBoxOperatingSystems.Items.Add(listItem);
                        }
                    }
                }
            }

            this.isLoaded = true;
        }

        private void SharedEventsSelectOsForNewBundle()
        {
            m_exportData.lstOperatingSystems.Clear();
            // Because the list was cleared above, an unchecked radio button leaves the shared list
            // empty.
            if (!(this.radioButtonSelectOS.IsChecked ?? false))
            {
                return;
            }

            for (int i = 0; i < this.listBoxOperatingSystems.SelectedItems.Count; i++)
            {
                ListItem item = (ListItem)this.listBoxOperatingSystems.SelectedItems[i];
                // The item is matched by its text, so two operating systems with the same
                // description both resolve to the first one. An item with no match yields null,
                // which is added as is.
                IOperatingSystem os = this.SearchForOsObject(item);

                m_exportData.lstOperatingSystems.Add(os);
            }
        }

        private IOperatingSystem SearchForOsObject(ListItem item)
        {
            return m_lstOSes.FirstOrDefault(t => item.Text.Equals(t.Description));
        }

        #endregion
    }
}
