/*
 * Shows an about panel bound to a new AboutViewModel. If license_en.rtf exists beside the
 * executing assembly, its RTF is loaded into the rich text box, and read errors are logged instead
 * of thrown.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Torritix.LORMETO.UI.ViewModel;
using RollingLog;

namespace Torritix.LORMETO.UI.View
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : UserControl
    {
        /// <summary>
        /// Computed once per process from the executing assembly's folder, so the license file has
        /// to be deployed next to that assembly.
        /// </summary>
        private static string _licenseFilePAth = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\license_en.rtf";

        public AboutViewModel abVM = new AboutViewModel();

        public About()
        {
            InitializeComponent();
            this.DataContext = abVM;


            if (File.Exists(_licenseFilePAth))
            {
                try
                {
                    using (FileStream fs = new FileStream(_licenseFilePAth, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        fs.Seek(0, SeekOrigin.Begin);

                        // The range starts as the box's empty selection at construction, so
                        // loading into it fills the document with the RTF content.
                        richTextLicenseBox.Selection.Load(fs, DataFormats.Rtf);
                    }
                }
                catch (Exception ex)
                {
                    // Only the message is logged, and the panel then shows with no license text.
                    RollingTrace.TraceError("Exception reading license file: " + ex.Message);
                }
            }
        }
    }
}
