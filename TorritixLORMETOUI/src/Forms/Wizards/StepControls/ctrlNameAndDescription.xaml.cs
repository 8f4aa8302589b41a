/*
 * Wizard step where the user enters a name and description for the import data. Text changes are
 * written straight into that shared object, and Next is enabled only while the stored name is
 * non-empty.
 */
using System.Windows;
using System.Windows.Controls;
using RM = Torritix.LORMETO.UI.Forms.Wizards;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlNameAndDescription.xaml
    /// </summary>
    public partial class ctrlNameAndDescription : UserControl
    {
        private IWizard m_parent = null;
        /// <summary>
        /// Makes the text boxes load from the data only on the first load. Later loads keep the
        /// boxes as they are.
        /// </summary>
        private bool m_isShown = false;
        private ImportData m_RepData = null;
        
        public ctrlNameAndDescription(IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
        }

        public ctrlNameAndDescription(ref ImportData repData, IWizard parent)
            : this(parent)
        {
            m_RepData = repData;
            m_isShown = false;
        }

        private void InitControls()
        {
            txtName.Text = m_RepData.Name;
            txtDescription.Text = m_RepData.Description;
        }

        private void EnableBtnNext()
        {
            m_parent.EnableNextButton(!string.IsNullOrEmpty(m_RepData.Name));
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Name and Description");

            if (m_isShown == false)
            {
                m_isShown = true;
                InitControls();
            }

            // Focus goes to the name box unless the description box already has it.
            if (txtDescription.IsFocused == false)
            {
                txtName.Focus();
            }

            EnableBtnNext();
        }

        private void txtName_TextChanged(object sender, System.EventArgs e)
        {
            // The name is trimmed before it is stored, so a name of only spaces leaves Next
            // disabled.
            m_RepData.Name = txtName.Text.Trim();
            EnableBtnNext();
        }

        private void txtDescription_TextChanged(object sender, System.EventArgs e)
        {
            m_RepData.Description = txtDescription.Text;
            EnableBtnNext();
        }
    }
}
