using System;
using System.Windows.Forms;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Welcome dialog shown at start-up. Yes goes on to the create-repository wizard, importing the
    /// online catalog first when chosen; both check boxes are kept for the next start.
    /// </summary>
    public partial class frmWelCome : Form
    {
        private Form m_parent;

        public frmWelCome(Form parent)
        {
            InitializeComponent();
            m_parent = parent;
            chkAutoFtp.Checked = Utility.CheckAutoFtp();
            chkDoNotShow.Checked = Utility.CheckDoNotShow();
        }

        private void frmWelCome_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
        }

        private void frmWelCome_FormClosing(object sender, FormClosingEventArgs e)
        {
            Utility.SetAutoFtp(chkAutoFtp.Checked);
            Utility.SetDoNotShow(chkDoNotShow.Checked);
        }
    }
}
