#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RepositoryController.Objects;
using RollingLog;

#endregion

namespace RepositoryController
{
    /// <summary>
    /// Version comparison, supersede detection and bundle grouping over ADO.NET rows.
    /// </summary>
    public static class VersioningUtilities
    {
        /// <summary>
        /// Creates the bundle dictionary containing bundles.
        /// </summary>
        /// <param name="dsData">The ds data.</param>
        /// <param name="strTableName">Name of the string table.</param>
        /// <returns></returns>
        public static Dictionary<string, List<DataRow>> CreateBundleDictionary(DataSet dsData, string strTableName)
        {
            // Throws if the table name is not in the set; every row of the table is grouped.
            DataTable dtBundles = dsData.Tables[strTableName];
            Dictionary<string, List<DataRow>> dicBundleInfo = CreateBundleDictionary(dtBundles.Select());

            return dicBundleInfo;
        }

        /// <summary>
        /// Creates the bundle dictionary containing bundles.
        /// </summary>
        /// <param name="drArrBundleRows">The bundle data rows.</param>
        /// <returns></returns>
        public static Dictionary<string, List<DataRow>> CreateBundleDictionary(DataRow[] drArrBundleRows)
        {
            // Each list holds the rows of one hash key ordered by dateTime, newest first.
            Dictionary<string, List<DataRow>> dicBundleInfo = new Dictionary<string, List<DataRow>>();

            // Sort the rows in the dictionary.
            foreach (DataRow drBundle in drArrBundleRows)
            {
                SortedInsertIntoBundleDictionary(drBundle, ref dicBundleInfo);
            }

            // Return the dictionary.
            return dicBundleInfo;

        }

        /// <summary>
        /// Inserts into sorted list.
        /// </summary>
        /// <param name="drBundle">The dr.</param>
        /// <param name="bundleDictionary">The bundle dictionary.</param>
        private static void SortedInsertIntoBundleDictionary(DataRow drBundle, ref Dictionary<string, List<DataRow>> bundleDictionary)
        {
            // dateTime must parse with DateTime.Parse in the current culture, or the insert
            // throws.
            string strDateTime = drBundle["dateTime"].ToString().Trim();

            // Get hash key
            string strHashKey = GetBundleHashKey(drBundle);

            if (!bundleDictionary.ContainsKey(strHashKey))
            {
                List<DataRow> lstDataRows = new List<DataRow>();
                bundleDictionary.Add(strHashKey, lstDataRows);
            }

            List<DataRow> lstDataRow = bundleDictionary[strHashKey];

            int index = 0;
            // Walks past every row that is not strictly older, so rows with equal times keep
            // arrival order, and the new row goes before the first older one.
            while (index < lstDataRow.Count)
            {
                DataRow drOne = lstDataRow[index];
                string strDateTime1 = drOne["dateTime"].ToString().Trim();

                if (DateTime.Parse(strDateTime).CompareTo(DateTime.Parse(strDateTime1)) > 0)
                {
                    break;
                }

                index++;
            }

            // Index equal to Count appends, which covers an empty list and a row older than all
            // the others.
            lstDataRow.Insert(index, drBundle);
        }

        /// <summary>
        /// Fetches the hash key for bundle based on BundleID, BIOSID and OS.
        /// </summary>
        /// <param name="drBundle">The dr bundle.</param>
        /// <returns></returns>
        public static string GetBundleHashKey(DataRow drBundle)
        {
            // Rows without a BIOSID are keyed by BundleID alone; otherwise by BIOSID and OS, for
            // example "0A1_W10", so bundles for the same hardware and OS fall in one group
            // whatever their BundleID.
            string strBundleCode1 = drBundle["BundleID"].ToString().Trim();
            string strBiosID = drBundle["BIOSID"].ToString().Trim();
            if (string.IsNullOrEmpty(strBiosID))
                return strBundleCode1;

            string strOS = drBundle["OS"].ToString().Trim();
            string strHashKey = strBiosID + "_" + strOS;

            return strHashKey;
        }

