using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using RollingLog;

namespace RMCoreLibrary.NewUpdates.ViewModels
{
    /// <summary>
    /// The support site's search for the latest update files of system models, or of the system
    /// a Service Tag names, with the detail lookup of each file. Support Files shows its results;
    /// the scheduler's automatic search runs it without a window, so nothing here needs WPF.
    /// </summary>
    public class SupportFilesSearch : INotifyPropertyChanged
    {
        private int retryIndex;
        private bool _invalidServiceTag = false;
        private bool _bTimeoutExceeded = false;
        private Dictionary<string, List<LatestComponent>> dictModelFileMapping = new Dictionary<string, List<LatestComponent>>();
        private string _modelForSvcTag = string.Empty;
        private string _strsrcDetail = string.Empty;
        private bool _dupformat = true;
        private ObservableCollection<ModelCollection> lstSelectedModelList = new ObservableCollection<ModelCollection>();
        private string strSelectedText = string.Empty;
        private Dictionary<string, List<LatestComponent>> latestComponentsPlatform = new Dictionary<string, List<LatestComponent>>();

        public string RollingMessage = string.Empty;

        // Support Files list url variables
        private static string EListapiURL = @"https://api.torritix.com/support/downloads/v2/downloadlist?buid=11&c=US&l=en&r=US&cs=19&s=DHS&pc=";

        // Support Files details url variables
        private static string EDriverDetailsURL = @"https://api.torritix.com/support/downloads/v2/driverdetails?buid=11&c=US&l=en&r=US&cs=19&s=DHS&fid=";

        // AssetInfoApi Summary details url variables
        private static string EProductSummaryURL = @"https://api.torritix.com/support/assetinfo/v2/summary.xml?svctags=";

        // API key variables
        private static string DriverapiKey = @"&apikey=YOUR_API_KEY";
        private static string DriverListapiKey = @"&dl=en&apikey=YOUR_API_KEY";

        //Network retry variable
        private static int RETRY_COUNT = 5;

        public bool IsComplete = false;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set when a Service Tag search could not resolve the tag.
        /// </summary>
        public bool InvalidServiceTag
        {
            get { return _invalidServiceTag; }
            set { _invalidServiceTag = value; }
        }

        /// <summary>
        /// Set when the site kept timing out after every retry.
        /// </summary>
        public bool TimeoutExceeded
        {
            get { return _bTimeoutExceeded; }
            set { _bTimeoutExceeded = value; }
        }

        /// <summary>
        /// The models searched when GetDUPsForPlatform is given no model id, and where the model
        /// text of each result comes from.
        /// </summary>
        public ObservableCollection<ModelCollection> SelectedModelList
        {
            get { return lstSelectedModelList; }
            set { lstSelectedModelList = value; }
        }

        /// <summary>
        /// The files of the last search by model text (the rows the export job bundles per model).
        /// </summary>
        public Dictionary<string, List<LatestComponent>> ModelFileMapping
        {
            get { return dictModelFileMapping; }
        }

        /// <summary>
        /// The files found for each model id, before their detail lookup.
        /// </summary>
        public Dictionary<string, List<LatestComponent>> LatestComponentsPlatformDict
        {
            get { return latestComponentsPlatform; }
        }

        public string SelectedText
        {
            get { return strSelectedText; }
            set { strSelectedText = value; }
        }

        public int DUPDetailIndex { get; set; }

        /// <summary>
        /// True to keep only update packages; false to keep files of every format.
        /// </summary>
        public bool DUPFormat
        {
            get { return _dupformat; }
            set { _dupformat = value; }
        }

        public string SearchDetail
        {
            get { return this._strsrcDetail; }
            set
            {
                this._strsrcDetail = value;
                OnPropertyChanged("SearchDetail");
            }
        }

