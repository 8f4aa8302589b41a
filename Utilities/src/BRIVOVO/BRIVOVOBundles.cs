using System.Data;

namespace Utilities.BRIVOVO
{
    /// <summary>
    /// Fixed bundle names and the dataset table name used to count bundles in a catalog.
    /// </summary>
    public static class BRIVOVOBundles
    {
        public static string WindowsBundle
        {
            get
            {
                return "Windows";
            }
        }

        public static string LinuxBundle
        {
            get
            {
                return "Linux";
            }
        }

        public static string NoneBundle
        {
            get
            {
                // The same string as BRIVOVOComponents.AnyOS.
                return "ANY";
            }
        }

        public static string BundleTableName
        {
            get
            {
                return "Bundles";
            }
        }

        /// <summary>
        /// Calculates the number of bundles from the bundle table name.
        /// </summary>
        /// <param name="strTableName">table name</param>
        /// <param name="dsData">catalog dataset</param>
        /// <returns>integer number of bundles</returns>
        public static int CalculateNumBundles(string strTableName, DataSet dsData)
        {
            if (!dsData.Tables.Contains(strTableName))
            {
                return 0;
            }

            DataTable bundleTable = dsData.Tables[strTableName];

            return bundleTable.Rows.Count;
        }
    }
}
