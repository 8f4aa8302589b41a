/*
 * Shows the import wizard's summary: either the bundles that will be added or the properties of a
 * new bundle. The text is rebuilt from the shared import and export data each time the step loads,
 * with no dirty-flag check. Nothing is validated here, and the Next button state is left as
 * earlier steps set it.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Torritix.LORMETO.UI.Forms.Wizards.StepControls;
using RM = Torritix.LORMETO.UI.Forms.Wizards;
using RepositoryManager.Utilities;
using InterfacesApp = Interfaces.Applications.Objects;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlImportBundlesSummary.xaml
    /// </summary>
    public partial class ctrlImportBundlesSummary : UserControl
    {
        private IWizard m_parent = null;
        private ImportData m_importData = null;
        private ExportData m_exportData = null;
        public ctrlImportBundlesSummary(ImportData data, ExportData exportData, IWizard parent)
        {
            InitializeComponent();
            m_importData = data;
            m_exportData = exportData;
            m_parent = parent;
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle("Import Summary");
            StringBuilder str = new StringBuilder();
            // Choosing bundle import lists the selected bundles. Any other choice describes the
            // new bundle using the export data's name, version, OS type, operating systems and
            // platforms.
            if (m_importData.ImportBundles == true)
            {
                // SelectedBundles is passed by ref, so whatever list SortList leaves there stays
                // in the import data after this step, and the loop below lists bundles in that
                // order.
                Utility.SortList(ref m_importData.SelectedBundles);
                lblImportBundlesSummary.Text = "The following bundles will be added.";
                foreach (InterfacesApp.IBundle bundle in m_importData.SelectedBundles)
                {
                    string item = bundle.Name + "\r\n";
                    str.Append(item);
                }
                txtBundles.Text = str.ToString();
            }
            else
            {
                lblImportBundlesSummary.Text = "Properties of new bundle.";
                str.Append(" Bundle Name: ");
                str.Append(m_exportData.strBundleName);
                str.Append("\r\n");

                str.Append(" Bundle Version: ");
                str.Append(m_exportData.strBundleVersion);
                str.Append("\r\n");

                // An OS value other than these three adds no OS line, but the two blank lines
                // below are still written.
                switch (m_exportData.SelectedOS)
                {
                    case OSType.Windows:
                        str.Append(" OS Type: Windows");
                        break;
                    case OSType.Linux:
                        str.Append(" OS Type: Linux");
                        break;
                    case OSType.None:
                        str.Append(" OS Type: None");
                        break;
                }
                str.Append("\r\n");
                str.Append("\r\n");

                str.Append(" Associated Operating Systems: ");
                str.Append("\r\n");
                foreach (InterfacesApp.IOperatingSystem os in m_exportData.lstOperatingSystems)
                {
                    str.Append("    " + os.Description);
                    str.Append("\r\n");
                }

                str.Append("\r\n");
                str.Append("\r\n");

                str.Append(" Associated Platforms: ");
                str.Append("\r\n");
                foreach (InterfacesApp.IPlatform platform in m_exportData.lstPlatforms)
                {
                    // Brand and model are joined with no separator, as in the copy summary.
                    str.Append("    " + platform.BrandName + platform.ModelName);
                    str.Append("\r\n");
                }

                txtBundles.Text = str.ToString();
            }
        }
    }
}
