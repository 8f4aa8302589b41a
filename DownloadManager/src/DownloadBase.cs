using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Threading;
using System.Net.Cache;
using System.Net;
using ObteRel;
using RollingLog;
using Utilities.BRIVOVO;

namespace DownloadManager
{
    public abstract class DownloadBase
    {
        #region Members

        /// <summary>
        /// Variable that keeps track of retries for signature verification
        /// </summary>
        private const int MAX_FILE_SEC_RETRY_COUNT = 3;

        /// <summary>
        /// Maximum number of bytes allowed for a single download (5 GB)
        /// </summary>
        private const long s_MaxDownloadLength = 5368709120L;

        private string m_strVerifyFile = String.Empty;

        private bool m_bVerifySuccess;
        private bool m_bUnSigned;
        private bool m_bUnTrustedRoot;
        private bool m_bCancelVerification;

        protected bool m_bCancel;
        protected ISecurity m_iSecurity;
        protected long bytesDownloaded;
        protected string currentFileName;
        public object ParentWindow;
        public object ThreadDispatcher = null;

        /// <summary>
        /// Dictionary storing <source + "_" + destination, int>
        /// This will be keeping track of current downloaded file length for each source and destination
        /// For resuming of downloads, we will check for the length of source, if the file length matches
        /// what was stored in dictionary, then we will resume the download from the specified length
        /// </summary>
        private Dictionary<string, Int64> m_dicDownloadLengthData;

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Abstract Copy Method, which decides synchronus or async nature of copy operation
        /// </summary>
        /// <param name="token">Token containing source and destination path, etc.</param>
        /// <param name="bAsync">Boolean indicating synchronus or async nature of CopyAysnc method</param>
        /// <returns></returns>
        protected abstract Token CopyHelper(Token token, bool bAsync);

        /// <summary>
        /// Abstract method, which decides Formatting of URL depending on the protocol, FTP, HTTP etc.
        /// </summary>
        /// <param name="strUrl">Url to be formatted</param>
        /// <returns>Formatted Url</returns>
        protected abstract string GetFormattedUrl(String strUrl);

        #endregion

        #region Public Methods

        public abstract Token Copy(Token token);
        public abstract Token CopyAsync(Token token);
        public abstract void Cancel();

        #endregion

        public DownloadBase()
        {
            m_dicDownloadLengthData = new Dictionary<string, long>();
            bytesDownloaded = 0;
        }

        #region Public Properties

        public string CurrentFileName
        {
            get { return currentFileName; }
        }