        /// <summary>
        /// Creates the supersede dictionary containing supersede information.
        /// </summary>
        /// <param name="componentList">The components.</param>
        /// <param name="repository">The repository.</param>
        /// <param name="dicDataRows">Optional dictionary that receives the data rows of the components.</param>
        /// <returns></returns>
        public static Dictionary<string, List<string>> CreateSupersedeDictionary(List<Component> componentList, Repository repository, Dictionary<string, DataRow> dicDataRows)
        {
            // Component ID string mapped to every hash key that describes its type, platforms,
            // devices and operating systems.
            Dictionary<string, List<string>> HashKeyListForDatarow = new Dictionary<string, List<string>>();
            
            Dictionary<string, List<string>> dicSupersedeInfo = new Dictionary<string, List<string>>();

            // generate a dictionary for hash key list
            foreach (Component component in componentList)
            {
                try
                {
                    // If an ID repeats, only the first component's key list is kept, and the
                    // second also gets a duplicate warning below.
                    if (!HashKeyListForDatarow.ContainsKey(component.ID.ToString()))
                    {
                        List<string> hashkeyList = GenerateHashKeyList(component);
                        HashKeyListForDatarow.Add(component.ID.ToString(), hashkeyList);
                    }

                    // for each component; create an empty list
                    if (!dicSupersedeInfo.ContainsKey(component.ID.ToString()))
                    {
                        dicSupersedeInfo.Add(component.ID.ToString(), new List<string>());
                        if (dicDataRows != null)
                        {
                            if (!dicDataRows.ContainsKey(component.ID.ToString()))
                            {
                                // Added only the first time an ID is seen, so a caller-supplied
                                // map that already holds the ID keeps its old row.
                                dicDataRows.Add(component.ID.ToString(), (DataRow)component);
                            }
                        }
                    }
                    else
                    {
                        RollingTrace.TraceWarning("Duplicate in dictionary.");
                    }
                }
                catch(Exception e)
                {
                    // A failure on one component is logged and the loop goes on, so that component
                    // may have no key list and the pairs that use it will throw later.
                    RollingTrace.TraceError(string.Format("DataRow name: {0}", component.GetDataRow()[0]));
                    RollingTrace.TraceError(e.ToString());
                }
            }

            // main logic for generating supersede dictionary
            for (int outer = 0; outer < componentList.Count; outer++)
            {
                Component baseInstance = componentList[outer];

                try
                {
                    // Each unordered pair is compared once; Supersede decides which way the link
                    // runs.
                    for (int inner = outer + 1; inner < componentList.Count; inner++)
                    {
                        Component comparisonInstance = componentList[inner];

                        // check baseInstance
                        Supersede(baseInstance, comparisonInstance, HashKeyListForDatarow, dicSupersedeInfo);

                    }
                }
                catch(Exception e)
                {
                    // An exception drops the remaining comparisons for this base component only.
                    RollingTrace.TraceError(string.Format("DataRow name: {0}", baseInstance.GetDataRow()[0]));
                    RollingTrace.TraceError(e.ToString());
                }
            }

            return dicSupersedeInfo;
        }

        /// <summary>
        /// Same as CreateSupersedeDictionary without filling a data row map.
        /// </summary>
        public static Dictionary<string, List<string>> CreateSupersedeDictionaryStringKey(List<Component> componentList, Repository repository)
        {
            Dictionary<string, List<string>> HashKeyListForDatarow = new Dictionary<string, List<string>>();

            Dictionary<string, List<string>> dicSupersedeInfo = new Dictionary<string, List<string>>();

            // generate a dictionary for hash key list
            foreach (Component component in componentList)
            {
                try
                {
                    if (!HashKeyListForDatarow.ContainsKey(component.ID.ToString()))
                    {
                        List<string> hashkeyList = GenerateHashKeyList(component);
                        HashKeyListForDatarow.Add(component.ID.ToString(), hashkeyList);
                    }

                    // for each component; create an empty list
                    if (!dicSupersedeInfo.ContainsKey(component.ID.ToString()))
                    {
                        dicSupersedeInfo.Add(component.ID.ToString(), new List<string>());
                    }
                    else
                    {
                        RollingTrace.TraceWarning("Duplicate in dictionary.");
                    }
                }
                catch (Exception e)
                {
                    RollingTrace.TraceError(string.Format("DataRow name: {0}", component.GetDataRow()[0]));
                    RollingTrace.TraceError(e.ToString());
                }
            }

            // main logic for generating supersede dictionary
            for (int outer = 0; outer < componentList.Count; outer++)
            {
                Component baseInstance = componentList[outer];

                try
                {
                    for (int inner = outer + 1; inner < componentList.Count; inner++)
                    {
                        Component comparisonInstance = componentList[inner];

                        // check baseInstance
                        Supersede(baseInstance, comparisonInstance, HashKeyListForDatarow, dicSupersedeInfo);
                    }
                }
                catch (Exception e)
                {
                    RollingTrace.TraceError(string.Format("DataRow name: {0}", baseInstance.GetDataRow()[0]));
                    RollingTrace.TraceError(e.ToString());
                }
            }

            return dicSupersedeInfo;
        }

