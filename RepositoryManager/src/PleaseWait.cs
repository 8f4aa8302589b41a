using System;
using System.Windows.Forms;
using RepositoryManager.Utilities;

namespace RepositoryManager
{
    /// <summary>
    /// Modal wait window shown while a worker runs. The worker closes it through
    /// Utility.CloseWaitWindow, whose DialogResult tells the caller whether the work succeeded, or
    /// a caller on another thread sets CloseWindow and the window closes itself.
    /// </summary>
    public partial class PleaseWait : Form
    {
        private Form m_parent;
        private volatile bool m_bCloseWindow = false;

        public PleaseWait(Form parent)
        {
            InitializeComponent();
            m_parent = parent;
        }

        /// <summary>
        /// Set from any thread; the window's own timer closes it with OK on its next tick.
        /// </summary>
        public bool CloseWindow
        {
            get { return m_bCloseWindow; }
            set { m_bCloseWindow = value; }
        }

        private void PleaseWait_Load(object sender, EventArgs e)
        {
            Utility.SetChildWindowPosition(m_parent, this);
        }

        private void closeTimer_Tick(object sender, EventArgs e)
        {
            if (m_bCloseWindow)
            {
                closeTimer.Stop();
                Utility.CloseWaitWindow(this, true);
            }
        }
    }
}
