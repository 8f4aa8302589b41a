/*
 * Examines the certificate that signed a file and decides whether the current user already trusts
 * its publisher. IsCertTrusted extracts the signer certificate and notes whether its chain ends at
 * an untrusted or partial root. It then searches the CurrentUser TrustedPublisher store by subject
 * key identifier, or by serial number when the certificate has none. The getters turn certificate
 * fields into display text, with "Unknown" for a null certificate, and ImportCertificate adds a
 * certificate to a store so that later lookups find it.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

using RollingLog;
using FileSecurity;

namespace ObteRel
{
	public class WindowsCA
	{ 
		/// <summary>
		/// The certificate comes back through the ref parameter even when the result is false, so
		/// callers can show or import it. For an unsigned file CreateFromSignedFile throws, the
		/// catch returns false, and both ref values keep what they held before.
		/// </summary>
		public bool IsCertTrusted(string signedFileName,ref X509Certificate2 certificate,ref bool bUntrustedRootCA)
		{
			try
			{
			certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(signedFileName));
			bUntrustedRootCA = !VerifyRootCATrust(certificate);
			X509SubjectKeyIdentifierExtension x509SubKey = GetX509SubKeyExtension(certificate);
			if (x509SubKey != null)
			{
				if (FindCertificate(StoreLocation.CurrentUser, StoreName.TrustedPublisher,
										X509FindType.FindBySubjectKeyIdentifier, x509SubKey.SubjectKeyIdentifier))
										return true;
			}
			else
			{
				if(FindCertificate(StoreLocation.CurrentUser, StoreName.TrustedPublisher,
										X509FindType.FindBySerialNumber, certificate.SerialNumber))
										return true;
			}
			RollingTrace.TraceInformation("Could not find certificate in trusted certificate store.");
			return false;
			}
			catch(Exception ex)
			{
				RollingTrace.TraceError(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// The store is opened read-only, and validOnly is false, so expired or otherwise invalid
		/// matches still count as found. A failure to open or search is logged and treated as not
		/// found.
		/// </summary>
		private bool FindCertificate(StoreLocation location, StoreName name, X509FindType findType, object findValue)
		{
			X509Store store = new X509Store(name, location);
			try
			{
				store.Open(OpenFlags.ReadOnly);
				X509Certificate2Collection certs = store.Certificates.Find(findType, findValue, false);
				if (certs.Count > 0)
				{
					RollingTrace.TraceInformation("Found certificate in store.");
					return true;
				}
				return false;
			}
			catch (Exception exception)
			{
				RollingTrace.TraceError(exception.Message);
				return false;
			}
			finally
			{
				store.Close();
			}
		}

		public string GetPublisherName(X509Certificate2 certificate)
		{
			string[] arrSubject;
			if (certificate != null && certificate.Subject != null)
			{
				// Returns the text after O= in the first comma-separated part that contains it;
				// for example, "CN=Foo, O=Bar Inc, C=US" gives "Bar Inc".
				arrSubject = certificate.Subject.Split(new char[] { ',' });
				foreach (string strTmp in arrSubject)
				{
					if (strTmp.ToUpper().Contains("O="))
						return strTmp.Substring(strTmp.IndexOf("O=")+2);
				}
			}
			return "Unknown";
		}

		public string GetIssuer(X509Certificate2 certificate)
		{
			string[] arrSubject;
			if (certificate != null && certificate.Issuer != null)
			{
				// Works the same way as GetPublisherName, but reads the issuer and takes the text
				// after CN=.
				arrSubject = certificate.Issuer.Split(new char[] { ',' });
				foreach (string strTmp in arrSubject)
				{
					if (strTmp.ToUpper().Contains("CN="))
						return strTmp.Substring(strTmp.IndexOf("CN=") + 3);
				}
			}
			return "Unknown";
		}

		public string GetExpiryDate(X509Certificate2 certificate)
		{
			if(certificate != null)
			return certificate.GetExpirationDateString();
			return "Unknown";
		}
		public string GetValidDate(X509Certificate2 certificate)
		{
			if (certificate != null)
				return certificate.GetEffectiveDateString();
			return "Unknown";
		}
		public bool ImportCertificate(X509Certificate2 certificate, StoreName name, StoreLocation location)
		{
			// The result is false if opening the store or adding the certificate fails; the store
			// is closed in every case.
			bool bSuccess = true;
			X509Store store = new X509Store(name, location);
			try
			{
				store.Open(OpenFlags.ReadWrite);
				store.Add(certificate);
				RollingTrace.TraceInformation("Import of certificate to user local store successful");
			}
			catch (Exception exception)
			{
				RollingTrace.TraceError(exception.Message);
				return !bSuccess;
			}
			finally
			{
				store.Close();
			}
			return bSuccess;
		}
		public X509SubjectKeyIdentifierExtension GetX509SubKeyExtension(X509Certificate2 cert)
		{
			X509ExtensionCollection extCol = cert.Extensions;
			foreach (X509Extension ext in extCol)
			{
            // The first extension with this friendly name is returned; a null result makes
            // IsCertTrusted fall back to a serial-number search.
            if (ext.Oid.FriendlyName == "Subject Key Identifier")
            {
                X509SubjectKeyIdentifierExtension subKey = (X509SubjectKeyIdentifierExtension)ext;
                return subKey;
            }

			}
			return null;
		}
		private bool VerifyRootCATrust(X509Certificate2 certificate2)
		{
			try
			{
			// Only UntrustedRoot or PartialChain statuses fail the check, so other chain problems
			// such as expiry or revocation status still return true.
			X509Chain x509Chain = new X509Chain();
			x509Chain.Build(certificate2);
			if (x509Chain.ChainStatus != null && x509Chain.ChainStatus.Length > 0)
			{
				foreach (X509ChainStatus chainStatus in x509Chain.ChainStatus)
				{
					if (chainStatus.Status == X509ChainStatusFlags.UntrustedRoot || chainStatus.Status == X509ChainStatusFlags.PartialChain)
					{
						RollingTrace.TraceError("Root CA not trusted");
						return false;
					}
				}
			}
			RollingTrace.TraceInformation("Trusted Root CA found.");
			return true;
			}
			catch (Exception exception)
			{
				RollingTrace.TraceError(exception.Message);
				return false;
			}
		}
	}
}
