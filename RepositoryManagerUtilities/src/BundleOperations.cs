using System;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using System.Text.RegularExpressions;
using RepositoryController;
using RepositoryManager.Utilities.Filters;
using System.Linq;
using RepositoryController.Objects;
using System.Windows.Forms;
using RollingLog;

namespace RepositoryManager.Utilities
{
	public static class BundleOperations
	{
		/// <summary>
        /// Cast a list of IBundles into a DataSet
        /// </summary>
        /// <param name="arrBundles"></param>
        /// <returns></returns>
        public static DataSet GetBundleData(List<Interfaces.Applications.Objects.IBundle> arrBundles)
        {
            DataSet dsBundles = new DataSet();
            DataTable dtBundles = CreateBundlesDataTable();
            dsBundles.Tables.Add(dtBundles);

            // A match marks a vendor bundle ("TORRITIX" author). This pattern must stay identical
            // to the one in FindTorritixRecommendedBundles, or the grid and the disclaimer will
            // disagree about which bundles are vendor bundles.
            Regex regexBundleIDPattern = new Regex("PH[0-9,A-Z]*.*|PH[0-9,A-Z]*_WIN.*|PH[0-9,A-Z]*_LIN.*|[rR][0-9][0-9]*");

            // This code is added to handle the size checkbox when size is not calculated
            if (arrBundles != null && arrBundles.Count > 0)
            {
                // The repository of the first bundle supplies the size table for every row, so all
                // bundles passed in are expected to come from one repository.
                Interfaces.Applications.IController controller = Utility.CreateController();
                Interfaces.Applications.Objects.IRepository localRepo = null;
                controller.GetRepositoryForBundle(arrBundles[0], ref localRepo);

                foreach (Interfaces.Applications.Objects.IBundle bundle in arrBundles)
                {
                    DataRow dr = dtBundles.NewRow();
                    dr["Selected"] = false;

                    // Determine if this bundle was loaded from the TorritixBundles folder or from our specific 
                    // bundle folder, overriding will be disabled for these bundles
                    if (regexBundleIDPattern.IsMatch(bundle.ID))
                    {
                        dr["Author"] = "TORRITIX";
                    }
                    else
                    {
                        dr["Author"] = "User";
                    }

                   
                    dr["BundleId"] = bundle.ID;
                    dr["Name"] = bundle.Name;
                    dr["Description"] = bundle.Description;
                    DateTime tmpDate;
                    // TryParse uses the current culture, so the same date string can parse on one
                    // machine and fail on another. On failure the date is left empty.
                    if (DateTime.TryParse(bundle.Date, out tmpDate)) //common gotcha, some date strings cannot be parsed if the culture is not defined
                    {
                        // Keeps the date part only, so time-of-day never affects sorting or the
                        // date filters.
                        dr["Date"] = tmpDate.Date;
                    }
                    else
                    {
                        dr["Date"] = DBNull.Value;
                    }
                    dr["Version"] = bundle.Version;
                    dr["OS"] = bundle.OSType;

                    
                    if (localRepo.BundleSizeTable != null)
                    {
                        // Single quotes are doubled because DataTable.Select parses a filter
                        // expression. An ID containing an apostrophe would otherwise break the
                        // expression.
                        DataRow[] BundleRow = localRepo.BundleSizeTable.Select("BundleID = '" + (bundle.ID ?? "").Replace("'", "''") + "'");
                        // Size encoding: a byte count when it is known, 0 when the size table
                        // flags the bundle as empty, and -1 when the size has not been calculated.
                        if ((BundleRow.Length > 0) && (long)BundleRow[0]["bytes"] != -1)
                        {
                            dr["Size"] = BundleRow[0]["bytes"];
                        }
                        else if ((BundleRow.Length > 0) && (bool)BundleRow[0]["empty"])
                        {
                            dr["Size"] = 0;
                        }
                        else
                        {
                            dr["Size"] = -1;
                        }
                    }
                   
                    // For the generation and brand, we first look up the list of platforms
                    if (((Bundle)bundle).Platforms == null || ((Bundle)bundle).Platforms.Count == 0)
                    {
                        dr["Generation"] = "None";
                        dr["GenConverted"] = "None";
                        dr["Brand"] = "None";
                    }
                    else
                    {
                        // We are going to accumulate a list of generations from the list of platforms in this bundle
                        ArrayList bundleGenerations = new ArrayList();
                        foreach (Interfaces.Applications.Objects.IPlatform platform in ((Bundle)bundle).Platforms)
                        {
                            // We assume that only one platform is ever given in a bundle
                            // We grab their brand abbreviation.  If it is PowerEdge, then
                            // we parse out a more specific generation than just that.
                            string abbrev = ((DataRowWrapper)bundle).Repository.GetBrandAbbreviation(platform);

                            if (abbrev != "PE")
                            {
                                // If it no PowerEdge, just add that to the list of generations
                                bundleGenerations.Add(abbrev);
                            }
                            else
                            {
                                // If it is PowerEdge, we have more work to do.
                                string peGenerationString = GetPowerEdgeGeneration(platform);

                                // If the specific generation of the PowerEdge was unknown, just 
                                // add the brand abbreviation instead.
                                if (peGenerationString == "unknown")
                                {
                                    peGenerationString = ((DataRowWrapper)bundle).Repository.GetBrandAbbreviation(platform);
                                }

                                // And then add only if the bundle isn't already there
                                if (!bundleGenerations.Contains(peGenerationString))
                                {
                                    bundleGenerations.Add(peGenerationString);
                                }
                            }
                        }

                        // How many unique "generations" do we have?.
                        // we only ever have 1, 2 or c
                        switch (bundleGenerations.Count)
                        {
                            // Not expected to be reached, because the branch above catches a null
                            // or empty list.
                            case 0:
                                // If there were no platforms at all, then we can't show a generation
                                // Instead, we'll copy whatever brand was listed BrandName in the platform
                                dr["Generation"] = "Unknown";
                                dr["Brand"] = (bundle as Bundle).Platforms.First().BrandName;
                                break;
                            case 1:
                                // If we only have one unique generation string, good and easy.  No more parse
                                dr["Generation"] = bundleGenerations[0];

                                // for sorting purposes, we want to expect that Generation strings sort natuarlly.
                                // so we notice if a given string ends in a 'G', we pad it to at least 6 places. 
                                if (bundleGenerations[0].ToString().EndsWith("G"))
                                {
                                    // Zero-pads generation strings to six characters so a text
                                    // sort matches numeric order: "9G" becomes "00009G" and "12G"
                                    // becomes "00012G". Longer strings are left at their own
                                    // length.
                                    int padlength = Math.Max(6, bundleGenerations[0].ToString().Length);
                                    dr["GenConverted"] = bundleGenerations[0].ToString().PadLeft(padlength, '0');
                                }
                                else
                                {
                                    dr["GenConverted"] = bundleGenerations[0];
                                }
                                


                                // For this case, we copy whatever brand was listed BrandName in the platform
                                dr["Brand"] = (bundle as Bundle).Platforms.First().BrandName;
                                break;
                            case 2:
                                // tell the user that we have a showing a mixed or multiple generations
                                dr["Generation"] = string.Format("Mixed ({0},{1})", bundleGenerations[0], bundleGenerations[1]);
                                dr["GenConverted"] = string.Format("Mixed ({0},{1})", bundleGenerations[0], bundleGenerations[1]);


                                // Both entries end in "G" only when both came from a PowerEdge
                                // generation parse, so the brand can still be reported as
                                // PowerEdge.
                                if (bundleGenerations[0].ToString().EndsWith("G") && bundleGenerations[1].ToString().EndsWith("G"))
                                {
                                    dr["Brand"] = "PowerEdge";
                                }
                                else
                                {
                                    dr["Brand"] = "Mixed";
                                }

                                break;
                            default:
                                // Assume everything is PowerEdge (and why not?)
                                bool isPowerEdge = true;

                                // For sorting reasons of the whole range, we assume we could
                                // want a list sorted by generation and would like to see all
                                // of the occurrences of a single generation be sorted together
                                // so we format all of the numbers in this list to four places.
                                for (int i = 0; i < bundleGenerations.Count; i++)
                                {
                                    if (!(bundleGenerations[i].ToString().EndsWith("G")))
                                    {
                                        isPowerEdge = false;
                                            
                                    }   
                                    // Every entry is padded to four characters before sorting
                                    // ("9G" becomes "009G", "11G" becomes "011G"), so Sort()
                                    // orders them numerically. TrimStart below removes the padding
                                    // for display, giving "Mixed (9G~12G)".
                                    bundleGenerations[i] = bundleGenerations[i].ToString().PadLeft(4, '0');
                                }

                                // Sort them and show the lowest to the highest
                                bundleGenerations.Sort();

                                dr["Generation"] = string.Format("Mixed ({0}~{1})", bundleGenerations[0].ToString().TrimStart('0'), bundleGenerations[bundleGenerations.Count - 1].ToString().TrimStart('0'));

                                if (isPowerEdge)
                                {
                                    dr["Brand"] = "PowerEdge";
                                }
                                else
                                {
                                    dr["Brand"] = "Mixed";
                                }

                                // Rows with three or more generations all share the same sort key,
                                // so they group together rather than ordering by range.
                                dr["GenConverted"] = "Mixed";
                                break;
                        }                        
                    }

                    // I've tried to call Bundle.Size(), and I get a null pointer exception when it is
                    // not there.  It would be nice to catch that exception, but they are evil and don't
                    // happen within try/catch blocks for some reason.  
                    //
                    // So...  instead, we default the row to -1 and then check if the table is available 
                    // and update it, if it is not, don't even show the -1 in the cell.
                    if (localRepo.BundleSizeTable == null)
                    {
                        dr["Size"] = -1;
                    }

                    dtBundles.Rows.Add(dr);
                }
            }
            return dsBundles;
        }

