using System.Windows;
using System.Windows.Controls;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlSelectOperatingSystems.xaml
    /// </summary>
    public partial class ctrlSelectOperatingSystems : UserControl
    {
        /// <summary>
        /// Pointer back to the Import Bundles form
        /// </summary>
        IWizard m_parent = null;
        /// <summary>
        /// Pointer back to the RepData structure in the main form
        /// </summary>
        ImportData m_RepData = null;
        /// <summary>
        /// Constructor (make-work)
        /// </summary>
        /// <param name="parent">The parent of this control.</param>
        public ctrlSelectOperatingSystems(IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;

        }
        /// <summary>
        /// Constructor for the operating systems list.
        /// </summary>
        /// <param name="repData">Structure we are using to store our selections</param>
        public ctrlSelectOperatingSystems(ref ImportData repData, IWizard parent) : this(parent)
        {
            m_RepData = repData;
            // The OS list is reset each time this step is constructed. OsFilter is not reset here
            // and keeps its earlier value.
            m_RepData.SelectedOperatingSystems = new System.Collections.Generic.List<string>();
        }
        /// <summary>
        /// Occurs when one of the operating systems radio buttons is selected. Saves the
        /// selected operating system to the member variable
        /// </summary>
        /// <param name="sender">The Radio Button clicked.</param>
        /// <param name="e">The event.</param>
        void RbtClick(object sender, RoutedEventArgs e)
        {
            // Save which OS was selected in the class variable and update the data structure
            m_RepData.OsFilter = (rbtAllOS.IsChecked ?? false) ? OperatingSystemFilter.All : m_RepData.OsFilter;
            // The checks run in order, and each one keeps the previous value unless its own button
            // is checked. In the single radio group, at most one button matches, so the checked
            // button wins. If none is checked, OsFilter is unchanged.
            m_RepData.OsFilter = (rbtWindows.IsChecked ?? false) ? OperatingSystemFilter.Windows : m_RepData.OsFilter;
            m_RepData.OsFilter = (rbtLinux.IsChecked ?? false) ? OperatingSystemFilter.Linux : m_RepData.OsFilter;
            m_RepData.OsFilter = (rbtOther.IsChecked ?? false) ? OperatingSystemFilter.Other : m_RepData.OsFilter;
        }
        /// <summary>
        /// Occurs when the fom is first loaded into view. Initializes controls
        /// </summary>
        /// <param name="sender">The control that called this event.</param>
        /// <param name="e">The event.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle( "Select Operating System(s)" );
            // Swtich on last selected radio button, if any (only needed when user hits "Previous" from
            // subsequent screens)
            switch (m_RepData.OsFilter)
            {
                case OperatingSystemFilter.All:
                    rbtAllOS.IsChecked = true;
                    break;
                case OperatingSystemFilter.Windows:
                    rbtWindows.IsChecked = true;
                    break;
                case OperatingSystemFilter.Linux:
                    rbtLinux.IsChecked = true;
                    break;
                case OperatingSystemFilter.Other:
                    rbtOther.IsChecked = true;
                    break;
            }
            // Next is enabled even when no button is checked, because the stored OsFilter is used
            // as is.
            m_parent.EnableNextButton(true);
        }

    }
}
