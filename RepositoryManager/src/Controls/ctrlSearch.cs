/*
 * Hosts a search panel with ten filter editors, each wrapped in a collapsible ctrlSearchItem
 * header stacked in a one-column table, and a combo box of saved filters above them. The public
 * SetSearch(ref, parent) must run before any editor exists: it binds the shared SearchFilters,
 * builds each editor from the filter of matching type, and subscribes to its change event. Editor
 * changes flow through AddFilter into m_filters and out through SearchFilterChanged. Choosing a
 * saved filter, clearing, or assigning RepositoryInfo replaces or refreshes m_filters and pushes
 * it back into the editors through the parameterless SetSearch. Save and clear requests arrive
 * through static SharedEvents subscribed on Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using System.Xml.Linq;
using RepositoryManager.Utilities.Filters;
using RepositoryManager.Controls.SearchFilterControls;

namespace RepositoryManager.Controls
{
    public partial class ctrlSearch : UserControl
    {
        /// <summary>
        /// One editor per filter type; all ten stay null until SetSearch(ref, parent) creates them,
        /// and AddControls wraps whatever they hold at the time.
        /// </summary>
        ctrlCrticality m_ctrlCriticalityFilter;
        ctrlSupportedPlatforms m_ctrlSupportedPlatformsFilter;
        ctrlReleaseType m_ctrlReleaseTypeFilter;
        ctrlFormFactor m_ctrlFormFactorFilter;
        ctrlComponentVersion m_ctrlComponentVersionFilter;
        ctrlSearchText m_ctrlSearchTextFilter;
        ctrlOperatingSystems m_ctrlOSes;
        ctrlReleaseDate m_ctrlReleaseDate;
        ctrlPCIDeviceInfo m_ctrlPCIDeviceInfo;
        ctrlSupportedDevices m_ctrlSupportedDevices;

        /// <summary>
        /// The filter set being edited; editor changes are merged into it, and it is replaced
        /// wholesale on clear or when a saved filter is chosen.
        /// </summary>
        SearchFilters m_filters;
        /// <summary>
        /// Used only to give the device, platform and operating system editors a repository; null
        /// means they receive null.
        /// </summary>
        RepositoryManager.Utilities.RepositoryInformation m_repositoryInformation;

        string m_strSearch = "";
        /// <summary>
        /// Raised with the whole m_filters after every merge, clear or saved-filter switch, never
        /// with the single filter that changed.
        /// </summary>
        public event SearchChangedDelegate SearchFilterChanged;

        /// <summary>
        /// Passed to the save and manage dialogs.
        /// </summary>
        System.Windows.Forms.Form m_parent;

        /// <summary>
        /// No editors exist yet, so AddControls builds headers around null controls; they show a
        /// title and arrow but expand to nothing.
        /// </summary>
        public ctrlSearch()
        {
            InitializeComponent();
            AddControls();
        }
        /// <summary>
        /// Reached through the static SharedEvents.OnSaveFilters subscribed in ctrlSearch_Load.
        /// </summary>
        void SharedEvents_OnSaveFilters()
        {
            SaveFilter();
        }

        /// <summary>
        /// Reached through the static SharedEvents.OnClearFilter subscribed in ctrlSearch_Load.
        /// </summary>
        void SharedEvents_OnClearFilter()
        {
            ClearFilter();
        }

        /// <summary>
        /// Rebuilds all editors from the given filter set; filters must not be null, because
        /// GetFilter enumerates its Filters.
        /// </summary>
        public void SetSearch(ref SearchFilters filters, System.Windows.Forms.Form parent)
        {
            // Removes the headers from any earlier call so AddControls does not stack a second
            // set.
            tablePanel.Controls.Clear();
            // Must be stored before the GetFilter calls below, which read m_filters; a type absent
            // from the set gives its editor null.
            m_filters = filters;
            m_parent = parent;
            m_ctrlCriticalityFilter = new ctrlCrticality(GetFilter(typeof(Criticality)));
            m_ctrlSupportedPlatformsFilter = new ctrlSupportedPlatforms(GetFilter(typeof(SupportedPlatforms)));
            m_ctrlReleaseTypeFilter = new ctrlReleaseType(GetFilter(typeof(ReleaseType)));
            m_ctrlFormFactorFilter = new ctrlFormFactor(GetFilter(typeof(FormFactor)));
            m_ctrlComponentVersionFilter = new ctrlComponentVersion(GetFilter(typeof(ComponentVersion)));
            m_ctrlSearchTextFilter = new ctrlSearchText(GetFilter(typeof(SearchText)));
            m_ctrlOSes = new ctrlOperatingSystems(GetFilter(typeof(OperatingSystems)));
            m_ctrlReleaseDate = new ctrlReleaseDate(GetFilter(typeof(ReleaseDate)));
            m_ctrlPCIDeviceInfo = new ctrlPCIDeviceInfo(GetFilter(typeof(PCIDeviceInfo)));
            m_ctrlSupportedDevices = new ctrlSupportedDevices(GetFilter(typeof(SupportedDevices)));
            // Every editor routes its change through a handler that only calls AddFilter, so all
            // ten share one merge path.
            m_ctrlReleaseTypeFilter.SearchFilterChanged += new SearchFilterChangedDelegate(m_ctrlReleaseTypeFilter_SearchFilterChanged);
            m_ctrlCriticalityFilter.SearchFilterChanged += new SearchFilterChangedDelegate(m_ctrlCriticalityFilter_SearchFilterChanged);
            m_ctrlSearchTextFilter.SearchFilterChanged += new SearchFilterChangedDelegate(m_ctrlSearchTextFilter_SearchFilterChanged);
            m_ctrlFormFactorFilter.SearchFilterChanged += new SearchFilterChangedDelegate(m_ctrlFormFactorFilter_SearchFilterChanged);
            m_ctrlComponentVersionFilter.SearchFilterChanged += new SearchFilterChangedDelegate(m_ctrlComponentVersionFilter_SearchFilterChanged);
            m_ctrlReleaseDate.SearchFilterChanged += new SearchFilterChangedDelegate(m_ctrlReleaseDate_SearchFilterChanged);
            m_ctrlPCIDeviceInfo.SearchFilterChanged += new SearchFilterChangedDelegate(m_ctrlPCIDeviceInfo_SearchFilterChanged);
            m_ctrlSupportedDevices.SearchFilterChanged += new SearchFilterChangedDelegate(m_ctrlSupportedDevices_SearchFilterChanged);
            m_ctrlSupportedPlatformsFilter.SearchFilterChanged += new SearchFilterChangedDelegate(m_ctrlSupportedPlatformsFilter_SearchFilterChanged);
            m_ctrlOSes.SearchFilterChanged += new SearchFilterChangedDelegate(m_ctrlOSes_SearchFilterChanged);
            // Only now are the editor fields set, so this is the call that puts real editors
            // inside the headers.
            AddControls();
        }

        void m_ctrlOSes_SearchFilterChanged(SearchFilterBase searchFilterBase)
        {
            AddFilter(searchFilterBase);
        }

        void m_ctrlSupportedPlatformsFilter_SearchFilterChanged(SearchFilterBase searchFilterBase)
        {
            AddFilter(searchFilterBase);
        }

        /// <summary>
        /// Merges one editor's filter into the shared set through SearchFilters.AddFilter, then
        /// notifies listeners with the whole set.
        /// </summary>
        void AddFilter(SearchFilterBase searchFilterBase)
        {
            m_filters.AddFilter(searchFilterBase);
            m_strSearch = m_filters.ToString();
            // The null check lets the control work with no subscribers.
            if (this.SearchFilterChanged != null)
            {
                this.SearchFilterChanged(this.m_filters);
            }

        }

        void m_ctrlSupportedDevices_SearchFilterChanged(SearchFilterBase searchFilterBase)
        {
            AddFilter(searchFilterBase);
        }

        void m_ctrlPCIDeviceInfo_SearchFilterChanged(SearchFilterBase searchFilterBase)
        {
            AddFilter(searchFilterBase);
        }

        void m_ctrlReleaseDate_SearchFilterChanged(SearchFilterBase searchFilterBase)
        {
            AddFilter(searchFilterBase);
        }

        void m_ctrlComponentVersionFilter_SearchFilterChanged(SearchFilterBase searchFilterBase)
        {
            AddFilter(searchFilterBase);
        }

        void m_ctrlFormFactorFilter_SearchFilterChanged(SearchFilterBase searchFilterBase)
        {
            AddFilter(searchFilterBase);
        }

        /// <summary>
        /// Linear search for the first filter whose runtime type equals filterType exactly; a
        /// subclass instance does not match.
        /// </summary>
        private SearchFilterBase GetFilter(Type filterType)
        {
            foreach (SearchFilterBase searchFilterBase in m_filters.Filters)
            {
                if (searchFilterBase.GetType().Equals(filterType))
                {
                    return searchFilterBase;
                }
            }
            // Null tells the editor there is no filter of its type yet.
            return null;
        }

        void m_ctrlSearchTextFilter_SearchFilterChanged(SearchFilterBase searchFilterBase)
        {
            AddFilter(searchFilterBase);
        }

        void m_ctrlCriticalityFilter_SearchFilterChanged(SearchFilterBase searchFilterBase)
        {
            AddFilter(searchFilterBase);
        }

        void m_ctrlReleaseTypeFilter_SearchFilterChanged(SearchFilterBase searchFilterBase)
        {
            AddFilter(searchFilterBase);
        }

        /// <summary>
        /// Adds ten headers in a fixed order; added without a cell position, each goes into the
        /// next row of the single-column table.
        /// </summary>
        private void AddControls()
        {
            ctrlSearchItem ctrlSearchTextItem = new ctrlSearchItem("Search Text", null, m_ctrlSearchTextFilter);
            ctrlSearchTextItem.Dock = System.Windows.Forms.DockStyle.Fill;
            // Only the Search Text header starts expanded; the rest start collapsed.
            ctrlSearchTextItem.Expand();
            tablePanel.Controls.Add(ctrlSearchTextItem);

            ctrlSearchTextItem = new ctrlSearchItem("Update Type", null, m_ctrlReleaseTypeFilter);
            ctrlSearchTextItem.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePanel.Controls.Add(ctrlSearchTextItem);

            ctrlSearchTextItem = new ctrlSearchItem("Criticality", null, m_ctrlCriticalityFilter);
            ctrlSearchTextItem.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePanel.Controls.Add(ctrlSearchTextItem);

            ctrlSearchTextItem = new ctrlSearchItem("Form Factor", null, m_ctrlFormFactorFilter);
            ctrlSearchTextItem.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePanel.Controls.Add(ctrlSearchTextItem);

            ctrlSearchTextItem = new ctrlSearchItem("Component Version", null, m_ctrlComponentVersionFilter);
            ctrlSearchTextItem.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePanel.Controls.Add(ctrlSearchTextItem);

            ctrlSearchTextItem = new ctrlSearchItem("Operating System Restrictions", null, m_ctrlOSes);
            ctrlSearchTextItem.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePanel.Controls.Add(ctrlSearchTextItem);

            ctrlSearchTextItem = new ctrlSearchItem("Supported Platforms", null, m_ctrlSupportedPlatformsFilter);
            ctrlSearchTextItem.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePanel.Controls.Add(ctrlSearchTextItem);

            ctrlSearchTextItem = new ctrlSearchItem("Supported Devices", null, m_ctrlSupportedDevices);
            ctrlSearchTextItem.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePanel.Controls.Add(ctrlSearchTextItem);

            ctrlSearchTextItem = new ctrlSearchItem("Release Dates", null, m_ctrlReleaseDate);
            ctrlSearchTextItem.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePanel.Controls.Add(ctrlSearchTextItem);

            ctrlSearchTextItem = new ctrlSearchItem("PCI Device Information", null, m_ctrlPCIDeviceInfo);
            ctrlSearchTextItem.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePanel.Controls.Add(ctrlSearchTextItem);

            // A trailing empty label takes the last cell after the ten headers.
            System.Windows.Forms.Label lbl = new System.Windows.Forms.Label();
            lbl.Dock = System.Windows.Forms.DockStyle.Fill;
            tablePanel.Controls.Add(lbl);
        }
        /// <summary>
        /// Saves the current filters as a new entry when the placeholder is selected, or edits the
        /// selected saved entry otherwise, keeping the combo box in step.
        /// </summary>
        private void SaveFilter()
        {
            // Detached so the SelectedIndex and SelectedItem changes below do not run
            // lstFilters_SelectedIndexChanged, which would reload filters and raise
            // SearchFilterChanged.
            lstFilters.SelectedIndexChanged -= lstFilters_SelectedIndexChanged;
            string escMessage = "";
            SerializedFilter serializedFilter = null;
            // Index 0 is the "Select Search Filter" placeholder set by LoadFilters, so this is a
            // new save of the live m_filters with empty name and description for the dialog to
            // fill.
            if (lstFilters.SelectedIndex == 0)
            {
                serializedFilter = new SerializedFilter("", "", m_filters);
                frmSaveSearchFilter frmSaveSearchFilter = new frmSaveSearchFilter(ref serializedFilter, m_parent);
                if (frmSaveSearchFilter.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ListItem listItem = new ListItem(serializedFilter.FilterName, serializedFilter);
                    // A match means an equal entry is already listed, so the stored copy is
                    // deleted by its FileName and the user is asked for another name.
                    if (!lstFilters.Items.Contains(listItem))
                    {
                       lstFilters.Items.Add(listItem);
                       System.Windows.Forms.MessageBox.Show("Search Filter Saved", "Success", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                       // The new entry is the last item, so this selects it.
                       lstFilters.SelectedIndex = lstFilters.Items.Count - 1;
                    }
                    else
                    {
                        RepositoryManager.Utilities.Filters.SearchUtilities.DeleteSearchFilter(serializedFilter.FileName, !Utility.IsClientMode, ref escMessage);
                        System.Windows.Forms.MessageBox.Show("A filter is already added with the same name\r\nPlease provide a different name", "Duplicate Name", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }

            }
            else
            {
                // A saved entry is selected; the dialog edits a temporary copy built from that
                // entry's own filters, carrying its FileName, so Cancel leaves the list item
                // untouched.
                ListItem selLi = (ListItem)lstFilters.SelectedItem;
                serializedFilter = (SerializedFilter)selLi.Value;
                RepositoryManager.Utilities.Filters.SearchFilters searchFilters = new RepositoryManager.Utilities.Filters.SearchFilters();
                searchFilters.Filters = serializedFilter.Filters.Filters;
                SerializedFilter tempSerializedFilter = new SerializedFilter(serializedFilter.FilterName, serializedFilter.Description, searchFilters);
                tempSerializedFilter.FileName = serializedFilter.FileName;
                frmSaveSearchFilter frmSaveSearchFilter = new frmSaveSearchFilter(ref tempSerializedFilter,m_parent);
                if (frmSaveSearchFilter.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.Windows.Forms.MessageBox.Show("Search Filter Saved", "Success", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    // A changed name makes a separate entry: when the new name is not listed yet,
                    // the old item is replaced by a fresh copy reloaded from storage by the old
                    // FileName, then the renamed filter is appended and selected; when the new
                    // name is already listed, the list is left as it was.
                    if (serializedFilter.FilterName != tempSerializedFilter.FilterName)
                    {
                        ListItem listItem = new ListItem(tempSerializedFilter.FilterName, tempSerializedFilter);
                        if(!lstFilters.Items.Contains(listItem))
                        {
                            lstFilters.Items.Remove(selLi);
                            object objSerFilterToRemove = RepositoryManager.Utilities.Filters.SearchUtilities.GetSearchFilter(serializedFilter.FileName, !Utility.IsClientMode, ref escMessage);
                            if (objSerFilterToRemove != null)
                            {
                                SerializedFilter srlFilterToRemove = (SerializedFilter)objSerFilterToRemove;
                                lstFilters.Items.Remove(selLi);
                                selLi = new ListItem(srlFilterToRemove.FilterName, srlFilterToRemove);
                                lstFilters.Items.Add(selLi);
                            }
                            lstFilters.Items.Add(listItem);
                            lstFilters.SelectedIndex = lstFilters.Items.Count - 1;
                        }
                        
                    }
                    else
                    {
                        // Same name: the item is replaced so it wraps the edited copy, then
                        // reselected; the handler is detached, so nothing reloads.
                        lstFilters.Items.Remove(selLi);
                        selLi = new ListItem(tempSerializedFilter.FilterName, tempSerializedFilter);
                        lstFilters.Items.Add(selLi);
                        lstFilters.SelectedItem = selLi;
                    }

                }
            }
            // Two items are the fixed placeholder and manage entries, so more than two means at
            // least one saved filter and the list can be used.
            if (lstFilters.Items.Count > 2)
            {
                lstFilters.Enabled = true;
            }
            // Reattached on every path, including a cancelled dialog.
            lstFilters.SelectedIndexChanged += lstFilters_SelectedIndexChanged;
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Clears by resetting to an empty filter set, either directly or by selecting the
        /// placeholder.
        /// </summary>
        private void ClearFilter()
        {
            // The handler is attached here, so setting index 0 from a saved filter (say index 3)
            // runs lstFilters_SelectedIndexChanged, whose else branch does the same reset, refresh
            // and notify; when index 0 is already selected no change event fires, so the work is
            // done inline.
            if (lstFilters.SelectedIndex == 0)
            {
                m_filters = new SearchFilters();
                SetSearch();
                if (this.SearchFilterChanged != null)
                    this.SearchFilterChanged(this.m_filters);
            }
            else
            {
                lstFilters.SelectedIndex = 0;
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Pushes the current m_filters into every editor, each getting the filter of its type or
        /// null.
        /// </summary>
        private void SetSearch()
        {
            // Editors are created together in SetSearch(ref, parent), so checking one tells
            // whether any exist; before that call this does nothing.
            if (m_ctrlSupportedDevices != null)
            {
                // Only these three editors take the repository along with their filter.
                if (m_repositoryInformation != null)
                {
                    m_ctrlSupportedDevices.SetSearch(m_repositoryInformation.Repository, GetFilter(typeof(SupportedDevices)));
                    m_ctrlSupportedPlatformsFilter.SetSearch(m_repositoryInformation.Repository, GetFilter(typeof(SupportedPlatforms)));
                    m_ctrlOSes.SetSearch(m_repositoryInformation.Repository, GetFilter(typeof(OperatingSystems)));
                }
                else
                {
                    m_ctrlSupportedDevices.SetSearch(null, GetFilter(typeof(SupportedDevices)));
                    m_ctrlSupportedPlatformsFilter.SetSearch(null, GetFilter(typeof(SupportedPlatforms)));
                    m_ctrlOSes.SetSearch(null, GetFilter(typeof(OperatingSystems)));
                }
                m_ctrlComponentVersionFilter.SetSearch(GetFilter(typeof(ComponentVersion)));
                m_ctrlCriticalityFilter.SetSearch(GetFilter(typeof(Criticality)));
                m_ctrlFormFactorFilter.SetSearch(GetFilter(typeof(FormFactor)));
                m_ctrlReleaseTypeFilter.SetSearch(GetFilter(typeof(ReleaseType)));
                m_ctrlPCIDeviceInfo.SetSearch(GetFilter(typeof(PCIDeviceInfo)));
                m_ctrlSearchTextFilter.SetSearch(GetFilter(typeof(SearchText)));
                m_ctrlReleaseDate.SetSearch(GetFilter(typeof(ReleaseDate)));
            }
        }

        /// <summary>
        /// Write-only; assigning null stores null without refreshing the editors.
        /// </summary>
        public RepositoryManager.Utilities.RepositoryInformation RepositoryInfo
        {
            set
            {
                m_repositoryInformation = value;
                if (value != null)
                {
                    SetSearch();
                }
            }
        }

        /// <summary>
        /// Rebuilds the combo box: index 0 is the placeholder, index 1 opens filter management, and
        /// saved filters follow from index 2, the layout the index checks elsewhere depend on.
        /// </summary>
        private void LoadFilters()
        {
            lstFilters.Items.Clear();
            ListItem listItem = new ListItem("Select Search Filter", "");
            lstFilters.Items.Add(listItem);
            listItem = new ListItem("Manage Search Filters", "");
            lstFilters.Items.Add(listItem);
            List<object> lstObjects = null;

            string escMessage = "";
            // Any object that is not a SerializedFilter fails the cast below and is skipped
            // silently.
            lstObjects = RepositoryManager.Utilities.Filters.SearchUtilities.GetSearchFilters(!Utility.IsClientMode, ref escMessage);
            if (lstObjects != null)
            {
                foreach (object obj in lstObjects)
                {
                    SerializedFilter serializedFilter = null;
                    try
                    {
                        serializedFilter = (SerializedFilter)obj;
                        listItem = new ListItem(serializedFilter.FilterName, serializedFilter);
                        lstFilters.Items.Add(listItem);
                    }
                    catch (Exception) { }
                }
            }
            // After Clear the index is -1, so this raises SelectedIndexChanged while the handler
            // is attached and resets m_filters to an empty set.
            lstFilters.SelectedIndex = 0;
            // With only the two fixed items, the list is disabled, which also blocks opening
            // filter management from here.
            if (lstFilters.Items.Count == 2)
            {
                lstFilters.Enabled = false;
            }
        }

        /// <summary>
        /// An exception in LoadFilters skips both subscriptions below and is swallowed.
        /// </summary>
        private void ctrlSearch_Load(object sender, EventArgs e)
        {
            try
            {
                LoadFilters();
                // Static events, so every loaded instance responds to each clear or save request.
                SharedEvents.OnClearFilter += new ButtonClickDelegate(SharedEvents_OnClearFilter);
                SharedEvents.OnSaveFilters += new ButtonClickDelegate(SharedEvents_OnSaveFilters);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Dispatches on the fixed layout from LoadFilters: above 1 loads a saved filter, 1 opens
        /// management, 0 or -1 clears.
        /// </summary>
        private void lstFilters_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstFilters.SelectedIndex > 1)
            {
                ListItem selLi = (ListItem)lstFilters.SelectedItem;
                SerializedFilter serializedFilter = (SerializedFilter)selLi.Value;
                m_filters = serializedFilter.Filters;
            }
            else if (lstFilters.SelectedIndex == 1)
            {
                // Modal; LoadFilters afterwards sets index 0, which re-enters this handler and
                // clears, so after managing filters the set is empty and SearchFilterChanged is
                // raised twice.
                frmManageFilters frmManageFilters = new frmManageFilters(m_parent);
                frmManageFilters.ShowDialog();
                LoadFilters();
            }
            else
            {
                // Placeholder selected: start from an empty filter set.
                m_filters = new SearchFilters();
            }
            // Every branch refreshes the editors and notifies listeners.
            SetSearch();
            if (this.SearchFilterChanged != null)
            {
                this.SearchFilterChanged(this.m_filters);
            }
        }
    }
}