        /// <summary>
        /// Records that the higher VendorVersion replaces the lower one, but only when the higher
        /// one's keys cover all of the lower one's; equal versions link nothing.
        /// </summary>
        private static void Supersede(Component currentComponent, Component comparisonComponent, Dictionary<string, List<string>> HashKeyListForDatarow, Dictionary<string, List<string>> supersedeInfoDictionary)
        {
            string currentVersion = currentComponent.GetDataRow()["VendorVersion"].ToString();

            string comparisonVersion = comparisonComponent.GetDataRow()["VendorVersion"].ToString();

            List<string> hashKeyListForCurrentComponent = HashKeyListForDatarow[currentComponent.ID.ToString()];

            List<string> hashKeyListForComparisonComponent = HashKeyListForDatarow[comparisonComponent.ID.ToString()];

            // Throws if either version value is null; DBNull gives an empty string, which compares
            // below any non-empty version.
            int versionComparisonIndex = VersionStringCompareTo(currentVersion, comparisonVersion);

            if (versionComparisonIndex > 0)
            {
                // current version is greater
                if (IsSubset(hashKeyListForCurrentComponent, hashKeyListForComparisonComponent))
                {
                    // and also have same hash key group (excluding version and releaseID)
                    supersedeInfoDictionary[currentComponent.ID.ToString()].Add(comparisonComponent.ID.ToString());
                }
            }
            else if (versionComparisonIndex < 0)
            {
                // comparison version is greater
                if (IsSubset(hashKeyListForComparisonComponent, hashKeyListForCurrentComponent))
                {
                    // and also have same hash key group (excluding version and releaseID)
                    supersedeInfoDictionary[comparisonComponent.ID.ToString()].Add(currentComponent.ID.ToString());
                }
            }

        }

