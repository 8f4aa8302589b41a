/*
 * Holds fixed component codes for catalog data and counts a component table's rows. The enterprise
 * codes feed GetEnterpriseFileTypes. CalculateNumComponents looks a table up by name in a caller's
 * DataSet.
 */
using System.Collections;
using System.Data;

namespace Utilities.BRIVOVO
{
    public static class BRIVOVOComponents
    {
        public static string EnterpriseLinux
        {
            get
            {
                return "LLXP";
            }
        }

        public static string EnterpriseWindows
        {
            get
            {
                return "LWXP";
            }
        }

        public static string ClientBIOS
        {
            get
            {
                return "BEW";
            }
        }

        public static string AnyOS
        {
            get
            {
                return "ANY";
            }
        }

        public static string ServerMCP
        {
            get
            {
                // One comma-separated string of fifteen codes, not a list, so a caller must split
                // it to test single codes.
                return "MCP,BEL,CR,DVD1,EISO,FET,GZ,MSIE,PDF,RC,RPM,RPSC,SAE,SEZ,ZP";
            }
        }

        /// <summary>
        /// Builds a new ArrayList on each call, holding the Linux code and then the Windows code,
        /// so a caller may change its copy freely.
        /// </summary>
        public static ArrayList GetEnterpriseFileTypes()
        {
            ArrayList arLstTypes = new ArrayList();
            arLstTypes.Add(EnterpriseLinux);
            arLstTypes.Add(EnterpriseWindows);

            return arLstTypes;
        }

        /// <summary>
        /// Calculates the number of components from the component table name.
        /// </summary>
        /// <param name="strTableName">table name</param>
        /// <param name="dsData">catalog dataset</param>
        /// <returns>integer number of components</returns>
        public static int CalculateNumComponents(string strTableName, DataSet dsData)
        {
            // A table name absent from the set counts as zero rows rather than throwing. The same
            // holds for an empty set.
            if (!dsData.Tables.Contains(strTableName))
            {
                return 0;
            }

            DataTable componentTable = dsData.Tables[strTableName];

            return componentTable.Rows.Count;
        }
    }
}
