using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Utilities;
using Utilities.BRIVOVO;
using RollingLog;
using Interfaces.Applications.Objects;

namespace RepositoryController
{
    internal static class BundleValidationUtilities
    {
        /// <summary>
        /// Validate the bundle contect (list of component files)
        /// IE for a base system we have: 1) Bundle that match the systems OS, 2) bundles that do not.
        /// </summary>
        /// <param name="lstComponents">list of component file names for a bundle (file names are not the "right" case) </param>
        /// <param name="bundle">object model</param>
        /// <param name="result">validation result</param>
        /// <param name="numValidComponents">number of valid components matches for a bundle (used in win/linux bundle tabs)</param>
        public static void ValidateComponentsAgainstBundle(List<Objects.Component> lstComponents, global::RepositoryController.Objects.Bundle bundle,
            ref IBundleValidation result, ref int numValidComponents)
        {
            // Results are added to any existing validation. Add throws if a state key is already
            // present, so a result must not be passed through twice.
            if (result == null) result = new Objects.BundleValidation();
            List<IComponent> tmp;

            // numValidComponents is only increased here and never reset, so the caller must start
            // it at zero for each bundle.
            tmp = CheckComponentTypes(lstComponents, bundle, ref numValidComponents);
            if (tmp.Count > 0) result.ValidationResults.Add(eValidationState.MIS_MATCHED_WIN_LINUX, tmp);

            tmp = CheckPlatforms(lstComponents, bundle);
            if (tmp.Count > 0) result.ValidationResults.Add(eValidationState.MIS_MATCHED_PLATFORM, tmp);

            tmp = CheckOSes(lstComponents, bundle);
            if (tmp.Count > 0) result.ValidationResults.Add(eValidationState.MIS_MATCHED_OS, tmp);

            List<IComponent> outComponents = null;
            List<string> lstVersionErrors = SelectLatestComponentVersions(lstComponents, ref outComponents);
            if (lstVersionErrors.Count > 0)
            {
                List<IComponent> supersededComponents = new List<IComponent>();
                foreach (string err in lstVersionErrors)
                {
                    // most components with version errors in validation will be superseded by other components
                    // this will allow the user to see all components in this bundle, but grey out the ones that are superseded (ones with errors)
                    string oldFileName = err.Split(',')[0];
                    // Matching ignores case because error names are upper-cased while component
                    // names keep their own case.
                    Objects.Component supersededComponent = lstComponents.Find(delegate(Objects.Component c) { return string.Compare(c.FileName, oldFileName, StringComparison.InvariantCultureIgnoreCase) == 0; });
                    // components objects will only be null were superseded deeper in the tree
                    if (supersededComponent != null)
                        supersededComponents.Add(supersededComponent);
                    result.ComponentErrors.Add(err);
                }
                result.ValidationResults.Add(eValidationState.VERSION, supersededComponents);
            }
        }

        /// <summary>
        /// If a component is an EW and the bundle is Linux, that's a mismatch.
        /// </summary>
        /// <param name="numVaildComponents">number of components that are the coresponding acceptable type for the bundle, based on Win/Lin</param>
        private static List<IComponent> CheckComponentTypes(List<Objects.Component> lstComponents, Objects.Bundle bundle, ref int numVaildComponents)
        {
            // compare the file type of bundle to the file types of all comps
            List<IComponent> ret = new List<IComponent>();
            // This throws if OSType is null. The comparisons below also ignore case by
            // upper-casing both sides.
            string bundleType = bundle.OSType;
            if (bundleType.ToUpper().Equals(BRIVOVOBundles.NoneBundle.ToUpper()))
                return ret; // skip constructed bundles

            int iterations = 0;
            foreach (Objects.Component c in lstComponents)
            {
                // should we skip nulls?
                if (c == null)
                    continue;

                string ftCode = c.FileTypeCode;
                // FileTypeCode must be non-null, or ToUpper throws.
                if (ftCode.ToUpper().Equals(BRIVOVOComponents.EnterpriseWindows.ToUpper()))
                {
                    if (!bundleType.ToUpper().Equals(BRIVOVOBundles.WindowsBundle.ToUpper()))
                        ret.Add(c);
                    else
                        numVaildComponents++;
                }
                else if (ftCode.ToUpper().Equals(BRIVOVOComponents.EnterpriseLinux.ToUpper()))
                {
                    if (!bundleType.ToUpper().Equals(BRIVOVOBundles.LinuxBundle.ToUpper()))
                    {
                        ret.Add(c);
                    }
                    else
                        numVaildComponents++;
                }
                else // if it's neither of these file types, the bundle type must not matter! (it's a bios component or lib or whatever)
                {
                    // Any type other than the enterprise Windows or Linux types is no mismatch
                    // and does not count as valid.
                }

                iterations++;
            }

            return ret;
        }

