using System;

using System.Data;
using System.Collections;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using RollingLog;
using HtmlAgilityPack;
using System.Threading;

namespace RepositoryController
{
    /// <summary>
    /// Class to obtain the file size of a list of files
    /// </summary>
    internal class ComponentSize
    {

        #region Data
        /// <summary>
        /// The data table holding our sizes
        /// </summary>
        private DataTable m_dtComponentSize;

        /// <summary>
        /// Since we can use either FTP or HTTP to get a list of files, we need to store our file
        /// info somewhere.
        /// </summary>
        private DataTable m_dtFTPFileListInfo = new DataTable();

        /// <summary>
        /// To give some feedback to the user, we use the below five variables to represent the ongoing actions
        /// </summary>
        private long m_stepscompleted;

        /// <summary>
        /// Progress values are read by the caller while sizing runs, so they are plain fields
        /// written by the working loop.
        /// </summary>
        private long m_totalsteps;
        /// <summary>
        /// Set by SkipOperation; every loop checks it after each file or folder and returns what it
        /// has gathered so far.
        /// </summary>
        private bool m_bskipoperation;
        private bool activateAction = true;
        private string m_strcurrentmessage = String.Empty;
        /// <summary>
        /// Set whenever any file is stored as FILE_NOT_FOUND; the HTTP and FTP paths reset it at
        /// their start, the UNC path never does.
        /// </summary>
        private bool m_bcompnofound;

        // The file not found value in the recordset
        public static int FILE_NOT_FOUND = -2;
        #endregion

        #region properties

        public bool ShouldCancel
        {
            get { return shouldCancel; }
            set { shouldCancel = value; }
        }       

        public bool ComponentsNotFound
        {
            get { return m_bcompnofound; }
        }


        /// <summary>
        /// The number of steps completed
        /// </summary>
        public long StepNum
        {
            get { return m_stepscompleted; }
        }

        /// <summary>
        /// The total number of steps we have to do on the ftp server
        /// </summary>
        public long TotalSteps
        {
            get { return m_totalsteps; }
        }

        /// <summary>
        /// The current status message
        /// </summary>
        public string CurrentMessage
        {
            get { return m_strcurrentmessage; }
        }

