/*
 * Fetches brand names, model lists and a product ID from XML web service responses and keeps a
 * SearchOptionsModel's filter and selection state in step with them. GetBrandList fills
 * dictBrandURLs as a side effect, and GetTorritixModels reads that dictionary, so a brand must
 * have come back from GetBrandList before its models can be fetched. Models go into lstModelList,
 * which the model's ModelCollectionView is bound to. InitialModelsSelection then marks the model's
 * SelectedModels in that list and builds SelectedText. The three request methods share one
 * retryIndex counter, retry by calling themselves, and drop brands or models named in the
 * ExcludedBrands or ExcludedModels app settings.
 */
using DownloadManager;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Data;
using System.Xml.Linq;
using RMCoreLibrary.NewUpdates.ViewModels;
using RollingLog;
using RepositoryManager.Utilities;
using LORMETOSchedulerUI.Model;

namespace LORMETOSchedulerUI.ViewModel
{
    public class SearchOptionsViewModel
    {
        /// <summary>
        /// Shared model that receives the bound model view, NoFilterApplied and the property change
        /// notifications raised here.
        /// </summary>
        public SearchOptionsModel SearchFilters { get; set;}
        private ObservableCollection<ModelCollection> lstModelList;
        /// <summary>
        /// Maps a brand description to the CategoryPath text of its category. GetTorritixBrands
        /// fills it and nothing clears it, so the first path seen for a description is kept for the
        /// object's life.
        /// </summary>
        private Dictionary<string, string> dictBrandURLs = new Dictionary<string, string>();
        private string strSelectedText = string.Empty;
        /// <summary>
        /// Retry counter shared by all three request methods. A method sets it back to 0 when it
        /// finishes, and the innermost call does this on a successful or final retry.
        /// </summary>
        private int retryIndex = 0;
        private static string EServerBrandsDetailsURL = "https://api.support.example/support/productselector/categories/v2/all-products/esuprt_ser_stor_net.xml?c=us&l=en&r=us&s=dhs&cs=19&buid=11";
        private static string ELaptopBrandsDetailsURL = "https://api.support.example/support/productselector/categories/v2/all-products/esuprt_laptop.xml?c=us&l=en&r=us&s=dhs&cs=19&buid=11";
        private static string EDesktopBrandsDetailsURL = "https://api.support.example/support/productselector/categories/v2/all-products/esuprt_desktop.xml?c=us&l=en&r=us&s=dhs&cs=19&buid=11";

        private static string EProductSummaryURL = "https://api.support.example/support/assetinfo/v2/summary.xml?svctags=";

        /// <summary>
        /// The model request address is this value, then the brand's CategoryPath from
        /// dictBrandURLs, then EModelsSubURL and DriverapiKey.
        /// </summary>
        private static string EModelDetailsURL = "https://api.support.example/support/productselector/products/v2/";
        private static string EModelsSubURL = ".xml?c=us&l=en&r=us&s=dhs&cs=19&buid=11";
        /// <summary>
        /// Appended to every request address built in this class.
        /// </summary>
        private static string DriverapiKey = "&apikey=YOUR_API_KEY";
        private ObservableCollection<LatestComponent> _latestComponents;
        /// <summary>
        /// With retryIndex starting at 0, a failing request is retried up to 5 times, giving at
        /// most 6 attempts.
        /// </summary>
        private static int RETRY_COUNT = 5;

        public SearchOptionsViewModel(SearchOptionsModel model)
        {
            SearchFilters = model;
            lstModelList = new ObservableCollection<ModelCollection>();
            // The view is created over the same collection instance that GetTorritixModels clears
            // and refills. Replacing lstModelList would detach it from the bound view. The view
            // source is made here, not in a field, so the LWDP utility can use this class without WPF.
            CollectionViewSource modelVw = new CollectionViewSource();
            modelVw.Source = ModelList;
            SearchFilters.ModelCollectionView = modelVw.View;
        }

