using System;
using System.IO;
using ObteRel;
using Xunit;

namespace ObteRel.Tests
{
	public class SecureTests
	{
		/// <summary>
		/// Export jobs download with the warning turned off and report the untrusted publishers
		/// afterwards from HasWarnings and FileCertificateInfo. TestData/signed.dll is signed with a
		/// self-signed "Test Publisher" certificate, so it is never a trusted publisher; the test
		/// assembly itself is unsigned.
		/// </summary>
		[Theory]
		[InlineData("TestData/signed.dll", true)]
		[InlineData("ObteRel.Tests.dll", false)]
		public void UntrustedPublisherIsRecordedWhenWarningIsDisabled(string relativePath, bool expected)
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath);
			string fileName = Path.GetFileName(file);
			Secure secure = new Secure();
			secure.DisableFileSecurityWarning = true;

			Assert.Equal(expected, secure.VerifyWindowsCA(file, fileName, null, null));
			if (expected)
			{
				Assert.True(secure.HasWarnings);
				Assert.Contains("Issued to: Test Publisher", secure.FileCertificateInfo[fileName]);
			}
			else
				Assert.Empty(secure.FileCertificateInfo);
		}
	}
}
