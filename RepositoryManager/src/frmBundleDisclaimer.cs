/*
 * A dialog warning that recommended bundles are about to be modified. On load it places itself
 * relative to the parent form and lists each bundle by name. Ok and Cancel set DialogResult. The
 * check box turns the session-only ShowBundleDisclaimer setting off or back on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utilities = RepositoryManager.Utilities;
using Applications = global::Interfaces.Applications;

namespace RepositoryManager
{
    public partial class frmBundleDisclaimer : Form
    {
        private List<Applications.Objects.IBundle> m_lstBundles;
        private Form m_parent;

        public frmBundleDisclaimer(List<Applications.Objects.IBundle> lstBundles, Form parent)
        {
            InitializeComponent();
            m_lstBundles = lstBundles;
            m_parent = parent;
        }
   

        #region events
        private void frmBundleDisclaimer_Load(object sender, EventArgs e)
        {
            // Positioning is done on Load, not in the constructor, because the form's size and
            // handle are in place by then.
            Utilities.Utility.SetChildWindowPosition(m_parent, this);
            listViewTorritixBundles.Columns.Add("Torritix Recommended bundles",440, HorizontalAlignment.Center );
            foreach (Applications.Objects.IBundle bundle in m_lstBundles)
            {
                listViewTorritixBundles.Items.Add(new ListViewItem(bundle.Name));
            }
             
        }
 

        private void btYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void btNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

 
        /// <summary>
        /// The setting changes as soon as the box is toggled, not when Ok is pressed. Ticking the
        /// box and then pressing Cancel still hides the disclaimer for the rest of the session.
        /// </summary>
        private void checkBoxDoNotShow_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxDoNotShow.Checked)
            {
                Properties.NonPersistant.Default.ShowBundleDisclaimer = false;
            }
            else
            { 
              Properties.NonPersistant.Default.ShowBundleDisclaimer = true;
            }
        }
        #endregion
    }
}
