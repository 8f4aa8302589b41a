/*
 * Implements ISecurity with real signature checks and a user prompt for Windows files whose
 * publisher is not yet trusted. Verify tries the Windows signature first and then falls back to a
 * gpg check against a .sign file beside the file. VerifyWindowsCA asks WindowsCA whether the
 * publisher is trusted. If it is not, the method either records the certificate details in
 * FileCertificateInfo without prompting, when DisableFileSecurityWarning is set, or shows
 * FileSecurityWarningMessage and may import the certificate on acceptance. The dialog reads the
 * file name, publisher and untrusted-root flag from fields that VerifyWindowsCA sets just before
 * showing it.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using RollingLog;
using System.Windows.Threading;


using FileSecurity;
namespace ObteRel
{
	public class Secure : ISecurity
	{
		#region Local Data:
		private string m_publisher		= String.Empty;
		private string m_certType		= String.Empty;
		private string m_strFilename	= String.Empty;
		private string m_expDate		= String.Empty;
		private bool m_bAccepted;
		private bool m_bAcceptforNow;
		private bool m_bUntrustedRoot;
		private bool m_disableWarning = false;

		public bool DisableFileSecurityWarning
		{
			get { return m_disableWarning; }
			set { m_disableWarning = value; }
		}
		private Dispatcher m_dispatcher;
		
		/// <summary>
		/// Holds the subject key identifiers, or the thumbprints of certificates without one,
		/// already recorded in FileCertificateInfo, so several files signed by one certificate add
		/// only one entry.
		/// </summary>
		private List<string> lstSubjectkey = new List<string>();
		public Dictionary<string, string> FileCertificateInfo = new Dictionary<string, string>();
		
		public bool HasWarnings
		{
			get;
			set;
		}

		public delegate bool WinTrustCallBackType();
		#endregion Local Data

		#region Public Routines:
		public virtual bool Verify(string strFile)
		{
			// The paths are quoted for the gpg command line, and ValidateWindowsSignature strips
			// the quotes again; for C:\a b.rpm the signature is looked for at "C:\a b.rpm.sign".
			string signedFile = "\"" + strFile + "\"";
			string signFile = "\"" + strFile + ".sign\"";
			if( ValidateWindowsSignature(signedFile))
				return true;
			
			LinuxSigVerifier rpmVerifier = new LinuxSigVerifier();
			if( rpmVerifier.ValidateLinuxSignature(signFile, signedFile) )
				return true;	
			return false;
		}
		
		
		public bool VerifyWindowsFile(string signedFileName, ref bool bUnsigned, ref bool bUnTrustedRoot)
		{
			// An empty name is reported as both unsigned and untrusted, and WinVerifyTrust is not
			// called.
			if (string.IsNullOrEmpty(signedFileName))
			{
				bUnsigned = true;
                bUnTrustedRoot = true;
				return false;
			}
			return CheckSecureCertificate.Verify(signedFileName, ref bUnsigned, ref bUnTrustedRoot);
		}
		
		public bool ValidateWindowsSignature(string signedFileName)
		{
			if (string.IsNullOrEmpty(signedFileName))
				return false;
			
			signedFileName = signedFileName.Replace("\"", "");
			bool fileVerifiedSuccess = CheckSecureCertificate.Verify(signedFileName);
			return fileVerifiedSuccess;
		}

		public bool VerifyWindowsCA(string strFileLocation, string strFilename, object ParentWindow, object dispatcher)
		{
			try
			{
			m_strFilename = strFilename;
			m_dispatcher = (Dispatcher)dispatcher;
			X509Certificate2 certificate = null;
			WindowsCA windowsCA = new WindowsCA();
			// m_bUntrustedRoot is written here and read later by LaunchFileSecurityWarning to
			// choose the failure icon over the warning icon.
			if (windowsCA.IsCertTrusted(strFileLocation, ref certificate, ref m_bUntrustedRoot))
				return true;
			else
			{
				HasWarnings = true;
				m_bAccepted = false;
				m_publisher = windowsCA.GetPublisherName(certificate);
				string exp = windowsCA.GetExpiryDate(certificate);
				string valid = windowsCA.GetValidDate(certificate);
				if (DisableFileSecurityWarning)
				{
					X509SubjectKeyIdentifierExtension objX509SubKeyIdExt = windowsCA.GetX509SubKeyExtension(certificate);
					// With warnings disabled, the details are only recorded and the method returns
					// true; no dialog is shown and nothing is imported.
					if (objX509SubKeyIdExt != null && !lstSubjectkey.Contains(objX509SubKeyIdExt.SubjectKeyIdentifier))
					{
						
						if (!FileCertificateInfo.ContainsKey(strFilename))
						{
							 string dataInfo = String.Format("Filename: {0}\nIssued to: {1}\nIssued by: {2}\nValid From {3} to {4}", 
															strFilename, 
															m_publisher, 
															windowsCA.GetIssuer(certificate), 
															valid, 
															exp);

							FileCertificateInfo.Add(strFilename,dataInfo);
							lstSubjectkey.Add(objX509SubKeyIdExt.SubjectKeyIdentifier);
						}
                        
					}
					else if (objX509SubKeyIdExt == null)
					{
						if (certificate.Thumbprint != null && !lstSubjectkey.Contains(certificate.Thumbprint))
						{
							string str = String.Format("Filename: {0}\nIssued to: {1}\nIssued by: {2}\nValid From {3} to {4}",
															strFilename,
															m_publisher,
															windowsCA.GetIssuer(certificate),
															valid,
															exp);
							FileCertificateInfo.Add(strFilename, str);
							lstSubjectkey.Add(certificate.Thumbprint);
						}
					}

					return true;
				}
				LaunchFileSecurityWarning(certificate);
				if (m_bAccepted && certificate != null)
				{
					if (!m_bAcceptforNow)
						windowsCA.ImportCertificate(certificate, StoreName.TrustedPublisher, StoreLocation.CurrentUser);
                    return true;
				}
				RollingTrace.TraceError(string.Format("Windows signature verification failed for: {0}", strFilename));
			}
			}
			catch (Exception exception)
			{
				RollingTrace.TraceError(exception.Message);
				return false;
			}
			return false;
		}
        private void LaunchFileSecurityWarning(X509Certificate2 certificate)
        {
            FileSecurityWarningMessage fsCertificateDialog = new FileSecurityWarningMessage();
            fsCertificateDialog.FileCertificate = certificate;
            if (m_bUntrustedRoot)
                fsCertificateDialog.StatusIcon = fsCertificateDialog.STATUS_ICON_FAILURE;
            else
                fsCertificateDialog.StatusIcon = fsCertificateDialog.STATUS_ICON_WARNING;
            fsCertificateDialog.Topmost = true;
            fsCertificateDialog.Filename = m_strFilename;
            fsCertificateDialog.Publisher = m_publisher;
            fsCertificateDialog.CertType = m_certType;
            fsCertificateDialog.ExpDate = m_expDate;
            bool? result = fsCertificateDialog.ShowDialog();
            // A null dialog result counts as accepted. AcceptforNow then decides whether
            // VerifyWindowsCA imports the certificate into TrustedPublisher or trusts it only for
            // this call.
            m_bAccepted = result.HasValue ? result.Value : true;
            m_bAcceptforNow = fsCertificateDialog.AcceptforNow;
        }
		#endregion
	}
}
