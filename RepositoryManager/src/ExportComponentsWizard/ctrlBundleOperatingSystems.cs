/*
 * A wizard page that lets the user choose operating systems for a new bundle and copies those
 * choices into the shared export data when the wizard moves on. Each paint sets the wizard title,
 * picks a Windows or Linux filter from the export data and refills the list from the export data's
 * repository, then selects again any items that were selected before. The two radio buttons switch
 * between default, where the list is disabled and emptied of selections, and specific, where it is
 * enabled. Next clicks from both the import-bundle and export-component events write the list's
 * current selection into the export data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Utilities = RepositoryManager.Utilities;
using Interfaces = global::Interfaces;
using Applications = global::Interfaces.Applications;

namespace RepositoryManager.ExportComponentsWizard
{
    public partial class ctrlBundleOperatingSystems : UserControl
    {
        private Utilities.ExportData m_exportData;
        private Utilities.IWizard m_parent;
        private Utilities.Filters.OperatingSystems m_OsFilter;
        /// <summary>
        /// Filled through the ref argument of GetOSesForRepository and read by SearchForOSObject to
        /// turn selected list items back into operating system objects; it is null until the first
        /// successful fill.
        /// </summary>
        private List<Applications.Objects.IOperatingSystem> m_lstOSes;

        public ctrlBundleOperatingSystems(ref Utilities.ExportData exportData, Utilities.IWizard parent)
        {
            // The list starts disabled to match the default radio button, which the designer marks
            // as checked.
            InitializeComponent();
            
            m_exportData = exportData;
            m_parent = parent;
            listBoxOperatingSystems.Enabled = false;
            m_OsFilter = new Utilities.Filters.OperatingSystems();
            // These are static events, so the handler runs on every Next click of either kind; the
            // TopLevelControl check inside the handler is the only thing that limits it.
            Utilities.SharedEvents.OnImportBundleWindowNextClick += new Utilities.ButtonClickDelegate(SharedEvents_SelectOSForNewBundle);
            Utilities.SharedEvents.OnExportComponentWindowNextClick += new Utilities.ButtonClickDelegate(SharedEvents_SelectOSForNewBundle);            
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_parent.SetTitle("Select Operating System");
            // The list is rebuilt on every paint. It shows either Windows or Linux systems, never
            // both, depending on SelectedOS.
            if (m_exportData.SelectedOS == Utilities.OSType.Windows)
            {
                m_OsFilter.OSFilter = RepositoryManager.Utilities.Filters.OperatingSystemFilter.Windows;
            }
            else
            {
                m_OsFilter.OSFilter = RepositoryManager.Utilities.Filters.OperatingSystemFilter.Linux;
            }
            SetOSesList(ref m_OsFilter);
            
        }
        
        /// <summary>
        /// Selected texts are saved before Clear, because clearing the items also drops the
        /// selection. If the repository lookup returns false, the list stays empty and the enabled
        /// states are left as they were.
        /// </summary>
        private void SetOSesList( ref Utilities.Filters.OperatingSystems filter )
        {
            if (listBoxOperatingSystems == null)
                return;

                List<string> lstSelectedOSes = new List<string>();
                foreach (object selected in listBoxOperatingSystems.SelectedItems)
                    lstSelectedOSes.Add(((Utilities.ListItem)selected).Text.ToString());
                listBoxOperatingSystems.Items.Clear();
                if (Utilities.Utility.GetOSesForRepository(m_exportData.Repository as RepositoryController.Objects.Repository, filter, ref m_lstOSes))
                {
                    // With no systems the specific option is disabled, but its Checked state is
                    // not changed.
                    if (m_lstOSes.Count == 0)
                    {
                        listBoxOperatingSystems.Enabled = false;
                        radioButtonSelectOS.Enabled = false;
                        return;
                    }
                    radioButtonSelectOS.Enabled = true;
                    if (radioButtonSelectOS.Checked)
                    {
                        listBoxOperatingSystems.Enabled = true;
                    }
                    foreach (Applications.Objects.IOperatingSystem os in m_lstOSes)
                    {
                        Utilities.ListItem itmOS = new Utilities.ListItem(os.Description, os.OSCode);
                        if (!listBoxOperatingSystems.Items.Contains(itmOS))
                        {
                            listBoxOperatingSystems.Items.Add(itmOS);
                        }
                    }
                    // Selection is restored by text. FindOsItem also accepts a match on Value, so
                    // a saved description that equals another item's OSCode selects that item
                    // instead.
                    foreach (string strOS in lstSelectedOSes)
                    {
                        Utilities.ListItem found = FindOsItem(strOS);
                        if (found != null)
                            listBoxOperatingSystems.SetSelected(listBoxOperatingSystems.Items.IndexOf(found), true);
                    }
                }
        }

        /// <summary>
        /// Returns the first item whose Value or Text equals the given string, or null. Every item
        /// is assumed to be a ListItem.
        /// </summary>
        private Utilities.ListItem FindOsItem(string strOSDesc)
        {
            foreach (var item in listBoxOperatingSystems.Items)
            {
                Utilities.ListItem lstItem = item as Utilities.ListItem;
                if ((lstItem.Value).ToString() == strOSDesc || lstItem.Text.ToString() == strOSDesc)
                    return lstItem;
            }
            return null;
        }
        /// <summary>
        /// Clearing the selection here means the next Next click writes an empty operating system
        /// list into the export data.
        /// </summary>
        private void radioButtonDefaultOS_CheckedChanged(object sender, EventArgs e)
        {
            listBoxOperatingSystems.Enabled = false;
            listBoxOperatingSystems.ClearSelected();
        }

        private void radioButtonSelectOS_CheckedChanged(object sender, EventArgs e)
        {
            listBoxOperatingSystems.Enabled = true;
        }

        /// <summary>
        /// Maps a list item back to an object by comparing its text with each Description and
        /// returns the first match. It returns null when nothing matches, and that null is then
        /// added to the export list.
        /// </summary>
        private Applications.Objects.IOperatingSystem SearchForOSObject(Utilities.ListItem item)
        {
            for (int i = 0; i < m_lstOSes.Count; i++)
            {
                if (item.Text.ToString().Equals(m_lstOSes[i].Description.ToString()))
                {
                    return m_lstOSes[i];
                }
            }
            return null;
        }

        private void SharedEvents_SelectOSForNewBundle()
        {
            if (this.TopLevelControl != null)
            {
                    // The list is cleared first, so repeated Next clicks replace the earlier
                    // choice instead of adding to it.
                    m_exportData.lstOperatingSystems.Clear();

                    for (int i = 0; i < listBoxOperatingSystems.SelectedItems.Count; i++)
                    {

                        Utilities.ListItem item = (Utilities.ListItem)listBoxOperatingSystems.SelectedItems[i];

                        Applications.Objects.IOperatingSystem os = SearchForOSObject(item);

                        m_exportData.lstOperatingSystems.Add(os);
                    }
            }
        }

    }
}
