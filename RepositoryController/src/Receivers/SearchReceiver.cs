using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities.BRIVOVO;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using RMDataServiceLibrary.RMDatabase.Read;
using System.Data;

namespace RepositoryController.Receivers {

    /// <summary>
    /// This class handles all the searching done in the RepositoryController
    /// </summary>
    public class SearchReceiver
    {
        private ILookup<string, string> deviceLookup;
        private string prevRepoName = string.Empty;
        /// <summary>
        /// Standard constructor
        /// </summary>
        public SearchReceiver() 
        {
            Trace.Listeners.Add(new TextWriterTraceListener(@"C:\projects\RM15\log\temp2.log"));  
            Trace.AutoFlush = true; 
        }

        public IStatus SearchComponentsExec(ISearch m_search, List<IComponent> m_lstComponents, ref List<IComponent> m_lstResults) 
        {
            if (m_search == null) 
            {
                m_search = new SearchObject();
            }
            // ok, we need a list to start off with
            List<IComponent> lstResult = new List<IComponent>(m_lstComponents);
            List<string> ignoreList;

            // Each criterion filters the output of the one before it, so all the criteria must
            // match together.
            foreach (var pair in m_search.Criteria)
            {
                eSearchCriteria key = pair.Key;
                switch (key)
                {
                    case eSearchCriteria.FileGUID:
                        lstResult = SearchFileRows(pair.Value,
                                                    lstResult);
                        break;
                    case eSearchCriteria.OS:
                        lstResult = SearchOses(pair.Value,
                                                lstResult);
                        break;
                    case eSearchCriteria.System:
                        lstResult = SearchSystems(pair.Value,
                                                    lstResult);
                        break;
                    case eSearchCriteria.Device:
                        // These device codes are matched against file columns, with SubCode left
                        // out, instead of against the device rows.
                        if (("AU" == pair.Value) 
                                || ("CS" == pair.Value) 
                                ||("SA|AS" == pair.Value) 
                                ||("NI" == pair.Value) 
                                ||("SF|SG" == pair.Value) 
                                ||("VI" == pair.Value))
                        {
                            // The SubCode column is left out of the file columns searched for
                            // these codes.
                            ignoreList = GenerateFileTableIgnoreList("SubCode");
                            List<IComponent> temp = SearchFileRows(pair.Value, lstResult, ignoreList);
                            lstResult = temp;
                            break;
                        }
                        List<IComponent> list = SearchDevices(pair.Value,
                                        lstResult);
                        lstResult = list; 
                        break;
                    case eSearchCriteria.Version:
                        ignoreList = GenerateFileTableIgnoreList("VendorVersion");
                        lstResult = SearchFileRows(pair.Value,
                                                    lstResult,
                                                    ignoreList);
                        break;
                    case eSearchCriteria.Type:
                        ignoreList = GenerateFileTableIgnoreList("TypeCode");
                        lstResult = SearchFileRows(pair.Value,
                                                    lstResult,
                                                    ignoreList);
                        break;
                    case eSearchCriteria.Urgency:
                        ignoreList = GenerateFileTableIgnoreList("UrgencyDescription");
                        lstResult = SearchFileRows(pair.Value,
                                                    lstResult,
                                                    ignoreList);
                        break;
                    case eSearchCriteria.LineOfBusiness:
                        lstResult = SearchLineOfBusiness(pair.Value, lstResult);
                        break;
                    case eSearchCriteria.DriverPack:
                        lstResult = SearchDriverPack(pair.Value, lstResult);
                        break;
                    case eSearchCriteria.BundleType:
                    {
                        // ignoring for now
                        // will have to be dealt with against bundles
                        break;
                    }
                    default:
                        // A criterion not handled above clears the result when it has a value, so
                        // an unknown filter gives no matches instead of being skipped.
                        if (pair.Value.Length > 0)
                        {
                            lstResult = new List<IComponent>();
                        }
                        break;
                }
            }
            // Results are appended, not assigned, so whatever the caller's list already holds
            // stays in it.
            m_lstResults.AddRange(lstResult);
            return new CommandStatus(eStatus.Ok, "");
        }
        /// <summary>
        /// Returns every file info column name except the ones given, so the search can skip the
        /// column that the criterion is about.
        /// </summary>
        private static List<string> GenerateFileTableIgnoreList(params string[] strLstParams)
        {
            DataTable fileInfoTable = BRIVOVOTableRelations.CreateFileInfoTable();
            List<string> strLstFileInfo = fileInfoTable.Columns
                            .Cast<DataColumn>()
                            .Select(dtColumn => dtColumn.ColumnName)
                            .ToList();
            // Only the column names are needed, so the table is disposed once they are read.
            fileInfoTable.Dispose();

            foreach (string strIgnore in strLstParams)
            {
                if (strLstFileInfo.Contains(strIgnore))
                {
                    strLstFileInfo.Remove(strIgnore);
                }
            }

            return strLstFileInfo;
        }
        