        /// <summary>
        /// Method to get product ID of the service tag entered
        /// </summary>
        /// <param name="svcTag">Service tag to look up</param>
        /// <param name="token">Cancellation token</param>
        /// <returns>Product ID of the service tag</returns>
        public string GetProductIDFromSVCTag(string svcTag, CancellationToken token)
        {
            try
            {
            	// Empty tags and already-cancelled searches return an empty ID, and
            	// GetDUPsForPlatform reports an empty ID as an invalid service tag.
            	if(string.IsNullOrEmpty(svcTag))
            		return string.Empty;
            	if(token.IsCancellationRequested)
            		return string.Empty;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(EProductSummaryURL + svcTag + DriverapiKey);
                request.Proxy = DownloadManager.Proxy.WebProxy;
                request.Timeout = 5000;

                using(HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader responseStreamReader = new StreamReader(response.GetResponseStream()))
                    {
                        string result = responseStreamReader.ReadToEnd();
                        int index = result.IndexOf('<');
                        result = result.Substring(index, result.Length - index);

                        XDocument xmlDoc = XDocument.Parse(result);

                        // The summary response nests a second namespace. The outer one, taken from
                        // the root's first descendant, locates the Response element. The namespace
                        // declared on that element is then used to read the asset.
                        var overall = xmlDoc.Root.Descendants().First();
                        var overall_xn = overall.Attributes().Where(a => a.IsNamespaceDeclaration).GroupBy(a => a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value)).ToDictionary(g => g.Key, g => g.First());
                        if (overall_xn.Count() <= 0)
                        {
                            RollingTrace.TraceError(@"Error retrieving product ID from service tag");
                            return string.Empty;
                        }
                        XNamespace summaryNamespace = overall_xn.First().Value;
                        // First() throws when the response has no Response element in the outer
                        // namespace. That exception ends in the general catch and yields an empty
                        // ID.
                        var root = overall.Descendants(summaryNamespace + "Response").First();
                        // Get namespaces
                        var xn = root.Attributes().Where(a => a.IsNamespaceDeclaration).GroupBy(a => a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value)).ToDictionary(g => g.Key, g => g.First());
                        if (xn.Count() > 0)
                        {
                            XNamespace detailNamespace = xn.First().Value;
                            var detailElements = xmlDoc.Descendants(detailNamespace + "TorritixAsset");

                            if (detailElements.Count() > 0)
                            {
                                //Retrieve product ID from summary response
                                var prodIDElements = detailElements.Descendants(detailNamespace + "ProductId");
                                var modelText = detailElements.Descendants(detailNamespace + "ProductDescription");
                                retryIndex = 0;
                                // Besides returning the ID, this sets the search summary text and
                                // remembers the model description. GetDUPsForPlatform uses that
                                // description as the group key for a service-tag search.
                                SearchDetail = string.Format(@"(Service Tag: {0}, Model: {1} )", svcTag.ToUpper(), modelText.First().Value);
                                _modelForSvcTag = modelText.First().Value;

                                // Only the first asset and first ProductId are used, even if the
                                // summary lists several.
                                return prodIDElements.First().Value;
                            }
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                RollingTrace.TraceError(@"Error getting product ID from svctag: " + ex.Message);
                //Retry operation if internal server error occurred
                if (ex.Message.Contains("401") 
                    || ex.Message.Contains("500")
                    || ex.Status == WebExceptionStatus.Timeout)
                {
                    if (retryIndex < RETRY_COUNT)
                    {
                        retryIndex++;
                        RollingTrace.TraceWarning(@"Timeout getting details for svcTag. Retry operation count: " + retryIndex);
                        return GetProductIDFromSVCTag(svcTag, token);
                    }
                    else
                    {
                        // Set when the retries are used up. SearchCommand reads and clears this
                        // flag after the wait dialog closes, to offer one more attempt.
                        _bTimeoutExceeded = true;
                    }
                }
            }
            catch (Exception e)
            {
                RollingTrace.TraceError(@"Error getting product ID from svctag: " + e.Message);
            }
            retryIndex = 0;
            // Every failure path clears the search summary, so no stale model text is shown for a
            // tag that could not be resolved.
            SearchDetail = string.Empty;
            return string.Empty;
        }

