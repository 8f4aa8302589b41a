/*
 * Implements ISecurity with checks that always pass: each method returns true without reading the
 * file, and it leaves VerifyWindowsFile's ref flags unchanged.
 */
using System.Security.Cryptography.X509Certificates;

namespace ObteRel
{
	public class UnSecure : ISecurity
	{
		#region Public Routines
		public virtual bool Verify(string strFile)
		{
			return true;
		}
		public virtual bool VerifyWindowsCA(string strFile, string strfilename,object Parent,  object Dispatcher)
		{
			return true;
		}

		public  bool VerifyWindowsFile(string strFile, ref bool bUnsigned, ref bool bUnTrustedRoot)
		{
			return true;
		}
		#endregion Public Routines
	}
}