        private static List<IComponent> SearchOses(string strSearchString, List<IComponent> lstComponents) 
        {
            // basically we dont 'do a string search' on the os info
            // that is, we cannot type into the string the word 'windows'
            // conversely, we have an option that allows us to search 'any os'
            // or an option to search 'Enterprise windows', etc.
            // this means that we do not 'search' for the strings within each component
            // instead, we have to pick out which components are 'windows' and which are 'linux'
            // most of the time, this will mean comparing the filetypecode to GUID
            if (string.IsNullOrEmpty(strSearchString))
            {
                return lstComponents;
            }
            // Components are taken off a copy while the loop runs over the original, so removing
            // them inside the loop is allowed.
            List<IComponent> lstResults = new List<IComponent>(lstComponents);
            foreach (IComponent component in lstComponents) 
            {
                // for the sake of speed, we are hard coding this in place of the old method
                if (strSearchString.Equals(BRIVOVOComponents.EnterpriseWindows) 
                        || strSearchString.Equals(BRIVOVOComponents.EnterpriseLinux))
                {
                    if (OSTypeCheck(component, strSearchString) == false)
                    {
                        lstResults.Remove(component);
                    }
                    continue;
                }
                else if(strSearchString.Equals(BRIVOVOComponents.AnyOS))
                {
                    if (AnyOSTypeCheck(component, strSearchString) == false)
                    {
                        lstResults.Remove(component);
                    }
                    continue;
                }

                // sigh ok
                // lets generate a list of all the oses that this component supports
                List<IOperatingSystem> lstOperatingSystems = new List<IOperatingSystem>();
                // well first we need to generate a component list
                // this is annoying, perhaps theres a way around this?
                // that is, getting operating systems from a file?
                List<IComponent> lstTempComp = new List<IComponent>();
                lstTempComp.Add(component);

                // ok now we firstly get the component from the repository and then set its supported operating systemslist
                // if it can be found
                var objGetInfoReceiver = new GetInfoReceiver();
                // The OSes are fetched one component at a time, so this step calls the receiver
                // once per component.
                objGetInfoReceiver.GetOperatingSystemsExec(lstTempComp);
                lstOperatingSystems.AddRange(objGetInfoReceiver.ResultListOS);
                List<DataRow> lstDataRows = new List<DataRow>();
                if (lstOperatingSystems != null)
                {
                    lstDataRows.AddRange(lstOperatingSystems.Select(os => ((OperatingSystemData)os).GetDataRow()));
                }
                // A component with no OS rows is never removed, so components without OS data pass
                // the OS filter.
                if (lstDataRows.Count > 0)
                {
                    var lstConvertedColumns = new List<string>(BRIVOVOTableRelations.strArrReleaseOSesColumnNames);
                    // ReleaseID is left out of the searched columns, so a search string never
                    // matches on a release ID.
                    lstConvertedColumns.Remove("ReleaseID");
                    var lstSearchResult = TableOperations.Search(strSearchString,
                                                                    lstDataRows.ToArray(),
                                                                    lstConvertedColumns);
                    if (lstSearchResult.Count == 0)
                    {
                        lstResults.Remove(component);
                    }
                }
            }
            return lstResults;
        }
        private static bool AnyOSTypeCheck(IComponent component, string strSearchString)
        {
            // The "as" cast gives null for a type other than Component, and GetDataRow would then
            // throw.
            DataRow dtRow = (component as Component).GetDataRow();
            string strFileTypeCode = dtRow["FileTypeCode"].ToString();
            if (strFileTypeCode.Equals(BRIVOVOComponents.EnterpriseWindows))
            {
                return false;
            }
            if (strFileTypeCode.Equals(BRIVOVOComponents.EnterpriseLinux))
            {
                return false;
            }
            // just in case theres more than windows and linux
            return true;
        }
        private static bool OSTypeCheck(IComponent component, string strSearchString) 
        {
            // can just change behaviour by comparing filetypecode to GUID
            // the perk of having a filter selected (and hence having a gui)
            // rather than 'searching for a string'
            if (strSearchString.Equals(BRIVOVOComponents.EnterpriseWindows))
            {
                DataRow dtRow = (component as Component).GetDataRow();
                string strFileTypeCode = dtRow["FileTypeCode"].ToString();
                if (strFileTypeCode.Equals(BRIVOVOComponents.EnterpriseWindows))
                {
                    return true;
                }
            }
            else if (strSearchString.Equals(BRIVOVOComponents.EnterpriseLinux))
            {
                DataRow dtRow = (component as Component).GetDataRow();
                string strFileTypeCode = dtRow["FileTypeCode"].ToString();
                if (strFileTypeCode.Equals(BRIVOVOComponents.EnterpriseLinux))
                {
                    return true;
                }
            }
            else
            {
                // oops, unknown os?
                return false;
            }
            return false;
        }
        private static List<IComponent> SearchSystems(string strSearchString,
                                                        List<IComponent> lstComponents) 
        {
            // it is and is not possible to search using component.SupportedHardwarePlatforms
            // because this is not an exhaustive list of the hardware platforms
            // there are indexes (Hardware or Vendor) that all include more detailed information 
            // lets just carry out a comparison, line by line, and if we find a match we accept it
            if (string.IsNullOrEmpty(strSearchString))
            {
                return lstComponents;
            }
            List<IComponent> lstResults = new List<IComponent>(lstComponents);
            foreach (IComponent component in lstComponents) 
            {
                // same problem as above, lets get the platforms first
                // this is annoying, perhaps theres a way around this?
                // that is, getting operating systems from a file?
                List<IPlatform> lstPlatforms = new List<IPlatform>();
                List<IComponent> lstTempComp = new List<IComponent>();
                lstTempComp.Add(component);

                // ok now we firstly get the component from the repository and then set its supported operating systemslist
                // if it can be found
                var objGetInfoReceiver = new GetInfoReceiver();
                objGetInfoReceiver.GetPlatformsExec(lstTempComp);
                lstPlatforms.AddRange(objGetInfoReceiver.ResultListPlatforms);
                // ok lets organsie the releasesystems into a table format
                List<DataRow> lstDataRows = new List<DataRow>();
                if (lstPlatforms != null)
                {
                    foreach (IPlatform platform in lstPlatforms)
                    {
                        if (platform != null)
                        {
                            // Only entries that are Platform rows are searched; null entries are
                            // skipped.
                            lstDataRows.Add((platform as Platform).GetDataRow());
                        }
                    }
                }
                // As with OSes, a component that lists no platforms stays in the results.
                if (lstDataRows.Count > 0)
                {
                    var lstConvertedColumns = new List<string>(BRIVOVOTableRelations.strArrReleaseSystemsColumnNames);
                    lstConvertedColumns.Remove("ReleaseID");
                    var lstResult = TableOperations.Search(strSearchString,
                                                                        lstDataRows.ToArray(),
                                                                        lstConvertedColumns);
                    if (lstResult.Count == 0)
                    {
                        lstResults.Remove(component);
                    }
                }
            }
            return lstResults;
        }