        /// <summary>
        /// Leaves SearchFilters and the model list unset. Only GetBrandList, GetTorritixModels'
        /// lookups before the list is cleared, and GetProductIDFromSVCTag avoid touching them.
        /// </summary>
        public SearchOptionsViewModel()
        {

        }
        /// <summary>
        /// Recomputes NoFilterApplied and then raises change notifications for each filter so bound
        /// controls re-read their values.
        /// </summary>
        public void FilterUpdates()
        {
            //if any of the property has a new value
            SearchFilters.NoFilterApplied = !SearchFilters.WinOSFilter && !SearchFilters.Lin64OSFilter && !SearchFilters.Win64OSFilter && !SearchFilters.LinOSFilter && !SearchFilters.RecommendFilter && !SearchFilters.UrgentFilter && !SearchFilters.OPTFilter && !SearchFilters.FirmwareFilter && !SearchFilters.BIOSFilter && !SearchFilters.AppFilter && !SearchFilters.DriverFilter && !SearchFilters.UtilFilter && !SearchFilters.NewFilesFilter; ;
            // NoFilterApplied is true only when all thirteen flags in the expression above are
            // false. Setting any one of them makes it false.
            SearchFilters.OnPropertyChanged("WinOSFilter");
            SearchFilters.OnPropertyChanged("Lin64OSFilter");
            SearchFilters.OnPropertyChanged("Win64OSFilter");
            SearchFilters.OnPropertyChanged("LinOSFilter");
            SearchFilters.OnPropertyChanged("RecommendFilter");
            SearchFilters.OnPropertyChanged("UrgentFilter");
            SearchFilters.OnPropertyChanged("OPTFilter");
            SearchFilters.OnPropertyChanged("FirmwareFilter");
            SearchFilters.OnPropertyChanged("BIOSFilter");
            SearchFilters.OnPropertyChanged("AppFilter");
            SearchFilters.OnPropertyChanged("DriverFilter");
            SearchFilters.OnPropertyChanged("UtilFilter");
            SearchFilters.OnPropertyChanged("NewRepoFilter");
        }
        #region Properties

        public ObservableCollection<LatestComponent> UpdateList
        {
            get { return _latestComponents; }
            set { _latestComponents = value; }
        }
        public ObservableCollection<ModelCollection> ModelList { get { return lstModelList; } }
        /// <summary>
        /// Holds the comma-separated model names built by InitialModelsSelection.
        /// </summary>
        public string SelectedText
        {
            get { return strSelectedText; }
            set
            {
                strSelectedText = value;
            }
        }

        #endregion

        #region Brand and Model methods

        #region Brand

        /// <summary>
        /// Returns the sorted brand names for the current mode. Server mode makes one request. Any
        /// other mode queries the laptop and desktop catalogs, with 5000 ms and 10000 ms timeouts,
        /// and merges the results.
        /// </summary>
        public List<string> GetBrandList()
        {
            List<string> lstBrandList = new List<string>();

            // The mode is lower-cased first, so "Server" and "SERVER" also take this branch.
            if (RepositoryManager.Utilities.Utility.RMMode.ToLower() == "server")
            {
                HttpWebRequest overallReq = (HttpWebRequest)WebRequest.Create(EServerBrandsDetailsURL + DriverapiKey);
                overallReq.Proxy = Proxy.WebProxy;
                overallReq.Timeout = 5000;

                lstBrandList.AddRange(GetTorritixBrands(overallReq));
            }
            else
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ELaptopBrandsDetailsURL + DriverapiKey);
                request.Proxy = Proxy.WebProxy;
                request.Timeout = 5000;

                lstBrandList.AddRange(GetTorritixBrands(request));

                request = (HttpWebRequest)WebRequest.Create(EDesktopBrandsDetailsURL + DriverapiKey);
                request.Proxy = Proxy.WebProxy;
                request.Timeout = 10000;

