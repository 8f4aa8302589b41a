using System;
using System.Windows.Forms;
using RepositoryManager.Utilities;

namespace RepositoryManager.CreateRepositoryWizard
{
    /// <summary>
    /// Wizard page for the new repository's name and description, written straight into the
    /// shared ImportData. Next is enabled only while the name is not blank.
    /// </summary>
    public partial class ctrlNameAndDescription : UserControl
    {
        private IWizard m_parent;
        private ImportData m_RepData;

        public ctrlNameAndDescription(ref ImportData repData, IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
            m_RepData = repData;
            txtName.Text = m_RepData.Name;
            txtDescription.Text = m_RepData.Description;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_parent.SetTitle("Name and Description");
            EnableNextButton();
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            m_RepData.Name = txtName.Text.Trim();
            EnableNextButton();
        }

        private void txtDescription_TextChanged(object sender, EventArgs e)
        {
            m_RepData.Description = txtDescription.Text;
        }

        private void EnableNextButton()
        {
            m_parent.EnableNextButton(!String.IsNullOrEmpty(txtName.Text.Trim()));
        }
    }
}
