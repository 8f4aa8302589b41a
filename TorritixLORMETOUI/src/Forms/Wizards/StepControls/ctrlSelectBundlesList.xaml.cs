using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlSelectBundlesList.xaml
    /// </summary>
    public partial class ctrlSelectBundlesList : UserControl
    {
        /// <summary>
        /// Pointer back to the Import Bundles form
        /// </summary>
        IWizard m_parent = null;
        /// <summary>
        /// Pointer back to the RepData structure in the main form
        /// </summary>
        ImportData m_RepData = null;
        /// <summary>
        /// Internal flag to know if we have displayed this control. Only used in the
        /// case of exporting bundles
        /// </summary>
        Boolean bDisplayed = false;
        /// <summary>
        /// List of selected bundle ids from import bundles form
        /// </summary>
        List<Guid> m_lstBundleIDs = null;
        /// <summary>
        /// Constructor (make-work)
        /// </summary>
        /// <param name="parent"></param>
        public ctrlSelectBundlesList(IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
        }
        /// <summary>
        /// Constructor for the bundles list. Used when importing bundles.
        /// </summary>
        /// <param name="repData">Structure we are using to store our selections</param>
        public ctrlSelectBundlesList(ref ImportData repData, IWizard parent) : this(parent)
        {
            // The same ImportData object is shared by every wizard step, so these assignments
            // reset the bundle choice whenever this step is built. SelectedBundles must be
            // non-null before SelectionChanged fires, because that handler calls Clear on it.
            m_RepData = repData;
            m_RepData.MostRecentBundles = false;
            m_RepData.SelectedBundles = new List<IBundle>();
        }
        /// <summary>
        /// Constructor for the bundles list. Used when exporting components and bundles.
        /// </summary>
        /// <param name="repData">Structure we are using to store our selections</param>
        /// <param name="lstBundleIDs">List of selected ids from bundle selection screen</param>
        public ctrlSelectBundlesList(ref ImportData repData, IWizard parent, List<Guid> lstBundleIDs)
            : this(parent)
        {
            m_RepData = repData;
            m_RepData.MostRecentBundles = false;
            m_RepData.SelectedBundles = new List<IBundle>();
            // These ids are the bundles picked on the previous screen. PopulateBundlesList leaves
            // them out so that the same bundle cannot be offered twice.
            m_lstBundleIDs = lstBundleIDs;
        }
        /// <summary>
        /// Occurs when the fom is first loaded into view. Initializes controls
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle( "Select Bundle(s)" );
            // Need to refresh the screen if the dirty flag is set to true OR if we are navigating
            // forward or backwards through the panels. Need to refresh the screen 
            // because changing the OS selection might impact the components that are 
            // available.
            if (m_RepData.DirtyFlag || m_RepData.stepStack > 0)
            {
                // The dirty flag is cleared before the list is rebuilt. A later Loaded therefore
                // refreshes only if a step sets the flag again or stepStack is positive.
                m_RepData.DirtyFlag = false;
                if (m_RepData.ExportComponents == true)
                {// We are exporting components
                    // Update the listbox so it has all of the bundles
                    bundlesListBox.IsEnabled = true;
                    // bDisplayed keeps the list from being rebuilt each time the step is shown
                    // again. Without it, going Previous and then Next would repopulate the list
                    // and drop the user's current highlighting.
                    if (!bDisplayed)
                    {// Don't update the list if it has been displayed
                        bDisplayed = true;
                        // The list is populated before the earlier selections are restored,
                        // because SelectSelectedBundles can only mark items that already exist in
                        // the list box.
                        PopulateBundlesList();
                        SelectSelectedBundles();
                    }
                }
            }
            EnableDisableNextButton();
        }
        /// <summary>
        /// Occurs when a selection is made in the bundles list box
        /// </summary>
        private void bundlesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {// Build a list of bundles that were selected
            // The selection is rebuilt from scratch on every change. A bundle tagged on two items
            // is added only once.
            List<IBundle> lstBundles = new List<IBundle>();
            foreach (Object o in bundlesListBox.SelectedItems)
            {// Get the actual bundle from the tag of the listitem
                ListItem item = o as ListItem;
                if (item != null)
                {
                    IBundle bundle = item.Tag as IBundle;
                    if (bundle != null && !lstBundles.Contains(bundle))
                        lstBundles.Add(bundle);
                }
            }
            // Update the structure for export to the selected bundles
            m_RepData.SelectedBundles.Clear();
            // The list is cleared and refilled in place rather than replaced. Any other holder of
            // the same SelectedBundles reference sees the update.
            m_RepData.SelectedBundles.AddRange(lstBundles);

            EnableDisableNextButton();
        }
        /// <summary>
        /// Enables the Next button at the bottom of the form if a selection has been made
        /// </summary>
        void EnableDisableNextButton()
        {
            // Both branches enable Next for the same rule, at least one selected bundle.
            if (m_RepData.ExportComponents == true)
            {// If we are exporting components, use a different criteria for enabling the
                // next button
                m_parent.EnableNextButton(m_RepData.SelectedBundles.Count >= 1);
            }
            else
            {// If we are exporting bundles, this is the criteria
                m_parent.EnableNextButton(m_RepData.SelectedBundles.Count > 0);
            }

        }
        /// <summary>
        /// Populates the bundles list box on the form. It determines the bundles to
        /// show based on the selected OS, form factor, and user selections, if any
        /// </summary>
        void PopulateBundlesList()
        {
            string sError;
            List<IBundle> lstBundles;

            // The list is emptied first, so a missing repository or a failed query leaves it
            // blank. The query's error text is discarded, so no bundles are shown in that case.
            bundlesListBox.Items.Clear();
            if (m_RepData.Repository != null )
            {
                sError = "";
                lstBundles = new List<IBundle>();
                if (BundleOperations.GetBundlesForRepository(new RepositoryManager.Utilities.Filters.SearchFilters(), 
                    m_RepData.Repository, ref lstBundles, ref sError) == true)
                {// Got the bundles fromt eh DB
                    // Sort them by Name
                    Utility.SortList(ref lstBundles);

                    // For example, if the repository holds bundles A, B and C and the previous
                    // screen picked B, only A and C are listed.
                    if (m_lstBundleIDs != null && m_lstBundleIDs.Count > 0)
                    {// Remove all of the bundles in the list we already have selected on 
                        // the previous screen
                        lstBundles = lstBundles.Where(bundle => !(this.m_lstBundleIDs.Contains(bundle.BundleId))).ToList();
                    }

                    // Create a new list item for each bundle based on Name and add to the
                    // bundles list
                    foreach (IBundle bundle in lstBundles)
                    {
                        ListItem item = new ListItem( bundle.Name, bundle ) { Tag = bundle };
                        bundlesListBox.Items.Add( item );
                    }
                }
            }
        }

        /// <summary>
        /// This restores the highlighting for bundles already recorded in SelectedBundles. Matching
        /// uses Contains on the bundle objects themselves.
        /// </summary>
        private void SelectSelectedBundles()
        {
            // Go through all the items in the bundles listbox and select the ones that
            // are in the m_RepData structure (they were previously selected) by the user
            foreach (Object o in bundlesListBox.Items)
            {
                ListItem item = o as ListItem;
                if (item != null)
                {// Convert the listitem from the listbox into an IBundle
                    if (m_RepData.SelectedBundles.Contains((IBundle)item.Tag))
                    {// See if it is in the selected bundles list
                        // Adding to SelectedItems raises SelectionChanged, which rewrites
                        // SelectedBundles from the visible selection. Bundles with no matching
                        // item in the list therefore drop out.
                        bundlesListBox.SelectedItems.Add( item );
                    }
                }
            }
        }
    }
}