        private static List<IComponent> SearchLineOfBusiness(string searchString, List<IComponent> components)
        {
            if (string.IsNullOrEmpty(searchString))
            {
                return components;
            }

            // This builds a new list, so the original order is kept and only matching components
            // are added.
            var matchingComponentList = new List<IComponent>();
            foreach (var component in components)
            {
                var hardwarePlatformCollection = new List<IPlatform>();
                var lstTempComponent = new List<IComponent> { component };
                var getInfoReceiver = new GetInfoReceiver();
                getInfoReceiver.GetPlatformsExec(lstTempComponent);
                hardwarePlatformCollection.AddRange(getInfoReceiver.ResultListPlatforms);

                // The brand name is lowercased but the search string is not, so a match depends on
                // the caller passing the search string in lower case already.
                bool hasMatchingMachine = hardwarePlatformCollection.Any(platform => searchString.Contains(platform.BrandName.ToLower()));

                // A component with no platforms at all is kept, so line of business narrows only
                // components that list platforms.
                if (hardwarePlatformCollection.Count == 0 || hasMatchingMachine)
                {
                    matchingComponentList.Add(component);
                }
            }

            return matchingComponentList;
        }

        private static List<IComponent> SearchDevices(string strSearchString, List<IComponent> lstComponents) 
        {
            if (string.IsNullOrEmpty(strSearchString))
            {
                return lstComponents;
            }
            // Unlike the other filters, this one starts empty and adds matches, so components with
            // no devices are dropped.
            List<IComponent> lstResults = new List<IComponent>();
            foreach (IComponent component in lstComponents) 
            {
                // same problem as above, lets get the platforms first
                // this is annoying, perhaps theres a way around this?
                // that is, getting operating systems from a file?
                List<IDevice> lstDevices = new List<IDevice>();
                List<IComponent> lstTempComp = new List<IComponent>();
                lstTempComp.Add(component);
                Component comp = ((Component)component);
                // Repeated devices are removed before the search so that each device row is
                // searched only once.
                lstDevices.AddRange(comp.Devices.Distinct().ToList());
                List<DataRow> lstDataRows = new List<DataRow>();
                if (lstDevices != null)
                {
                    lstDataRows.AddRange(lstDevices.Select(device => ((Device) device).GetDataRow()));
                }
                if (lstDataRows.Count > 0)
                {
                    List<string> strLstCompInfoColumnNames = new List<string>(BRIVOVOTableRelations.strArrComponentInfoColumnNames);
                    List<DataRow> lstResult = TableOperations.Search(strSearchString,
                                        lstDataRows.ToArray(),
                                        strLstCompInfoColumnNames);
                    // A component is added when any one of its device rows matches; the Contains
                    // check stops it from being added twice.
                    if (lstResult.Count != 0 && !lstResults.Contains(component))
                        {
                            lstResults.Add(component);
                        }
                }
            }
            return lstResults;
        }

