/*
 * Page where the user picks Windows, Linux or both for the repository. OnPaint copies the shared
 * OsFilter value onto the three radio buttons, and each button's handler writes its value back
 * when it becomes checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.CreateRepositoryWizard
{
    public partial class ctrlSelectOperatingSystems : UserControl
    {
        private IWizard m_parent;
        private ImportData m_RepData;

        public ctrlSelectOperatingSystems(IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
        }

        /// <summary>
        /// The OS choice lives in the shared repData as OsFilter.
        /// </summary>
        public ctrlSelectOperatingSystems(ref ImportData repData, IWizard parent)
            : this(parent)
        {
            m_RepData = repData;
            // Starts the shared operating-system list empty; nothing on this page adds to it.
            m_RepData.SelectedOperatingSystems = new List<string>();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_parent.SetTitle("Select Operating System(s)");
            // Each radio is set from OsFilter on every paint, so a value other than these three
            // leaves all three unchecked.
            rbtWindows.Checked = m_RepData.OsFilter == OperatingSystemFilter.Windows;
            rbtLinux.Checked = m_RepData.OsFilter == OperatingSystemFilter.Linux;
            rbtBoth.Checked = m_RepData.OsFilter == OperatingSystemFilter.All;

            // Every choice is valid, so Next is always enabled here.
            m_parent.EnableNextButton(true);
        }

        private void rbtWindows_CheckedChanged(object sender, EventArgs e)
        {
            // The handler also fires when the button is unchecked, so only the newly checked
            // button writes its value.
            if (rbtWindows.Checked) m_RepData.OsFilter = OperatingSystemFilter.Windows;
        }

        private void rbtLinux_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtLinux.Checked) m_RepData.OsFilter = OperatingSystemFilter.Linux;
        }

        private void rbtBoth_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtBoth.Checked) m_RepData.OsFilter = OperatingSystemFilter.All;
        }
    }
}
