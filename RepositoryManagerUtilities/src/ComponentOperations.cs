/*
 * Wraps a controller from Utility.CreateController in static helpers that look up components,
 * their platforms, operating systems, bundles and devices, and turns each controller status into a
 * bool plus an error message. GetComponents is the core search: it loads all components of a
 * repository or of a bundle list, then narrows that working list one filter at a time, either in
 * memory or by passing search criteria back to the controller. The repository, bundle and
 * unassigned wrappers all route into GetComponents, and the public GetComponentsData overloads
 * then flatten its result into a DataSet built on CreateComponentsTable. Each helper creates its
 * own controller, so calls share no state here apart from Utility's RMMode and IsFilterCall
 * settings.
 */
using System;
using System.Collections.Generic;
using RepositoryController.Objects;
using System.Data;
using System.Linq;

namespace RepositoryManager.Utilities
{
    public static class ComponentOperations
    {
        /// <summary>
        /// Builds a one-table DataSet with one row per component, in list order. Sizes are looked
        /// up in the repository of the first component, and dates are normalised so the DateTime
        /// column always gets a value.
        /// </summary>
        static DataSet GetComponentsData(System.Collections.Generic.List<Interfaces.Applications.Objects.IComponent> lstComponents)
        {
            DataSet dataSet = new DataSet();
            DataTable dataTable = new DataTable();
            // The row indexers below use these column names, so a column renamed in
            // CreateComponentsTable must be renamed here too.
            dataTable = CreateComponentsTable();
            dataSet.Tables.Add(dataTable);

            // A null or empty list yields a DataSet holding the empty table, and no controller is
            // created.
            if (lstComponents != null && lstComponents.Count > 0)
            {
                Interfaces.Applications.IController repositoryController = Utility.CreateController();
                Interfaces.Applications.Objects.IRepository repository = null;
                // The repository is resolved once, from the first component only, and its
                // ComponentSizeTable is then used for every row.
                repositoryController.GetRepositoryForComponent(lstComponents[0], ref repository);
                foreach (Interfaces.Applications.Objects.IComponent component in lstComponents)
                {
                    DataRow row = dataTable.NewRow();
                    row["Selected"] = false;
                    row["File Name"] = component.FileName;
                    DateTime dtParsedResult = DateTime.Now;
                    // A parsed date keeps only its date part, so "2/3/2020 14:05" is stored as
                    // midnight of that day.
                    if (DateTime.TryParse(component.Date, out dtParsedResult))
                    {
                        row["Date"] = dtParsedResult.Date;
                    }
                    else
                    {
                        // When TryParse fails, Parse is tried as well, and any exception it throws
                        // makes the row show the current date and time instead.
                        try
                        {
                            row["Date"] = DateTime.Parse(component.Date);
                        }
                        catch (Exception)
                        {
                            row["Date"] = DateTime.Now;
                        }
                    }
                    row["Version"] = component.Version;
                    row["Type"] = component.UpdateType;
                    row["Category"] = component.Category;
                    row["Category Description"] = component.CategoryDescription;
                    row["Criticality"] = component.Urgency;
                    row["Description"] = component.Description;
                    // Size is -1 whenever the repository has no size table, no row for the file,
                    // or a null bytes value.
                    if (repository.ComponentSizeTable != null)
                    {
                        // Single quotes are doubled to fit DataTable expression syntax, so a file
                        // named o'k.exe gives the filter filename = 'o''k.exe'; a null file name
                        // searches for the empty string. Only the first match is used.
                        DataRow[] foundRow = repository.ComponentSizeTable.Select("filename = '" + (component.FileName ?? string.Empty).Replace("'", "''") + "'");
                        if (foundRow.Length > 0 && foundRow[0].IsNull("bytes") == false)
                        {
                            // The unboxing cast needs the bytes column to hold Int64 values; it
                            // matches the long type of the Size column.
                            long fileLength = (long)foundRow[0]["bytes"];
                            row["Size"] = fileLength;
                        }
                        else
                        {
                            row["Size"] = -1;
                        }
                    }
                    else
                    {
                        row["Size"] = -1;
                    }
                    dataTable.Rows.Add(row);
                }
            }
            return dataSet;
        }
        /// <summary>
        /// Runs one repository search with a single criterion and returns true only on No_Error;
        /// strError is written only on failure.
        /// </summary>
        static bool GetComponentsForRepository(Interfaces.Applications.Objects.eSearchCriteria criteria, string strSearch, Interfaces.Applications.Objects.IRepository repository, ref List<Interfaces.Applications.Objects.IComponent> lstComponents, ref string strError)
        {
            Interfaces.Applications.Objects.ISearch search = null;
            Interfaces.Applications.IController controller = Utility.CreateController();
            // Only a non-null search gets the criterion; the status returned by CreateSearch is
            // not read, and the search object is passed on as it is.
            controller.CreateSearch(ref search);
            if (search != null)
            {
                search.Criteria.Add(criteria, strSearch);
            }
            Interfaces.Applications.Objects.IStatus status = controller.SearchRepositoryForComponents(search, repository, ref lstComponents);
            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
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
        /// Searches with No_Criteria, passing strSearch as its value.
        /// </summary>
        public static bool GetComponentsForRepository(string strSearch, Interfaces.Applications.Objects.IRepository repository, ref List<Interfaces.Applications.Objects.IComponent> lstComponents, ref string strError)
        {
            return GetComponentsForRepository(Interfaces.Applications.Objects.eSearchCriteria.No_Criteria, strSearch, repository, ref lstComponents, ref strError);
        }

        /// <summary>
        /// Same search, but strSearch is matched under the OperatingSystem criterion.
        /// </summary>
        public static bool GetComponentsForOperatingSystem(string strSearch, Interfaces.Applications.Objects.IRepository repository, ref List<Interfaces.Applications.Objects.IComponent> lstComponents, ref string strError)
        {
            return GetComponentsForRepository(Interfaces.Applications.Objects.eSearchCriteria.OperatingSystem, strSearch, repository, ref lstComponents, ref strError);
        }

        /// <summary>
        /// Gets the platforms for all given components, then keeps only those whose FormFactor
        /// appears as a substring of strFormFactor. The match is case-sensitive, unlike
        /// CheckFormFactorForComponent.
        /// </summary>
        public static bool GetSystemsForComponents(string strFormFactor, List<Interfaces.Applications.Objects.IComponent> lstComponents, ref List<Interfaces.Applications.Objects.IPlatform> lstPlatforms, ref string strError)
        {
            Interfaces.Applications.IController controller = Utility.CreateController();
            Interfaces.Applications.Objects.IStatus status = controller.GetSystemsForComponents(lstComponents, ref lstPlatforms);
            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
            {
                // An empty string means no form-factor filter, so the controller's list is
                // returned whole.
                if (strFormFactor == "") 
                    return true;
                else
                {
                    // Walks backwards so RemoveAt does not shift the entries not yet visited. With
                    // strFormFactor "Desktop|Tower", a platform whose FormFactor is "Tower" stays
                    // and one with "Blade" is removed.
                    for (int i = lstPlatforms.Count - 1; i >= 0; i--)
                    {
                        if (!strFormFactor.Contains(lstPlatforms[i].FormFactor))
                            lstPlatforms.RemoveAt(i);
                    }
                    return true;
                }
            }
            else
            {
                strError = status.Message;
                return false;
            }
        }

        /// <summary>
        /// Maps each system name to the components that apply to it, counting only platforms that
        /// appear in lstPlatforms. Returns false with a message when either list is null or any
        /// controller call fails.
        /// </summary>
        public static bool GroupComponentsForSystems(List<Interfaces.Applications.Objects.IPlatform> lstPlatforms, List<Interfaces.Applications.Objects.IComponent> lstComponents, ref Dictionary<string, List<Interfaces.Applications.Objects.IComponent>> dicSystemsComponents, ref string strError)
        {
            // Assigned before the null check, so the caller always gets a new dictionary, which is
            // empty when the inputs are rejected.
            dicSystemsComponents = new Dictionary<string, List<Interfaces.Applications.Objects.IComponent>>();
            Interfaces.Applications.IController controller = Utility.CreateController();
            if (lstPlatforms == null || lstComponents == null)
            {
                strError = "Check platforms or components list";
                return false;
            }
            foreach (Interfaces.Applications.Objects.IComponent comp in lstComponents)
            {
                // The controller is queried one component at a time because that is the only way
                // to know which component each returned platform belongs to.
                List<Interfaces.Applications.Objects.IComponent> lstComp = new List<Interfaces.Applications.Objects.IComponent>();
                List<Interfaces.Applications.Objects.IPlatform> lstCompPlatforms = new List<Interfaces.Applications.Objects.IPlatform>();
                lstComp.Add(comp);
                Interfaces.Applications.Objects.IStatus status = controller.GetSystemsForComponents(lstComp, ref lstCompPlatforms);
                if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                {
                    foreach (Interfaces.Applications.Objects.IPlatform platform in lstCompPlatforms)
                    {
                        // List.Contains compares with the platform type's Equals, so a returned
                        // platform only counts if it equals an entry in lstPlatforms.
                        if (lstPlatforms.Contains(platform))
                        {
                            // The key is brand and model joined by a space, for example "Acme
                            // X200", so platforms with the same brand and model share one entry.
                            // Duplicate components in an entry are skipped.
                            string sysName = platform.BrandName + " " + platform.ModelName;
                            if (!dicSystemsComponents.ContainsKey(sysName))
                            {
                                List<Interfaces.Applications.Objects.IComponent> lstComponent = new List<Interfaces.Applications.Objects.IComponent>();
                                lstComponent.Add(comp);
                                dicSystemsComponents.Add(sysName, lstComponent);
                            }
                            else
                                if (!dicSystemsComponents[sysName].Contains(comp))
                                    dicSystemsComponents[sysName].Add(comp);
                        }
                    }
                }
                else
                {
                    // An error stops the loop at once, leaving the dictionary filled with the
                    // components handled so far.
                    strError = status.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same controller call as the form-factor overload, but with no filtering of the returned
        /// platforms.
        /// </summary>
        public static bool GetSystemsForComponents(List<Interfaces.Applications.Objects.IComponent> lstComponents, ref List<Interfaces.Applications.Objects.IPlatform> lstPlatforms, ref string strError)
        {
            Interfaces.Applications.IController controller = Utility.CreateController();
            Interfaces.Applications.Objects.IStatus status = controller.GetSystemsForComponents(lstComponents, ref lstPlatforms);
            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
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
        /// Passes the components to the controller and forwards its operating-system list; strError
        /// is set only on failure.
        /// </summary>
        public static bool GetOSesForComponents(List<Interfaces.Applications.Objects.IComponent> lstComponents, ref List<Interfaces.Applications.Objects.IOperatingSystem> lstOSes, ref string strError)
        {
            Interfaces.Applications.IController controller = Utility.CreateController();
            Interfaces.Applications.Objects.IStatus status = controller.GetOSesForComponents(lstComponents, ref lstOSes);
            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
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
        /// Sets isUnAssigned to true as soon as one component has no bundle, and to false when
        /// every component has at least one. The return value reports only whether the lookups
        /// succeeded.
        /// </summary>
        public static bool CheckUnAssignedComponents(List<Interfaces.Applications.Objects.IComponent> lstComponents, ref bool isUnAssigned, ref string strError)
        {
            Interfaces.Applications.IController controller = Utility.CreateController();
            List<Interfaces.Applications.Objects.IBundle> lstBundles = new List<Interfaces.Applications.Objects.IBundle>();
            // An empty list skips the loop and reports isUnAssigned as false.
            foreach(Interfaces.Applications.Objects.IComponent comp in lstComponents)
            {
                List<Interfaces.Applications.Objects.IComponent> lstComponent = new List<Interfaces.Applications.Objects.IComponent>();
                lstComponent.Add(comp);
                // One lookup per component, all writing into the same lstBundles variable, so each
                // count check reflects what the controller left there for the current component.
                Interfaces.Applications.Objects.IStatus status = controller.GetBundlesForComponents(lstComponent,ref lstBundles);
                if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                {
                    if (lstBundles.Count == 0)
                    {
                        isUnAssigned = true;
                        return true;
                    }
                }
                else
                {
                    strError = status.Message;
                    return false;
                }
            }
            isUnAssigned = false;
            return true;
        }

        /// <summary>
        /// Runs one criterion against an existing component list instead of a repository. Failure
        /// of either CreateSearch or the search itself returns false with that step's message.
        /// </summary>
        public static bool SearchComponentsForComponents(Interfaces.Applications.Objects.eSearchCriteria criteria, string strSearch, List<Interfaces.Applications.Objects.IComponent> lstComponents, ref List<Interfaces.Applications.Objects.IComponent> lstResults, ref string strError)
        {
            Interfaces.Applications.IController controller = Utility.CreateController();
            Interfaces.Applications.Objects.IStatus status = null;
            Interfaces.Applications.Objects.ISearch search = null;
            status = controller.CreateSearch(ref search);
            if (search != null)
            {
                search.Criteria.Add(criteria, strSearch);
            }
            // The criterion is added before this check, but the search runs only when CreateSearch
            // reported No_Error.
            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
            {
                status = controller.SearchComponentsForComponents(search, lstComponents, ref lstResults);
                if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                {
                    return true;
                }
                strError = status.Message;
                return false;
            }
            strError = status.Message;
            return false;
        }


        /// <summary>
        /// Reports whether any platform of the component has a form factor that appears in
        /// strFormFactor, ignoring case. The status is passed back so callers can tell a mismatch
        /// from a failed lookup.
        /// </summary>
        public static bool CheckFormFactorForComponent(string strFormFactor, Interfaces.Applications.Objects.IComponent component, ref Interfaces.Applications.Objects.IStatus status)
        {
            Interfaces.Applications.IController controller = Utility.CreateController();
            List<Interfaces.Applications.Objects.IComponent> comps = new List<Interfaces.Applications.Objects.IComponent>();
            comps.Add(component);
            List<Interfaces.Applications.Objects.IPlatform> lstPlatforms = new List<Interfaces.Applications.Objects.IPlatform>();
            status = controller.GetSystemsForComponents(comps, ref lstPlatforms);
            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
            {
                // A blank filter, or a component with no known platforms, counts as a match.
                if (strFormFactor.Trim() == "" || lstPlatforms.Count == 0) 
                    return true;
                else
                {
                    foreach (Interfaces.Applications.Objects.IPlatform platform in lstPlatforms)
                    {
                        // Both sides are lower-cased, so "Desktop|Notebook" matches a platform
                        // whose FormFactor is "notebook".
                        if (strFormFactor.ToLower().Contains(platform.FormFactor.ToLower()))
                            return true;
                    }
                }
            }
            // Reached both on a mismatch and on a controller error; only the status returned by
            // reference tells the two apart.
            return false;
        }

        /// <summary>
        /// Loads every component of the repository or of the bundles, then applies the filters in
        /// their list order, each narrowing the result of the one before. Filters handled in memory
        /// end with continue; the rest reach the shared controller search at the bottom of the
        /// loop.
        /// </summary>
        public static bool GetComponents(RepositoryManager.Utilities.Filters.SearchFilters filters, Interfaces.Applications.Objects.IRepository repository, List<Interfaces.Applications.Objects.IBundle> lstBundles, ref List<Interfaces.Applications.Objects.IComponent> lstComponents, bool bUnAssignedComponentsOnly, ref string strError)
        {
            // tmpComponents is the working set between filters; after each filter step it is made
            // equal to lstComponents again.
            List<Interfaces.Applications.Objects.IComponent> tmpComponents = new List<Interfaces.Applications.Objects.IComponent>();
            Interfaces.Applications.Objects.ISearch search = null;
            Interfaces.Applications.IController controller = Utility.CreateController();
            controller.CreateSearch(ref search);
            if (search != null)
            {
                // An empty No_Criteria criterion is used so the first search returns every
                // component.
                search.Criteria.Add(Interfaces.Applications.Objects.eSearchCriteria.No_Criteria, "");
            }
            Interfaces.Applications.Objects.IStatus status = null;
            try
            {
                // A non-null repository takes precedence; lstBundles is searched only when
                // repository is null.
                if (repository != null)
                    status = controller.SearchRepositoryForComponents(search, repository, ref tmpComponents);
                else
                    status = controller.SearchBundlesForComponents(search, lstBundles, ref tmpComponents);
                if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                {
                    // With no filters the unfiltered result is copied into a new list; the finally
                    // block still runs before the method returns.
                    if (filters.Filters.Count == 0)
                    {
                        lstComponents = new List<Interfaces.Applications.Objects.IComponent>();
                        lstComponents.AddRange(tmpComponents);
                        return true;
                    }
                }
                else
                {
                    strError = status.Message;
                    return false;
                }

                foreach (RepositoryManager.Utilities.Filters.SearchFilterBase filter in filters.Filters)
                {
                    Interfaces.Applications.Objects.eSearchCriteria criteria = filter.SearchCriteria;
                    string strFilterString = "";
                    strFilterString = (filter as RepositoryManager.Utilities.Filters.SearchFilterBase).ToString();
                    // Criteria are cleared so each controller search carries only the current
                    // filter's criterion.
                    search.Criteria.Clear();
                    search.Criteria.Add(criteria, strFilterString);
                    // Form factors are checked in memory per component, after which the filter
                    // still falls through to the controller search with its own criterion.
                    if (filter is RepositoryManager.Utilities.Filters.FormFactor)
                    {
                        for (int i = tmpComponents.Count - 1; i >= 0; i--)
                        {
                            Interfaces.Applications.Objects.IComponent component = tmpComponents[i];
                            // A false result with a non-success status is a lookup error and ends
                            // the search; a false result with success means the form factor did
                            // not match.
                            if (!CheckFormFactorForComponent((filter as RepositoryManager.Utilities.Filters.FormFactor).ToString(), component, ref status))
                            {
                                if (status.Status != Interfaces.Applications.Objects.eStatus.No_Error)
                                {
                                    strError = status.Message;
                                    return false;
                                }
                                tmpComponents.RemoveAt(i);
                            }
                        }
                        lstComponents.Clear();
                        lstComponents.AddRange(tmpComponents);
                    }
                    else if (filter is RepositoryManager.Utilities.Filters.ComponentVersion)
                    {
                        var componentVersionFilter = filter as RepositoryManager.Utilities.Filters.ComponentVersion;
                        // All clears the criterion value and Contains uses the filter's text; both
                        // then fall through to the controller search.
                        if (componentVersionFilter.All)
                        {
                            search.Criteria[criteria] = "";
                        }
                        else if (componentVersionFilter.Contains)
                        {
                            search.Criteria[criteria] = componentVersionFilter.ContainsString;
                        }
                        else
                        {
                            // Otherwise the controller reduces the set to its latest versions, and
                            // the shared search is skipped for this filter.
                            status = controller.LatestVersions(tmpComponents, ref lstComponents);
                            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                            {
                                tmpComponents.Clear();
                                tmpComponents.AddRange(lstComponents);
                            }
                            else
                            {
                                strError = status.Message;
                                return false;
                            }
                            lstComponents.Clear();
                            lstComponents.AddRange(tmpComponents);
                            continue;
                        }
                    }
                    else if(filter is RepositoryManager.Utilities.Filters.ReleaseDate)
                    {
                        // Release dates are filtered in memory against the filter's date part;
                        // components whose Date string does not parse are kept by both the exact
                        // and the prior-to branches.
                        int i = 0;
                        DateTime reldate = DateTime.Now;
                        RepositoryManager.Utilities.Filters.ReleaseDate releaseDateFilter = filter as RepositoryManager.Utilities.Filters.ReleaseDate;
                        if (releaseDateFilter.ExactDate)
                        {
                            i = tmpComponents.Count - 1;
                            for (; i >= 0; i--)
                            {
                                if (DateTime.TryParse(tmpComponents[i].Date, out reldate))
                                {
                                    // With a filter date of 5 March, a component dated 4 or 6
                                    // March is removed and one dated 5 March at any hour stays.
                                    if (reldate.Date.Equals(releaseDateFilter.ComponentReleaseDate.Date) == false)
                                        tmpComponents.RemoveAt(i);
                                }
                            }
                        }
                        else if (releaseDateFilter.PriorTo)
                        {
                            i = tmpComponents.Count - 1;
                            for (; i >= 0; i--)
                            {
                                if (DateTime.TryParse(tmpComponents[i].Date, out reldate))
                                {
                                    // The bound is inclusive: a component dated on the filter day
                                    // stays, and one dated the next day or later is removed.
                                    if (reldate.Date > releaseDateFilter.ComponentReleaseDate.Date)
                                        tmpComponents.RemoveAt(i);
                                }
                            }
                        }
                        else
                        {
                            // Neither ExactDate nor PriorTo set falls back to keeping the latest
                            // versions, as in the version filter.
                            status = controller.LatestVersions(tmpComponents, ref lstComponents);
                            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                            {
                                tmpComponents.Clear();
                                tmpComponents.AddRange(lstComponents);
                            }
                            else
                            {
                                strError = status.Message;
                                return false;
                            }
                        }
                        // The shared controller search is skipped because the date filter has
                        // already been applied.
                        lstComponents.Clear();
                        lstComponents.AddRange(tmpComponents);
                        continue;
                    }
                    else if (filter is RepositoryManager.Utilities.Filters.PCIDeviceInfo)
                    {
                        RepositoryManager.Utilities.Filters.PCIDeviceInfo pciFilter = (RepositoryManager.Utilities.Filters.PCIDeviceInfo)filter;
                        // Only a Contains filter with text is matched in memory; any other PCI
                        // filter sends an empty criterion value to the controller.
                        if (pciFilter.Contains && string.IsNullOrEmpty(pciFilter.PCIDeviceInfoString) == false)
                        {
                            // Each component is cast to the concrete Component type to reach its
                            // Devices, so the cast needs every entry in the list to be of that
                            // type.
                            List<Component> lstComponent = tmpComponents.Select(comp => (Component)comp).ToList();
                            for (int i = lstComponent.Count - 1; i >= 0; i--)
                            {
                                bool bInclude = false;
                                // A component is kept when any PCI string of any of its devices,
                                // once formatted by Utility.GetFormattedPCIInfo, contains the
                                // filter text ignoring case; the two breaks stop at the first hit.
                                foreach (Interfaces.Applications.Objects.IDevice dev in lstComponent[i].Devices)
                                {
                                    foreach(string strDevicePCIInfo in dev.PCIInfo)
                                    {
                                        string strFormattedPCIInfo = Utility.GetFormattedPCIInfo(strDevicePCIInfo);
                                        if (strFormattedPCIInfo.ToLower().Contains(pciFilter.PCIDeviceInfoString.ToLower()))
                                        {
                                            bInclude = true;
                                            break;
                                        }
                                    }
                                    if (bInclude)
                                        break;
                                }
                                if (!bInclude)
                                {
                                    lstComponent.RemoveAt(i);
                                }
                            }
                            // Both lists take the filtered result so the next filter starts from
                            // it.
                            lstComponents.Clear();
                            lstComponents.AddRange(lstComponent);
                            tmpComponents.Clear();
                            tmpComponents.AddRange(lstComponent);
                            continue;
                        }
                        else
                            search.Criteria[criteria] = "";
                    }
                    else if (filter is RepositoryManager.Utilities.Filters.SupportedDevices)
                    {
                        RepositoryManager.Utilities.Filters.SupportedDevices supportedDevices = (RepositoryManager.Utilities.Filters.SupportedDevices)filter;
                        // Only a hard-disk filter whose text equals this exact value has its
                        // criterion replaced by a System_Device criterion; other device filters
                        // keep their own criterion.
                        if(supportedDevices.HardDisk && (supportedDevices as RepositoryManager.Utilities.Filters.SearchFilterBase).ToString()=="SA|AS")
                        {
                            search.Criteria.Clear();
                            search.Criteria.Add(Interfaces.Applications.Objects.eSearchCriteria.System_Device, (filter as RepositoryManager.Utilities.Filters.SearchFilterBase).ToString());
                        }
                    }
                    else if (filter is RepositoryManager.Utilities.Filters.OperatingSystems)
                    {
                        // An operating-system filter can first narrow the set through a separate
                        // search, then falls through to the shared search with the filter's own
                        // criterion.
                        RepositoryManager.Utilities.Filters.OperatingSystems operatingSystems = (RepositoryManager.Utilities.Filters.OperatingSystems)filter;
                        Interfaces.Applications.Objects.ISearch uiSearch = null;
                        status = controller.CreateSearch(ref uiSearch);
                        // A failed CreateSearch returns false without writing strError.
                        if (status.Status != Interfaces.Applications.Objects.eStatus.No_Error || uiSearch == null)
                            return false;
                        RepositoryManager.Utilities.Filters.OperatingSystems uiFilters = null;
                        // For the 64-bit and 32-bit filters, unless the filter's text equals the
                        // value it is compared with, a second filter with the same OSFilter and an
                        // empty list is built, and its text becomes the pre-search criterion.
                        if (operatingSystems.OSFilter == RepositoryManager.Utilities.Filters.OperatingSystemFilter.Windows64Bit)
                        {
                            if (filter.ToString() != "LLXP")
                                uiFilters = new RepositoryManager.Utilities.Filters.OperatingSystems(operatingSystems.OSFilter, new List<string>());
                        }
                        else if (operatingSystems.OSFilter == RepositoryManager.Utilities.Filters.OperatingSystemFilter.Windows32Bit)
                        {
                            if (filter.ToString() != "LWXP")
                                uiFilters = new RepositoryManager.Utilities.Filters.OperatingSystems(operatingSystems.OSFilter, new List<string>());
                        }
                        if (uiFilters != null)
                        {
                            uiSearch.Criteria.Add(Interfaces.Applications.Objects.eSearchCriteria.OperatingSystem, uiFilters.ToString());
                            status = controller.SearchComponentsForComponents(uiSearch, tmpComponents, ref lstComponents);
                            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                            {
                                tmpComponents.Clear();
                                tmpComponents.AddRange(lstComponents);
                            }
                            else
                            {
                                strError = status.Message;
                                return false;
                            }
                        }
                    }
                    // The shared step for filters not finished above runs the current criterion
                    // against the working set.
                    status = controller.SearchComponentsForComponents(search, tmpComponents, ref lstComponents);
                    if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                    {
                        // In client mode, outside a filter call, components with no platforms are
                        // dropped; the RMMode check ignores case.
                        if (Utility.RMMode.ToLower() == "client" && Utility.IsFilterCall==false)
                        {
                            lstComponents.RemoveAll(delegate(Interfaces.Applications.Objects.IComponent x)
                            {
                                return x.Platforms.Count() == 0;
                            });
                        }
                        tmpComponents.Clear();
                        tmpComponents.AddRange(lstComponents);
                    }
                    else
                    {
                        strError = status.Message;
                        return false;
                    }
                }
                // Reached only after every filter has been applied without error.
                return true;
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions. In server mode, when
                // only unassigned components are wanted, components that the bundle table lists
                // are removed from the final result.
                if (Utility.RMMode.ToLower() == "server")
                {
                    if (bUnAssignedComponentsOnly)
                    {
                        if (lstComponents != null && lstComponents.Count > 0)
                        {
                            // Each ID is turned into a Guid through its string form, so every ID
                            // must print as a valid GUID.
                            List<Guid> lstIds = lstComponents.Select(x => new Guid(x.ID.ToString())).ToList();
                            RMDataServiceLibrary.RMDatabase.Read.ReadDbBundle readBundle = new RMDataServiceLibrary.RMDatabase.Read.ReadDbBundle();
                            List<Guid> lstCompBelongsToBundle = readBundle.ReadComponentBundleComponentIdList(lstIds);
                            if (lstCompBelongsToBundle != null && lstCompBelongsToBundle.Count > 0)
                            {
                                lstComponents.RemoveAll(x => lstCompBelongsToBundle.Contains(x.ID)); 
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// A null repository makes GetComponents search the given bundles.
        /// </summary>
        public static bool GetComponentsForBundles(RepositoryManager.Utilities.Filters.SearchFilters filters, List<Interfaces.Applications.Objects.IBundle> lstBundles, ref List<Interfaces.Applications.Objects.IComponent> lstComponents, ref string strError)
        {
            return GetComponents(filters, null, lstBundles, ref lstComponents, false, ref strError);
        }

        /// <summary>
        /// Searches the repository with the filters and no unassigned-only pruning.
        /// </summary>
        public static bool GetComponentsForRepository(RepositoryManager.Utilities.Filters.SearchFilters filters, Interfaces.Applications.Objects.IRepository repository, ref List<Interfaces.Applications.Objects.IComponent> lstComponents, ref string strError)
        {
            return GetComponents(filters, repository, null, ref lstComponents, false, ref strError);
        }

        /// <summary>
        /// Passes true so that, in server mode, components already in a bundle are removed.
        /// </summary>
        public static bool GetUnAssignedComponentsForRepository(RepositoryManager.Utilities.Filters.SearchFilters filters, Interfaces.Applications.Objects.IRepository repository, ref List<Interfaces.Applications.Objects.IComponent> lstComponents, ref string strError)
        {
            return GetComponents(filters, repository, null, ref lstComponents, true, ref strError);
        }

        /// <summary>
        /// Forwards the controller's bundle list; on failure it returns false without writing
        /// strError.
        /// </summary>
        public static bool GetBundlesForComponents(List<Interfaces.Applications.Objects.IComponent> lstComponents, ref List<Interfaces.Applications.Objects.IBundle> lstBundles, ref string strError)
        {
            Interfaces.Applications.IController controller = Utility.CreateController();
            Interfaces.Applications.Objects.IStatus status = controller.GetBundlesForComponents(lstComponents, ref lstBundles);
            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Wraps the single component in a one-item list for the bulk lookup.
        /// </summary>
        public static bool GetBundlesForComponent(Interfaces.Applications.Objects.IComponent component, ref List<Interfaces.Applications.Objects.IBundle> lstBundles, ref string strError)
        {
            return GetBundlesForComponents(new List<Interfaces.Applications.Objects.IComponent>() { component }, ref lstBundles, ref strError);
        }

        /// <summary>
        /// Returns the table for the filtered bundle components, or null when the search fails,
        /// with the reason in strError.
        /// </summary>
        public static DataSet GetComponentsData(RepositoryManager.Utilities.Filters.SearchFilters filter, List<Interfaces.Applications.Objects.IBundle> lstBundles, ref List<Interfaces.Applications.Objects.IComponent> lstComponents, ref string strError)
        {
            if (GetComponentsForBundles(filter, lstBundles, ref lstComponents, ref strError))
            {
                return GetComponentsData(lstComponents);
            }
            else
                return null;
        }

        /// <summary>
        /// Returns the table for the filtered repository components, or null on failure.
        /// </summary>
        public static DataSet GetComponentsData(RepositoryManager.Utilities.Filters.SearchFilters filter, Interfaces.Applications.Objects.IRepository repository, ref List<Interfaces.Applications.Objects.IComponent> lstComponents, ref string strError)
        {
            if (GetComponentsForRepository(filter, repository, ref lstComponents, ref strError))
            {
                return GetComponentsData(lstComponents);
            }
            else
                return null;
        }

        /// <summary>
        /// Goes through the unassigned-only repository search before building the table, and
        /// returns null on failure.
        /// </summary>
        public static DataSet GetComponentsData(RepositoryManager.Utilities.Filters.SearchFilters filter, Interfaces.Applications.Objects.IRepository repository, ref List<Interfaces.Applications.Objects.IComponent> lstComponents, bool bUnAssignedComponentsOnly, ref string strError)
        {
            if (GetUnAssignedComponentsForRepository(filter, repository, ref lstComponents, ref strError))
            {
                return GetComponentsData(lstComponents);
            }
            else
                return null;
        }

        /// <summary>
        /// Passes the components to the controller and forwards its device list; strError is set
        /// only on failure.
        /// </summary>
        public static bool GetDevicesForComponents(List<Interfaces.Applications.Objects.IComponent> lstComponents, ref List<Interfaces.Applications.Objects.IDevice> lstDevices, ref string strError)
        {
            Interfaces.Applications.IController controller = Utility.CreateController();
            Interfaces.Applications.Objects.IStatus status = controller.GetDevicesForComponents(lstComponents, ref lstDevices);
            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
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
        /// Finds repository components matching strSearch and then returns their devices. A null
        /// repository is rejected with a fixed message.
        /// </summary>
        public static bool SearchRepositoryForDevices(string strSearch, Interfaces.Applications.Objects.IRepository repository, ref List<Interfaces.Applications.Objects.IDevice> lstDevices, ref string strError)
        {
            if (repository != null)
            {
                Interfaces.Applications.IController controller = Utility.CreateController();
                Interfaces.Applications.Objects.ISearch search = null;
                Interfaces.Applications.Objects.IStatus status = controller.CreateSearch(ref search);
                List<Interfaces.Applications.Objects.IComponent> lstComponents = new List<Interfaces.Applications.Objects.IComponent>();
                if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                {
                    // These three values are sent as a No_Criteria search; any other value is
                    // matched under System_Device.
                    if (strSearch == "SA|AS" || strSearch == "VI" || strSearch == "CS")
                    {
                        search.Criteria.Add(Interfaces.Applications.Objects.eSearchCriteria.No_Criteria, strSearch);
                    }
                    else
                    {
                        search.Criteria.Add(Interfaces.Applications.Objects.eSearchCriteria.System_Device, strSearch);
                    }
                    status = controller.SearchRepositoryForComponents(search, repository, ref lstComponents);
                    if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                    {
                        status = controller.GetDevicesForComponents(lstComponents, ref lstDevices);
                        if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
                        {
                            return true;
                        }
                    }
                }
                // Whichever step failed last supplies the message, since status is overwritten
                // after each call.
                strError = status.Message;
                return false;
            }
            else
            {
                strError = "SearchRepositoryForDevices - Null Repository Object Provided";
                return false;
            }
        }

        /// <summary>
        /// Validates the single component as a bundle member through the controller, which fills
        /// bundleValidation; only the status decides the result.
        /// </summary>
        public static bool ValidateCopy(Interfaces.Applications.Objects.IComponent component, Interfaces.Applications.Objects.IBundle bundle, ref Interfaces.Applications.Objects.IBundleValidation bundleValidation)
        {
            Interfaces.Applications.Objects.IStatus status = null;
            Interfaces.Applications.IController controller = Utility.CreateController();
            List<Interfaces.Applications.Objects.IComponent> comps = new List<Interfaces.Applications.Objects.IComponent>();
            comps.Add(component);
            status = controller.ValidateComponentsAsBundle(comps, bundle, ref bundleValidation);
            if (status.Status == Interfaces.Applications.Objects.eStatus.No_Error)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Defines the column order and types used by GetComponentsData; Date is DateTime and Size
        /// is Int64 so those rows hold typed values rather than text.
        /// </summary>
        static DataTable CreateComponentsTable()
        {
            DataTable tb = new DataTable("Components");
            DataColumn col = new DataColumn("Selected", typeof(bool));
            tb.Columns.Add(col);
            col = new DataColumn("File Name", typeof(string));
            tb.Columns.Add(col);
            col = new DataColumn("Type", typeof(string));
            tb.Columns.Add(col);
            col = new DataColumn("Version", typeof(string));
            tb.Columns.Add(col);
            col = new DataColumn("Criticality", typeof(string));
            tb.Columns.Add(col);
            col = new DataColumn("Category", typeof(string));
            tb.Columns.Add(col);
            col = new DataColumn("Category Description", typeof(string));
            tb.Columns.Add(col);
            col = new DataColumn("Date", typeof(DateTime));
            tb.Columns.Add(col);
            col = new DataColumn("Description", typeof(string));
            tb.Columns.Add(col);
            // Holds the byte count from the repository size table, or -1 when it is unknown.
            col = new DataColumn("Size", typeof(long));
            tb.Columns.Add(col);
            return tb;
        }
    }
}
