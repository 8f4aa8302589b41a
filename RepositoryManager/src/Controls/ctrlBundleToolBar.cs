using System.Windows.Forms;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace RepositoryManager.Controls 
{
    public partial class ctrlBundleToolBar : UserControl
    {
        /// <summary>
        /// To hold reference of parent.
        /// </summary>
        private frmRepositoryManager m_parent;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Instance of frmRepositoryManager</param>
        public ctrlBundleToolBar(frmRepositoryManager parent)
        {
            // The designer builds the hosted WPF toolbar, so the parent reference is stored only
            // after the child controls exist.
            InitializeComponent();
            m_parent = parent;
        }

    }
}
