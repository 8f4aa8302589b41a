/*
 * Fills read-only fields from a ComponentInformation. These hold the component's metadata, its
 * release date (reformatted with the application date format when it parses), its size, and four
 * multi-line lists of OSes, platforms, devices and PCI entries. Each list is sorted and then
 * written one entry per line. Clicking the support link starts it through Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.Forms
{
	/// <summary>
	/// Interaction logic for ComponentPropertiesForm.xaml
	/// </summary>
	public partial class ComponentPropertiesForm : System.Windows.Controls.UserControl
	{
        /// <summary>
        /// Kept so that the link click can reach the component's SupportLink after construction.
        /// </summary>
        ComponentInformation m_componentInfo;
        internal ComponentPropertiesForm()
		{
			this.InitializeComponent();

			// Insert code required on object creation below this point.
		}
        public ComponentPropertiesForm(ComponentInformation componentInfo)
		{
			this.InitializeComponent();

			// Insert code required on object creation below this point.
            m_componentInfo = componentInfo;
            DisplayInfo(componentInfo);
		}

        private void DisplayInfo(ComponentInformation info)
        {
            txtCategory.Text = info.Component.SubCodeDisplay;
            txtFileName.Text = info.Component.FileName;
            txtCriticality.Text = info.Component.Urgency;
            txtVersion.Text = info.Component.Version;
            DateTime date;
            // A date that parses is shown in ApplicationLoader.DateFormat; any other string is
            // shown exactly as stored.
            txtReleaseDate.Text = (DateTime.TryParse(info.Component.Date, out date)) ? date.ToString(ApplicationLoader.DateFormat) : info.Component.Date;
            txtDescription.Text= info.Component.Description;
            txtOS.Text = info.OS;
            txtUpdateType.Text = info.Component.UpdateType;
            txtPath.Text = info.Component.FullPath;
            textSize.Text = Utility.ConvertBytesToFileSize(info.Size);
            linkComponentPath.Content = info.Component.SupportLink;
            txtReleaseID.Text = info.Component.ReleaseID;
            {
                string strSupportedOSes = string.Empty;
                // Sorted before joining so that the lines appear in order.
                info.SupportedOSes.Sort();
                foreach (string os in info.SupportedOSes)
                {
                    // Every entry, the last included, ends with a newline; for example, ["B","A"]
                    // becomes "A", newline, "B", newline.
                    strSupportedOSes = strSupportedOSes + os + Environment.NewLine;
                }
                txtOSes.Text = strSupportedOSes;
            }
            {
                string strSupportedPlatforms = string.Empty;
                info.SupportedPlatforms.Sort();
                foreach (string platform in info.SupportedPlatforms)
                {
                    strSupportedPlatforms = strSupportedPlatforms + platform + Environment.NewLine;
                }
                txtSupportedPlatforms.Text = strSupportedPlatforms;
            }
            {
                string strSupportedDevices = string.Empty;
                info.SupportedDevices.Sort();
                foreach (string device in info.SupportedDevices)
                {
                    strSupportedDevices = strSupportedDevices + device + Environment.NewLine;
                }
                txtSupportedDevices.Text = strSupportedDevices;
            }
            {
                string strPCIDevices = string.Empty;
                info.PCIInformation.Sort();
                string pciInformation;
                foreach (string pci in info.PCIInformation)
                {
                    // Each raw PCI string is passed through the formatter before it is appended as
                    // its own line.
                    pciInformation = Utility.GetFormattedPCIInfo(pci);
                    pciInformation += Environment.NewLine;

                    strPCIDevices += pciInformation;
                }
                txtPCIDeviceInformation.Text = strPCIDevices;
            }
           // A size of zero shows "Unknown" even if the conversion produced text, and so does an
           // empty conversion result.
           if (info.Size == 0 || String.IsNullOrEmpty(textSize.Text))
                textSize.Text = "Unknown";
        }
        private void linkComponentPath_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The link text itself is the process target; any exception is caught and ignored,
                // so a link that cannot start leaves the form unchanged.
                Process.Start(m_componentInfo.Component.SupportLink);
            }
            catch (Exception)
            {
            }
        }



    }
}
