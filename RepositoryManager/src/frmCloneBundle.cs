using System;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Asks for the name and version of a copy of a bundle. The suggested name is unique among the
    /// shown repository's bundles: "X ( Copy )", then "X ( Copy )(2)" and so on.
    /// </summary>
    public partial class frmCloneBundle : Form
    {
        private IBundle m_srcBundle;
        private Form m_parent;

        public string BundleName { get { return txtNewName.Text.Trim(); } }
        public string BundleVersion { get { return txtVersion.Text.Trim(); } }

        public frmCloneBundle(Form parent, IBundle sourceBundle)
        {
            InitializeComponent();
            m_parent = parent;
            m_srcBundle = sourceBundle;
            txtName.Text = sourceBundle.Name;
            string strName = sourceBundle.Name;
            if (IsDuplicate(strName, null))
            {
                strName += " ( Copy )";
                string strNumber = "";
                for (int i = 2; IsDuplicate(strName + strNumber, null); i++)
                {
                    strNumber = String.Format("({0})", i);
                }
                strName += strNumber;
            }
            txtNewName.Text = strName;
            txtVersion.Text = sourceBundle.Version;
        }

        /// <summary>
        /// Compares case-insensitively; a null version matches any version.
        /// </summary>
        private static bool IsDuplicate(string strName, string strVersion)
        {
            foreach (IBundle bundle in RepositoryContext.Bundles)
            {
                if (bundle.Name.Equals(strName, StringComparison.OrdinalIgnoreCase) &&
                    (strVersion == null || bundle.Version.Equals(strVersion, StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
            }
            return false;
        }

        private void frmCloneBundle_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
        }

        /// <summary>
        /// OK needs both fields and must not keep the source's name and version together.
        /// </summary>
        private void Required_TextChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = !String.IsNullOrEmpty(BundleName) && !String.IsNullOrEmpty(BundleVersion) &&
                !(BundleName == m_srcBundle.Name.Trim() && BundleVersion == m_srcBundle.Version.Trim());
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (IsDuplicate(BundleName, BundleVersion))
            {
                MessageBox.Show("A bundle with the same name and version already exists.\nPlease provide a different name or version.",
                    "Duplicate bundle names", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
