using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace FileSecurity
{
	/// <summary>
	/// Asks whether to accept a file whose signing certificate is not a trusted publisher.
	/// ShowDialog is true when accepted; AcceptforNow tells an accept once from an always accept.
	/// </summary>
	public partial class FileSecurityWarningMessage : Window
	{
		public FileSecurityWarningMessage()
		{
			InitializeComponent();
		}

		public ImageSource STATUS_ICON_WARNING
		{
			get { return StatusIcons.FromIcon(SystemIcons.Warning); }
		}

		public ImageSource STATUS_ICON_FAILURE
		{
			get { return StatusIcons.FromIcon(SystemIcons.Error); }
		}

		public ImageSource StatusIcon { get; set; }
		public X509Certificate2 FileCertificate { get; set; }
		public string Filename { get; set; }
		public string Publisher { get; set; }
		public string CertType { get; set; }
		public string ExpDate { get; set; }

		/// <summary>True when the file was accepted for this time only (its certificate is not imported).</summary>
		public bool AcceptforNow { get; private set; }

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			statusImage.Source = StatusIcon;
			details.Text = string.Format("File name: {0}\nPublisher: {1}\nCertificate type: {2}\nExpiration date: {3}",
											Filename, Publisher, CertType, ExpDate);
		}

		private void btnViewCertificate_Click(object sender, RoutedEventArgs e)
		{
			if (FileCertificate != null)
				X509Certificate2UI.DisplayCertificate(FileCertificate, new WindowInteropHelper(this).Handle);
		}

		private void btnAlwaysAccept_Click(object sender, RoutedEventArgs e)
		{
			AcceptforNow = false;
			DialogResult = true;
		}

		private void btnAcceptOnce_Click(object sender, RoutedEventArgs e)
		{
			AcceptforNow = true;
			DialogResult = true;
		}
	}
}
