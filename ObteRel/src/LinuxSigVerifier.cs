using System;
using System.Linq;
using ProcessThreads;
using System.IO;
using System.Reflection;

using RollingLog;

namespace ObteRel
{	
	/// <summary>
	/// Validates a file's Linux signature using the gpg tool
	/// </summary>
	public class LinuxSigVerifier
	{
	    //Key id of the public key used to sign the Linux packages
        private const string TORRITIX_KEYID = "23B66A9D";
		bool Verify_Torritix_Publickey() 
		{
			 string _cmdLine = "GPG\\gpg";
			 ProcessRunner runner = new ProcessRunner();
		 
			// set the arguments
			string _stOutput = "";
			string _stError = "";
			int _status = 0;
			string strDirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string PublicKey=strDirPath+"\\GPG\\torritix-gpg-key";
			PublicKey = "\"" + PublicKey +"\"";

			try
			{
				runner.RunProcess(_cmdLine, PublicKey, 0, ref _stOutput, ref _stError, ref _status);
			}
			catch (Exception ex)
			{
				RollingTrace.TraceError(ex.Message); 
				return false;
			}
			// check for success
			if (_status == 0 && _stOutput.ToUpper().Contains(TORRITIX_KEYID) ){
				return true;
			}
			RollingTrace.TraceInformation(_stOutput); 
			RollingTrace.TraceWarning("Torritix Public key verification failed");
			return false;
		}

		/// <summary>
		/// Validates the Linux Signature using the gpg tool
		/// </summary>
		/// <param name="signFile">Signature File</param>
		/// <param name="binFile">Linux package to be verified</param>
		/// <returns>bool</returns>
		public bool ValidateLinuxSignature(string signFile, string binFile)
		{
           
            if (string.IsNullOrEmpty(signFile) || string.IsNullOrEmpty(binFile))
            {
               return false;
            }
			
			string _cmdLineGPG = "GPG\\gpg";
			string VerifyArguments = "--verify " + signFile + " " + binFile;
             
			ProcessRunner runnerSignVerifier = new ProcessRunner();
		 
			// set the arguments
			string _stOutput = "";
			string _stError = "";
			int _status = 0;
			string strDirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			string PublicKey=strDirPath+"\\GPG\\torritix-gpg-key";
			string gpgPublicKeyImport = "--import \"" +PublicKey  +"\"";

			try
			{
				if(Verify_Torritix_Publickey())
				{
				runnerSignVerifier.RunProcess(_cmdLineGPG, gpgPublicKeyImport, 0, ref _stOutput, ref _stError, ref _status);
				}
				runnerSignVerifier.RunProcess(_cmdLineGPG, VerifyArguments, 0, ref _stOutput, ref _stError, ref _status);

			}
			catch (Exception ex)
			{
				RollingTrace.TraceError(ex.Message); 
				return false;
			}
			
			// check for success
			if (_status == 0 && _stError.ToUpper().Contains(TORRITIX_KEYID) )
			{
				RollingTrace.TraceInformation(String.Format("Linux signature verification successful for {0}",signFile)); 
				return true;
			}
			RollingTrace.TraceInformation(String.Format("Linux signature verification failed for {0}",signFile)); 
			return false;

		}
	}
}