        public Int64 BytesDownloaded
        {
            get { return bytesDownloaded; }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Method to create a key using source and destination
        /// For identifying number of bytes downloaded each time
        /// So that progress will be more acurate 
        /// </summary>
        /// <param name="strFrom">Source Path</param>
        /// <param name="strTo">Destination Path</param>
        /// <returns></returns>
        private String MakeDownloadLengthKey(String strFrom, String strTo)
        {
            return (strFrom + "_" + strTo);
        }

        /// <summary>
        /// Dedicated Thread method spawned from Parent thread for
        /// checking Digital Signature of the CAB files
        /// </summary>
        private void VerifyThread()
        {
            int iVerifyRetryCount = 1;
            while (false == m_iSecurity.VerifyWindowsFile(m_strVerifyFile, ref m_bUnSigned, ref m_bUnTrustedRoot))
            {
                if ((m_bCancelVerification == true) || (iVerifyRetryCount > 20))
                {
                    return;
                }
                RollingTrace.TraceInformation("Retrying file signature verification count: " + iVerifyRetryCount.ToString());
                iVerifyRetryCount++;
                Thread.Sleep(1000);
            }
            m_bVerifySuccess = true;
            return;
        }

        /// <summary>
        /// Method to check security of the downloaded/copied file
        /// Also deletes the File if the security fails
        /// </summary>
        /// <param name="token">Token object, its parameters,Result and message 
        /// need to be changed based upon method's success or failure</param>
        /// <param name="strSourceFile">The Original File(source) which when checked for security</param>
        /// <param name="strDestFile">The File on which Security check has to happen</param>
        /// <returns>True or False indicating Success or Failure respectively</returns>
        private bool CheckSecurity(ref Token token, WebClient downloadClient, string strSourceFile, string strDestFile)
        {
            bool bUnSigned = false;
            bool bUnTrustedRoot = false;
            int nFileSecRetryCount = 0;
            m_bVerifySuccess = false;
            m_bUnSigned = false;
            m_bUnTrustedRoot = false;
            m_bCancelVerification = false;
            do
            {
                // Only do extensive verification the second time around
                // If we don't find a trusted root though, we give up and return specific error
                if (nFileSecRetryCount == 2)
                {
                    RollingTrace.TraceInformation("Launching thread for dedicated signature verification...");
                    Thread iVerifyThread = new Thread(new ThreadStart(VerifyThread));
                    m_strVerifyFile = strDestFile;
                    iVerifyThread.Start();
                    iVerifyThread.Join(20000);
                    if ((iVerifyThread != null) && (iVerifyThread.IsAlive == true))
                    {
                        m_bCancelVerification = true;
                    }

                    if (m_bVerifySuccess == false)
                    {
                        // The verify thread timed out for some reason...
                        // Doing the verification locally will actually cause the system to
                        // do file, cert chain, cert, and crl downloads locally
                        // This can cause severe performance issues even when timeouts are as short as 15-20 seconds
                        // So we can cancel it and give a "Root CA untrusted" error if so warranted

                        // Even if unsigned file returned their certificate to be untrusted
                        // return a CA Untrusted error
                        if (m_bUnTrustedRoot == true)
                        {
                            token.Message = String.Format("Root CA Untrusted for '{0}'", strSourceFile);
                            RollingTrace.TraceError(token.Message);
                            token.Result = Result.Cancelled;
                        }
                        else
                        {
                            token.Message = String.Format("Digital signature verification error for '{0}'",
                                                         strSourceFile);
                            RollingTrace.TraceError(token.Message);
                            token.Result = Result.Cancelled;
                        }
                        File.Delete(strDestFile);
                        return false;
                    }
                    else
                    {
                        bUnSigned = m_bUnSigned;
                    }
                }

                // Normal sig checking needs doing if a dedicated signature verify thread died for some reason
                if (m_bVerifySuccess == false)
                {
                    if (m_iSecurity.VerifyWindowsFile(strDestFile, ref bUnSigned, ref bUnTrustedRoot) == false)
                    {
                    // Even if unsigned file returned their certificate to be untrusted
                        // return a CA Untrusted error
                        if (bUnTrustedRoot == true)
                    {
                        token.Message = String.Format("Root CA Untrusted for '{0}'", strSourceFile);
                        RollingTrace.TraceError(token.Message);
                        token.Result = Result.Cancelled;
                        File.Delete(strDestFile);
                        return false;
                    }

                        if (bUnSigned == false)
                    {
                        token.Message = String.Format("Digital signature verification error for '{0}'",
                                                     strSourceFile);
                        RollingTrace.TraceError(token.Message);
                        token.Result = Result.Cancelled;
                        File.Delete(strDestFile);
                        return false;
                    }
                }
                }

                // If the file is found to be unsigned only then we need to verify against
                // the signature written in the .sign file
                if (!bUnSigned)
                {
                    if (m_iSecurity.VerifyWindowsCA(strDestFile, Path.GetFileName(strSourceFile), ParentWindow, ThreadDispatcher) == false)
                    {
                        token.Message = String.Format("Digital signature error for '{0}'", strSourceFile);
                        token.Result = Result.Cancelled;
                        File.Delete(strDestFile);
                        return false;
                    }
                }
                else
                {
                    if (DownloadSignFile(downloadClient, strSourceFile, strDestFile) == false)
                    {
                        if (String.IsNullOrEmpty(token.SignFilePath) == true)
                        {
                            token.Message = String.Format("Downloader is not able to copy 'Sign File' for '{0}'", strSourceFile);
                            RollingTrace.TraceError(token.Message);
                            nFileSecRetryCount++;
                            continue;
                        }
                        else
                        {
                            try
                            {
                                if (downloadClient != null)
                                {
                                    downloadClient.DownloadFile(token.SignFilePath,
                                                                String.Format("{0}.{1}", strDestFile, "sign"));
                                }
                                else
                                {
                                    File.Copy(token.SignFilePath, String.Format("{0}.{1}", strDestFile, "sign"));
                                }
                            }
                            catch (System.Exception)
                            {
                                token.Message = String.Format("Downloader is not able to copy 'Sign File' for '{0}'", strSourceFile);
                                RollingTrace.TraceError(token.Message);
                                nFileSecRetryCount++;
                                continue;
                            }
                        }
                    }
                    //Check the Signature of the file
                    if (m_iSecurity.Verify(strDestFile) == false)
                    {
                        token.Message = String.Format("Downloader is not able to verify the signature of '{0}'",
                                                      strSourceFile);
                        RollingTrace.TraceError(token.Message);
                        token.Result = Result.Cancelled;
                        try
                        {
                            File.Delete(strDestFile);
                            if (File.Exists(strDestFile + ".sign"))
                            {
                                File.Delete(strDestFile + ".sign");
                            }
                        }
                        catch (Exception ex)
                        {
                            RollingTrace.TraceWarning("Exception deleting file: " + ex.Message);
                        }
                        return false;
                    }
                }

                return true;
            } while (nFileSecRetryCount < MAX_FILE_SEC_RETRY_COUNT);

            if (File.Exists(strDestFile))
            {
                File.Delete(strDestFile);
            }
            token.Message = String.Format("Digital signature check failed for '{0}'", strSourceFile);
            token.Result = Result.Cancelled;
            RollingTrace.TraceError(token.Message);
            return false;
        }

        /// <summary>
        /// Method to Get the file length of file - strRemoteDownloadPath
        /// </summary>
        /// <param name="strRemoteDownloadPath">Remote file path Whose length we need to calculate</param>
        /// <returns>Length of the file</returns>
        private Int64 GetLengthOfRemoteFile(String strRemoteFilePath)
        {
            System.Net.HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strRemoteFilePath);

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            response.Close();
            return response.ContentLength;
        }

