/*
 * Properties are read only when the window loads, so StatusIcon, SiteCertificate, IssuedTo and
 * IssuedBy must be set before it is shown.
 */
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace FileSecurity
{
	/// <summary>
	/// Asks whether to go on with a web site whose certificate failed validation.
	/// ShowDialog is true when the user goes on.
	/// </summary>
	public partial class WebSecurityWarningMessage : Window
	{
		public WebSecurityWarningMessage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Builds a new image from the system warning icon on each read.
		/// </summary>
		public ImageSource STATUS_ICON_WARNING
		{
			get { return StatusIcons.FromIcon(SystemIcons.Warning); }
		}

		public ImageSource StatusIcon { get; set; }
		public X509Certificate SiteCertificate { get; set; }
		public string IssuedTo { get; set; }
		public string IssuedBy { get; set; }

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			statusImage.Source = StatusIcon;
			details.Text = string.Format("Issued to: {0}\nIssued by: {1}", IssuedTo, IssuedBy);
		}

		private void btnViewCertificate_Click(object sender, RoutedEventArgs e)
		{
			// The viewer takes only an X509Certificate2, so the certificate is wrapped in one,
			// with this window as its parent.
			if (SiteCertificate != null)
				X509Certificate2UI.DisplayCertificate(new X509Certificate2(SiteCertificate), new WindowInteropHelper(this).Handle);
		}

		private void btnYes_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the window; this works only when it was shown with
			// ShowDialog.
			DialogResult = true;
		}
	}
}