        private static List<IComponent> SearchFileRows(string strSearchString, List<IComponent> lstComponents) 
        {
            return SearchFileRows(strSearchString, lstComponents, new List<string>());
        }

        /// <summary>
        /// Determines whether searchstring is contained in any of the col string data cels
        /// </summary>
        /// <param name="strSearchString"></param>
        /// <param name="lstComponents"></param>
        /// <param name="strLstUserIgnoreColumns"></param>
        /// <returns></returns>
        private static List<IComponent> SearchFileRows(string strSearchString, List<IComponent> lstComponents, List<string> strLstUserIgnoreColumns) 
        {
            if (string.IsNullOrEmpty(strSearchString))
            {
                return lstComponents;
            }
            // cast this into an array of data rows
            List<DataRow> lstDataRows = new List<DataRow>();
            Dictionary<DataRow, IComponent> componentLookup = new Dictionary<DataRow, IComponent>();
            foreach (IComponent component in lstComponents) 
            {
                DataRow dataRow = ((Component)component).GetDataRow();
                // Components that return the same row are searched once, so a duplicate never
                // shows up twice in the results.
                if (!componentLookup.ContainsKey(dataRow))
                {
                    componentLookup.Add(dataRow, component);
                    lstDataRows.Add(dataRow);
                }
            }

            DataTable fileInfoTable = BRIVOVOTableRelations.CreateFileInfoTable();
            List<string> strLstFileInfo = fileInfoTable.Columns
                            .Cast<DataColumn>()
                            .Select(column => column.ColumnName)
                            .ToList();
            fileInfoTable.Dispose();

            List<string> strLstIgnoreList = new List<string>();

            strLstIgnoreList.AddRange(strLstUserIgnoreColumns);
            // These columns are never searched, whatever the caller passes.
            strLstIgnoreList.Add("DirtyFlag");
            strLstIgnoreList.Add("Urgency");
            strLstIgnoreList.Add("UrgencyDefinition");
            strLstIgnoreList.Add("HasSystems");
            strLstIgnoreList.Add("HasOSes");
            strLstIgnoreList.Add("baseLocation");
            strLstIgnoreList.Add("MD5Hash");
            foreach (string strIgnore in strLstIgnoreList)
            {
                if (strLstFileInfo.Contains(strIgnore))
                {
                    strLstFileInfo.Remove(strIgnore);
                }
            }
            List<DataRow> lstResult = TableOperations.Search(strSearchString,
                                                                lstDataRows.ToArray(),
                                                                strLstFileInfo);
            // The lookup is keyed by each row object, so a search hit maps back to its component;
            // a row shared by several components maps to the first one added.
            return lstResult.Select(drResult => componentLookup[drResult]).ToList();
        }

