using System;
using System.Windows.Forms;
using RepositoryManager.Utilities;

namespace RepositoryManager.CreateRepositoryWizard
{
    /// <summary>
    /// Wizard page for the server form factors (rack, tower, blade chassis). The check boxes write
    /// straight into the shared ImportData, which the models page reads when it rebuilds.
    /// </summary>
    public partial class ctrlSelectFormFactor : UserControl
    {
        private IWizard m_parent;
        private ImportData m_RepData;

        public ctrlSelectFormFactor(ref ImportData repData, IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
            m_RepData = repData;
            chkRack.Checked = m_RepData.RackFormFactor;
            chkTower.Checked = m_RepData.TowerFormFactor;
            chkBlade.Checked = m_RepData.BladeChassisFormFactor;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_parent.SetTitle("Select Form Factor(s)");
            m_parent.EnableNextButton(true);
        }

        private void chkRack_CheckedChanged(object sender, EventArgs e)
        {
            m_RepData.RackFormFactor = chkRack.Checked;
        }

        private void chkTower_CheckedChanged(object sender, EventArgs e)
        {
            m_RepData.TowerFormFactor = chkTower.Checked;
        }

        private void chkBlade_CheckedChanged(object sender, EventArgs e)
        {
            m_RepData.BladeChassisFormFactor = chkBlade.Checked;
        }
    }
}
