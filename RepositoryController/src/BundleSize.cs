using System;
using System.Data;
using Utilities;
using RollingLog;
using Interfaces.Applications.Objects;

namespace RepositoryController
{
    /// <summary>
    /// Totals the component sizes of each bundle. A negative total carries the error value of the
    /// first failed component, and zero means a component had zero size.
    /// </summary>
    internal class BundleSize
    {
        private DataTable m_dtBundleSize = new DataTable();
        private DataTable m_dtComponentSizes;

        public BundleSize(DataTable dtComponentSizes)
        {
            this.m_dtComponentSizes = dtComponentSizes;

            //create a new table which will hold the bundles and their corresponding size totals ...
            m_dtBundleSize.TableName = "BundleSizes";
            // The table has no "ID" column, so the key array holds null.
            m_dtBundleSize.Columns.Add("BundleID", typeof(string));
            m_dtBundleSize.Columns.Add("bytes", typeof(Int64));
            m_dtBundleSize.Columns.Add("empty", typeof(bool));
            DataColumn[] arrayCols = new DataColumn[1];
            arrayCols[0] = m_dtBundleSize.Columns["ID"];
            m_dtBundleSize.PrimaryKey = arrayCols;
        }

        /// <param name="dtBundles">contains row for each bundle</param>
        /// <param name="dtBundleContents">contains row for each file in a bundle. Each bundle may have multiple rows with same bundle ID</param>
        public DataTable GetBundleSizes(DataTable dtBundles, DataTable dtBundleContents)
        {
            // Every call appends rows to the same table, so calling it twice adds each bundle
            // again.
            foreach (DataRow drBundle in dtBundles.Rows) //loop through the bundles
            {
                // Single quotes are doubled so that IDs containing an apostrophe still form a
                // valid Select filter.
                DataRow[] bundleContents = dtBundleContents.Select("BundleID='" + drBundle["BundleID"].ToString().Replace("'", "''") + "'");
                Int64 nextSize = 0;
                DataRow drBundleSize = m_dtBundleSize.NewRow();
                drBundleSize["BundleID"] = drBundle["BundleID"];
                foreach (DataRow drComponent in bundleContents) //loop through the components in the bundle
                {
                    // When no size table was given, every bundle keeps a total of 0.
                    if (m_dtComponentSizes != null)
                    {
                        // Only the first matching row is used if a file name appears more than
                        // once.
                        DataRow[] drSize = m_dtComponentSizes.Select("filename = '" + drComponent["FileName"].ToString().Replace("'", "''") + "'");
                        if (drSize.Length > 0)
                        {
                            if ((Int64)drSize[0]["bytes"] > 0)
                            {
                                nextSize += (Int64)drSize[0]["bytes"];
                            }
                            else if ((Int64)drSize[0]["bytes"] < 0)
                            {
                                //override with the error value
                                nextSize = (Int64)drSize[0]["bytes"];
                                // A negative size replaces the running total and stops the loop,
                                // so one bad file marks the whole bundle. For example, sizes 100
                                // and -2 give -2, not 98.
                                break;
                            }
                            else
                            {
                                //size was zero
                                nextSize = 0;
                                // A zero size also resets the total and stops, so sizes 100 and 0
                                // give 0.
                                break;
                            }
                        }
                        else
                        {
                            // -1 means the file has no row in the size table at all.
                            nextSize = -1;
                            break;  //break out of the loop if we can't find the component
                        }
                    }
                }
                drBundleSize["bytes"] = nextSize;

                // An empty bundle and a bundle containing a zero-size file both get 0 bytes; this
                // flag is what tells them apart.
                if (bundleContents.Length == 0)
                {
                    drBundleSize["empty"] = true;
                }
                else
                {
                    drBundleSize["empty"] = false;
                }

                
                m_dtBundleSize.Rows.Add(drBundleSize);
            }

            return m_dtBundleSize;
        }
    }
}