        public List<LatestComponent> GetDUPsForPlatform(string strTag, bool bUseSvcTag, CancellationToken token)
        {
            List<LatestComponent> lstComponents = new List<LatestComponent>();
            List<string> lstModelIDstoProcess = new List<string>();
            RollingMessage = string.Empty;

            // This mapping is rebuilt on every search. Export later sends it to the export job
            // together with the selection flags set there.
            dictModelFileMapping.Clear();
            List<LatestComponent> lstCompRetVal = new List<LatestComponent>();
            IsComplete = false;

            try
            {
                if (token.IsCancellationRequested)
                    return lstComponents;
                HttpWebRequest request = null;

                // For a service-tag search the tag itself is the only loop key. It is resolved to
                // a product ID inside the loop.
                if (bUseSvcTag)
                    lstModelIDstoProcess.Add(strTag);
                else
                {
                    strSelectedText = string.Empty;
                    // An empty strTag means "all selected models". A non-empty strTag limits the
                    // search to that one model ID.
                    if (string.IsNullOrEmpty(strTag))
                    {
                        if (lstSelectedModelList.Count() > 0)
                        {
                            foreach (var model in lstSelectedModelList)
                                lstModelIDstoProcess.Add(model.ModelID);

                        }
                    }
                    else
                    {
                        lstModelIDstoProcess.Add(strTag);
                    }
                }
                foreach (var modelID in lstModelIDstoProcess)
                {
                    // Each processed model starts with an empty list, replacing any results from
                    // an earlier search. Entries for models not in this search are left as they
                    // were.
                    latestComponentsPlatform[modelID] = new List<LatestComponent>();

                    if (token.IsCancellationRequested)
                        return lstComponents;
                    if (bUseSvcTag)
                    {
                        RollingMessage = @"Identifying model...";
                     
                        string prodID = GetProductIDFromSVCTag(strTag, token);
                        if (string.IsNullOrEmpty(prodID))
                        {
                            IsComplete = true;
                            _invalidServiceTag = true;
                            // A tag that does not resolve ends the search with null rather than an
                            // empty list, and sets _invalidServiceTag for SearchCommand to report.
                            return null;
                        }
                        else
                        {
                            request = (HttpWebRequest)WebRequest.Create(EListapiURL + prodID + DriverListapiKey);
                            request.Proxy = DownloadManager.Proxy.WebProxy;
                        }

                        RollingMessage = @"Searching latest updates for : " + prodID.ToUpper();
                        // strTag now holds the product ID. A retry from the catch below is made
                        // with bUseSvcTag false and this value, so it searches the product
                        // directly instead of resolving the tag again.
                        strTag = prodID;
                    }
                    else
                    {
                        request = (HttpWebRequest)WebRequest.Create(EListapiURL + modelID + DriverListapiKey);
                        request.Proxy = DownloadManager.Proxy.WebProxy;

                        RollingMessage = @"Searching latest updates for : " + modelID.ToUpper();
                    }

                    string strModel = string.Empty;

                    // For a model search the display text comes from the selected list by ModelID.
                    // An ID missing from that list makes FirstOrDefault return null and throws,
                    // which the general catch logs. For a service-tag search the selected list was
                    // cleared beforehand, so the model text from the summary is used.
                    if (lstSelectedModelList.Count > 0)
                        strModel = lstSelectedModelList.FirstOrDefault(model => model.ModelID == modelID).ModelText;
                    else
                        strModel = _modelForSvcTag;

                    // Results are grouped by display text. Two selected models with the same text
                    // share one group, and the later one replaces the earlier one's list.
                    dictModelFileMapping[strModel] = new List<LatestComponent>();
                    request.Timeout = 5000;

                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        using (StreamReader responseStreamReader = new StreamReader(response.GetResponseStream()))
                        {
                            if (token.IsCancellationRequested)
                                return lstComponents;
                            string result = responseStreamReader.ReadToEnd();
                            int index = result.IndexOf('<');
                            result = result.Substring(index, result.Length - index);

                            XDocument xmlDoc = XDocument.Parse(result);
                            // The driver namespace is taken from the first namespace declaration
                            // on the root's first descendant.
                            var overall = xmlDoc.Root.Descendants().First();
                            var overall_xn = overall.Attributes().Where(a => a.IsNamespaceDeclaration).GroupBy(a => a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value)).ToDictionary(g => g.Key, g => g.First());
                            XNamespace driverNamespace = overall_xn.First().Value;

                            IEnumerable<XElement> driversList = xmlDoc.Descendants(driverNamespace + "DriverSummaryDTO");

                            foreach (XElement driver in driversList)
                            {
                                //Option added to retrieve details using Driver ID.
                                IEnumerable<XElement> driverID = driver.Descendants(driverNamespace + "DriverId");
                                string strDriverID = string.Empty;
                                // Files of a driver with no DriverId get an empty ID. Their detail
                                // lookup then goes out with an empty fid parameter.
                                if (driverID != null && driverID.Count() > 0)
                                    strDriverID = driverID.First().Value.ToUpper();
                                
                                IEnumerable<XElement> fileDetails = driver.Descendants(driverNamespace + "FileDetailDTO");

                                // Loop to get latest files 
                                foreach (XElement fileDetail in fileDetails)
                                {
                                    if (token.IsCancellationRequested)
                                        return lstComponents;

                                    IEnumerable<XElement> fileType = fileDetail.Descendants(driverNamespace + "FileTypeCode");

                                    IEnumerable<XElement> fileCreationTime = fileDetail.Descendants(driverNamespace + "FileCreationTime");

                                    // With DUPFormat on, only LWXP and LLXP files are kept, which
                                    // the detail step treats as update packages. With it off,
                                    // every file type is kept.
                                    if ((this.DUPFormat && (fileType.First().Value.ToUpper() == "LWXP" || fileType.First().Value.ToUpper() == "LLXP"))
                                         || !this.DUPFormat)
                                    {
                                        LatestComponent lc = new LatestComponent();
                                        IEnumerable<XElement> fileName = fileDetail.Descendants(driverNamespace + "FileName");
                                        // Signature files are not listed as their own rows. For
                                        // Linux packages DUPDetails attaches them through
                                        // SignFileLink.
                                        if (fileName.First().Value.ToLower().EndsWith("sign"))
                                            continue;
                                        lc.FileName = fileName.First().Value.ToUpper();
                                        lc.FileOSType = fileType.First().Value.ToUpper();
                                        lc.FileLink = fileDetail.Descendants(driverNamespace + "FtpFileLocation").First().Value;
                                        lc.FileSize = ToFileSize(fileDetail.Descendants(driverNamespace + "FileSize").First().Value);
                                        long fileBytes = 0;
                                        // Files with a non-numeric size count as 0 bytes in
                                        // TotalSelectedSize, while ToFileSize shows them as
                                        // "Unknown".
                                        long.TryParse(fileDetail.Descendants(driverNamespace + "FileSize").First().Value, out fileBytes);
                                        lc.FileBytes = fileBytes;
                                        lc.MD5Hash = fileDetail.Descendants(driverNamespace + "Md5Hash").First().Value;
                                        DateTime fileDate;
                                        // An unparsable creation time leaves the default DateTime.
                                        // The detail step uses this value as a fallback date.
                                        if (DateTime.TryParse(fileDetail.Descendants(driverNamespace + "FileCreationTime").First().Value, out fileDate))
                                            lc.FileDate = fileDate;
                                        else
                                            lc.FileDate = new DateTime();
                                        lc.DriverID = strDriverID;
                                        // "NA" placeholders remain visible only when the detail
                                        // lookup below fails and this summary entry is kept; such
                                        // a file is then taken as not a package ("No").
                                        lc.FileTitle = @"NA";
                                        lc.FileImp = @"NA";
                                        lc.FileVersion = @"NA";
                                        lc.FileType = @"NA";
                                        lc.FormatType = @"No";
                                        lc.ModelName = strModel;

                                        switch (fileType.First().Value.ToUpper())
                                        {
                                            case "LWXP":
                                            case "LW64":
                                                lc.FileOSName = @"Windows";
                                                break;
                                            case "LLXP":
                                            case "LL64":
                                                lc.FileOSName = @"Linux";
                                                break;
                                            default:
                                                lc.FileOSName = @"NA";
                                                break;
                                        }
                                        // The same object goes into three collections: the return
                                        // list, the per-model dictionary and the export mapping.
                                        // Export changes IsSelected and FileType through the
                                        // mapping entries.
                                        lstComponents.Add(lc);
                                        latestComponentsPlatform[modelID].Add(lc);
                                        dictModelFileMapping[strModel].Add(lc);
                                    }
                                }
                            }
                        }
                    }
                }