        private static List<IComponent> CheckPlatforms(List<Objects.Component> lstComponents, Objects.Bundle bundle)
        {
            List<IComponent> ret = new List<IComponent>();

            ICollection<Interfaces.Applications.Objects.IPlatform> lstPlatforms = bundle.Platforms;
            // A bundle with no platforms accepts every component.
            if (lstPlatforms.Count == 0) return ret;

            foreach (Objects.Component c in lstComponents)
            {
                // should we skip nulls?
                if (c == null) continue;
                ICollection<Interfaces.Applications.Objects.IPlatform> lstRowPlatforms = c.Platforms;

                // A component with no platforms is never flagged.
                if (lstRowPlatforms.Count == 0) continue;

                if (! HasMatchingSystems(lstPlatforms, lstRowPlatforms) )
                {
                    ret.Add(c);
                    RollingTrace.TraceError(string.Format("Platform for bundle \"{0}\" not suppported by component {1}",
                        bundle.Name, c.FileName));
                    continue;
                }
            }
            return ret;
        }

        private static bool HasMatchingSystems(ICollection<IPlatform> lstParentPlatforms, ICollection<IPlatform> lstChildPlatforms)
        {
            foreach (IPlatform p in lstChildPlatforms)
            {
                // Contains relies on the IPlatform equality of the collection's items.
                if (lstParentPlatforms.Contains(p))
                    return true;
            }
            return false;
        }

        private static List<IComponent> CheckOSes(List<Objects.Component> lstComponents, Objects.Bundle bundle)
        {
            List<IComponent> ret = new List<IComponent>();

            ICollection<IOperatingSystem> lstOses = bundle.OperatingSystems;
            // Both empty lists are treated as "no restriction", the same way as in CheckPlatforms.
            if (lstOses.Count == 0) return ret;

            foreach (Objects.Component c in lstComponents)
            {
                if (c == null) continue;
                ICollection<IOperatingSystem> lstRowOses = c.OperatingSystems;
                if (lstRowOses.Count == 0)
                {
                    continue;
                }

                if (!HasMatchingOS(lstOses, lstRowOses))
                {
                    ret.Add(c);
                    continue;
                }
            }
            return ret;
        }

        private static bool HasMatchingOS(ICollection<IOperatingSystem> parentOses, ICollection<IOperatingSystem> childOSes)
        {
            // translate the child OSes to a code string, vendor string
            Dictionary<string, string> dictChildOSes = new Dictionary<string, string>();
            foreach (IOperatingSystem childOS in childOSes)
            {
                string code = childOS.OSCode;
                string vendor = childOS.Vendor;

                // Only the first vendor per OS code is kept, so a later vendor for the same code
                // is ignored.
                if (!dictChildOSes.ContainsKey(code))
                    dictChildOSes.Add(code, vendor);
            }


            // for each parent OS, check if any of their types match the child os's type
            foreach (IOperatingSystem os in parentOses)
            {
                string parentCode = os.OSCode;
                string vendor = os.Vendor;
                // hardcode these system code codes
                if (parentCode.Equals("WIN") || parentCode.ToLower() == "windows")
                {
                    // windows compatible systems are designated with a vendor of "Microsoft"
                    if (dictChildOSes.ContainsValue("Microsoft"))
                        return true;
                }
                if (parentCode.Equals("LIN") || parentCode.ToLower() == "linux")
                {
                    // A Linux parent matches any child whose vendor equals the parent's own
                    // vendor, not a fixed vendor string.
                    if (dictChildOSes.ContainsValue(vendor))
                        return true;
                }
                // Falls back to an exact, case-sensitive OS code match.
                if (dictChildOSes.ContainsKey(parentCode))
                    return true;
            }
            return false;
        }



