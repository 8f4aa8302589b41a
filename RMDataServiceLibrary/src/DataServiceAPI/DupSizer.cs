using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RollingLog;
using RMDataServiceLibrary.RMDatabase;
using DownloadManager;


namespace RMDataServiceLibrary.DataServiceAPI
{
    /// <summary>
    /// Helper class that facilitates deterimining the size of remote components
    /// </summary>
    public static partial class DupSizer
    {
        #region Public Methods

        /// <summary>
        /// Starts the process which populates Component sizes. This updates 
        /// the repository_size in the repository as well. 
        /// </summary>
        /// <param name="repositoryId">Identifies which repository size info should be determined</param>
        /// <param name="checkNetworkConnection">
        /// A function call which takes a string that indicates a location to 
        /// check, and returns a true/false indicating connectivity.
        /// </param>
        /// <param name="copy2FileStore">Not used. Defaults to false.</param>
        /// <returns>A task object representing the background thread. The task can be used to
        /// wait until processing finishes if desired.</returns>
        public static Task StartProcessing(Guid repositoryId, Func<string, bool> checkNetworkConnection, bool copy2FileStore = false)
        {
            lock (SyncRoot)
            {
                // A repository already running returns its existing task rather than starting a
                // second job.
                if (ReposInProcess.ContainsKey(repositoryId))
                    return RepoTasks[repositoryId];
            }

            // The repository lookup happens outside the lock, so two callers can both pass the
            // check above; the check is repeated under the lock before adding.
            var repo = DataServiceApi.Instance.GetRepository(repositoryId);
            if (repo == null)
                return null;

            var cts = new CancellationTokenSource();
            lock (SyncRoot)
            {
                if (ReposInProcess.ContainsKey(repositoryId))
                    return RepoTasks[repositoryId];
                ReposInProcess.Add(repositoryId, cts);

                // Passing the token means a job canceled before it is scheduled never runs
                // ProcessFilesInternal at all.
                var t = Task.Factory.StartNew(() =>
                                              ProcessFilesInternal(repositoryId, checkNetworkConnection,
                                                                   cts.Token), cts.Token, TaskCreationOptions.None,
                                              TaskScheduler.Default);
                // Remove the task from the queue when it finishes; the continuation
                // does not run if the task was canceled.
                t.ContinueWith(task => StopProcessing(repositoryId), TaskContinuationOptions.NotOnCanceled);
                // Both dictionaries are updated under the same lock so a repository is in one only
                // when it is in the other.
                RepoTasks.Add(repositoryId, t);

            }

            return RepoTasks[repositoryId];
        }

        /// <summary>
        /// Stops processing for a given repo
        /// </summary>
        /// <param name="repositoryId"></param>
        public static void StopProcessing(Guid repositoryId)
        {
            lock (SyncRoot)
            {
                if (!ReposInProcess.ContainsKey(repositoryId))
                    return;

                // Cancel only signals the token; the worker stops at its next per-file check, and
                // its current request or save can still complete.
                ReposInProcess[repositoryId].Cancel();
                ReposInProcess.Remove(repositoryId);
                RepoTasks.Remove(repositoryId);
            }
        }

        /// <summary>
        /// If DupSizer is processing the repository identified by repositoryId, return the 
        /// Task that is doing so, otherwise null.
        /// </summary>
        /// <param name="repositoryId"></param>
        /// <returns></returns>
        public static Task GetProcessTask(Guid repositoryId)
        {
            // This read is not taken under SyncRoot, so it can run against a concurrent Add or
            // Remove.
            if (!RepoTasks.ContainsKey(repositoryId))
                return null;

            return RepoTasks[repositoryId];
        }

        #endregion


        #region Private Methods

        private static readonly object SyncRoot = new object();
        private static readonly Dictionary<Guid, CancellationTokenSource> ReposInProcess = new Dictionary<Guid, CancellationTokenSource>();
        private static readonly Dictionary<Guid, Task> RepoTasks = new Dictionary<Guid, Task>();

        private static string TORRITIX_HTTP_URL = @"http://downloads.vendor.example";
        private static string TORRITIX_FTP_URL_NOSCHEME = @"ftp.vendor.example";
        /// <summary>
        /// This constant identifies the size value Component's have in the database
        /// when the file can not be found.
        /// </summary>
        public static long FILE_NOT_FOUND = -1L;
        /// <summary>
        /// This constant identifies the size value Component's have in the databae
        /// when the sizer can't reach it and doesn't have a reason.
        /// </summary>
        public static long UNKNOWN = -2L;
        /// <summary>
        /// This constant identifies the size value Component's have when the
        /// size is being determined.
        /// </summary>
        public static long UPDATING_SIZE = -3L;

