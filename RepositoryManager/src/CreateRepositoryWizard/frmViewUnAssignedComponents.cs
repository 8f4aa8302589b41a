/*
 * Shows a read-only list of file names in a dialog. The constructor copies the given list, the
 * Load handler fills the list box from that copy, and each activation re-places the window
 * relative to the parent form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RepositoryManager.Utilities;

namespace RepositoryManager.CreateRepositoryWizard
{
    public partial class frmViewUnAssignedComponents : Form
    {

        #region [ Private Data Members ]
        private List<string> m_lstFileNames;
        private Form m_parent;
        #endregion


        #region [ Constructors ]
        public frmViewUnAssignedComponents(List<string> lstFileNames, Form parent)
        {
            InitializeComponent();

            m_parent = parent;
            // A null list leaves m_lstFileNames null, so Load returns early and the list box stays
            // empty.
            if (lstFileNames != null)
            {
                // The copy keeps later changes to the caller's list, made before Load runs, from
                // reaching the list box.
                m_lstFileNames = new List<string>();
                m_lstFileNames.AddRange(lstFileNames);
            }
        }

        private void frmViewUnAssignedComponents_Load(object sender , EventArgs e)
        {
            if (m_lstFileNames == null)
                return;

            foreach (string item in m_lstFileNames)
            {
                lbComponents.Items.Add(item);
            }
            
        }

        protected override void OnActivated(EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
            base.OnActivated(e);
        }

        #endregion

    }
}
