/*
 * Lists the entries of one FTP directory as "host/dir/name" strings, without the scheme, for
 * Payload to pick from. The constructor normalizes the address into FtpUri. GetFileListing
 * requests a directory listing through DownloadManager.Proxy.WebProxy and reads the reply line by
 * line. When the server answers with text/html, it hands the reply to ParseAsHTML instead. Any
 * exception returns null, which Payload.SelectLatestPayloadFile treats as an empty listing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace PluginPayload
{
    public sealed class FTPFileListingProvider : IFileListingProvider
    {
        #region Properties

        private Uri FtpUri { get; set; }

        public string RootPath
        {
            get
            {
                // Only the path part of the normalized address, e.g. "/dir/" for "host/dir"; the
                // host is left out.
                return FtpUri.AbsolutePath;
            }
        }
        #endregion

        #region Constructor

        public FTPFileListingProvider(string strFtpUri)
        {
            if (string.IsNullOrEmpty(strFtpUri))
            {
                throw new ArgumentOutOfRangeException("strFtpUri");
            }

            String scheme = "ftp://";

            if (!strFtpUri.StartsWith(scheme))
            {
                strFtpUri = scheme + strFtpUri;
            }

            if (!strFtpUri.EndsWith("/"))
            {
                strFtpUri += "/";
            }

            FtpUri = new Uri(strFtpUri);
        }
        #endregion

        #region Interface: IFileListingProvider

        public ICollection<String> GetFileListing()
        {
            List<String> lstFiles = null;
            WebResponse response = null;
            StringBuilder resultStr = new StringBuilder();
            
            try
            {
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(FtpUri);
                reqFTP.UseBinary = true;
                reqFTP.Proxy = DownloadManager.Proxy.WebProxy;
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                response = reqFTP.GetResponse();

                // The header value is lower-cased before comparing, so "TEXT/HTML" also matches,
                // but a value with extra parameters after the type does not.
                if (response.Headers.AllKeys.Contains("Content-Type") && response.Headers["Content-Type"].ToLower().Equals("text/html")) 
                {
                    return ParseAsHTML(response);
                }

                StreamReader reader = new StreamReader(response.GetResponseStream());
                string directoryPath = FtpUri.AbsoluteUri;
                string scheme = "ftp://";
                directoryPath = directoryPath.Remove(0, scheme.Length);
                String line = reader.ReadLine();
                while (line != null)
                {
                    resultStr.Append(directoryPath);
                    resultStr.Append(line);
                    resultStr.Append("\n");
                    line = reader.ReadLine();
                }
                // Drops the final newline so Split yields no trailing empty entry.
                resultStr.Remove(resultStr.ToString().LastIndexOf('\n'), 1);
                reader.Close();
                response.Close();

                String[] astrFiles = resultStr.ToString().Split('\n');

                lstFiles = new List<string>(astrFiles);
            }
            catch
            {
                // Request, protocol and read errors all end here, so callers get null instead of
                // an exception.
                lstFiles = null;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }

            return lstFiles;
        }

        /// <summary>
        /// Since some of the latest ftp server returns the contents in html format, this parse method will help us to extracts the 
        /// list of cab files name list.
        /// </summary>
        private ICollection<String> ParseAsHTML(WebResponse response)
        {
            StreamReader reader = new StreamReader(response.GetResponseStream());
            StringBuilder resultStr = new StringBuilder();
            String line;
            List<String> lstFiles = new List<string>();
            line = reader.ReadLine();
            // regular expresssion to find any paylaoad version
            Regex re = new Regex(@">(?<path>[\w]+_0*[1-9][0-9]*\.[Cc][Aa][Bb])+</A>", RegexOptions.IgnoreCase);
            string directoryPath = FtpUri.AbsoluteUri;
            string scheme = "ftp://";
            directoryPath = directoryPath.Remove(0, scheme.Length);
            
            // Only lines containing "href" are examined; the link text must look like name_N.cab
            // with nonzero N (leading zeros allowed, any case), e.g. ">Foo_0012.cab</A>" yields
            // "Foo_0012.cab" while ">Foo_0.cab</A>" is skipped.
            while (line != null)
            {
                if (line.ToLower().Contains(@"href"))
                {
                    Match m = re.Match(line);
                    if (m.Success && m.Groups["path"] != null)
                    {
                        line = m.Groups["path"].Value;
                        if(!string.IsNullOrEmpty(line))
                        lstFiles.Add(directoryPath + line);
                    }
                }
                line = reader.ReadLine();
            }
            reader.Close();
            response.Close();

            return lstFiles;
        }

        #endregion
    }
}