        /// <summary>
        /// This method traverses all updates associated with the specified repository, and responsibly
        /// gathers all of the <strong>unique</strong> <see cref="UpdateFile"/>s we need to check on.
        /// As it iterates, it queries the server for the Content-Length of the resource being represented
        /// by the UpdateFile.
        /// </summary>
        /// <param name="repositoryId">The repository for which we were asked to process files.</param>
        /// <param name="checkNetworkConnection">
        /// A function call which takes a string that indicates a location to 
        /// check, and returns a true/false indicating connectivity.
        /// </param>
        /// <param name="token">The CancellationToken which may indicate when we should check to see if the task has been cancelled.</param>
        private static void ProcessFilesInternal(Guid repositoryId, Func<string, bool> checkNetworkConnection, CancellationToken token)
        {
            //Collect a set of unique paths to files. 
            Dictionary<string, string> filesToCheck = new Dictionary<string, string>();
            var context = DatabaseSetup.CreateContext();
            try
            {
                //First get a list of updatefiles for this repo.
                //Foreach updatefile, foreach component it belongs to, foreach updatefile for that component,
                //add the filepath if we havent added it already.
                IQueryable<UpdateFile> updateFilesComps = from uf in context.UpdateFiles
                                                          join c in context.Components on uf.MD5Hash.ToLower() equals c.HashMD5.ToLower()
                                                          where c.Repository_Id == repositoryId &&
                                                                (uf.Size == DupSizer.UPDATING_SIZE || uf.Size == DupSizer.UNKNOWN)
                                                          select uf;
                IQueryable<UpdateFile> updateFilesIc = from uf in context.UpdateFiles
                                                       join c in context.InventoryComponents on uf.MD5Hash.ToLower() equals c.HashMD5.ToLower()
                                                       where c.Repository_Id == repositoryId &&
                                                           (uf.Size == DupSizer.UPDATING_SIZE || uf.Size == DupSizer.UNKNOWN)
                                                       select uf;
                // Keys are lowercased MD5 hashes, so a file listed in both queries, or under
                // hashes that differ only in case, is checked once; the first path seen for a hash
                // wins.
                foreach (UpdateFile uf in updateFilesComps.Distinct())
                {
                    if (!filesToCheck.ContainsKey(uf.MD5Hash.ToLower()))
                    {
                        string completePath = string.Format("{0}/{1}", uf.BaseLocation, uf.Path);
                        filesToCheck.Add(uf.MD5Hash.ToLower(), completePath);
                    }
                }
                foreach (UpdateFile uf in updateFilesIc.Distinct())
                {
                    if (!filesToCheck.ContainsKey(uf.MD5Hash.ToLower()))
                    {
                        string completePath = string.Format("{0}/{1}", uf.BaseLocation, uf.Path);
                        filesToCheck.Add(uf.MD5Hash.ToLower(), completePath);
                    }
                }

                //Network check info
                bool isNetworkAvailable = false;
                bool networkCheckRetrieved = false;

                //Now for each of those files, make a request and populate the appopriate information!
                foreach (var path in filesToCheck)
                {
                    //Exit the thread
                    if (token.IsCancellationRequested)
                    {
                        // Throwing ends the task as canceled, which skips the removal continuation
                        // and the bundle sizing below; the break is never reached.
                        token.ThrowIfCancellationRequested();
                        break;
                    }
                    string location = path.Value; 
                    bool isFtp = false;
                    //try to make a URI; if the location is not a valid URI it is treated as a web location,
                    //otherwise it is read as a file path.
                    try
                    {
                        // Uri without a base throws UriFormatException for any string lacking a
                        // scheme, such as a bare host and path; absolute strings and rooted paths
                        // like "C:\x" or "\\server\share" parse and go to the file-system branch
                        // instead.
                        new Uri(location);

                    }
                    catch (UriFormatException)
                    {
                        isFtp = true;
                        // placed network check here instead of on loop because if the local file is present then
                        // there will be no loss in processing.
                        if (!isNetworkAvailable && checkNetworkConnection != null && !networkCheckRetrieved)
                        {
                            // The connectivity callback is called on this worker rather than queued
                            // on the UI scheduler, so a UI thread waiting on the returned task does
                            // not hold it up.
                            isNetworkAvailable = checkNetworkConnection("");
                            // The check runs at most once per job, on the first location without a
                            // scheme; locations that parse as URIs never trigger it.
                            networkCheckRetrieved = true;
                        }
                        // The prefix is matched case-insensitively but Replace is case-sensitive,
                        // so a host written in other casing is left as is and only gains the http
                        // scheme below.
                        if (location.ToLowerInvariant().StartsWith(TORRITIX_FTP_URL_NOSCHEME))
                        {
                            //We allow for paths to be partial, i.e. a host and path without a scheme.
                            location = location.Replace(TORRITIX_FTP_URL_NOSCHEME, TORRITIX_HTTP_URL);
                            // Spaces are escaped to "%20" so the request URI keeps its shape;
                            // GetFtpSize turns them back into spaces before comparing against the
                            // response URI.
                            location = location.Replace(" ", Uri.HexEscape(' '));
                        }
                        if (!Uri.IsWellFormedUriString(location, UriKind.Absolute))
                        {
                            location = System.Uri.UriSchemeHttp + System.Uri.SchemeDelimiter + location;
                        }
                        
                    }
                    // A location that parsed as a URI, including a UNC or drive path, is sized
                    // through FileInfo; only scheme-less locations are sent to the web request.
                    long size = isFtp ? GetFtpSize(location) :
                        GetUncSize(location);
                    //Update UpdateFile associated with filepath in repository
                    foreach (var uf in context.UpdateFiles.Where(f => f.MD5Hash.ToLower() == path.Key.ToLower()).ToList())
                    {
                        uf.Size = size;
                        // Saving after each file keeps sizes already found when the loop is
                        // canceled or throws partway through.
                        context.SaveChanges();
                    }
                }

            }
            finally
            {
                // The context is released before bundle sizing, which is handed only the
                // repository id and token.
                if (context != null) context.Dispose();
            }
            //Do the bundle sizes
            GetBundleSizes(repositoryId, token);
        }

