using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.CreateRepositoryWizard
{
    /// <summary>
    /// Wizard page that chooses whether components belonging to no bundle are added to the new
    /// repository (ImportData.AdditionalComponents). The link lists those components.
    /// </summary>
    public partial class ctrlSelectAdditionalComponents : UserControl
    {
        private IWizard m_parent;
        private ImportData m_RepData;

        public ctrlSelectAdditionalComponents(ref ImportData repData, IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
            m_RepData = repData;
            chkAdditionalComponents.Checked = m_RepData.AdditionalComponents;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_parent.SetTitle("Select Additional Components");
            m_parent.EnableNextButton(true);
        }

        private void chkAdditionalComponents_CheckedChanged(object sender, EventArgs e)
        {
            m_RepData.AdditionalComponents = chkAdditionalComponents.Checked;
        }

        /// <summary>
        /// Uses the same OS filter and search the creation uses, so the list shows exactly the
        /// components that would be added.
        /// </summary>
        private void linkViewComponents_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string strError = "";
            List<IComponent> lstComponents = new List<IComponent>();
            SearchFilters filters = Utility.CreateSearchFilterForOSAndSystems(m_RepData.OsFilter, true, m_RepData.SelectedSystemModels);
            if (!ComponentOperations.GetComponents(filters, m_RepData.Repository, null, ref lstComponents, true, ref strError))
            {
                MessageBox.Show(strError, "Additional Components", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            List<string> lstFileNames = new List<string>();
            foreach (IComponent component in lstComponents)
            {
                lstFileNames.Add(component.FileName);
            }
            new frmViewUnAssignedComponents(lstFileNames, m_parent as Form).ShowDialog();
        }
    }
}