        /// <summary>
        /// Works out the PowerEdge generation (for example "11G") from the platform's model name.
        /// Returns "unknown" when it cannot be determined.
        /// </summary>
        /// <param name="platform"></param>
        /// <returns></returns>
        private static string GetPowerEdgeGeneration(Interfaces.Applications.Objects.IPlatform platform)
        {
            // Works on an upper-cased copy, but the "/" and "SC" trimming below reads the original
            // ModelName, so mixed-case "sc" names keep the suffix.
            string model = platform.ModelName.ToUpperInvariant();
            if (platform.BrandName.ToUpper() != "POWEREDGE")
            {
                return "unknown";
            }

            // Strips the "SC" marker so the digit rules below see a bare model number. For
            // example, "SC1435" becomes "1435" and "1600SC / x" becomes "1600".
            if (platform.BrandName.ToUpper() == "POWEREDGE" && platform.ModelName.ToUpper().Contains("SC"))
            {
                if (platform.ModelName.Contains("/"))
                {
                    // Drops everything from the slash on, so a combined name is judged by its
                    // first model only.
                    model = platform.ModelName.Substring(0, platform.ModelName.IndexOf('/')).TrimEnd();
                }
                if (model.EndsWith("SC"))
                {
                    model = model.Substring(0, model.IndexOf('S'));
                }
                if (model.StartsWith("SC"))
                {
                    model = model.Substring(2, model.Length - 2);
                }
            }

            int generation;
            int digit;
            // Worked examples: "R720" passes this test and yields 10 + 2 = "12G". "2950" fails it
            // (first char is a digit), so model[1] '9' gives "9G". A three-char model such as
            // "850" takes its generation from model[0], giving "8G". A zero digit gives "unknown".
            if ((model[0] != 'T' && model[0] != 'R' && model[0] != 'M') || !char.IsDigit(model[1]) || !char.IsDigit(model[2]) || !char.IsDigit(model[3]))
            {
                if (!int.TryParse(model[1].ToString(), out generation))
                {
                    return "unknown";
                }
                if (model.Length < 4)
                {
                    if (!int.TryParse(model[0].ToString(), out generation))
                    {
                        return "unknown";
                    }
                }
                if (generation == 0)
                {
                    return "unknown";
                }
                return string.Format("{0}G", generation);
            }

            // Three-digit T/R/M models encode the generation in the middle digit, offset by 10:
            // "M610" gives "11G" and "T320" gives "12G".
            if (int.TryParse(model[2].ToString(), out digit))
            {
                return string.Format("{0}G", 10 + digit);
            }
            return "unknown";
        }