                lstBrandList.AddRange(GetTorritixBrands(request));
                // The same brand can appear in both catalogs. For example, ["A","B"] plus
                // ["B","C"] gives ["A","B","C"].
                lstBrandList = lstBrandList.Distinct().ToList();
            }           
            // Uses List.Sort with the default string comparer, in both branches.
            lstBrandList.Sort();
            return lstBrandList;
        }
        /// <summary>
        /// Reads one category catalog and returns the descriptions of categories that have products
        /// and are not excluded. It records each description's CategoryPath in dictBrandURLs. Any
        /// failure other than a retried one yields the list built so far, usually empty.
        /// </summary>
        private List<string> GetTorritixBrands(HttpWebRequest request)
        {
            List<string> lstBrandList = new List<string>();

            try
            {
                using (HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(webResponse.GetResponseStream()))
                    {
                        string lstBrandDetailsURL = reader.ReadToEnd();
                        // Drops any text before the first '<' so parsing starts at a tag. If there
                        // is no '<', IndexOf gives -1 and Substring throws
                        // ArgumentOutOfRangeException, which the general catch logs.
                        int index = lstBrandDetailsURL.IndexOf('<');
                        lstBrandDetailsURL = lstBrandDetailsURL.Substring(index, lstBrandDetailsURL.Length - index);
                        XDocument xdoc = XDocument.Parse(lstBrandDetailsURL);

                        // Namespace declarations are read from the first descendant of the root's
                        // fourth descendant element in document order. If there are fewer than
                        // four, ElementAt throws and the general catch logs it.
                        var resp = xdoc.Root.Descendants().ElementAt(3).Descendants().First();

                        // Groups the declarations by prefix, with the default xmlns under the
                        // empty key, and keeps the first URI for each prefix.
                        Dictionary<string, XNamespace> namespaces = resp.Attributes().Where(a => a.IsNamespaceDeclaration)
                                               .GroupBy(a => a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value))
                                               .ToDictionary(g => g.Key,
                                                             g => g.First());

                        if (namespaces.Count() <= 0)
                        {
                            return lstBrandList;
                        }
                        // Whichever namespace the dictionary yields first is used for every
                        // category element name below.
                        XNamespace categoryNamespace = namespaces.First().Value;
                        var categoryCatalog = xdoc.Descendants(categoryNamespace + "CatalogCategory");

                        foreach (var item in categoryCatalog)
                        {
                            // hasProducts holds the CategoryPath element, and its text becomes the
                            // brand's path in dictBrandURLs.
                            XElement hasProducts = item.Descendants(categoryNamespace + "CategoryPath").FirstOrDefault();
                            string value = item.Descendants(categoryNamespace + "HasProducts").FirstOrDefault().Value;

                            //Proceed only if a given category has products
                            if (!string.IsNullOrEmpty(value) && value.ToLower() == "true")
                            {
                                string desp = item.Descendants(categoryNamespace + "Description").FirstOrDefault().Value;
                                if (IsBrandVisible(desp))
                                {
                                    // A repeated description keeps its first path, but it is still
                                    // added to the returned list again.
                                    if (!dictBrandURLs.ContainsKey(desp))
                                    {
                                        dictBrandURLs.Add(desp, hasProducts.Value);
                                    }
                                    lstBrandList.Add(desp);
                                }
                            }
                        }
                    }
                }
            }
            catch (WebException webEx)
            {
                // Retries are chosen by looking for "401" or "500" in the exception message.
                // Timeouts and other web errors are not retried here and fall through to return
                // the list.
                if (webEx.Message.Contains("401") || webEx.Message.Contains("500"))
                {
                    if (retryIndex < RETRY_COUNT)
                    {
                        retryIndex++;
                        // A new HttpWebRequest with the same address, proxy and timeout is sent for the retry.
                        HttpWebRequest retryRequest = (HttpWebRequest)WebRequest.Create(request.RequestUri);
                        retryRequest.Proxy = request.Proxy;
                        retryRequest.Timeout = request.Timeout;
                        return GetTorritixBrands(retryRequest);
                    }
                }
            }
            catch (Exception e)
            {
                RollingLog.RollingTrace.TraceError("Exception getting Torritix Brands: " + e.Message);
            }
            // Reached after success or an unretried failure. The retry path returns earlier and
            // leaves this reset to the innermost call.
            retryIndex = 0;
            return lstBrandList;
        }

        #endregion

        #region Model

        /// <summary>
        /// Replaces the bound model list with the models of one brand, sorted by description. A
        /// brand missing from dictBrandURLs throws KeyNotFoundException, which is logged, and the
        /// list is left as it was.
        /// </summary>
        public void GetTorritixModels(string strBrandName)
        {
            try
            {
                string dictURL = dictBrandURLs[strBrandName];
             
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(EModelDetailsURL + dictURL + EModelsSubURL + DriverapiKey);
                // This request uses the same proxy as the brand requests but a 1 second timeout,
                // unlike them. Timeouts are treated as retryable here.
                request.Proxy = Proxy.WebProxy;
                // With a 1000 ms timeout, timeouts are likely, and the catch below retries them.
                request.Timeout = 1000;
               
                using (HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(webResponse.GetResponseStream()))
                    {
                        string lstBrandDetailsURL = reader.ReadToEnd();
                        int index = lstBrandDetailsURL.IndexOf('<');
                        lstBrandDetailsURL = lstBrandDetailsURL.Substring(index, lstBrandDetailsURL.Length - index);
                        XDocument xdoc = XDocument.Parse(lstBrandDetailsURL);

                        var resp = xdoc.Root.Descendants().ElementAt(3).Descendants().First();

                        Dictionary<string, XNamespace> namespaces = resp.Attributes().Where(a => a.IsNamespaceDeclaration)
                                               .GroupBy(a => a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value))
                                               .ToDictionary(g => g.Key,
                                                             g => g.First());

                        // There is no count check here. With no declarations, First throws
                        // InvalidOperationException, which is logged before the list is cleared.
                        XNamespace categoryNamespace = namespaces.First().Value;

                        // Every Description element in the namespace becomes one model entry,
                        // wherever it appears in the document.
                        var categoryCatalogProducts = xdoc.Descendants(categoryNamespace + "Description");
                        var categoryProducts = xdoc.Descendants(categoryNamespace + "CatalogProduct");

                        // Clearing waits until parsing has succeeded, so a failed request leaves
                        // the previous models showing.
                        lstModelList.Clear();

                        var distinctProducts = from product in categoryCatalogProducts
                                               orderby product.Value
                                               select product;

                        foreach (var desc in distinctProducts)
                        {
                            ModelCollection lstModels = new ModelCollection();
                            lstModels.IsSelected = false;
                            lstModels.ModelText = desc.Value;

                            // ModelID comes from the first CatalogProduct whose own Description
                            // matches. For example, "X" matching a product with ProductId "p1"
                            // gives "p1". With no match, ModelID is null, and IsModelVisible still
                            // keeps it because its null handling lands in its catch.
                            IEnumerable<string> productIds
                                = from product in categoryProducts
                                  where product.Descendants(categoryNamespace + "Description").FirstOrDefault().Value == desc.Value
                                  select product.Descendants(categoryNamespace + "ProductId").FirstOrDefault().Value;

                            lstModels.ModelID = productIds.FirstOrDefault();
                            if (IsModelVisible(lstModels.ModelID))
                                lstModelList.Add(lstModels);
                        }
                        // Tells bindings to refresh the view over the refilled collection.
                        SearchFilters.OnPropertyChanged("ModelCollectionView");
                    }
                }
            }
            catch (WebException webEx)
            {
                // Unlike the brand request, a timeout status is retried as well. The recursive
                // call refills the list itself, and this call then resets retryIndex after it
                // returns.
                if (webEx.Message.Contains("401") || webEx.Message.Contains("500") || webEx.Status == WebExceptionStatus.Timeout)
                {
                    if (retryIndex < RETRY_COUNT)
                    {
                        retryIndex++;
                        RollingLog.RollingTrace.TraceWarning("Timeout retrieving Torritix models. Retry operation count: " + retryIndex);
                        GetTorritixModels(strBrandName);
                    }
                }
            }
            catch (Exception e)
            {
                RollingLog.RollingTrace.TraceError("Exception while retrieving Torritix models: " + e.Message);
            }
            retryIndex = 0;
        }

        /// <summary>
        /// Returns false only when the description equals an ExcludedBrands entry, ignoring case.
        /// For example, "Alpha;Beta" hides "beta" but not "Beta Pro". Entries are not trimmed, so
        /// "Alpha; Beta" yields " beta" and does not hide "Beta".
        /// </summary>
        private bool IsBrandVisible(string brandDescription)
        {
            NameValueCollection configValues = System.Configuration.ConfigurationManager.AppSettings;
            if (configValues["ExcludedBrands"] != null && !String.IsNullOrEmpty(configValues["ExcludedBrands"]))
            {
                try
                {
                    string[] filteredBrands = configValues["ExcludedBrands"].ToLower().Split(';');
                    if (filteredBrands.Contains(brandDescription.ToLower()))
                        return false;

                }
                catch (Exception e)
                {
                    RollingTrace.TraceWarning("Exception filtering brand: " + e.Message);
                }
            }
            return true;
        }

        /// <summary>
        /// Same rule as IsBrandVisible, applied to the model's ID against the ExcludedModels
        /// entries.
        /// </summary>
        private bool IsModelVisible(string ModelID)
        {
            NameValueCollection configValues = System.Configuration.ConfigurationManager.AppSettings;
            if (configValues["ExcludedModels"] != null && !String.IsNullOrEmpty(configValues["ExcludedModels"]))
            {
                try
                {
                    string[] filteredModels = configValues["ExcludedModels"].ToLower().Split(';');
                    if (filteredModels.Contains(ModelID.ToLower()))
                        return false;
                }
                catch (Exception e)
                {
                    RollingTrace.TraceWarning("Exception filtering Model: " + e.Message);
                }
            }
            return true;
        }

        #endregion

        #region SvcTag

        /// <summary>
        /// Looks up the ProductId for a service tag and returns an empty string for an empty tag, a
        /// response without the expected elements, or an unretried error.
        /// </summary>
        public string GetProductIDFromSVCTag(string svcTag)
        {
            try
            {
                if (string.IsNullOrEmpty(svcTag))
                {
                    return string.Empty;
                }

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(EProductSummaryURL + svcTag + DriverapiKey);
                request.Proxy = Proxy.WebProxy;
                request.Timeout = 5000;

                using (HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse())
                {
                    using (StreamReader reader = new StreamReader(webResponse.GetResponseStream()))
                    {
                        string response = reader.ReadToEnd();
                        int index = response.IndexOf('<');
                        response = response.Substring(index, response.Length - index);
                        XDocument xdoc = XDocument.Parse(response);

                        // Unlike the catalog responses, the namespace here comes from the root's
                        // first descendant element. The Response element in that namespace then
                        // supplies the namespace for TorritixAsset.
                        var resp = xdoc.Root.Descendants().First();
                        Dictionary<string, XNamespace> namespaces = resp.Attributes().Where(a => a.IsNamespaceDeclaration)
                                               .GroupBy(a => a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value))
                                               .ToDictionary(g => g.Key,
                                                             g => g.First());
                        if (namespaces.Count <= 0)
                        {
                            RollingLog.RollingTrace.TraceError("Error retrieving product ID from service tag");
                            return string.Empty;
                        }
                        XNamespace summaryNamespace = namespaces.First().Value;

                        var summaryResp = resp.Descendants(summaryNamespace + "Response").First();
                        namespaces = summaryResp.Attributes().Where(a => a.IsNamespaceDeclaration)
                                               .GroupBy(a => a.Name.Namespace == XNamespace.None ? String.Empty : a.Name.LocalName, a => XNamespace.Get(a.Value))
                                               .ToDictionary(g => g.Key,
                                                             g => g.First());
                        // If Response declares no namespace, or no TorritixAsset exists, control
                        // falls through to the empty-string return.
                        if (namespaces.Count > 0)
                        {
                            XNamespace assetNamespace = namespaces.First().Value;
                            var assetData = xdoc.Descendants(assetNamespace + "TorritixAsset");
                            if (assetData.Count() > 0)
                            {
                                var assetID = assetData.Descendants(assetNamespace + "ProductId");
                                // Cleared here because this return skips the reset at the end of
                                // the method.
                                retryIndex = 0;
                                return assetID.First().Value;
                            }
                        }
                    }
                }
            }
            catch (WebException webEx)
            {
                // Retries on "401" or "500" in the message or on a timeout. The recursive result
                // is returned directly.
                if (webEx.Message.Contains("401") || webEx.Message.Contains("500") || webEx.Status == WebExceptionStatus.Timeout)
                {
                    if (retryIndex < RETRY_COUNT)
                    {
                        retryIndex++;
                        RollingLog.RollingTrace.TraceWarning("Timeout getting details for svcTag. Retry operation count: " + retryIndex);
                        return GetProductIDFromSVCTag(svcTag);
                    }
                }
            }
            catch (Exception e)
            {
                RollingLog.RollingTrace.TraceError("Error getting product ID from svctag: " + e.Message);
            }
            retryIndex = 0;
            return string.Empty;
        #endregion
        }
        #endregion

        #region Text Setter
        /// <summary>
        /// Rebuilds SelectedText from SearchFilters.SelectedModels. When both the saved selection
        /// and the loaded ModelList have items, only list entries whose ID and text both match a
        /// saved model are flagged.
        /// </summary>
        public void InitialModelsSelection()
        {
            strSelectedText = string.Empty;
            StringBuilder strBuilderModel = new StringBuilder();

            if (SearchFilters.SelectedModels.Count > 0 && ModelList.Count > 0)
            {
                foreach (var modelItem in SearchFilters.SelectedModels)
                {
                    foreach (var filteredModelItem in ModelList)
                    {
                        // Both ModelID and ModelText must match. For example, saved {A,B} against
                        // a list holding only A marks A and gives "A".
                        if (modelItem.ModelID.Equals(filteredModelItem.ModelID) && modelItem.ModelText.Equals(filteredModelItem.ModelText))
                        {
                            filteredModelItem.IsSelected = true;
                            strBuilderModel.Append(modelItem.ModelText + ",");
                        }
                    }
                }
            }
            else
            {
                // When ModelList is empty, the saved models are flagged directly, so the text
                // still lists the saved selection. An empty SelectedModels leaves the text empty.
                foreach (ModelCollection model in SearchFilters.SelectedModels)
                {
                    model.IsSelected = true;
                    strBuilderModel.Append(model.ModelText + ",");
                }
            }

            // Drops the trailing comma, so "A,B," becomes "A,B".
            if (strBuilderModel.Length > 0)
                strBuilderModel.Remove(strBuilderModel.Length - 1, 1);
            strSelectedText = strBuilderModel.ToString();
        }
        #endregion
    }
}