        /// <summary>
        /// this will work out compononents from bundles
        /// </summary>
        /// <param name="search"></param>
        /// <param name="lstBundles"></param>
        /// <param name="m_lstResults"></param>
        /// <returns></returns>
        public IStatus SearchBundlesForComponentsExec(ISearch search, List<IBundle> lstBundles, ref List<IComponent> m_lstResults) 
        {
            // convert the list of bundles into a list of components
            // then run the search on the components
            List<IComponent> lstTempComps = new List<IComponent>();
            // The search runs on the components inside the bundles, and the matching components
            // are returned, not the bundles.
            List<IComponent> lstComponents = RepositoryControllerUtilities.BundlesListToComponentList(lstBundles);
            IStatus result = SearchComponentsExec(search, lstComponents, ref lstTempComps);

            // add the results to the results list
            m_lstResults.AddRange(lstTempComps);
            return result;
        }

        /// <summary>
        /// Searches the repository bundles exec.
        /// </summary>
        /// <param name="m_search">The _search.</param>
        /// <param name="m_lstBundles">The _lst bundles.</param>
        /// <param name="m_lstSearchResults">The _lst search results.</param>
        /// <returns></returns>
        public IStatus SearchBundlesForBundlesExec(ISearch m_search, List<IBundle> m_lstBundles, ref List<IBundle> m_lstSearchResults)
        {
            if (m_search == null)
            {
                m_search = new SearchObject();
            }
            // The ref list is replaced with a new one, so anything the caller's list held before
            // is not part of the returned results.
            m_lstSearchResults = new List<IBundle>();

            List<IBundle> results = SearchBundles(m_search, m_lstBundles);

            m_lstSearchResults.AddRange(results);
            return new CommandStatus(eStatus.Ok);
        }

        private static List<IBundle> SearchBundles(ISearch search, List<IBundle> lstBundles)
        {
            List<IBundle> lstResult = new List<IBundle>(lstBundles);
            foreach (var pair in search.Criteria)
            {
                switch (pair.Key)
                {

                    case eSearchCriteria.FileGUID:
                        lstResult = BasicBundleSearch(pair.Value,
                                                        lstResult);
                        break;
                    case eSearchCriteria.System:
                        lstResult = BundleSystemSearch(pair.Value, lstResult);
                        break;
                    case eSearchCriteria.OS:
                        lstResult = BundleOSSearch(pair.Value, lstResult);
                        break;
                    case eSearchCriteria.BundleType:
                    {
                        // ignoring that we need to filter some of these
                        break;
                    }
                    default:
                        // Same rule as for components: an unsupported criterion that has a value
                        // gives an empty result.
                        if (pair.Value.Length > 0)
                        {
                            lstResult = new List<IBundle>();
                        }
                        break;
                }
            }
            return lstResult;
        }