        /// <summary>
        /// Gets the bundles of a repository whose name matches the search string
        /// </summary>
        /// <param name="strSearch"></param>
        /// <param name="repository"></param>
        /// <param name="lstBundles"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool GetBundlesForRepository(string strSearch, IRepository repository, ref List<IBundle> lstBundles, ref string strError)
        {
            ISearch search = null;
            IController controller = Utility.CreateController();
            controller.CreateSearch(ref search);
            if (search != null)
            {
                search.Criteria.Add(eSearchCriteria.BundleName, strSearch);
            }

            IStatus status = controller.SearchRepositoryForBundles(search, repository, ref lstBundles);
            if (status.Status == eStatus.Ok)
            {
                return true;
            }
            strError = status.Message;
            return false;
        }

        /// <summary>
        /// Formats a list of bundles into a datatable using the bundle search filters
        /// </summary>
        /// <param name="filters"></param>
        /// <param name="repository"></param>
        /// <param name="lstBundles"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static DataSet GetBundlesData(SearchFilters filters, IRepository repository, ref List<IBundle> lstBundles, ref string strError)
        {
            if (GetBundlesForRepository(filters, repository, ref lstBundles, ref strError))
            {
                if (lstBundles == null)
                {
                    // Normalised to an empty list so GetBundleData always returns a DataSet with
                    // the Bundles table, even with no matches.
                    lstBundles = new List<IBundle>();
                }
                return GetBundleData(lstBundles);
            }
            else
            {
                // Null, not an empty DataSet, tells the caller that the search failed. strError
                // then holds the reason.
                return null;
            }
        }
       /// <summary>
        /// Constructs a data table with proper rows that can be passed in to an XLayout control
        /// </summary>
        /// <returns></returns>
        private static DataTable CreateBundlesDataTable()
        {
            // Column names here are the keys that GetBundleData writes to. Renaming one here means
            // renaming it there too.
            DataTable dt = new DataTable("Bundles");
            DataColumn col;

            col = new DataColumn("Selected", typeof(bool));
            dt.Columns.Add(col);

            col = new DataColumn("Author", typeof(string));
            dt.Columns.Add(col);

            col = new DataColumn("BundleId", typeof(string));
            dt.Columns.Add(col);

            col = new DataColumn("Name", typeof(string));
            dt.Columns.Add(col);

            col = new DataColumn("Version", typeof(string));
            dt.Columns.Add(col);

            col = new DataColumn("OS", typeof(string));
            dt.Columns.Add(col);

            col = new DataColumn("Date", typeof(DateTime));
            dt.Columns.Add(col);

            // Size is a long, which allows the -1 "not calculated" marker and byte counts above 2
            // GB.
            col = new DataColumn("Size", typeof(long));
            dt.Columns.Add(col);

            col = new DataColumn("Description", typeof(string));
            dt.Columns.Add(col);

            col = new DataColumn("Generation", typeof(string));
            dt.Columns.Add(col);

            col = new DataColumn("GenConverted", typeof(string));
            dt.Columns.Add(col);

            col = new DataColumn("Brand", typeof(string));
            dt.Columns.Add(col);

            return dt;
        }


