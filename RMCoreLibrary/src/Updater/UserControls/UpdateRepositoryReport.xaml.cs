/*
 * Shows an HTML update report in the embedded browser control wb and lets the user save it to a
 * file. The HTML given to the constructor is kept in m_htmlContent, rendered when the control
 * loads, and written unchanged by the save handler. After a successful save, the handler sets the
 * host window's DialogResult to true.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;

namespace RMCoreLibrary.Updater.UserControls
{
    /// <summary>
    /// Interaction logic for UpdateRepositoryReport.xaml
    /// </summary>
    public partial class UpdateRepositoryReport : System.Windows.Controls.UserControl
    {
        private string m_htmlContent;

        /// <summary>
        /// InitializeComponent must run first so that wb exists before it is sized from the
        /// caller's dimensions.
        /// </summary>
        public UpdateRepositoryReport(string htmlContent, double wbHeight, double wbWidth)
        {
            InitializeComponent();
            m_htmlContent = htmlContent;
            wb.Height = wbHeight;
            wb.Width = wbWidth;            
        }

        /// <summary>
        /// Uses the Windows Forms SaveFileDialog. Cancelling leaves fileName empty and returns
        /// without writing. Any exception, including a failed write, is logged and swallowed.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog dlgSaveFile = new SaveFileDialog();
                dlgSaveFile.FileName = "UpdateReport.htm";
                dlgSaveFile.Filter = "Html Files (*.htm)|*.htm";

                String fileName = String.Empty;

                dlgSaveFile.Title = string.Format("Where would you like to save the report?");

                if (dlgSaveFile.ShowDialog() == DialogResult.OK)
                {
                    fileName = GetValidSaveFilename(dlgSaveFile);
                }

                if (String.IsNullOrEmpty(fileName))
                {
                    return;
                }

                // Passing false overwrites any existing file.
                using (StreamWriter sw = new StreamWriter(fileName, false))
                {
                    sw.Write(m_htmlContent);
                }

                var parentWindow = Window.GetWindow(this);

                if (parentWindow != null)
                {
                    parentWindow.DialogResult = true;
                }
            }
            catch (Exception ex)
            {
                RollingLog.RollingTrace.TraceError("Save update report failed with error: " + ex.Message);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!String.IsNullOrEmpty(m_htmlContent))
            {
                // Skipped for null or empty content, which leaves the browser blank.
                wb.NavigateToString(m_htmlContent);
            }
        }

        /// <summary>
        /// Returns the chosen name, ensuring it ends with the extension of the selected filter. On
        /// any exception it returns the dialog's name unchanged.
        /// </summary>
        string GetValidSaveFilename(SaveFileDialog dlgSaveFile)
        {
            string fileName = dlgSaveFile.FileName;
            try
            {
                string[] filterTypes = dlgSaveFile.Filter.Split('|');
                //For get filternames, filterTypes array returns
                //[0] = "Excel Files (*.xls)"
                //[1] = "*.xls"
                //[2] = "Portable Documents Files (*.pdf)"
                //[3] = "*.pdf"
                int idx = dlgSaveFile.FilterIndex * 2 - 1;
                // Dropping the leading '*' leaves ".htm", which is appended when the name does not
                // already end with it.
                String extension = filterTypes[idx].Remove(0, 1);
                if (!fileName.EndsWith(extension))
                {
                    fileName += extension;
                }
            }
            catch { }
            return fileName;
        }
    }
}
