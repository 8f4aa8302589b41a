using System;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager
{
    /// <summary>
    /// Names, describes and saves a search filter. The filter is edited in place: a new or renamed
    /// filter gets a fresh file name, and OK is returned only once its file is written.
    /// </summary>
    public partial class frmSaveSearchFilter : Form
    {
        private SerializedFilter m_filter;
        private string m_strOldFilterName;
        private Form m_parent;

        public frmSaveSearchFilter(ref SerializedFilter filter, Form parent)
        {
            InitializeComponent();
            m_filter = filter;
            m_parent = parent;
            m_strOldFilterName = filter.FilterName;
            txtFilterName.Text = filter.FilterName;
            txtDescription.Text = filter.Description;
        }

        private void frmSaveSearchFilter_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
        }

        private void txtFilterName_TextChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = !String.IsNullOrEmpty(txtFilterName.Text.Trim());
        }

        /// <summary>
        /// Filters are kept per view: bundle filters in server mode, component filters in client
        /// mode, matching the tab each mode starts on.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string strName = txtFilterName.Text.Trim();
            if (strName != m_strOldFilterName && FindFilter(strName))
            {
                MessageBox.Show("A filter is already added with the same name\r\nPlease provide a different name", "Duplicate Name", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (String.IsNullOrEmpty(m_filter.FileName) || m_strOldFilterName != strName)
            {
                m_filter.FileName = Guid.NewGuid().ToString() + ".bin";
            }
            m_filter.FilterName = strName;
            m_filter.Description = txtDescription.Text;
            string strError = "";
            if (!SearchUtilities.SaveSearchFilter(m_filter.FileName, m_filter, !Utility.IsClientMode, ref strError))
            {
                MessageBox.Show(strError, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private bool FindFilter(string strFilterName)
        {
            string strError = "";
            foreach (object obj in SearchUtilities.GetSearchFilters(!Utility.IsClientMode, ref strError))
            {
                if (((SerializedFilter)obj).FilterName == strFilterName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