        /// <summary>
        /// Method for downloading a file over HTTP/Network Share protocol
        /// </summary>
        /// <param name="strSourceFile">Source Path</param>
        /// <param name="strDestFile">Destinationn Path</param>
        /// <param name="bWebFile">True or False indicating if Http File or local share path</param>
        /// <param name="downloadClient">Web Client object required for doing Http Downloads</param>
        /// <param name="strError">This string will convey error, if there is one, else will 
        /// convey "Success" string</param>
        /// <returns></returns>
        private bool DownloadFile(String strSourceFile, String strDestFile, bool bWebFile, ref WebClient downloadClient, ref String strError)
        {
            strError = "";
            //Checking for proxy settings
            IWebProxy webProxy = null;
            webProxy = Proxy.WebProxy;

            currentFileName = Path.GetFileName(strSourceFile);

            Stream readStream = null;
            Stream writeStream = null;

            String strDownloadTotalKey = MakeDownloadLengthKey(strSourceFile, strDestFile);
            m_dicDownloadLengthData.Remove(strDownloadTotalKey);

            if (bWebFile == true)
            {
                downloadClient = new WebClient();
                downloadClient.Proxy = webProxy;
                readStream = downloadClient.OpenRead(strSourceFile);
            }
            else
            {
                readStream = new FileStream(strSourceFile, FileMode.Open, FileAccess.Read);
            }

            writeStream = new FileStream(strDestFile, FileMode.OpenOrCreate, FileAccess.Write);

            if (CopyStreamToStream(readStream, writeStream,
                                   strDownloadTotalKey, Defaults.DEFAULT_CHUNK_SIZE, ref strError) == false)
            {
                //Delete the File, if some error has occured while downloading 
                //so that next time, expectd directory structure will be present
                try
                {
                    if (File.Exists(strDestFile))
                    {
                        File.Delete(strDestFile);
                    }
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Downloading file fails: " + ex.Message);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Method for downloading a .sign file from given Source location
        /// Sign file is required for checking the security of Content/Downloaded Package
        /// </summary>
        /// <param name="downloadClient">Web Client object required for doing Http Downloads</param>
        /// <param name="strSource">Source Path</param>
        /// <param name="strDestination">Destination Path</param>
        /// <returns>True or False indicating Success or Failure respectively</returns>
        private bool DownloadSignFile(WebClient downloadClient, String strSource, String strDestination)
        {
            try
            {
                String strSourceSign = String.Format("{0}.{1}", strSource, "sign");
                String strDestinationSign = String.Format("{0}.{1}", strDestination, "sign");
                if (downloadClient != null)
                {
                    downloadClient.DownloadFile(strSourceSign, strDestinationSign);
                }
                else
                {
                    File.Copy(strSourceSign, strDestinationSign);
                }
                return true;
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("[Downloader]->[DownloadSignFile]: " + ex.Message);
                //Silently fail for now, we are not causing the logic to stop here
            }

            return false;
        }

        /// <summary>
        /// Method for writing contents from one stream to another
        /// For eg. Reading from a Network Share Path & writing it to a 
        /// local file system
        /// </summary>
        /// <param name="readStream"></param>
        /// <param name="writeStream"></param>
        /// <param name="strDownloadTotalKey"></param>
        /// <param name="iChunkSize"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        private bool CopyStreamToStream(Stream readStream, Stream writeStream,
                                        String strDownloadTotalKey, int iChunkSize, ref String strError)
        {
            int nNumChunk = 1024 * iChunkSize;
            Byte[] Buffer = null;
            int nBytes = 0;
            int nTotalBytes = 0;
            int nTotalBytesPer = 0;

            Int64 nPIDTotalBytes = 0;

            if (m_dicDownloadLengthData.TryGetValue(strDownloadTotalKey, out nPIDTotalBytes) == false)
            {
                nPIDTotalBytes = 0;
                m_dicDownloadLengthData.Add(strDownloadTotalKey, nPIDTotalBytes);
            }

            try
            {
                while (true)
                {
                    if (nPIDTotalBytes > s_MaxDownloadLength)
                    {
                        strError = "Download exceeded max allowed file size";
                        return false;
                    }

                    if (m_bCancel)
                    {
                        strError = "Download Canceled";
                        return false;
                    }

                    //Create a Byte buffer of Chunksize and 
                    //read Bytes using Stream.Read method
                    Buffer = new Byte[nNumChunk];

                    nBytes = readStream.Read(Buffer, 0, nNumChunk);

                    //if number of bytes specified to the Buffer and what was returned 
                    //by the Read method differ, then the last chunk has arrived, and we
                    //should write lesser number of bytes to the writeStream
                    //and break out of loop as we do not expect more chunks to come

                    if (nBytes > 0)
                    {
                        if (nBytes == nNumChunk)
                        {
                            writeStream.Write(Buffer, 0, nNumChunk);
                            nTotalBytesPer += nNumChunk;
                        }
                        else
                        {
                            writeStream.Write(Buffer, 0, nBytes);
                            nTotalBytesPer += nBytes;
                        }

                        nTotalBytes += nBytes;
                        bytesDownloaded += nBytes;
                    }

                    if (nBytes <= 0)
                    {
                        break;
                    }
                }

                strError = "Success";

                return (nTotalBytes == nTotalBytesPer);
            }
            finally
            {
                nPIDTotalBytes += nTotalBytesPer;
                m_dicDownloadLengthData[strDownloadTotalKey] = nPIDTotalBytes;
                if (readStream != null)
                {
                    readStream.Close();
                }
                if (writeStream != null)
                {
                    writeStream.Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// Method wrapping DownloadFile behavior for all the protocol that access File based entity.
        /// </summary>
        /// <param name="bWebFile">Boolean indicating if file is Http or a Network Share Path</param>
        /// <param name="token">Token Object containing source,destination and security policy information</param>
        /// <param name="strSourceFile">Source File Path</param>
        /// <returns>Updated token containing Success or Failure of the File downloul operation</returns>
        protected Token ProcessTempFile(bool bWebFile, Token token, String strSourceFile)
        {
            String strFile = TemporaryDirectory.GetNewTempFilename();
            WebClient downloadClient = null;
            try
            {
                string strError = "";
                if (DownloadFile(strSourceFile, strFile, bWebFile,
                                 ref downloadClient, ref strError) == false)
                {
                    if (strError == "Download Canceled")
                    {
                        token.Result = Result.Cancelled;
                        token.Message = strError;
                    }
                    else
                    {
                        token.Result = Result.Error;
                        token.Message = "Error Occured while copying file";
                    }

                    return token;
                }

                if (CheckSecurity(ref token, downloadClient, strSourceFile, strFile) == true)
                {
                    if (File.Exists(strFile + ".sign"))
                    {
                        File.Copy(strFile + ".sign", token.DestinationPath + ".sign", true);
                        File.SetAttributes(token.DestinationPath + ".sign", File.GetAttributes(token.DestinationPath + ".sign") & ~FileAttributes.ReadOnly);
                    }

                    File.Copy(strFile, token.DestinationPath, true);
                    File.SetAttributes(token.DestinationPath, File.GetAttributes(token.DestinationPath) & ~FileAttributes.ReadOnly);

                    token.Message = String.Format("File '{0}' is successfully copied to the location '{1}'",
                                                  token.SourcePath, token.DestinationPath);
                    token.Result = Result.Success;
                }
                return token;
            }
            finally
            {
                // Clean up the tempfile whether or not Verify worked
                // Note if Verify fails we still need to do this, so we use the finally clause
                try
                {
                    if (System.IO.File.Exists(strFile))
                        System.IO.File.Delete(strFile);

                    if (File.Exists(strFile + ".sign"))
                    {
                        File.Delete(strFile + ".sign");
                    }
                }
                catch (IOException)
                {
                    // Couldn't delete file? It should still exist in temp directory if just catalog, but can cause problems later
                }
                catch (UnauthorizedAccessException)
                {
                    // Couldn't delete file because it doesn't have delete privileges? It should still exist in temp directory if just catalog, but can cause problems later
                }
            }
        }
    }
}