        public static List<IComponent> GenerateVersionWarnings(List<Objects.Component> lstComponents)
        {
            // get list of all components that have version issues
            List<IComponent> lstErrorComps = new List<IComponent>();
            List<IComponent> outObjects = null;

            SelectLatestComponentVersions(lstComponents, ref outObjects);

            // If the counts are equal, nothing is reported, even when the result set holds
            // different objects than the input.
            if (outObjects != null && outObjects.Count != lstComponents.Count)
            {
                foreach (Objects.Component comp in lstComponents)
                {
                    if (!outObjects.Contains(comp))
                    {
                        lstErrorComps.Add(comp);
                    }
                }
            }
            return lstErrorComps;
        }

        /// <summary>
        /// Go thru the component models (from local or online repo) and make a list of MD5s that should be in output obj.
        /// 
        /// versions: use the repository SQL object to determine what version of each component in the bundle is the latest
        /// Currently we only use the component objects, but we also could cross check the list of components against
        /// the diffs list to ensure newer components being used in diffs, etc.
        /// </summary>
        /// <returns>file names + version errors. ex. 3452FDECD98.exe,4344443.exe</returns>
        public static List<string> SelectLatestComponentVersions(List<Objects.Component> lstComponents, ref List<IComponent> lstComponentResults)
        {
            // A null list is replaced, but an existing list is added to, not cleared.
            if (lstComponentResults == null) lstComponentResults = new List<IComponent>();
            Objects.Repository repository = null;
            if (lstComponents != null && lstComponents.Count > 0)
                repository = (Objects.Repository)lstComponents[0].Repository;

            // CR: new aug 1 2011: super errors: when a component supersedes more than one parent ...
            List<string> lstVersionErrors = new List<string>();

            // 1. use the local DB or repository list to generate a list of component PUPs that each MD5 supersedes
            Dictionary<string, System.Data.DataRow> localComponentList = new Dictionary<string, System.Data.DataRow>();
            Dictionary<string, List<string>> dictVersionErrors = VersioningUtilities.CreateSupersedeDictionary(lstComponents, repository, localComponentList);

            // 2. create a list of all the component hashes representing the components that represent version error parents
            // these are the hashes we'll want to remove from the overall list of compostoes
            List<string> lstOldVersions = new List<string>();

            foreach (KeyValuePair<string, List<string>> kvPair in dictVersionErrors)
            {
                // create the relationship first ...
                if (localComponentList.ContainsKey(kvPair.Key))
                {
                    DataRow dr = localComponentList[kvPair.Key];
                    Objects.Component compObject = new Objects.Component(dr);
                    string parentMD5 = dr["MD5Hash"].ToString();
                    if (repository != null)
                    {
                        IComponent foundComponent = repository.Components.FirstOrDefault<IComponent>(comp => (comp.MD5Hash == parentMD5));
                        if (foundComponent != null)
                        {
                            compObject = (Objects.Component)foundComponent;
                        }
                    }
                    // A newer component is left out when its hash is already marked as old, which
                    // keeps chains of versions from bringing back one that has been superseded.
                    if (!lstComponentResults.Contains(compObject) && !lstOldVersions.Contains(dr["MD5Hash"]))
                    {
                        // if the object this component is superseding isn't already marked as an old version component, add this one
                        compObject.Repository = repository;
                        lstComponentResults.Add(compObject);
                    }

                    // now invalidate the list of old versions of components for this parent
                    foreach (string kvVersion in kvPair.Value)
                    {
                        if (localComponentList.ContainsKey(kvVersion))
                        {
                            DataRow drVersion = localComponentList[kvVersion];
                            Objects.Component compObjectInner = new Objects.Component(drVersion);
                            string md5 = drVersion["MD5Hash"].ToString();

                            if (repository != null)
                            {
                                IComponent foundComponent = repository.Components.FirstOrDefault<IComponent>(comp => (comp.MD5Hash == md5));
                                if (foundComponent != null)
                                {
                                    compObjectInner = (Objects.Component)foundComponent;
                                }
                            }
                            string md5oldVersion = drVersion["MD5Hash"].ToString();
                            // Each entry has the form OLDFILE,NEWFILE in upper case; callers split
                            // it on the first comma.
                            lstVersionErrors.Add(string.Format("{0},{1}", drVersion["FileName"].ToString().ToUpper(), dr["FileName"].ToString().ToUpper()));
                            RollingTrace.TraceWarning(string.Format("Newer component {0} found for component {1}", 
                                compObject.FileName, drVersion["FileName"].ToString().ToUpper()));

                            if (!lstOldVersions.Contains(md5oldVersion))
                                lstOldVersions.Add(md5oldVersion);

                            // CR 8.1 we need to remove the parent, not the child
                            Interfaces.Applications.Objects.IComponent parentComponent = lstComponentResults.FirstOrDefault<Interfaces.Applications.Objects.IComponent>(comp => (comp.MD5Hash == compObjectInner.MD5Hash));
                            if (parentComponent != null)
                            {
                                lstComponentResults.Remove(parentComponent);
                            }
                        }
                    }
                }
            }
            return lstVersionErrors;
        }

