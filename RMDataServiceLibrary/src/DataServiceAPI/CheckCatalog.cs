using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using DownloadManager;
using HtmlAgilityPack;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.DataServiceAPI
{
    /// <summary>
    /// Decides whether a source catalog differs from the one recorded in the local database.
    /// </summary>
    public class CheckCatalog
    {
        public bool IsNewSourceCatalogAvailable(string catalogPath, RepoCode code)
        {
            // Accepts a code with either the Source or the Readonly flag set; any other code
            // throws.
            if ((code & RepoCode.Source) != RepoCode.Source && (code & RepoCode.Readonly) != RepoCode.Readonly)
                throw new InvalidEnumArgumentException("IsNewSourceCatalogAvailable function is used only with Source Catalogs.");

            var dr = new ReadDbRepository();
            List<RepositoryCoreModel> srcRepos = dr.ReadRepositories(code);

            // If there is no source repository or if there's more than one source repository,
            // we simply return true, because most likely the caller will start the 
            // Catalog Comparison Form.
            if ((srcRepos == null) || (1 != srcRepos.Count))
                return true;

            RepositoryCoreModel srcRepo = srcRepos.First();
            string dbCatalogPath = srcRepo.RepoHeader.Location;
            // A repository with no publish date compares as DateTime.MinValue.
            DateTime dbPublishDate = srcRepo.RepoHeader.PublishDate ?? DateTime.MinValue;

            // If the repository paths don't match, then we simply return true,because 
            // most likely the caller will start the Catalog Comparison Form.
            if (String.Compare(dbCatalogPath, catalogPath, StringComparison.InvariantCultureIgnoreCase) != 0)
                return true;

            // Retrieve the last write time
            DateTime patsPublishDate = GetPublishDate(catalogPath);
            // When no date can be found, fall back to the stored date so the strings match and no
            // new catalog is reported.
            if (DateTime.MinValue == patsPublishDate)
                patsPublishDate = dbPublishDate;

            // Convert to string so that we can compare for equality.
            string dbPublishString = dbPublishDate.ToString("g");
            // The "g" format drops seconds, so two dates within the same minute compare as equal.
            string patsPublishString = patsPublishDate.ToString("g");

            return (patsPublishString != dbPublishString);
        }

        /// <summary>
        /// Returns the catalog's last write time for a local or UNC path, or its date from the
        /// download site listing; returns MinValue when neither is found.
        /// </summary>
        public static DateTime GetPublishDate(string catalogPath)
        {
            DateTime publishDate = DateTime.MinValue;
            string catalogName = "";
            // catalogName stays empty when the path has no separator or ends in one; then no
            // listing link matches.
            int separatorIndex = catalogPath.LastIndexOfAny(new[] { '\\', '/' });

            // First, get the catalog name, so that we can binary search later.
            if ((separatorIndex >= 0) && (separatorIndex != (catalogPath.Length - 1)))
            {
                catalogName = catalogPath.Substring(separatorIndex + 1);
            }

            // Is the path a valid URI?
            try
            {
                // This only tests the path format; only a local file is read, through FileInfo.
                new Uri(catalogPath);

                // If it is, retrieve the last write time of the file.
                var myInfo = new FileInfo(catalogPath);
                if (myInfo.Exists)
                {
                    publishDate = myInfo.LastWriteTime;
                }
            }
            // Otherwise parse the HTML listing of the download site, and retrieve the "LastModified" Date.
            catch (UriFormatException)
            {
                // Up to three attempts, three seconds apart; the WebException from the third
                // attempt is rethrown.
                int retryCounter = 3;
                bool retry = true;

                do
                {
                    try
                    {
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://downloads.catalogs.example/catalog/");
                        request.Proxy = Proxy.WebProxy;
                        request.Timeout = 10000;

                        // Get the HTML data.
                        using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                        {
                            using (var reader = new StreamReader(response.GetResponseStream()))
                            {
                                string html = reader.ReadToEnd();
                                var htmlDoc = new HtmlDocument();
                                htmlDoc.LoadHtml(html);

                                // Parse the HTML data.
                                foreach (HtmlNode link in htmlDoc.DocumentNode.SelectNodes("//a[@href]"))
                                {
                                    // If this is not the parent directory, then parse the date and break.
                                    if (!link.InnerHtml.ToLower().Contains("to parent directory"))
                                    {
                                        // Compare catalog names
                                        if (String.Compare(link.InnerText, catalogName,
                                            StringComparison.InvariantCultureIgnoreCase) != 0)
                                        {
                                            // Links whose text is not the catalog name are
                                            // skipped; the first match wins.
                                            continue;
                                        }

                                        publishDate = GetDateTimeFromLink(link);
                                        break;
                                    }
                                }
                            }
                        }

                        // Reached even when no link matched, so a missing catalog ends the retries
                        // with MinValue.
                        retry = false;
                    }
                    catch (WebException e)
                    {
                        // Other exception types are logged and rethrown at once, with no retry.
                        RollingLog.RollingTrace.TraceError(string.Format("{0}\nStack:\n{1}", e.Message, e.StackTrace));

                        if (1 == retryCounter)
                            throw;
                        else
                            Thread.Sleep(3000);
                    }
                    catch (Exception ex)
                    {
                        RollingLog.RollingTrace.TraceError(string.Format("{0}\nStack:\n{1}", ex.Message, ex.StackTrace));
                        throw;
                    }
                } while (retry && (--retryCounter > 0));
            }

            // Round-trips through "g" to cut seconds off, matching the comparison in
            // IsNewSourceCatalogAvailable.
            return DateTime.Parse(publishDate.ToString("g"));
        }

        /// <summary>
        /// Takes the date from the text node before the link, up to and including the first 'M' of
        /// AM/PM, parsed as en-US local time.
        /// </summary>
        private static DateTime GetDateTimeFromLink(HtmlNode htmlNode)
        {
            if (null != htmlNode.PreviousSibling)
            {
                string dateTimeSubStr = htmlNode.PreviousSibling.OuterHtml.Trim();
                DateTime dateTime;
                CultureInfo enCulture = CultureInfo.CreateSpecificCulture("en-US");

                // If the text has no 'M', IndexOf gives -1 and Substring(0, 0) yields an empty
                // string, so the parse fails.
                if (DateTime.TryParse(dateTimeSubStr.Substring(0, dateTimeSubStr.IndexOf('M')+1), enCulture, DateTimeStyles.AssumeLocal, out dateTime))
                    return dateTime;
            }

            // An unreadable date falls back to the current time, which will almost always differ
            // from the stored date.
            return DateTime.Now;
        }
    }
}