        private static List<IBundle> BundleOSSearch(string strSearchString, List<IBundle> lstBundles)
        {
            if (string.IsNullOrEmpty(strSearchString))
            {
                return new List<IBundle>(lstBundles);
            }
            List<IBundle> lstResults = new List<IBundle>(lstBundles);

            // A bundle whose check throws is left out of the list that gets returned, and the
            // remaining bundles are still checked.
            foreach (IBundle bundle in lstBundles)
            {
                try
                {
                    // for the sake of speed, we are hard coding this in place of the old method
                    if (strSearchString.Equals(BRIVOVOComponents.EnterpriseWindows)
                            || strSearchString.Equals(BRIVOVOComponents.EnterpriseLinux))
                    {
                        if (MatchesOSTypeSearch(bundle, strSearchString) == false)
                        {
                            lstResults.Remove(bundle);
                        }
                        continue;
                    }
                    else if (strSearchString.Equals(BRIVOVOComponents.AnyOS))
                    {
                        if (MatchAnyOSSearch(strSearchString, bundle) == false)
                        {
                            lstResults.Remove(bundle);
                        }
                        continue;
                    }

                    if (BundleOSSearch(strSearchString, bundle) == false)
                    {
                        lstResults.Remove(bundle);
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    lstResults.Remove(bundle);
                }
            }

            return lstResults;
        }
        private static bool MatchesOSTypeSearch(IBundle bundle, string strSearchString)
        {
            // can just change behaviour by comparing filetypecode to GUID
            // the perk of having a filter selected (and hence having a gui)
            // rather than 'searching for a string'
            if (strSearchString.Equals(BRIVOVOComponents.EnterpriseWindows))
            {
                string strBundleOS = (bundle as Bundle).OS;
                // A bundle with no OS never matches the Windows or Linux filter.
                if (strBundleOS == null)
                {
                    return false;
                }
                if (strBundleOS.Equals(BRIVOVOBundles.WindowsBundle))
                {
                    return true;
                }
            }
            else if (strSearchString.Equals(BRIVOVOComponents.EnterpriseLinux))
            {
                string strBundleOS = (bundle as Bundle).OS;
                if (strBundleOS != null && strBundleOS.Equals(BRIVOVOBundles.LinuxBundle))
                {
                    return true;
                }
            }
            else
            {
                // oops, unknown os?
                return false;
            }
            return false;
        }
        private static bool MatchAnyOSSearch(string strSearchString, IBundle bundle)
        {
            string strBundleOS = (bundle as Bundle).OS;
            // A bundle whose OS is null throws here.
            if (strBundleOS.Equals(BRIVOVOBundles.WindowsBundle))
            {
                return false;
            }
            if (strBundleOS.Equals(BRIVOVOBundles.LinuxBundle))
            {
                return false;
            }
            return true;
        }
        private static bool BundleOSSearch(string strSearchString, IBundle bundle) 
        {
            List<IBundle> lstBundles = new List<IBundle>();
            lstBundles.Add(bundle);
            List<IOperatingSystem> lstOSes = new List<IOperatingSystem>();
            GetInfoReceiver objGetInfoReceiver = new GetInfoReceiver();
            objGetInfoReceiver.GetOSesForBundlesExec(lstBundles);
            lstOSes.AddRange(objGetInfoReceiver.ResultListOS);

            // Brackets are stripped from the search string before searching, as in the other
            // bundle searches.
            if (lstOSes != null)
            {
                strSearchString = Regex.Replace(strSearchString, "[()]", "");
                foreach (IOperatingSystem os in lstOSes)
                {
                    DataRow dtRow = (os as OperatingSystemData).GetDataRow();
                    List<DataRow> lstDataRows = new List<DataRow> { dtRow };
                    List<string> lstConvertedColumns = new List<string>(BRIVOVOTableRelations.strArrReleaseOSesColumnNames);
                    lstConvertedColumns.Remove("ReleaseID");
                    List<DataRow> lstResult = TableOperations.Search(strSearchString,
                                                                    lstDataRows.ToArray(),
                                                                    lstConvertedColumns);
                    // One matching OS row is enough to accept the bundle.
                    if (lstResult.Count > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private static List<IBundle> BasicBundleSearch(string strSearchString, List<IBundle> lstBundles)
        {
            if (string.IsNullOrEmpty(strSearchString))
            {
                return new List<IBundle>(lstBundles);
            }
            List<IBundle> lstResults = new List<IBundle>();
            foreach (IBundle bundle in lstBundles)
            {
                if (BasicBundleSearch(strSearchString, bundle) == true)
                {
                    if (lstResults.Contains(bundle) == false)
                    {
                        lstResults.Add(bundle);
                    }
                }
            }
            return lstResults;
        }
        private static bool BasicBundleSearch(string strSearchString, IBundle bundle)
        {
            // cast this into an array of data rows
            DataRow dtRow = (bundle as Bundle).GetDataRow();
            // Every column of the bundle row is searched, after the brackets are taken out of the
            // search string.
            strSearchString = Regex.Replace(strSearchString, "[()]", "");
            List<string> lstConvertedColumns = dtRow.Table.Columns
                            .Cast<DataColumn>()
                            .Select(column => column.ColumnName)
                            .ToList();
            return TableOperations.SearchDataRow(strSearchString,
                                                    dtRow,
                                                    lstConvertedColumns);
        }
        private static List<IBundle> BundleSystemSearch(string strSearchString, List<IBundle> lstBundles)
        {
            if (string.IsNullOrEmpty(strSearchString))
            {
                return new List<IBundle>(lstBundles);
            }
            List<IBundle> lstResults = new List<IBundle>();
            foreach (IBundle bundle in lstBundles)
            {
                if (BundleSystemSearch(strSearchString, bundle) == true)
                {
                    if (lstResults.Contains(bundle) == false)
                    {
                        lstResults.Add(bundle);
                    }
                }
            }
            return lstResults;
        }
        private static bool BundleSystemSearch(string strSearchString, IBundle bundle)
        {
            Bundle bbundle = (bundle as Bundle);

            // ok wait for it...
            bool bResult = false;
            strSearchString = Regex.Replace(strSearchString, "[()]", "");
            // loop thru each system in the bundle
            foreach (IPlatform platform in bbundle.Platforms)
            {
                Platform pfplatform = (platform as Platform);
                // convert each one to table format
                if (pfplatform != null)
                {
                    DataRow dtRow = pfplatform.GetDataRow();
                    // get a list of the column names
                    List<string> lstConvertedColumns = dtRow.Table.Columns
                                    .Cast<DataColumn>()
                                    .Select(column => column.ColumnName)
                                    .ToList();
                    // ReleaseID is left out so that a system search never matches on release IDs.
                    if (lstConvertedColumns.Contains("ReleaseID"))
                    {
                        lstConvertedColumns.Remove("ReleaseID");
                    }
                    bResult = TableOperations.SearchDataRow(strSearchString,
                                                            dtRow,
                                                            lstConvertedColumns);   
                    // then search each one with our normal search algorith, searching every column (except releaseID)
                    // check to make sure atleast a count of 1 can be found
                    // if we found a system then we return true from the function
                    if (bResult)
                    {
                        break;
                    }
                }
            }
            return bResult;
        }
        /// <summary>
        /// This will search through the given list of components to see
        /// if each one exists within any bundle. Returns a list of
        /// all bundles that contain the given componenets.
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        private List<IBundle> SearchBundleComponents(List<IBundle> lstBundles,
                                                            ISearch search) 
        {
            // System and OS criteria are taken out of a copy here because they are tested against
            // the component rows, and the caller's search is not changed.
            var returnSearch = new SearchObject((search as SearchObject));
            if (returnSearch.Criteria.ContainsKey(eSearchCriteria.System))
            {
                returnSearch.Criteria.Remove(eSearchCriteria.System);
            }
            if (returnSearch.Criteria.ContainsKey(eSearchCriteria.OS))
            {
                returnSearch.Criteria.Remove(eSearchCriteria.OS);
            }
            
            // If only System or OS criteria were given, no bundle is returned.
            if (returnSearch.Criteria.Count == 0)
            {
                // we have ran out of search parameters - sorry
                return new List<IBundle>();
            }

            List<IBundle> lstResults = new List<IBundle>(lstBundles.Count);
            foreach (Bundle bundle in lstBundles)
            {
                foreach (IComponent component in bundle.Components)
                {
                    // convert the component into a list
                    List<IComponent> lstCompToSearch = new List<IComponent>();
                    lstCompToSearch.Add(component);

                    // set up an empty list for the results
                    List<IComponent> lstResult = new List<IComponent>();
                    // carry out the search
                    SearchComponentsExec(returnSearch, lstCompToSearch, ref lstResult);
                    if (lstResult != null 
                            && lstResult.Count > 0 
                            && lstResults.Contains(bundle) == false)
                    {
                        // if the result was successful, add the bundle
                        lstResults.Add(bundle);
                        // One matching component is enough to add the bundle, so the rest of its
                        // components are not searched.
                        break;
                    }
                }
            }
            return lstResults;
        }

        /// <summary>
        /// Searches the repository for bundles exec.
        /// </summary>
        /// <param name="m_search">The _search.</param>
        /// <param name="repository">The repository.</param>
        /// <param name="m_lstResults">The _lst results.</param>
        /// <returns></returns>
        public IStatus SearchRepositoryForBundlesExec(ISearch m_search, IRepository repository, ref List<IBundle> m_lstResults)
        {
            Repository br = (Repository) repository;
            // Search components - which will return bundles
            List<IBundle> lstSearchResults = null;
            IStatus result = SearchBundlesInRepository(m_search, br, ref lstSearchResults);
            // A status other than Ok is passed back and the caller's list is left unchanged.
            if (result.Status != eStatus.Ok)
            {
                return result;
            }

            m_lstResults.AddRange(lstSearchResults);
            return new CommandStatus(eStatus.Ok);
        }

        private IStatus SearchBundlesInRepository(ISearch search, Repository repository, ref List<IBundle> lstResults)
        {

            // The list that is passed in is the same variable that the ref parameter then
            // replaces, so the search reads the bundles and writes its results through the same
            // reference.
            lstResults = repository.Bundles.Cast<Bundle>().Cast<IBundle>().ToList();

            return SearchBundlesForBundlesExec(search, lstResults, ref lstResults);
        }

        public IStatus SearchExec(ISearch search, IRepository repository, ref List<IComponent> lstResults)
        {
            // lstResults is always replaced with a new list, unlike SearchComponentsExec, which
            // appends to what it is given.
            lstResults = new List<IComponent>();
            Repository repo = (Repository)repository;
            List<IComponent> lstComponents = new List<IComponent>(repo.Components);

            List<IComponent> lstResultComponents = new List<IComponent>();
            IStatus status = SearchComponentsExec(search, lstComponents, ref lstResultComponents);
            lstResults.AddRange(lstResultComponents);
            return status;
        }

        private static List<string> GetDriverPackList()
        {
            var separator = new[] {'|'};
            var driverPackList = new List<string>();

            // Each string is split on '|', the same separator the driver pack search uses.
            driverPackList.AddRange("26896".Split(separator));
            driverPackList.AddRange("18981".Split(separator));
            return driverPackList;
        }

        private ILookup<string, string> CreateSearchByDevice(Repository repository)
        {
            var pairLst = new List<KeyValuePair<string, string>>();
            foreach (Component component in repository.Components)
            {
                foreach (Device device in component.Devices)
                {
                    pairLst.Add(new KeyValuePair<string, string>(component.ReleaseID, device.ComponentID));
                }
            }
            // The lookup is keyed by device ComponentID and gives back the release IDs of the
            // components that contain that device.
            var lookup = pairLst.ToLookup(pair => pair.Value, pair => pair.Key);
            return lookup;
        }

        private List<IComponent> SearchDriverPack(string search, List<IComponent> components)
        {
            // Driver pack results based on devices
            if (components.Count == 0 || string.IsNullOrEmpty(search))
            {
                return components;
            }
            
            var separator = new[] {'|'};
            string[] splitString = search.Split(separator);
            //there appears to only ever be 1 driverpack AND ALL ITS CHILD DEVICE GUIDS/Component is stored in a | seperated list in the search string
            var deviceSearchParameters = new List<string>(splitString);
            // The repository is taken from the first component alone, so all components passed
            // here are expected to come from the same repository.
            Component component = (Component)components[0];
            Repository repository = component.Repository;
            // The device lookup is cached per repository name and read again only when the
            // repository changes or nothing has been loaded yet.
            if (repository.Name != prevRepoName || deviceLookup == null) 
            {
                var readDbDevice = new ReadDbDevice();
                // The repository ID must be a GUID string, or the Guid constructor throws.
                deviceLookup = readDbDevice.ReadReleaseDevicesByRepositoryId(new Guid(repository.ID));
                prevRepoName = repository.Name;
            }

            var matchingDriverPackResults = new List<IComponent>();
            //Find how what components are associated with the target driverpack Device GUID.  eg which pack/os files is embedding the device.
            foreach (string deviceSearchParameter in deviceSearchParameters)
            {
                //With foreach device GUID associated with a search driver pack GUID
                var driverAssociatedToComponents = components
                    //select a display name and releaes guid foreach component as IBundle
                    .Select(component2 => new { display = component2, releaseid = component2.ReleaseID })
                    //Of those conmponents select all components which are embeding directly the target driver pack guid
                    .SelectMany(results => deviceLookup[deviceSearchParameter], (results, item) => new {candidate = results, item})     
                    //throw away all the componnetns who have a pack guid which doesn;t mat                
                    .Where(a => a.item == a.candidate.releaseid)
                    //return the components for display
                    .Select(a => a.candidate.display)
                    .ToList();
                matchingDriverPackResults.AddRange(driverAssociatedToComponents);
            }
            return matchingDriverPackResults.Distinct().ToList();
        }
    }
}
