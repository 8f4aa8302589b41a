/*
 * Wizard step where the user picks brands through an ImportBrandingViewModel. The view model is
 * loaded for the import data's repository on each load, and GetSelectedPlatforms passes its
 * selected platforms on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System;
using RM = Torritix.LORMETO.UI.Forms.Wizards;
using Torritix.LORMETO.UI.ViewModel;
using InterfacesApp = Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlSelectBrandingView.xaml
    /// </summary>
    public partial class ctrlSelectBrandingView : UserControl
    {
        private IWizard m_parent = null;
        private ImportData m_importData = null;

        public ctrlSelectBrandingView(ref ImportData importData, IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
            m_importData = importData;
        }

        /// <summary>
        /// The default view model starts with an empty Guid and gets no checkbox callback or
        /// DataContext. Only an instance assigned through BrandingVM is wired to the Next button
        /// and the view.
        /// </summary>
        ImportBrandingViewModel brandingViewModel = new ImportBrandingViewModel(Guid.Empty);
        public ImportBrandingViewModel BrandingVM
        {
            get { return brandingViewModel; }
            set
            {
                brandingViewModel = value;
                brandingViewModel.CheckboxChecked = new CheckboxCheckedFunc(EnableNextButton);
                this.DataContext = brandingViewModel;
            }

        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Select Brand(s)");

            // The repository ID string must be in a Guid format, otherwise the Guid constructor
            // throws.
            brandingViewModel.Load(new Guid(m_importData.Repository.ID));
        }

        public List<InterfacesApp.IPlatform> GetSelectedPlatforms()
        {
            return brandingViewModel.SelectedPlatforms;
        }

        private void EnableNextButton()
        {
            // Next follows the view model's IsRequiredComplete each time the checkbox callback
            // fires.
            m_parent.EnableNextButton(brandingViewModel.IsRequiredComplete);
        }
    }
}