        /// <summary>
        /// Queries an ftp, http or https site for the file-size, if the resource exists.
        /// </summary>
        /// <param name="path">An http path to the file.</param>
        /// <returns>
        /// Returns a long representing the number of bytes contained in the file, or -1L if the file could 
        /// not be found.
        /// </returns>
        private static long GetFtpSize(string path)
        {
            try
            {
                WebRequest request = WebRequest.Create(path);
                request.Proxy = DownloadManager.Proxy.WebProxy;
                // HEAD asks only for headers, so the file body is never downloaded.
                request.Method = "HEAD";
                // The 5000 ms timeout bounds each request so one unresponsive server cannot stall
                // the whole job for long.
                request.Timeout = 5000;
                //Make the request
                using (WebResponse response = request.GetResponse())
                {
                    string responseUri = response.ResponseUri.ToString();
                    path = path.Replace(Uri.HexEscape(' '), " ");
                    //The ResponseUri- if it's different than what you have as the location, things have changed:
                    //the location you're requesting has changed (redirection) or isn't present (ftp html page/403).
                    //Either way this means the file doesn't exist.
                    if (path.ToLower() == responseUri.ToLower())
                    {
                        //Ok so this is a little strange. If it's not ftp, 
                        //orwhatever, if you name the file .html,
                        //you'll get an http response with Content-Length.
                        //Obviously, it's not what you want, because the 
                        //actual download location still throws a 404.
                        //As such, we explicitly disallow text/html.
                        long len;
                        // A text/html reply is rejected even with a Content-Length because it is a
                        // page rather than the file; it and a missing or unparsable length fall
                        // through to UNKNOWN.
                        if (!response.ContentType.StartsWith("text/html")
                            && long.TryParse(response.Headers.Get("Content-Length"), out len))
                        {
                            return len;
                        }
                    }
                    else
                    {
                        RollingTrace.TraceError("Component not found: " + path);
                        return FILE_NOT_FOUND;
                    }
                }
            }
            catch (Exception exception)
            {
                RollingTrace.TraceWarning("Exception getting size information for component: " +
                                          exception.Message);
                // Timeouts, 404s and other request errors all return UNKNOWN, so the file stays
                // eligible for the next run.
                return UNKNOWN;
            }
            return UNKNOWN;
        }

        /// <summary>
        /// Uses UNC path to file to determine size.
        /// </summary>
        /// <param name="path">The UNC path to file.</param>
        /// <returns>
        /// Returns a long representing the number of bytes contained in the file, or -1L if the 
        /// file could not be found.
        /// </returns>
        private static long GetUncSize(string path)
        {
            try
            {
                string filePath = path;
                FileInfo info = new FileInfo(filePath);
                // FileInfo.Length throws for a missing file, so absence is reported through the
                // catch below.
                return info.Length;
            }
            catch
            {
                RollingTrace.TraceInformation("Component not found: " + path);
                // Every failure here, including access denied or a malformed path, is recorded as
                // FILE_NOT_FOUND, which later runs do not retry.
                return FILE_NOT_FOUND;
            }
        }
        #endregion


    }
}