        /// <summary>
        /// VersionStringCompareTo: this function compares the parameters with a prefrence for 
        /// strBaseVersion
        /// </summary>
        /// <param name="strBaseVersion">base version</param>
        /// <param name="strComparisonVersion">X version</param>
        public static int VersionStringCompareTo(string strBaseVersion, string strComparisonVersion)
        {
            // Splits on dots and hyphens, so "1.2-3" has the parts 1, 2 and 3.
            char[] versionDelimiters = new char[] { '.', '-' };
            // determines version of strBaseVersion
            string[] fragsBase = strBaseVersion.Split(versionDelimiters);

            // determine version of strcomparisonVersion
            string[] fragsComparison = strComparisonVersion.Split(versionDelimiters);

            // iterate and compare each section of a verison
            int max = Math.Max(fragsBase.Length, fragsComparison.Length);
            for (var i = 0; i < max; i++)
            {
                // 1. base version is fewer indecies in it - assums its shorter verison
                if (fragsBase.Length <= i)
                {

                    // A version that is a prefix of the other is lower: "1.2" against "1.2.0"
                    // gives -1, never 0.
                    return -1;
                }

                string baseest = fragsBase[i];

                // 2. base version has more
                if (fragsComparison.Length <= i)
                {
                    return 1;
                }

                string comparison = fragsComparison[i];

                // 3. Pad each set
                int count = Math.Max(baseest.Length, comparison.Length);
                if (baseest.Length < count)
                {
                    baseest = baseest.PadLeft(count, '0');
                }
                if (comparison.Length < count)
                {
                    comparison = comparison.PadLeft(count, '0');
                }

                // 4. Check if they are greater or lower
                int result = string.CompareOrdinal(baseest, comparison);

                if (result < 0)
                {
                    return -1;
                }
                else if (result > 0)
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// IsSubset: checks whether strLstLesser is subset of sltLstGreater
        /// </summary>
        /// <param name="strLstGreater">string list that contains greater elements</param>
        /// <param name="strLstLesser">second string list</param>
        /// <returns></returns>
        public static bool IsSubset(List<string> strLstGreater, List<string> strLstLesser)
        {
            // An empty lesser list is a subset of anything, and duplicates are not counted.
            bool bRslt = strLstLesser.All(strLstGreater.Contains);

            return bRslt;
        }

        /// <summary>
        /// IsSubset: checks whether drLstLesser is subset of drLstGreater based on strColumName
        /// </summary>
        /// <param name="drLstGreater">datarow list that contains greater elements</param>
        /// <param name="drLstLesser">datarow second list</param>
        /// <param name="strColumnName">column name</param>
        /// <returns></returns>
        public static bool IsSubset(List<DataRow> drLstGreater, List<DataRow> drLstLesser, string strColumnName)
        {
            List<string> strLstGreater = drLstGreater.Select(drOne => drOne[strColumnName].ToString().Trim()).ToList();

            List<string> strLstLesser = drLstLesser.Select(drTwo => drTwo[strColumnName].ToString().Trim()).ToList();

            return IsSubset(strLstGreater, strLstLesser);
        }

        /// <summary>
        /// Generates the list of hash keys for a component.
        /// </summary>
        /// <param name="component">The component.</param>
        public static List<string> GenerateHashKeyList(Component component)
        {
            // The first key is file type and type, e.g. "EXE_BIOS"; each platform, device and OS
            // row then branches every key so far.
            string strType = component.GetDataRow()["TypeCode"].ToString().Trim();

            string strFileType = component.GetDataRow()["FileTypeCode"].ToString().Trim();

            List<string> strHashList = new List<string>();

            List<string> output = strHashList;

            strHashList.Add(strFileType + "_" + strType);

            if (component.Platforms.Count > 0)
            {
                DataRow[] drPlatformArray = new DataRow[component.Platforms.Count];
                int index = 0;
                foreach (Platform platform in component.Platforms)
                {
                    drPlatformArray[index] = platform.GetDataRow();

                    index++;
                }

                // With two platforms and one key, the output has two keys; the lists multiply, so
                // the count is the product of the row counts.
                output = AppendDataRowHashValues(drPlatformArray, output, new string[] { "ReleaseID" });
            }

            if (component.Devices.Count > 0)
            {
                DataRow[] drDeviceArray = new DataRow[component.Devices.Count];
                int index = 0;
                foreach (Device device in component.Devices)
                {
                    drDeviceArray[index] = device.GetDataRow();

                    index++;
                }

                // Embedded and DeviceName are left out, so devices that differ only in those
                // fields give the same key.
                output = AppendDataRowHashValues(drDeviceArray, output, new string[] { "Embedded", "DeviceName"});
            }

            if (component.OperatingSystems.Count > 0)
            {
                DataRow[] drOperatingSystemArray = new DataRow[component.OperatingSystems.Count];
                int index = 0;
                foreach (OperatingSystemData os in component.OperatingSystems)
                {
                    drOperatingSystemArray[index] = os.GetDataRow();
                    index++;
                }

                // ReleaseID and OSDescription are left out, so OS rows that differ only in those
                // fields give the same key.
                output = AppendDataRowHashValues(drOperatingSystemArray, output, new string[] { "ReleaseID", "OSDescription" });
            }

            return output;
        }

        /// <summary>
        /// Appends the data row hash values to old hash value.
        /// </summary>
        /// <param name="drArrData">The dr arr data.</param>
        /// <param name="strLstHashValues">The string LST hash values.</param>
        /// <param name="strArrExemptColumnNames">Name of the string arr exempt column.</param>
        /// <returns></returns>
        private static List<string> AppendDataRowHashValues(DataRow[] drArrData, List<string> strLstHashValues, params string[] strArrExemptColumnNames)
        {
            // An empty array keeps the old keys, whereas a non-empty one replaces them with the
            // extended keys.
            if (drArrData.Length == 0)
            {
                return strLstHashValues;
            }
            List<string> strLstHashKeys = new List<string>();
            foreach (DataRow dr in drArrData)
            {
                // Goes backward over the old keys, so for each row the new keys come in reverse
                // order; order does not matter to IsSubset.
                int index = strLstHashValues.Count - 1;
                while (index >= 0)
                {
                    string strOldHashKey = strLstHashValues[index];
                    string strNewHashKey = strOldHashKey + "_" + MakeHashKey(dr, strArrExemptColumnNames);
                    strLstHashKeys.Add(strNewHashKey);
                    index--;
                }
            }
            return strLstHashKeys;
        }

        /// <summary>
        /// Makes the hash key.
        /// </summary>
        /// <param name="drData">The dr data.</param>
        /// <param name="strArrExemptColumnNames">Name of the string arr exempt column.</param>
        /// <returns></returns>
        public static string MakeHashKey(DataRow drData, params string[] strArrExemptColumnNames)
        {
            // Values are joined with no separator, so "1" and "23" match "12" and "3"; columns
            // follow the table's order.
            string strHashKey = "";
            foreach (DataColumn dcOne in drData.Table.Columns)
            {
                bool bExempt = false;
                foreach (string strExemptColumnName in strArrExemptColumnNames)
                {
                    // Exempt names are matched with trimming and without case.
                    if (dcOne.ColumnName.Trim().ToLower().Equals(strExemptColumnName.Trim().ToLower()))
                    {
                        bExempt = true;
                        break;
                    }
                }
                if (!bExempt)
                {
                    strHashKey += drData[dcOne.ColumnName].ToString().Trim();
                }
            }
            return strHashKey;
        }
    }
}