        /// <summary>
        /// Whether the action link should be activated yet
        /// </summary>
        public bool ActivateAction
        {
            get { return activateAction; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Sizes are keyed by filename, so adding the same filename twice throws a constraint
        /// exception.
        /// </summary>
        public ComponentSize()
        {
            // Add our columns
            m_dtComponentSize = new DataTable();
            m_dtComponentSize.TableName = "ComponentSizes";
            m_dtComponentSize.Columns.Add("filename", typeof(string));
            m_dtComponentSize.Columns.Add("bytes", typeof(long));

            // Add a primary key
            DataColumn[] dcPrimaryKeys = new DataColumn[1];
            dcPrimaryKeys[0] = m_dtComponentSize.Columns["filename"];
            m_dtComponentSize.PrimaryKey = dcPrimaryKeys;
        }

        /// <summary>
        /// Hands the caller the same table instance that the sizing methods fill, so results appear
        /// there without a return value.
        /// </summary>
        public ComponentSize(ref DataTable dtSizeTable)
        {
            // Add our columns
            m_dtComponentSize = new DataTable();
            dtSizeTable = m_dtComponentSize;
            m_dtComponentSize.TableName = "ComponentSizes";
            m_dtComponentSize.Columns.Add("filename", typeof(string));
            m_dtComponentSize.Columns.Add("bytes", typeof(long));

            // Add a primary key
            DataColumn[] dcPrimaryKeys = new DataColumn[1];
            dcPrimaryKeys[0] = m_dtComponentSize.Columns["filename"];
            m_dtComponentSize.PrimaryKey = dcPrimaryKeys;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a DataTable with the component sizes
        /// </summary>
        /// <returns></returns>
        public DataTable GetComponentSizes(string protocol, string baseLocation, DataTable dtFileData)
        {
            DataTable dtNewInfoToOutput = null;

            // Protocol match ignores case; any unknown protocol returns the input table unchanged.
            string lowerCaseProtocol = protocol.ToLower();

            switch (lowerCaseProtocol)
            {
                case "ftp":
                    dtNewInfoToOutput = GetComponentSizesfromFTP(baseLocation, dtFileData);
                    break; 

                case "http":
                    dtNewInfoToOutput = GetComponentSizesfromHTTP(baseLocation, dtFileData);
                    break;

                case "unc":
                    dtNewInfoToOutput = GetComponentSizesfromUNC(baseLocation, dtFileData);
                    break;

                default:
                    dtNewInfoToOutput = dtFileData;
                    break;
            }

            // A cancel set during sizing discards any partial result.
            if (shouldCancel)
            {
                return null;
            }

            // FTP returns null on any failure other than cancel, so it falls back to an HTTP pass
            // over the same file list.
            if ((dtNewInfoToOutput == null) && (lowerCaseProtocol == "ftp"))
            {
                dtNewInfoToOutput = GetComponentSizesfromHTTP(baseLocation, dtFileData);
            }

            return dtNewInfoToOutput;
        }

        /// <summary>
        /// If baseLocation is a file rather than a directory, every row gets that one file's size.
        /// </summary>
        public DataTable GetComponentSizesfromUNC(string baseLocation, DataTable dtFileData)
        {
            m_totalsteps = dtFileData.Rows.Count;
            m_stepscompleted = 0;

            foreach (DataRow row in dtFileData.Rows)
            {
                DataRow newrow = m_dtComponentSize.NewRow();

                string filename = row["Filename"].ToString();
                string subdirectory = row["SubFilelibDir"].ToString();
  
                newrow["filename"] = filename;
                m_strcurrentmessage = "Processing file: " + filename;

                try
                {
                    // Get the size
                    if ((File.GetAttributes(baseLocation) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        // We passed a base directory
                        FileInfo fileInfo = new FileInfo(baseLocation + @"\" + subdirectory + @"\" + filename);
                        newrow["bytes"] = fileInfo.Length;
                    }
                    else
                    {
                        // We passed a filepath
                        FileInfo fileInfo = new FileInfo(baseLocation);
                        newrow["bytes"] = fileInfo.Length;
                    }
                }
                catch
                {
                    newrow["bytes"] = FILE_NOT_FOUND;

                    // File not found - this is okay
                    RollingTrace.TraceInformation("Component not found: " + filename);
                    m_bcompnofound = true;
                }
                finally
                {
                    // A row is added whether the size lookup worked or not, unless that filename
                    // is already in the table.
                    if (m_dtComponentSize.Rows.Find(filename) == null)
                    {
                        m_dtComponentSize.Rows.Add(newrow);
                    }
                    m_stepscompleted++;
                }

                // Check if we are skipping this operation
                if (m_bskipoperation)
                {
                    return m_dtComponentSize;
                }
            }
            return m_dtComponentSize;
        }

        public DataTable GetComponentSizesfromHTTP(string baseLocation, DataTable dtFileData)
        {
            m_totalsteps = dtFileData.Rows.Count;
            m_stepscompleted = 0;
            m_bcompnofound = false; 

            foreach (DataRow row in dtFileData.Rows)
            {
                string filename = row["Filename"].ToString();

                // Single quotes are doubled so filenames such as "o'brien.exe" do not break the
                // Select filter; files already sized are skipped.
                DataRow[] filterDataRows = m_dtComponentSize.Select("filename = '" + filename.Replace("'", "''") + "'");

                if (filterDataRows.Length == 0)
                {
                    string subdirectory = row["SubFilelibDir"].ToString();

                    DataRow newrow = m_dtComponentSize.NewRow();
                    newrow["filename"] = filename;
                    m_strcurrentmessage = string.Format("Processing file: {0} / {1}\n{2}", m_stepscompleted + 1, m_totalsteps, filename);
                    try
                    {
                        // Get the size
                        string url = string.Format("http://{0}/{1}/{2}", baseLocation, subdirectory, filename);
                        WebRequest request = WebRequest.Create(url);
                        request.Proxy = DownloadManager.Proxy.WebProxy;
                        request.Method = "HEAD";
                        // One second per HEAD request; a timeout only logs a warning and the file
                        // gets no row.
                        request.Timeout = 1000;

                        WebResponse response = request.GetResponse();

                        // Need to check re-direction, for example, if the update is gone, we get re-directed to the vendor's support
                        // page for this product.
                        string originalURL = response.ResponseUri.ToString();
                        // If the re-directed URL is the same as the original, then the file does exist.
                        if (url.ToLower() == originalURL.ToLower())
                        {
                            // An HTML body or an unparsable Content-Length leaves "bytes" as
                            // DBNull rather than FILE_NOT_FOUND.
                            if (response.ContentType.StartsWith("text/html") == false)
                            {
                                int fileSize;
                                // Parsed as int, so a Content-Length above about 2 GB fails to
                                // parse and leaves the size empty.
                                if (int.TryParse(response.Headers.Get("Content-Length"), out fileSize))
                                {
                                    newrow["bytes"] = fileSize;
                                }
                            }
                        }
                        else
                        {
                            newrow["bytes"] = FILE_NOT_FOUND;
                            // File not found - this is okay
                            RollingTrace.TraceInformation("Component not found: " + filename);
                            m_bcompnofound = true;
                        }

                        m_dtComponentSize.Rows.Add(newrow);
                        response.Close();
                    }

                    catch (Exception ex)
                    {
                        // Cancelling usually aborts the request, so an exception seen while
                        // cancelling ends the whole pass.
                        if (shouldCancel) 
                        {
                            return null; 
                        }
                        else
                        {
                            RollingTrace.TraceWarning("Exception getting size information for component: " + ex.Message);
                        }
                    }
                }
                // Check if we are skipping this operation
                if (m_bskipoperation)
                {
                    // Progress is forced to complete so the caller's progress display ends.
                    m_stepscompleted = m_totalsteps;
                    return m_dtComponentSize;
                }
                m_stepscompleted++;

            }

            m_stepscompleted = m_totalsteps;
            return m_dtComponentSize;
        }

        public DataTable GetComponentSizesfromFTP(string baseLocation, DataTable dtFileData)
        {
            try
            {
                ArrayList alreadyScannedDirs = new ArrayList();
                m_bcompnofound = false; 

                // Adding these columns a second time on the same instance throws, which lands in
                // the catch below and returns null.
                m_dtFTPFileListInfo.Columns.Add("filesize", typeof(string));
                m_dtFTPFileListInfo.Columns.Add("filename", typeof(string));

                // Distinct subdirectories: one LIST request is made per folder, not per file.
                long subdirectoriestofetch = (dtFileData.DefaultView.ToTable(true, new string[] { "SubFilelibDir" })).Rows.Count;

                if (subdirectoriestofetch != 0)
                {
                    // 10 extra operations for miscellaneous things
                    m_totalsteps = subdirectoriestofetch + 10;
                }
                else
                {
                    // 10 extra operations for miscellaneous things
                    m_totalsteps = dtFileData.Rows.Count + 10;
                }

                foreach (DataRow row in dtFileData.Rows)
                {
                    string subdirectoryname = row["SubFilelibDir"].ToString();

                    m_strcurrentmessage = "Processing folder: " + subdirectoryname;
                    if (alreadyScannedDirs.Contains(subdirectoryname) == false)
                    {
                        // Any listing failure throws, dropping the whole FTP pass so the caller
                        // falls back to HTTP.
                        AddDirectoryListing(baseLocation, subdirectoryname, dtFileData);
                        if (m_bskipoperation)
                        {
                            break;
                        }

                        alreadyScannedDirs.Add(subdirectoryname);
                        m_stepscompleted++;
                    }
                }

                // Populate all the folder / file name information in our table, and update the total steps
                if (m_bskipoperation == false)
                {                    
                    m_strcurrentmessage = "Processing files...";
                }

                foreach (DataRow row in dtFileData.Rows)
                {
                    string filename = row["Filename"].ToString();

                    DataRow[] filterDataRows = m_dtComponentSize.Select("filename = '" + filename.Replace("'", "''") + "'");

                    // Files already sized by an earlier pass are kept and not looked up again.
                    if ((filterDataRows != null) && (filterDataRows.Length == 0))
                    {
                        DataRow[] dataRows = m_dtFTPFileListInfo.Select("filename = '" + filename.Replace("'", "''") + "'");
                        // Only the first listing entry with that name is used, whatever folder it
                        // came from.
                        if ((dataRows != null) && (dataRows.Length > 0))
                        {
                            DataRow newrow = m_dtComponentSize.NewRow();
                            newrow["filename"] = filename;
                            newrow["bytes"] = long.Parse(dataRows[0]["filesize"].ToString());

                            m_dtComponentSize.Rows.Add(newrow);
                        }
                        else if (m_bskipoperation == false)
                        {
                            //File not found in FTP server...
                            DataRow newrow = m_dtComponentSize.NewRow();
                            newrow["filename"] = filename;
                            newrow["bytes"] = FILE_NOT_FOUND;

                            m_dtComponentSize.Rows.Add(newrow);
                            m_bcompnofound = true;

                            // File not found - this is okay
                            RollingTrace.TraceInformation("Component not found: " + filename);
                        }
                    }
                }

                m_stepscompleted = m_totalsteps;
                return m_dtComponentSize;
            }
            catch (ThreadAbortException tae)
            {
                RollingTrace.TraceWarning("Aborting getting component sizes. " + tae.Message);
                return null;
            }
            catch (Exception ex)
            {
                if (shouldCancel)
                {
                    return null;
                }
                else
                {              
                    // Null here tells GetComponentSizes to retry over HTTP.
                    RollingTrace.TraceWarning("Switching from FTP to HTTP mode due to exception:" + ex.Message);
                    return null;
                }
            }
        }

        private void AddDirectoryListing(string baseLocation, string subdirectoryname, DataTable dtFileData)
        {
            try
            {
                // Define our path
                string url = string.Format(@"ftp://{0}/{1}", baseLocation, subdirectoryname);
                
                // Create a request
                FtpWebRequest req = WebRequest.Create(url) as FtpWebRequest;
                req.Method = "LIST";
                req.Proxy = DownloadManager.Proxy.WebProxy;
                
                // Get the response
                FtpWebResponse resp = req.GetResponse() as FtpWebResponse;
                StreamReader reader = new StreamReader(resp.GetResponseStream());
                string directorylisting = reader.ReadToEnd();
                
                // Add the directory to our list of directories
                AddDirectoryInfo(directorylisting, subdirectoryname);

                resp.Close();
            }
            catch (ThreadAbortException)
            {
                // Rethrown unchanged so the abort reaches GetComponentSizesfromFTP instead of
                // turning into a generic FTP error.
                throw;
            }

            catch(Exception ex)
            {
                RollingTrace.TraceWarning("Error getting directory listing using FTP: " + ex.Message);
                // The original exception is logged but not kept in the one thrown.
                throw new Exception("Error getting size information using FTP protocol");
            }


        }

        /// <summary>
        /// A proxy may answer an FTP LIST with an HTML index page, so both HTML and UNIX-style
        /// listings are parsed.
        /// </summary>
        public void AddDirectoryInfo(string datastring, string subdirectory)
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(datastring);

            // Check if this is some sort of HTML... if it is... It must be a site..
            if ((doc.DocumentNode.SelectSingleNode("//HTML") != null) || (doc.DocumentNode.SelectSingleNode("html") != null))
            {
                // SelectNodes returns null when there are no links, which throws here.
                foreach (HtmlNode link in doc.DocumentNode.SelectNodes("//a[@href]"))
                {
                    // Exclude reverse directory
                    if (link.Attributes["href"].Value != "..")
                    {
                        ParseHTMLRecord(link, subdirectory);
                    }

                    // Escape loop if we are skipping
                    if (m_bskipoperation == true)
                    {
                        break;
                    }
                }
            }
            else
            {
                // Split up the data by line...
                string[] ftpResponse = datastring.Split('\n');
                foreach (string line in ftpResponse)
                {
                    if (String.IsNullOrEmpty(line) == false)
                    {                        
                        ParseUNIXStyleRecord(line);
                    }

                    // Escape loop if we are skipping
                    if (m_bskipoperation == true)
                    {
                        break;
                    }
                }
            }
        }

        private void ParseHTMLRecord(HtmlNode link, string subdirectory)
        {
            // Most of the time the files will be up in a table in the format:
            // filename, last modified date, size, description
            // the InnerHTML of the hyperlink will have the filename

            // The file size is stored in a preceding textnode
            string filesizerow = link.PreviousSibling.OuterHtml.Trim();

            // Match the following format and snag the filename and filesize
            Regex rgxFilesize = new Regex(@"[0-9,]*$"); // 1234,567
            if (rgxFilesize.IsMatch(filesizerow))
            {
                // Locked so listings parsed on more than one thread can share the table.
                lock (this)
                {
                    DataRow newrow = m_dtFTPFileListInfo.NewRow();
                    // Strip commas
                    Match filesizematch = rgxFilesize.Match(filesizerow);
                    string extractedfilesize = filesizematch.Value;
                    // For example "1,234,567" is stored as "1234567".
                    newrow["filesize"] = extractedfilesize.Replace(",", "");
                    newrow["filename"] = link.InnerHtml;

                    m_dtFTPFileListInfo.Rows.Add(newrow);
                }
            }
        }

        private void ParseUNIXStyleRecord(string Record)
        {
            string record = Record.Trim();
            string[] split = record.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Lines with fewer than nine fields, such as a "total 12" header, are ignored.
            if (split.Length >= 9)
            {
                lock (  this )
                {
                    DataRow newrow = m_dtFTPFileListInfo.NewRow();
                    newrow["filesize"] = split[(int)FTPFileListingFields.Filesize];
                    // Filenames containing spaces keep only their first word, since splitting is
                    // on spaces.
                    newrow["filename"] = split[(int)FTPFileListingFields.Filename];
                    m_dtFTPFileListInfo.Rows.Add(newrow);
                }
            }
        }

        /// <summary>
        /// Returns 0 for missing, redirected, HTML or failing responses, so a real empty file
        /// cannot be told apart from an error.
        /// </summary>
        public long GetFileSize(string strURL)
        {
            try
            {
                long lFileSize = 0;

                // Ensure that we are using forward slashes
                strURL = strURL.Replace('\\', '/');

                // Get the file size
                WebRequest request = WebRequest.Create(strURL);
                request.Proxy = DownloadManager.Proxy.WebProxy;
                request.Method = "HEAD";
                request.Timeout = 3000;

                WebResponse response = request.GetResponse();


                // Need to check re-direction, for example, if the update is gone, we get re-directed to the vendor's support
                // page for this product.
                string originalURL = response.ResponseUri.ToString();

                // If the re-directed URL is the same as the original, then the file does exist.
                if (strURL.ToLower() == originalURL.ToLower())
                {
                    // Make Sure the server is not going to return text/html data - instead of the content length
                    if (!response.ContentType.StartsWith("text/html"))
                    {
                        // Get the content length
                        if (long.TryParse(response.Headers.Get("Content-Length"), out lFileSize))
                        {
                            response.Close();
                            return lFileSize;
                        }
                    }
                }
                // File does not exist or re-directed
                response.Close();
                return 0;
            }
            catch (Exception ex)
            {
                RollingTrace.TraceWarning("Exception getting file size for file: " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Only sets flags; running loops stop at their next check and return partial results.
        /// </summary>
        public void SkipOperation()
        {
            m_bskipoperation = true;
            m_strcurrentmessage = "Skipping file size collection...";
            activateAction = false;
        }
        #endregion

        /// <summary>
        /// Field positions in a UNIX "ls -l" style line, counted after splitting on runs of spaces.
        /// </summary>
        enum FTPFileListingFields
        {
            Flags = 0, 
            Undefined = 1,
            Owner = 2,
            Group = 3,
            Filesize = 4, 
            Month = 5, 
            Date = 6, 
            Year = 7,
            Filename = 8
        };
        private bool shouldCancel = false;

    }
}
