/*
 * User control with save and help picture-box buttons. Save calls LoadedRepositories.SaveSelected
 * and disables itself when that returns true. EnableDisableButtons lets callers toggle the save
 * button, swapping between two images loaded once in the constructor. Help opens the help file
 * through the shell and reports any failure in a message box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using RepositoryManager.Properties;
using RepositoryManager.Utilities;
using System.Diagnostics;

namespace RepositoryManager.Toolbar
{
    public partial class ctrlToolbar : UserControl
    {
        Image img_saveEnabled;
        Image img_saveDisabled;

        public ctrlToolbar()
        {
            InitializeComponent();

            img_saveDisabled = Resources.toolbar_save_dis;
            img_saveEnabled = Resources.toolbar_save;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // On a false result the button stays enabled, so the user can try again.
            if (LoadedRepositories.SaveSelected())
            {
                EnableDisableButtons(false);
            }


        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            LaunchHelp();
        }

        private void LaunchHelp()
        {
            ProcessThreads.ProcessRunner runner = new ProcessThreads.ProcessRunner();

            try
            {
                // Any exception from starting the file, not only a missing reader, leads to the
                // same message.
                Process.Start(Utility.GetHelpFileName());

            }
            catch (Exception)
            {
                MessageBox.Show("Acrobat reader is required to open the help document.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }


        #region Interface

        public void EnableDisableButtons(bool bEnabled)
        {
            btnSave.Enabled = bEnabled;

            if (bEnabled)
            {
                btnSave.Image = img_saveEnabled;
            }
            else
            {
                btnSave.Image = img_saveDisabled;
            }
        }

        #endregion





    }
}
