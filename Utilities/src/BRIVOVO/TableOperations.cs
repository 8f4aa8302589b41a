using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace Utilities.BRIVOVO
{
    /// <summary>
    /// Row and table helpers for the repository DataSet: setting row values, merging size tables
    /// and searching rows.
    /// </summary>
    public static class TableOperations
    {
        /// <summary>
        /// Sets a value in the row, adding the column to the row's table when it has none by that
        /// name.
        /// </summary>
        public static void AddValueToDataRow(ref DataRow drRow, string strColumnName, string strValue)
        {
            if (!drRow.Table.Columns.Contains(strColumnName))
            {
                drRow.Table.Columns.Add(strColumnName);
            }
            drRow[strColumnName] = strValue;
        }

        public static DataTable Append(DataTable dtTable, DataTable dtRowsToAppend)
        {
            return Append(dtTable, dtRowsToAppend, false);
        }

        /// <summary>
        /// A copy of dtTable with the rows of dtRowsToAppend merged in. Rows with the same key as
        /// an existing row replace its values unless bPreserveChanges is set.
        /// </summary>
        public static DataTable Append(DataTable dtTable, DataTable dtRowsToAppend, bool bPreserveChanges)
        {
            DataTable dtResult = dtTable.Copy();
            if (dtRowsToAppend != null)
            {
                dtResult.Merge(dtRowsToAppend, bPreserveChanges, MissingSchemaAction.Add);
            }
            return dtResult;
        }

        /// <summary>
        /// The rows in which any of the named columns matches the search pattern, case-insensitive
        /// ("a|b" matches either).
        /// </summary>
        public static List<DataRow> Search(string strSearchString, DataRow[] arrRows, List<string> lstColumnNames)
        {
            List<DataRow> lstResult = new List<DataRow>();
            foreach (DataRow drRow in arrRows)
            {
                if (SearchDataRow(strSearchString, drRow, lstColumnNames))
                {
                    lstResult.Add(drRow);
                }
            }
            return lstResult;
        }

        public static bool SearchDataRow(string strSearchString, DataRow drRow, List<string> lstColumnNames)
        {
            foreach (string strColumn in lstColumnNames)
            {
                if (drRow.Table.Columns.Contains(strColumn)
                    && Regex.IsMatch(drRow[strColumn].ToString(), strSearchString, RegexOptions.IgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