        public static List<IBundle> SelectLatestBundleVersions(List<IBundle> lstBundles, ref List<IBundle> lstBundleResults)
        {
            // note: Out-Obj array may contain less elements than the passed-in array, but it won't contain more
            // in the case of version errors, there is no converter from version Filename back to bundle name
            // yet, since bundle names can be the same across different bundle types, we must re-inflate the data row objects,
            // rather than querying against a DB somewhere, there is no need to go deep into the DB MD5 select method
            //
            // 1. first go the entire input list and convert it to a list of data rows
            // 2. after the bundles are converted into a dictionary of bundle objects with corresponding data row keys
            // ..2b: determine what data rows are bad
            // 3. using the list of component errors, use the data rows as the filtered, final list of bundles
            // 4. finally, from this filtered list, match the rows against the bundle object list to ensure the correct
            // bundle objects are outputted.

            if (lstBundles != null)
            {
                // Every item must be an Objects.Bundle for the cast to succeed.
                List<Objects.Bundle> lstInBundles = lstBundles.ConvertAll<Objects.Bundle>(TypeConverter.ArbitraryCast<IBundle, Objects.Bundle>());
                Dictionary<DataRow, Objects.Bundle> dictInBundles = new Dictionary<DataRow, Objects.Bundle>();
                List<DataRow> lstInRows = new List<DataRow>();

                foreach (Objects.Bundle b in lstInBundles)
                {
                    // The bundle is added directly to a list of DataRow, so this depends on
                    // Objects.Bundle converting to its DataRow.
                    lstInRows.Add(b);       // make a list of all bundle rows to send into the var init function
                    // and a dict that will be used later for lookup back to the original bundle object
                    if (!dictInBundles.ContainsKey(b.GetDataRow()))
                        dictInBundles.Add(b.GetDataRow(), b);
                }

                Dictionary<string, List<DataRow>> dictVersionErrors = VersioningUtilities.CreateBundleDictionary(lstInRows.ToArray());
                foreach (KeyValuePair<string, List<DataRow>> kvPair in dictVersionErrors)
                {
                    List<DataRow> lstCompareVersions = kvPair.Value;
                    // Only the first row in each group is kept as the result. A row whose bundle
                    // was dropped as a duplicate key in dictInBundles would throw here.
                    if (lstBundles != null && lstCompareVersions.Count > 0) // no need to invalidate if there are no dups
                    {
                        IBundle b = dictInBundles[lstCompareVersions[0]];

                        // lstBundleResults must not be null; unlike the component version, this
                        // method does not create it.
                        if (!lstBundleResults.Contains(b))
                            lstBundleResults.Add(b);
                    }
                }
            }
            return lstBundleResults;
        }

        /// <summary>
        /// Invalidate bundle components which represent old versions of new components
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="report"></param>
        public static void RemoveAllOldVersions(Objects.Bundle bundle, IBundleValidation report)
        {
            # region
            if (report.ValidationResults.ContainsKey(eValidationState.VERSION))
            {
                List<IComponent> mappings = report.ValidationResults[eValidationState.VERSION];

                foreach( IComponent c in mappings)
                {
                    // Removes the components marked as superseded in
                    // ValidateComponentsAgainstBundle, so only the newest versions stay in the
                    // bundle.
                    bundle.RemoveComponent(c);
                }
            }
            # endregion
        }
    }
}
