namespace ObteRel
{
	public interface ISecurity
	{
		// Verify the file's Windows or Linux signature.
		bool Verify(string strFile);

		/// <summary>
		/// The ref flags report an unsigned file or an untrusted root.
		/// </summary>
		bool VerifyWindowsFile(string strFile,ref bool bUnsigned,ref bool bUnTrustedRoot);

        // Verify the publisher certificate of the Windows file.
        bool VerifyWindowsCA(string strFileLocation, string strFilename, object Parent, object Dispatcher);
	}
}
