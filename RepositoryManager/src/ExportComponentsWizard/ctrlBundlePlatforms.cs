/*
 * A wizard page for choosing the platforms of a new bundle. It works like the operating system
 * page, but the list is filled only once, in the constructor, from the globally selected
 * repository, and painting only sets the title. Each entry shows brand and model joined by a
 * space. On Next, the selected entries are mapped back to platform objects by that same joined
 * string and written into the export data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utilities = RepositoryManager.Utilities;
using Applications = global::Interfaces.Applications;

namespace RepositoryManager.ExportComponentsWizard
{
    public partial class ctrlBundlePlatforms : UserControl
    {
        private Utilities.ExportData m_exportData;
        private Utilities.IWizard m_parent;
        private List<Applications.Objects.IPlatform> m_lstPlatforms;

        public ctrlBundlePlatforms(ref Utilities.ExportData exportData, Utilities.IWizard parent)
        {
            InitializeComponent();
            m_exportData = exportData;
            m_parent = parent;
            listBoxPlatforms.Enabled = false;
            // This is the only place the list is built, so a repository change after construction
            // does not show here.
            SetPlatformsList();
            Utilities.SharedEvents.OnImportBundleWindowNextClick += new Utilities.ButtonClickDelegate(SharedEvents_SelectPlatformsForNewBundle);
            Utilities.SharedEvents.OnExportComponentWindowNextClick += new Utilities.ButtonClickDelegate(SharedEvents_SelectPlatformsForNewBundle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_parent.SetTitle("Select Platforms");
  
        }

        /// <summary>
        /// If no repository is selected, the list stays empty and m_lstPlatforms keeps its earlier
        /// value, which is null on the first call. The error text from the lookup is not used.
        /// </summary>
        private void SetPlatformsList()
        {
            listBoxPlatforms.Items.Clear();

            if (Utilities.LoadedRepositories.SelectedRepository != null)
            {
                m_lstPlatforms = new List<Applications.Objects.IPlatform>();
                string strErrMsg = "";
                
                if (Utilities.RepositoryOperations.GetSytemsForRepository(Utilities.LoadedRepositories.SelectedRepository, ref m_lstPlatforms, ref strErrMsg))
                {
                    // Sorting happens before the items are added, so the list shows the platforms
                    // in the order SortList gives.
                    Utilities.Utility.SortList(ref m_lstPlatforms);

                    if (m_lstPlatforms.Count == 0)
                    {
                        listBoxPlatforms.Enabled = false;
                        radioButtonSelectPlatforms.Enabled = false;
                        return;
                    }
                    radioButtonSelectPlatforms.Enabled = true;
                    if (radioButtonSelectPlatforms.Checked)
                    {
                        listBoxPlatforms.Enabled = true;
                    }

                    
                    foreach (Applications.Objects.IPlatform plt in m_lstPlatforms)
                    {

                            // Text and Value hold the same string: brand "A" with model "B" gives
                            // "A B" for both.
                            Utilities.ListItem item = new Utilities.ListItem(plt.BrandName + " " + plt.ModelName, plt.BrandName + " " + plt.ModelName);
                            listBoxPlatforms.Items.Add(item);

                    }

                }

            }
        }
      
        /// <summary>
        /// Rebuilds brand plus space plus model for each platform and returns the first match, so
        /// two platforms with the same brand and model both map to the first one.
        /// </summary>
        private Applications.Objects.IPlatform SearchForPlatformObject(Utilities.ListItem item)
        {
            for (int i = 0; i < m_lstPlatforms.Count; i++)
            {
                if (item.Text.ToString().Equals(m_lstPlatforms[i].BrandName.ToString() + " " + m_lstPlatforms[i].ModelName.ToString()))
                {
                    return m_lstPlatforms[i];
                }
            }
            return null;
        }


        private void radioButtonDefaultPlatforms_CheckedChanged(object sender, EventArgs e)
        {
            listBoxPlatforms.Enabled = false;
            // Clearing the selection makes the next Next click write an empty platform list.
            listBoxPlatforms.ClearSelected();            
        }

        private void radioButtonSelectPlatforms_CheckedChanged(object sender, EventArgs e)
        {
            listBoxPlatforms.Enabled = true;
        }

        private void SharedEvents_SelectPlatformsForNewBundle()
        {
            if (this.TopLevelControl != null)
            {
                    // The list is cleared first, so each Next click replaces the previous choice.
                    m_exportData.lstPlatforms.Clear();

                    for (int i = 0; i < listBoxPlatforms.SelectedItems.Count; i++)
                    {

                        Utilities.ListItem item = (Utilities.ListItem)listBoxPlatforms.SelectedItems[i];

                        Applications.Objects.IPlatform platform = SearchForPlatformObject(item);

                        m_exportData.lstPlatforms.Add(platform);
                    }
            }
        }
    }
}
