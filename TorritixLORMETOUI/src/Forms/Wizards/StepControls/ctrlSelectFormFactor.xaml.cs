using System.Windows;
using System.Windows.Controls;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlSelectFormFactor.xaml
    /// </summary>
    public partial class ctrlSelectFormFactor : UserControl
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
        /// <param name="parent"></param>
        public ctrlSelectFormFactor(IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
        }
        /// <summary>
        /// Constructor for the form factors list.
        /// </summary>
        /// <param name="repData">Structure we are using to store our selections</param>
        public ctrlSelectFormFactor(ref ImportData repData, IWizard parent) : this(parent)
        {
            m_RepData = repData;
        }
        /// <summary>
        /// Occurs when the fom is first loaded into view. Initializes controls
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle( "Select Form Factor" );
            // Next is always enabled on this step, so choosing no form factor is allowed and
            // records all three flags as false.
            EnableNextButton();
            // By calling this function, we save the state that is set by default, Otherwise, we don't.
            RbtClick(null, null);
        }
        /// <summary>
        /// Occurs when one of the form factor checkboxes is pressed. Updates
        /// the data structure appropriately	
        /// </summary>
        private void RbtClick(object sender, RoutedEventArgs e)
        {
            // Update the form factor entries in the data structure
            m_RepData.BladeChassisFormFactor = chkBladeChassis.IsChecked ?? false;
            // An unchecked or indeterminate box is stored as false.
            m_RepData.RackFormFactor = chkRack.IsChecked ?? false;
            m_RepData.TowerFormFactor = chkTower.IsChecked ?? false;

            EnableNextButton();
        }
        /// <summary>
        /// Enables the Next button at the bottom of the form
        /// </summary>
        void EnableNextButton()
        {
            m_parent.EnableNextButton(true);
        }
    }
}
