/*
 * Lists recommended bundle names in a dialog and reports the user's answer through DialogResult.
 * The checkbox flips the ShowBundleDisclaimer flag in NonPersistant.Default.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Properties;

namespace RepositoryManager
{
    public partial class frmClientBundleDisclaimer : Form
    {
        private List<IBundle> m_lstBundles;
        private System.Windows.Forms.Form m_parent;
        public frmClientBundleDisclaimer(List<IBundle> lstBundles, System.Windows.Forms.Form parent)
        {
            InitializeComponent();
            m_lstBundles = lstBundles;
            m_parent = parent;
        }   
      
        /// <summary>
        /// Positions the form relative to the parent, then builds one centred 440-pixel column with
        /// one row per bundle name, in list order.
        /// </summary>
        private void frmBundleDisclaimer_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
            listViewTorritixBundles.Columns.Add("Torritix Recommended bundles", 440, System.Windows.Forms.HorizontalAlignment.Center);
            foreach (IBundle bundle in m_lstBundles)
            {
                listViewTorritixBundles.Items.Add(new ListViewItem(bundle.Name));
            }
        }

        /// <summary>
        /// Setting DialogResult closes a form opened with ShowDialog and returns OK to the caller.
        /// </summary>
        private void btYes_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btNo_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The flag always holds the inverse of the checkbox, so unchecking the box sets it back to
        /// true.
        /// </summary>
        private void checkBoxDoNotShow_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDoNotShow.Checked)
            {
                NonPersistant.Default.ShowBundleDisclaimer = false;
            }
            else
            {
                NonPersistant.Default.ShowBundleDisclaimer = true;
            }
        }
    }
}