                // Progress runs from 5 to 100 over the detail lookups. For example, after 3 of 12
                // files: 5 + (int)(0.25 × 95) = 5 + 23 = 28, and the last file gives 100. The loop
                // body runs only when the list is non-empty, so the division never has a zero
                // count.
                DUPDetailIndex = 5;
                int idx = 0;
                foreach (LatestComponent lc in lstComponents)
                {
                    if (token.IsCancellationRequested)
                        return lstComponents;
                    RollingMessage = string.Format("Getting update details for {0}",lc.FileName);
                    // One detail request per file, made in sequence. The file date is passed as
                    // text and parsed back in DUPDetails with the same current culture.
                    LatestComponent lcNew = DUPDetails(lc.DriverID, lc.FileName, lc.FileDate.ToString(), token);
                    // The detail object does not know the model, so the grouping key is copied
                    // over. The returned object is a new instance, not the one held in
                    // dictModelFileMapping.
                    lcNew.ModelName = lc.ModelName;
                    // DUPDetails returns an object with the default date when the file is missing
                    // from the detail response, when the request fails, or when a non-package file
                    // is rejected in DUPFormat mode. In those cases the summary entry is kept
                    // instead.
                    if (lcNew.FileDate != new DateTime())
                        lstCompRetVal.Add(lcNew);
                    else
                        lstCompRetVal.Add(lc); // add if non DUP format
                    idx++;
                    DUPDetailIndex = 5 + (int)((Convert.ToDouble(idx) / Convert.ToDouble(lstComponents.Count)) * 95);
                    
                }
            }
            catch (WebException we)
            {
                RollingTrace.TraceError(@"Exception while retrieving updates for platforms: " + we.Message);
                //Retry operation if internal server error occurred
                if (we.Message.Contains("401") 
                    || we.Message.Contains("500")
                    || we.Status == WebExceptionStatus.Timeout)
                {
                    if (retryIndex < RETRY_COUNT)
                    {
                        retryIndex++;
                        RollingTrace.TraceWarning(@"Timeout retrieving updates for platforms. Retry operation count: " + retryIndex);
                        // A retry restarts the whole search, clearing dictModelFileMapping and
                        // refetching every model, and returns that result. When the retries run
                        // out, the partially filled lstCompRetVal is returned.
                        return GetDUPsForPlatform(strTag, false, token);
                    }
                    else
                    {
                        _bTimeoutExceeded = true;
                    }
                }
            }
            catch (Exception e)
            {
                RollingTrace.TraceError(@"Exception while retrieving updates for platforms: " + e.Message);
            }
            // IsComplete is set on every path that reaches here, including after errors.
            // Cancellation returns early without setting it.
            IsComplete = true;
            retryIndex = 0;
            return lstCompRetVal;
        }

        private LatestComponent DUPDetailUsingFilename(string strFileName, string strDate, CancellationToken token)
        {
            string strDriverID = string.Empty;
            // Finds the driver ID inside a file name as the token after an underscore. For
            // example, "NAME_AB12C_WN32_1.EXE" matches "_AB12C_WN32_", and the ID is "AB12C". With
            // the "_R..." alternative, the match ends at a dot and the ID is taken up to that dot.
            Regex rgx_BIOS = new Regex(@"(_[a-zA-Z0-9]*_WN32_*|_[a-zA-Z0-9]*_LN32_*|_[a-zA-Z0-9]*_WN64_*|_R[a-zA-Z0-9]*.)");
        
            if (rgx_BIOS.IsMatch(strFileName))
            {
                Match match = rgx_BIOS.Match(strFileName);
                // The dot check selects the alternative that matched. Without a dot, the ID ends
                // at the next underscore after position 1. If no pattern matches, the ID stays
                // empty and is passed on as-is.
                if (match.Value.Contains('.'))
                    strDriverID = match.Value.Substring(1, match.Value.IndexOf('.') - 1);
                else
                    strDriverID = match.Value.Substring(1, match.Value.IndexOf('_', 1) - 1);
            }
            
            return DUPDetails(strDriverID, strFileName, strDate, token);
        }

        private LatestComponent DUPDetails(string strDriverID, string strFileName, string strDate, CancellationToken token)
        {
            //Create a new entry and populate only FileName and FormatType
            LatestComponent lc = new LatestComponent();
            // The returned object always carries the requested file name and starts as "No".
            // Callers recognise a failed or rejected lookup by its default FileDate.
            lc.FileName = strFileName.ToUpper();
            lc.FormatType = "No";
            try
            {
                if (token.IsCancellationRequested)
                    return lc;

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(EDriverDetailsURL + strDriverID + DriverapiKey);
                request.Proxy = DownloadManager.Proxy.WebProxy;
                request.Timeout = 3000;

                using(HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader responseStreamReader = new StreamReader(response.GetResponseStream()))
                    {
                        string result = responseStreamReader.ReadToEnd();
                        int index = result.IndexOf('<');
                        result = result.Substring(index, result.Length - index);

                        XDocument xmlDoc = XDocument.Parse(result);

                        var overall = xmlDoc.Root.Descendants().First();
                        var overall_xn = overall.Attributes().Where(a => a.IsNamespaceDeclaration).GroupBy(a => a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value)).ToDictionary(g => g.Key, g => g.First());
                        XNamespace driverNamespace = overall_xn.First().Value;

                        IEnumerable<XElement> version = xmlDoc.Descendants(driverNamespace + "VendorReleaseVersion");
                        IEnumerable<XElement> type = xmlDoc.Descendants(driverNamespace + "DriverTypeName");
                        IEnumerable<XElement> importance = xmlDoc.Descendants(driverNamespace + "ImportanceLevel");
                        IEnumerable<XElement> files = xmlDoc.Descendants(driverNamespace + "FileDetailDTO");
                        IEnumerable<XElement> dateElement = xmlDoc.Descendants(driverNamespace + "HardwareDeviceDTO");
                        string strReleaseDate = string.Empty;
                        // The release date comes from the first HardwareDeviceDTO that has one. An
                        // empty or unparsable date falls back to the date passed in.
                        if (dateElement != null && dateElement.Descendants(driverNamespace + "ReleaseDate").Count() > 0)
                            strReleaseDate = dateElement.Descendants(driverNamespace + "ReleaseDate").FirstOrDefault().Value;
                        bool bFileFound = false;

                        foreach (XElement fileDetail in files)
                        {
                            XElement fileType = fileDetail.Descendants(driverNamespace + "FileTypeCode").First();
                            XElement fileName = fileDetail.Descendants(driverNamespace + "FileName").First();

                            // File names are matched case-insensitively against the FileDetailDTO
                            // entries, and only the first match is used.
                            if (fileName.Value.ToUpper() == strFileName.ToUpper())
                            {
                                bFileFound = true;
                                if ((fileType.Value.ToUpper() != "LWXP") && (fileType.Value.ToUpper() != "LLXP"))
                                {
                                    // In DUPFormat mode a file that is not LWXP or LLXP is
                                    // returned without a date, so GetDUPsForPlatform keeps its
                                    // summary entry. With DUPFormat off, processing continues and
                                    // the file is marked "No".
                                    if (DUPFormat)
                                    {
                                        retryIndex = 0;
                                        return lc;
                                    }
                                }

                                lc.FileOSType = fileType.Value.ToUpper();
                                switch (fileType.Value.ToUpper())
                                {
                                    case "LWXP":
                                        lc.FileOSName = "Windows";
                                        lc.FormatType = "Yes";
                                        break;
                                    case "LLXP":
                                        lc.FileOSName = "Linux";
                                        lc.FormatType = "Yes";
                                        // Only Linux packages look for a separate signature file.
                                        // Windows packages get no SignFileLink here.
                                        lc.SignFileLink = GetSignFileLink(files, fileName.Value, driverNamespace);
                                        break;
                                    default:
                                        lc.FileOSName = string.Empty;
                                        lc.FormatType = "No";
                                        break;
                                }
                                DateTime driverReleaseDate;
                                if (DateTime.TryParse(strReleaseDate, out driverReleaseDate))
                                    lc.FileDate = driverReleaseDate;
                                else
                                    lc.FileDate = Convert.ToDateTime(strDate);
                                lc.MD5Hash = fileDetail.Descendants(driverNamespace + "Md5Hash").First().Value;
                                lc.FileSize = ToFileSize(fileDetail.Descendants(driverNamespace + "FileSize").First().Value);
                                long fileBytes = 0;
                                long.TryParse(fileDetail.Descendants(driverNamespace + "FileSize").First().Value, out fileBytes);
                                lc.FileBytes = fileBytes;
                                lc.FileLink = fileDetail.Descendants(driverNamespace + "FtpFileLocation").First().Value;
                                break;
                            }
                        }
                        //If file is not present in response XML, return default object to the caller
                        if (!bFileFound)
                            return lc;

                        IEnumerable<XElement> lstDriverDetailDTO = xmlDoc.Descendants(driverNamespace + "DriverDetailDto");
                        var desc = from tags in lstDriverDetailDTO.Descendants(driverNamespace + "BriefDescription") select tags;
                        var title = from tags in lstDriverDetailDTO.Descendants(driverNamespace + "ShortTitle") select tags;

                        lc.FileName = strFileName.ToUpper();
                        // The brief description is preferred, and the short title is used only
                        // when the description is absent or empty. When neither exists, FileTitle
                        // stays null.
                        if (desc.Count() > 0 && !string.IsNullOrEmpty(desc.First().Value))
                        {
                            lc.FileTitle = desc.First().Value.Trim();
                        }
                        else if (title.Count() > 0 && !string.IsNullOrEmpty(title.First().Value))
                        {
                            lc.FileTitle = title.First().Value.Trim();
                        }

                        // Version, type and importance come from the first matching element
                        // anywhere in the response, not only from the matched file's entry.
                        if (version.Count() > 0)
                        {
                            lc.FileVersion = version.First().Value;
                        }
                        if (type.Count() > 0)
                        {
                            lc.FileType = type.First().Value;
                        }
                        if (importance.Count() > 0)
                        {
                            lc.FileImp = importance.First().Value;
                        }
                    }
                }

            }
            catch (WebException we)
            {
                RollingTrace.TraceError(@"Exception while getting DUP details: " + we.Message);
                //Retry operation if internal server error occurred
                if (we.Message.Contains("401") 
                    || we.Status == WebExceptionStatus.Timeout)
                {
                    if (retryIndex < RETRY_COUNT)
                    {
                        retryIndex++;
                        RollingTrace.TraceWarning(@"Timeout getting DUP details. Retry operation count: " + retryIndex);
                        // Shares retryIndex with the loop in GetDUPsForPlatform. A successful
                        // retry resets it, so each file again gets up to RETRY_COUNT retries.
                        return DUPDetails(strDriverID, strFileName, strDate, token);
                    }
                }
            }
            catch(Exception e)
            {
                RollingTrace.TraceError(@"Exception while getting DUP details: " +  e.Message);
            }
            retryIndex = 0;
            return lc;
        }

        private bool IsDUPFileName(string strFileName)
        {
            Regex rgx_BIOSEPP = new Regex(@"(BIOS_LX_*|BIOS_WIN_*|BIOS_[a-zA-Z0-9]*_WN32_*|BIOS_[a-zA-Z0-9]*_LN32_*|BIOS_[a-zA-Z0-9]*_WN64_*|BIOS_[a-zA-Z0-9]*_LN64_*)", RegexOptions.IgnoreCase);
            if (rgx_BIOSEPP.IsMatch(strFileName))
                return true;

            Regex rgx_Driver = new Regex(@"(DRVR_LX_*|DRVR_WIN_*|Driver_[a-zA-Z0-9]*_WN32_*|Driver_[a-zA-Z0-9]*_LN32_*|Driver_[a-zA-Z0-9]*_WN64_*|Driver_[a-zA-Z0-9]*_LN64_*|Driver_[a-zA-Z0-9]*_RHEL32_*|Driver_[a-zA-Z0-9]*_RHEL64_*|Driver_[a-zA-Z0-9]*_SLES32_*|Driver_[a-zA-Z0-9]*_SLES64_*)", RegexOptions.IgnoreCase);
            if (rgx_Driver.IsMatch(strFileName))
                return true;

            Regex rgx_FRMW = new Regex(@"(FRMW_LX_*|FRMW_WIN_*|Firmware_[a-zA-Z0-9]*_WN32_*|Firmware_[a-zA-Z0-9]*_LN32_*|Firmware_[a-zA-Z0-9]*_WN64_*|Firmware_[a-zA-Z0-9]*_LN64_*)", RegexOptions.IgnoreCase);
            if (rgx_FRMW.IsMatch(strFileName))
                return true;

            Regex rgx_APP = new Regex(@"(APP_LX_*|APP_WIN_*|Application_[a-zA-Z0-9]*_WN32_*|Application_[a-zA-Z0-9]*_LN32_*|Application_[a-zA-Z0-9]*_WN64_*|Application_[a-zA-Z0-9]*_LN64_*|Application_[a-zA-Z0-9]*_RHEL32_*|Application_[a-zA-Z0-9]*_RHEL64_*|Application_[a-zA-Z0-9]*_SLES32_*|Application_[a-zA-Z0-9]*_SLES64_*)", RegexOptions.IgnoreCase);
            if (rgx_APP.IsMatch(strFileName))
                return true;
            
            return false;
        }

        /// <summary>
        /// Formats a byte count with powers of 1024 and two decimals. For example, "1572864" gives
        /// "1.5 MB", "1023" gives "1023 Bytes", and non-numeric text gives "Unknown". Math.Round's
        /// default midpoint rounding applies.
        /// </summary>
        public static string ToFileSize(string source)
        {
            long fileBytes;
            if (!long.TryParse(source, out fileBytes))
                return "Unknown";

            var bytes = Convert.ToDouble(fileBytes);
            if (bytes >= Math.Pow(1024, 3))
            {
                return Math.Round((bytes / Math.Pow(1024, 3)), 2) + " GB";
            }
            else if (bytes >= Math.Pow(1024, 2))
            {
                return Math.Round((bytes / Math.Pow(1024, 2)), 2) + " MB";
            }
            else if (bytes >= 1024)
            {
                return Math.Round(bytes / 1024, 2) + " KB";
            }
            return bytes + " Bytes";
        }

        private static string GetSignFileLink(IEnumerable<XElement> fileDetailElement, string fileName, XNamespace driverNamespace)
        {
            // A missing file list means no signature link. An entry lacking type, name or location
            // makes First() throw to the caller's catch.
            if (fileDetailElement == null)
                return string.Empty;
            foreach (var fileDetail in fileDetailElement)
            {
                XElement fileTypeCode = fileDetail.Descendants(driverNamespace + @"FileTypeCode").First();
                XElement fileNameElement = fileDetail.Descendants(driverNamespace + @"FileName").First();
                XElement fileLink = fileDetail.Descendants(driverNamespace + @"FtpFileLocation").First();

                // A signature file is a SIGE entry whose name starts with the package file name,
                // compared case-insensitively. The first such entry wins.
                if (fileTypeCode.Value.ToUpper() == @"SIGE" && fileNameElement.Value.ToUpper().StartsWith(fileName.ToUpper()))
                    return fileLink.Value;
            }
            return string.Empty;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