        /// <summary>
        /// Gets the list of bundles that match the particular filters.  With either the bundles to be checked
        /// or a repository to be checked, this function will go get the list of bundles.
        /// </summary>
        /// <param name="filters"></param>
        /// <param name="repository"></param>
        /// <param name="lstBundles"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool GetBundles(SearchFilters filters, IRepository repository, List<IBundle> lstBundles, ref List<IBundle> lstResults, ref string strError)
        {
            List<IBundle> lstWorkBundles = new List<IBundle>();
            ISearch search = null;  //this is our search, and the first thing we do is to get all bundles that 
            // match the files though we do need to remove the fileter that we searche d on
            IController controller = Utility.CreateController();
            controller.CreateSearch(ref search);

            if (search == null)
            {
                throw new ApplicationException("Error creating search");
            }
            // An empty BundleName criterion matches every bundle, so the work list starts as the
            // whole repository or the whole input list.
            search.Criteria.Add(eSearchCriteria.BundleName, "");

            IStatus status;
            if (repository != null)
            {
                // Only the repository path creates lstResults here. The bundle-list path relies on
                // the caller's list, which the filters below clear and refill.
                lstResults = new List<IBundle>();
                status = controller.SearchRepositoryForBundles(search, repository, ref lstWorkBundles);
            }
            else
            {
                status = controller.SearchBundlesForBundles(search, lstBundles, ref lstWorkBundles);
            }

            if (status.Status == eStatus.Ok)
            {
                //check if there are no filters, then just return the entire list
                if (filters.Filters.Count == 0)
                {
                    lstResults = new List<IBundle>();
                    lstResults.AddRange(lstWorkBundles);
                    return true;
                }
            }
            else
            {
                strError = status.Message;
                return false;
            }

            //this is a performance-hack that we walk through the filters explicitly one by one in order to determine 
            //the "newest" bundle
            foreach (SearchFilterBase filter in filters.Filters)
            {
                eSearchCriteria eCriteria = filter.SearchCriteria;
                string strCriteria = filter.ToString();
                search.Criteria.Clear();
                search.Criteria.Add(eCriteria, strCriteria);

                if (filter is FormFactor)
                {

                    // Walks backwards so that RemoveAt does not shift the indexes still to be
                    // visited.
                    for (int i = lstWorkBundles.Count - 1; i >= 0; i--)
                    {
                        IBundle bundle = lstWorkBundles[i];

                        if (!CheckFormFactorForBundle(filter.ToString(), bundle, ref status))
                        {
                            // A false result with an Ok status means "no matching form factor". A
                            // false result with any other status is a lookup failure and aborts
                            // the whole search.
                            if (status.Status != eStatus.Ok)
                            {
                                strError = status.Message;
                                return false;
                            }

                            lstWorkBundles.RemoveAt(i);
                        }
                    }

                    lstResults.Clear();
                    lstResults.AddRange(lstWorkBundles);
                    continue; //this skips the rest and moves onto a new filter
                }
                else if (filter is ComponentVersion)
                {
                    ComponentVersion version = filter as ComponentVersion;
                    if (version.All)
                    {
                        // An empty criterion makes the shared search at the bottom keep every
                        // bundle for this filter.
                        search.Criteria[eCriteria] = "";
                    }
                    else if (version.Contains)
                    {
                        search.Criteria[eCriteria] = version.ContainsString;
                    }
                    else
                    {
                        // Neither "all" nor "contains" means "latest only", so the list is reduced
                        // to the newest version of each bundle.
                        status = controller.LatestVersions(lstWorkBundles, ref lstResults);
                        if (status.Status == eStatus.Ok)
                        {
                            lstWorkBundles.Clear();
                            lstWorkBundles.AddRange(lstResults);
                        }
                        else
                        {
                            strError = status.Message;
                            return false;
                        }

                        lstResults.Clear();
                        lstResults.AddRange(lstWorkBundles);
                        continue; //this skips the rest and moves onto a new filter
                    }
                }
				//ComponentReleaseDate 
                else if (filter is ReleaseDate)
                {
                    ReleaseDate reldate = filter as ReleaseDate;
                    if (reldate.ExactDate)
                    {
                        //use a linear search to trim
						DateTime bundleReleaseDate;
                        for (int i = lstWorkBundles.Count - 1; i >= 0; i--)
                        {
                            // Bundles whose date cannot be parsed are never removed by the date
                            // filters, so they survive every date restriction.
                            if (DateTime.TryParse(lstWorkBundles[i].Date, out bundleReleaseDate))
                            {
                                if (!bundleReleaseDate.Date.Equals(reldate.ComponentReleaseDate.Date))
                                {
                                    lstWorkBundles.RemoveAt(i);
                                }
                            }
                        }
                    }
                    else if (reldate.PriorTo)
                    {
                        DateTime bundleReleaseDate;
						for (int i = lstWorkBundles.Count - 1; i >= 0; i--)
                        {
                            if (DateTime.TryParse(lstWorkBundles[i].Date, out bundleReleaseDate))
                            {
                                // "Prior to" is inclusive: a bundle dated exactly on the chosen
                                // day is kept.
                                if (bundleReleaseDate.Date > reldate.ComponentReleaseDate.Date)
                                {
                                    lstWorkBundles.RemoveAt(i);
                                }
                            }
                        }
                    }
                    else
                    {
                        //with this method, it also handles the date edit box filters
                        status = controller.LatestVersions(lstWorkBundles, ref lstResults);
                        if (status.Status == eStatus.Ok)
                        {
                            lstWorkBundles.Clear();
                            lstWorkBundles.AddRange(lstResults);
                        }
                        else
                        {
                            strError = status.Message;
                            return false;
                        }
                    }

                    lstResults.Clear();
                    lstResults.AddRange(lstWorkBundles);
                    continue; //this skips the rest and moves onto a new filter
                }
                else if (filter is PCIDeviceInfo)
                {
                    Func<string, bool> pciFunc = null;

                    PCIDeviceInfo pciDeviceInfo = filter as PCIDeviceInfo;

                    // A PCI text filter has to open each bundle's components and devices, so its
                    // cost grows with the number of bundles times the number of devices.
                    if (pciDeviceInfo.Contains && !string.IsNullOrEmpty(pciDeviceInfo.PCIDeviceInfoString))
                    {
                        for (int i = lstWorkBundles.Count - 1; i >= 0; i--)
                        {
                            List<IComponent> lstInnerComponents = new List<IComponent>();
                            List<IBundle> lstInnerBundles = new List<IBundle>() {lstWorkBundles[i]};
                            List<IDevice> lstInnerDevices = new List<IDevice>();
                            
                            // We don't need to filter the components, so we're sending a blank search filter model
                            ComponentOperations.GetComponentsForBundles(new SearchFilters(), lstInnerBundles, ref lstInnerComponents, ref strError);

                            bool bundleContainsPCIDevice = false;
                            if (ComponentOperations.GetDevicesForComponents(lstInnerComponents, ref lstInnerDevices, ref strError))
                            {
                                foreach (IDevice device in lstInnerDevices)
                                {
                                    var lstFormattedPCIInfos = device.PCIInfo.Select(strPCIInfo => Utility.GetFormattedPCIInfo(strPCIInfo));

                                    if (pciFunc == null)
                                    {
                                        // The match is case-insensitive and looks for a substring
                                        // inside each formatted PCI entry.
                                        pciFunc = strFormattedInfo => strFormattedInfo.ToLower().Contains(pciDeviceInfo.PCIDeviceInfoString.ToLower());
                                    }

                                    bundleContainsPCIDevice = lstFormattedPCIInfos.Any(pciFunc);

                                    // One matching device is enough to keep the bundle.
                                    if (bundleContainsPCIDevice){ break; }        
                                }
                            }                         

                            if (!bundleContainsPCIDevice)
                            {
                                lstWorkBundles.RemoveAt(i);
                            }
                        }

                        lstResults.Clear();
                        lstResults.AddRange(lstWorkBundles);
                        continue; //this skips the rest and moves onto a new filter
                    }
                    else
                    {
                        // An empty or non-"contains" PCI filter removes nothing.
                        search.Criteria[eCriteria] = "";
                    }
                }
                else if (filter is SupportedDevices)
                {
                    //this is a hack to make sure that we catch HDD bundles properly

                    SupportedDevices supporteddevicesFilter = (SupportedDevices)filter;
                    // "SA|AS" replaces the criteria with a name search, so hard-disk bundles are
                    // matched by name rather than by device.
                    if (supporteddevicesFilter.HardDisk &&
                         filter.ToString() == "SA|AS")    //special case, we are looking for bundles containing EITHER "SA" or "AS"
                    {
                        search.Criteria.Clear();
                        search.Criteria.Add(eSearchCriteria.BundleName, filter.ToString());
                    }
                }
                else if (filter is OperatingSystems)
                {
                    OperatingSystems opsys = (OperatingSystems)filter;
                    ISearch opsysSearch = null;
                    status = controller.CreateSearch(ref opsysSearch);
                    if (status.Status != eStatus.Ok || opsysSearch == null)
                    {
                        // Returns false without setting strError.
                        return false;
                    }

                    //use the search object to mimic what the UI does.
                    OperatingSystems searchOperatingSystems = null;
                    if (opsys.OSFilter == OperatingSystemFilter.Exclusive)
                    {
                        // "LLXP" in exclusive mode and "LWXP" in at-least mode skip the
                        // pre-filter, and only the shared search below applies.
                        if (filter.ToString() != "LLXP")
                        {
                            searchOperatingSystems = new OperatingSystems(opsys.OSFilter, new List<string>() { });
                        }
                    }
                    else if (opsys.OSFilter == OperatingSystemFilter.AtLeast && filter.ToString() != "LWXP")
                    {
                        searchOperatingSystems = new OperatingSystems(opsys.OSFilter, new List<string>() { });
                    }
                    if (searchOperatingSystems != null)
                    {
                        opsysSearch.Criteria.Add(eSearchCriteria.OperatingSystem, searchOperatingSystems.ToString());
                        status = controller.SearchBundlesForBundles(opsysSearch, lstWorkBundles, ref lstResults);
                        if (status.Status == eStatus.Ok)
                        {
                            lstWorkBundles.Clear();
                            lstWorkBundles.AddRange(lstResults);
                        }
                        else
                        {
                            strError = status.Message;
                            return false;
                        }
                    }
                }

                //now do the whole thing
                status = controller.SearchBundlesForBundles(search, lstWorkBundles, ref lstResults);
                if (status.Status == eStatus.Ok)
                {
                    lstWorkBundles.Clear();
                    lstWorkBundles.AddRange(lstResults);
                }
                else
                {
                    strError = status.Message;
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Convenience method to get the bundles of a repository for searching, not for "searching bundles for bundles"
        /// </summary>
        /// <param name="filters"></param>
        /// <param name="repository"></param>
        /// <param name="lstResults"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool GetBundlesForRepository(SearchFilters filters, IRepository repository, ref List<IBundle> lstResults, ref string strError)
        {
            return GetBundles(filters, repository, null, ref lstResults, ref strError);
        }

        public static bool GetBundlesForBundles(SearchFilters filters, List<IBundle> lstBundles, ref List<IBundle> lstResults, ref string strError)
        {
            return GetBundles(filters, null, lstBundles, ref lstResults, ref strError);
        }


        /// <summary>
        /// Gets a list of systems that are valid for identified bundles
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="lstPlatforms"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool GetSystemsForBundlesForFormFactor(string strFormFactor, List<IBundle> lstBundles, ref List<IPlatform> lstPlatforms, ref string strError)
        {
            IController controller = Utility.CreateController();
            
            IStatus status = controller.GetSystemsForBundles(lstBundles, ref lstPlatforms);
            if (status.Status == eStatus.Ok)
            {
                // An empty form factor means no filtering. The controller's list is returned
                // as-is.
                if (strFormFactor == "")
                {
                    return true;
                }

                for (int i = lstPlatforms.Count - 1; i >= 0; i--)
                {
                    // A platform is kept when its form factor is a substring of strFormFactor, so
                    // several form factors can be passed as one string.
                    if (!strFormFactor.Contains(lstPlatforms[i].FormFactor))
                    {
                        lstPlatforms.RemoveAt(i);
                    }
                }

                return true;
            }
            else
            {
                strError = status.Message;
                return false;
            }
        }

        /// <summary>
        /// Gets a list of systems that are valid for identified bundles
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="lstPlatforms"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool GetSystemsForBundles(List<IBundle> lstBundles, ref List<IPlatform> lstPlatforms, ref string strError)
        {
            IController controller = Utility.CreateController();
            IStatus status = controller.GetSystemsForBundles(lstBundles, ref lstPlatforms);
            if (status.Status == eStatus.Ok)
            {
                return true;
            }
            else
            {
                strError = status.Message;
                return false;
            }
        }

        /// <summary>
        /// Gets all OSes associated with these bundles.  Use the IOperatingSystem.IsAtLowestSubsetOS to determine
        /// whether a bundle runs on a small or full catalog.  For full catalogs, you'll prompt the user to select
        /// either the lowest subset OS or all of the OSes available for this single bundle.
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="lstOSes"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool GetOSesForBundles(List<IBundle> lstBundles, ref List<IOperatingSystem> lstOSes, ref string strError)
        {
            IController controller = Utility.CreateController();
            IStatus status = controller.GetOSesForBundles(lstBundles, ref lstOSes);
            if (status.Status != eStatus.Ok)
            {
                strError = status.Message;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Check whether the form factor applies to this bundle
        /// </summary>
        /// <param name="strFormFactor"></param>
        /// <param name="bundle"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public static bool CheckFormFactorForBundle(string strFormFactor, IBundle bundle, ref IStatus status)
        {
            IController controller = Utility.CreateController();
            List<IBundle> list = new List<IBundle>() {bundle};
            List<IPlatform> lstPlatforms = new List<IPlatform>();
            status = controller.GetSystemsForBundles(list, ref lstPlatforms);
            if (status.Status == eStatus.Ok)
            {
                // A bundle with no platforms is treated as matching every form factor, so generic
                // bundles survive the form factor filter.
                if (strFormFactor.Trim() == "" || lstPlatforms.Count == 0)
                {
                    return true;
                }

                // The comparison is case-insensitive, with the same substring rule as above.
                return lstPlatforms.Any(platform => strFormFactor.ToLower().Contains(platform.FormFactor.ToLower()));
                
            }
            else
            {
                // The status is passed back through the ref parameter so that callers can tell a
                // failure apart from a non-match.
                return false;
            }
        }

		/// <summary>
		/// Groups bundles by the supported systems, keyed by "Brand Model". Bundles that list no
		/// platforms go to lstGenericBundles instead. Both outputs are replaced even when the
		/// method fails.
		/// </summary>
		public static bool GroupBundlesForSystems(List<IPlatform> lstPlatforms, List<IBundle> lstBundles, ref Dictionary<string, List<IBundle>> hashSystemBundles, ref List<IBundle> lstGenericBundles, ref string strError)
        {
			hashSystemBundles = new Dictionary<string, List<IBundle>>();
			lstGenericBundles = new List<IBundle>();

			IController controller = Utility.CreateController();
            if (lstPlatforms == null || lstBundles == null)
            {
                strError = "bundles or platforms list is empty";
                return false;
            }

			foreach (IBundle bundle in lstBundles)
			{
				List<IBundle> lstInnerBundles = new List<IBundle>();
				List<IPlatform> lstInnerPlatforms = new List<IPlatform>();
				lstInnerBundles.Add(bundle);
				IStatus status = controller.GetSystemsForBundles(lstInnerBundles, ref lstInnerPlatforms);
				if (status.Status == eStatus.Ok)
				{
					if (lstInnerPlatforms.Count == 0)
					{
						lstGenericBundles.Add(bundle);
					}

					foreach (IPlatform innerPlatform in lstInnerPlatforms)
					{
						// Only systems in lstPlatforms get a key. Platforms a bundle supports
						// outside that list are ignored, and such a bundle may appear under no key
						// at all.
						if (lstPlatforms.Contains(innerPlatform))
						{
							string strKey = innerPlatform.BrandName + " " + innerPlatform.ModelName;
							if (!hashSystemBundles.ContainsKey(strKey))
							{
								List<IBundle> newBundles = new List<IBundle>() { bundle };
								hashSystemBundles.Add(strKey, newBundles);
							}
							else
							{
								//add but make sure there are no duplicates
								if (!hashSystemBundles[strKey].Contains(bundle))
								{
									hashSystemBundles[strKey].Add(bundle);
								}
							}
						}
					}
				}
				else
				{
					strError = status.Message;
					return false;
				}
			}


            return true;
        }


        /// <summary>
        /// Add a list of components to a new bundle
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="lstComponents"></param>
        /// <param name="objNewBundle"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool AddComponentsToNewBundle(ref IRepository repository,
                                                    List<IComponent> lstComponents,
                                                    ref List<IBundle> lstNewBundles,
                                                    string strBundleName, 
                                                    string strBundleVersion,
                                                    ref string strError)
        {
            IBundle winbundle = null;
            IBundle linbundle = null;
            IBundleValidation validationResult = null;

            List<IComponent> lstWindowsComponents = new List<IComponent>();
            List<IComponent> lstLinuxComponents = new List<IComponent>();

            //Splitting the components for their platform is necessary to make next to no assumptions when these go on
            //to the next stage.  Bundles are a single platform object because the validation of the controllers, repository
            //and downstream systems all assume that the component contents of a bundle all have the same platform.
            foreach (IComponent component in lstComponents)
            {
                //Platform = LINUX/WINDOWS  assumption (WIN/RHEL5/RHEL6/SLES10/SLES11)
                if (component.FileName.EndsWith(".exe",StringComparison.OrdinalIgnoreCase))
                {
                    lstWindowsComponents.Add(component);
                }
                else
                {
                    lstLinuxComponents.Add(component);
                }
            }

            //for each sub-component list create a bundle and add the the appropriate components to it
            if (lstWindowsComponents.Count > 0)
            {
                // Names get " (Windows)" or " (Linux)", so one request can create two bundles with
                // the same base name.
                if (!RepositoryOperations.AddNewBundleToRepository(ref winbundle, ref repository, strBundleName.Trim() + " (Windows)", strBundleVersion, global::Utilities.BRIVOVO.BRIVOVOBundles.WindowsBundle, ref strError))
                {
                    // If the Linux bundle fails after the Windows bundle was created, the Windows
                    // bundle stays in the repository, and lstNewBundles is not filled in.
                    return false;
                }

                List<IBundle> lstBundles = new List<IBundle>() {winbundle};
                List<IBundleValidation> lstValidations = new List<IBundleValidation>() {validationResult};
                // The validation list passed here is local, so its contents are dropped after the
                // call.
                if (!AddComponentsToBundles(lstWindowsComponents, lstBundles, ref lstValidations))
                {
                    strError = "Adding components to the bundle failed";
                    return false;
                }
            }

            if (lstLinuxComponents.Count > 0)
            {
                if (!RepositoryOperations.AddNewBundleToRepository(ref linbundle, ref repository, strBundleName.Trim() + " (Linux)", strBundleVersion, global::Utilities.BRIVOVO.BRIVOVOBundles.LinuxBundle, ref strError))
                {
                    return false;
                }

                List<IBundle> lstBundles = new List<IBundle>() {linbundle};
                List<IBundleValidation> lstValidations = new List<IBundleValidation>() {validationResult};
                if (!AddComponentsToBundles(lstLinuxComponents, lstBundles, ref lstValidations))
                {
                    strError = "Adding components to the bundle failed";
                    return false;
                }
            }

            lstNewBundles = new List<IBundle>();
            if (winbundle != null)
                lstNewBundles.Add(winbundle);
            if (linbundle != null)
                lstNewBundles.Add(linbundle);

            return true;
        }

        private static bool ShouldCancel(IAdvancedCommandReporter comReporter)
        {
            return comReporter != null && comReporter.ShouldCancel();
            
        }

        private static void UpdateProgress(IAdvancedCommandReporter comReporter, string message, long completed, long total)
        {
            if (comReporter != null)
            {
                comReporter.CurrentProgress = new RepositoryController.Objects.Progress() {Message = message, Completed = completed, Total = total};
            }
        }

        /// <summary>
        /// Adds a set of components to a list of bundles.  This function is pretty complex with the bundle
        /// validation object, which warns about duplicate component bundle libraries.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstBundles"></param>
        /// <param name="lstValidationResults"></param>
        /// <returns></returns>
        public static bool AddComponentsToBundles(List<IComponent> lstComponents, List<IBundle> lstBundles, ref List<IBundleValidation> lstValidationResults)
        {
            return AddComponentsToBundles(lstComponents, lstBundles, ref lstValidationResults, null);
        }

        /// <summary>
        /// Adds a set of components to a list of bundles.  This function is pretty complex with the bundle
        /// validation object, which warns about duplicate component bundle libraries.
        /// This funciton has an additional IAdvancedCommandReporter parameter, which supports cancelling
        /// and plumbing through to a progress bar in the UI.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstBundles"></param>
        /// <param name="lstValidationResults"></param>
        /// <param name="comReporter"></param>
        /// <returns></returns>
        public static bool AddComponentsToBundles(List<IComponent> lstComponents, List<IBundle> lstBundles, ref List<IBundleValidation> lstValidationResults, IAdvancedCommandReporter comReporter)
        {
            List<IBundle> lstValidBundles = new List<IBundle>();
  
            //This is bad.  See comment below.
            long totalOpCount = (lstBundles.Count + 1) * lstComponents.Count;  
            long completedCount = 0;
            string progressMsg = "Validating components ...";
            IBundleValidation validationResult = null;

            UpdateProgress(comReporter, progressMsg, completedCount, totalOpCount);

            foreach (IComponent component in lstComponents)
            {
                foreach (IBundle bundle in lstBundles)
                {
                    if (ShouldCancel(comReporter))
                    {
                        return false;
                    }

                    // Only pairs that pass with no broken rules count toward lstValidBundles.
                    // Pairs with broken rules are reported through lstValidationResults.
                    if (ComponentOperations.ValidateCopy(component, bundle, ref validationResult) && validationResult != null)
                    {
                        //if there are no validaiton rules broken, the add the bundle to the list
                        if (validationResult.ValidationResults.Count == 0)
                        {
                            lstValidBundles.Add(bundle);
                            
                            //This number is wrong and overstates completion.  It calculates whether the component was compatible
                            //with the platform, and not really if it was added to the system.  The rest of the function is also
                            //much more expensive, making the performance issue really noticable.
                            completedCount++;
                            UpdateProgress(comReporter, progressMsg, completedCount, totalOpCount);
                        }
                        else
                        {
                            lstValidationResults.Add(validationResult);
                        }
                    }
                }
            }

            List<IBundle> distinctBundles = lstValidBundles.Distinct().ToList();
            List<IBundle> lstTorritixBundles = FindTorritixRecommendedBundles(lstBundles.Distinct().ToList());
            string strError = "";

            if (ShouldCancel(comReporter))
            {
                return false;
            }

            progressMsg = "Finding Torritix RecommendedBundles ...";
            UpdateProgress(comReporter, progressMsg, completedCount, totalOpCount);

            // The disclaimer is shown once, before anything is copied. Declining it leaves every
            // bundle unchanged and reports a fixed "Canceled | TorritixRec" message.
            if (lstTorritixBundles.Count > 0)
            {
                bool bShowDisclaimer = ShowDisclaimer(lstTorritixBundles, ref strError);
                if (!bShowDisclaimer)
                {
                    strError = "Canceled | TorritixRec";
                    UpdateProgress(comReporter, strError, totalOpCount, totalOpCount);
                    return false;
                }
            }

            IBundleValidation validationResults = null;
            int iNumSucess = 0;

            progressMsg = "Adding components to bundles ...";
            UpdateProgress(comReporter, progressMsg, completedCount, totalOpCount);

            // Copies into every bundle in lstBundles, not only those that passed validation above.
            // The copy step does its own validation.
            for (int i = 0; i < lstBundles.Count(); i++)
            {
                if (ShouldCancel(comReporter))
                {
                    return false;
                }

                IBundle bundle = lstBundles[i];

                bool bStatus = AddComponentsToBundle(lstComponents, bundle, ref validationResults, comReporter);
                if (bStatus)
                {
                    iNumSucess++;
                }
            }

            UpdateProgress(comReporter, progressMsg, totalOpCount, totalOpCount);

            // True if at least one bundle accepted the components, so a partial success still
            // reports true.
            return (iNumSucess != 0);
        }

        /// <summary>
        /// Refactored out of addcomponentstobundles.  This function does the work of loading up a list of components,
        /// their dependencies and validating them to do the insert. Specified a version of the function that 
        /// supports Cancel
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="bundle"></param>
        /// <param name="validationResult"></param>
        /// <returns></returns>
        public static bool AddComponentsToBundle(List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation validationResult, IAdvancedCommandReporter commandReporter)
        {
            IController controller = Utility.CreateController();

            IStatus copyStatus = controller.CopyComponentsToBundle(lstComponents, bundle, ref validationResult, commandReporter);

            IRepository repository = null;
            if (copyStatus.Status == eStatus.Ok)
            {

                controller.GetRepositoryForBundle(bundle, ref repository);

                //then refresh the ID.
                if (validationResult.ValidationResults.Count > 0)
                {
                    //We want to support multiple groups in a bundle, when the group matches exactly all of the composition
                    //of another group.  It is an easy matter to detect if the component being added is a validator for all 
                    //groups, but not necessarily how NICELY they pair - i.e. in case the composition doesn't NICELY pair

                    int maxComponentcount = validationResult.ValidationResults.Values.Select(components => components.Count).Max();
                    // The bundle gets a new ID only when more components were added than in the
                    // largest conflicting group. The ID is also refreshed when the bundle
                    // validates cleanly.
                    if (lstComponents.Count > maxComponentcount)
                    {
                            Guid id = Guid.NewGuid();
                            Utility.UpdateBundleID(id.ToString(), ref bundle);  //Give it a unique ID
                    }
                }
                else if (validationResult.BundleIsValid)
                {
                    Utility.UpdateBundleID(Guid.NewGuid().ToString(), ref bundle);  //Give it a unique ID
                }

                if (repository != null)
                {
                    // Inventory collectors are updated from the first component only, so
                    // lstComponents must not be empty here.
                    RepositoryOperations.UpdateInventoryCollectorsBasedOnComponent(lstComponents[0], repository);
                }

                return true;

            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Adds a single component to a bundle.  Actually ends up creating a "set" of components and
        /// adding that using one technique.  Returns true on good, false on errors
        /// </summary>
        /// <param name="component"></param>
        /// <param name="bundle"></param>
        /// <param name="validationResult"></param>
        /// <returns></returns>
        public static bool AddComponentToBundle(IComponent component, IBundle bundle, ref IBundleValidation validationResult)
        {
            List<IBundle> lstBundles = new List<IBundle>() { bundle };
            List<IComponent> lstComponents = new List<IComponent>() { component };
            // The caller's validationResult is placed in a local list, so new validation results
            // never reach the ref parameter.
            List<IBundleValidation> lstValidationResults = new List<IBundleValidation>() { validationResult };

            return AddComponentsToBundles(lstComponents, lstBundles, ref lstValidationResults);
        }

        /// <summary>
        /// Calls through to overlaoded method
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstBundles"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool RemoveComponentsFromBundles(List<IComponent> lstComponents, List<IBundle> lstBundles, ref string strError)
        {
            return RemoveComponentsFromBundles(lstComponents, lstBundles, ref strError, false);        
        }

        /// <summary>
        /// Removes a set of components from a list of bundles.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstBundles"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool RemoveComponentsFromBundles(List<IComponent> lstComponents, List<IBundle> lstBundles, ref string strError, bool bUndo)
        {
            //also check if we are removing from torritix.  we need to
            //raise the torritix bundle disclaimer
            List<IBundle> lstTorritixBundles = FindTorritixRecommendedBundles(lstBundles);

            // An undo skips the disclaimer, because undoing restores an earlier state of the
            // bundle.
            if (lstTorritixBundles.Count > 0 && !bUndo)
            {
                bool bShowDisclaimer = ShowDisclaimer(lstTorritixBundles, ref strError);
                if (!bShowDisclaimer)
                {
                    return false;
                }
            }

            if (lstBundles != null)
            {
                foreach (IBundle bundle in lstBundles)
                {
                    foreach (IComponent component in lstComponents)
                    {
                        // Stops at the first failure. Components already removed from earlier
                        // bundles, and from this one, stay removed.
                        if (!RemoveComponentFromBundle(component, bundle, ref strError))
                        {
                            RollingTrace.TraceInformation("Component removal from bundle failed with error: " + strError);
                            return false;
                        }
                    };

                    IBundle ibundle = bundle;
                    // Each changed bundle gets a fresh ID unless the call is an undo, which keeps
                    // the bundle's existing ID.
                    if (!bUndo)
                    {
                        Utility.UpdateBundleID(Guid.NewGuid().ToString(), ref ibundle);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Removes a single component from a single bundle
        /// </summary>
        /// <param name="component"></param>
        /// <param name="bundle"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool RemoveComponentFromBundle(IComponent component, IBundle bundle, ref string strError)
        {
            IController controller = Utility.CreateController();
            IStatus status = controller.RemoveComponentFromBundle(component, bundle);
            if (status.Status == eStatus.Ok)
            {
                return true;
            }
            else
            {
                RollingTrace.TraceInformation(String.Format("Problem with component {0} removing from bundle {1}", component.FileName, bundle.Name));
                RollingTrace.TraceWarning(status.Message);
                strError = status.Message;
                return false;
            }
        }


        /// <summary>
        /// Determine if there are any torritix bundles in a list of bundles
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <returns></returns>
        public static List<IBundle> FindTorritixRecommendedBundles(List<IBundle> lstBundles)
        {
            if (lstBundles == null)
            {
                return (new List<IBundle>());
            }

            Regex regexBundleIDPattern = new Regex("PH[0-9,A-Z]*.*|PH[0-9,A-Z]*_WIN.*|PH[0-9,A-Z]*_LIN.*|[rR][0-9][0-9]*");

            // This pattern must match the one in GetBundleData. Bundle IDs are expected to be
            // non-null here.
            return lstBundles.Where(bundle => regexBundleIDPattern.IsMatch(bundle.ID) ).ToList();
        }

        /// <summary>
        /// Show the disclaimer if command is using torritix bundles
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="strError"></param>
        /// <returns></returns>
        public static bool ShowDisclaimer(List<IBundle> lstBundles, ref string strError)
        {
            // True only when the user accepts the disclaimer. Any other result cancels the calling
            // operation.
            if (SharedEvents.BundleDisclaimer(lstBundles, ref strError))
            {
                return true;
            }

            return false;
        }

    }
}
