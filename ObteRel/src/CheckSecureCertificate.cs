/*
 * Checks a file's signature trust through the native WinVerifyTrust call, using the generic-verify
 * action GUID. Both Verify overloads build a CertTrustData for the file, make the call, compare
 * the returned code with Success and dispose the data afterwards. The second overload also sorts
 * failures into unsigned and untrusted-root flags, logs the code, and catches exceptions so that
 * it returns false instead of throwing.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using RollingLog;
using System.ComponentModel;

namespace ObteRel
{
	internal sealed class CheckSecureCertificate
	{
		#region Local Data:
		private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
		#endregion Local Data:
		#region Public Routines
		[DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", ExactSpelling = true, CharSet = CharSet.Unicode)]
		static extern WinVerifyTrustResult WinVerifyTrust(
		[In] IntPtr hwnd,
		[In, MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID,
		[In] CertTrustData pWVTData);

		private const string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";
		
		/// <summary>WINTRUST_ACTION_GENERIC_CHAIN_VERIFY is a policy for verifying the certificate chain.</summary>
		private const string WINTRUST_ACTION_GENERIC_CHAIN_VERIFY = "{fc451c16-ac75-11d1-b4b8-00c04fb66ea0}";

		/// <summary>
		/// Private constructor, because the class is used only through its static methods.
		/// </summary>
		private CheckSecureCertificate()
		{
		}
		
		public static bool Verify(string fileName)
		{
			CertTrustData wtd = new CertTrustData(fileName);
			Guid wintrust_action_generic_verify_v2 = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2);
			WinVerifyTrustResult result = WinVerifyTrust(INVALID_HANDLE_VALUE, wintrust_action_generic_verify_v2, wtd);
			bool verified = (result == WinVerifyTrustResult.Success);
			wtd.Dispose();
			return verified;
		}
		public static bool Verify(string fileName, ref bool bUnSigned, ref bool bUnTrustedRoot)
		{
			bool verified = false;
			CertTrustData wtd = null;

			try
			{
				wtd = new CertTrustData(fileName);
				
				Guid wintrust_action_generic_verify_v2 = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2);
				WinVerifyTrustResult result = WinVerifyTrust(INVALID_HANDLE_VALUE, wintrust_action_generic_verify_v2, wtd);
				// The flags are assigned on each completed call, so values passed in by the caller
				// are overwritten; if CertTrustData or WinVerifyTrust throws first, they keep the
				// caller's values.
				bUnSigned = result == WinVerifyTrustResult.NoSignature;
				bUnTrustedRoot = (result == WinVerifyTrustResult.UnTrustedRoot || result == WinVerifyTrustResult.UntrustedRootChain);
				verified = (result == WinVerifyTrustResult.Success);
				if (!verified)
				{
					// The result is logged in hex, so NoSignature appears as 800B0100, next to the
					// last Win32 error code and its system message.
					int winErrorCode = Marshal.GetLastWin32Error();
					Win32Exception win32Exception = new Win32Exception(winErrorCode);
                    string strMessage = win32Exception.Message;
					RollingTrace.TraceInformation("Unsuccessful Windows certificate verification return code: " + result.ToString("X"));
                    RollingTrace.TraceInformation(String.Format("Last Win32 Error code {0}: {1}", winErrorCode, strMessage));

				}

			}
			catch (Exception exception)
			{
				RollingTrace.TraceError("Exception checking certificate: " + exception.Message);
			}
			finally
			{
				// wtd is still null if the constructor threw, so only an instance that was created
				// is disposed.
				if (wtd != null)
				{
					wtd.Dispose();
				}
			}
			return verified;
		}
		#endregion Public Routines
	}
}
