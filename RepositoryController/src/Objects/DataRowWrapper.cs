/*
 * Abstract base for objects backed by one DataRow, giving string access to its columns and a way
 * to drop the row. Subclasses supply DoInvalidate, which Invalidate calls after clearing the row
 * so that they can reset their own state.
 */
using System.Data;
using System;

namespace RepositoryController.Objects
{

    public abstract class DataRowWrapper
    {
        private DataRow m_drDataRow;

        public Repository Repository { get; set; }

        // State
        protected abstract void DoInvalidate();

        public DataRowWrapper()
        {
            SetDataRow(null);
        }

        public DataRowWrapper(DataRow drRow)
        {
            if (drRow == null) throw new ArgumentNullException("drRow");
            SetDataRow(drRow);
        }

        public DataRow GetDataRow()
        {
            return m_drDataRow;
        }
        public string GetDataRowProperty(string strPropertyName)
        {
            string strResult = null;

            try
            {
                // The result is null when no row is set or when the lookup throws, for example for
                // a column the table lacks. A DBNull value is not null here, so it comes back as
                // an empty string.
                if (this.m_drDataRow != null && m_drDataRow[strPropertyName] != null)
                {
                    strResult = this.m_drDataRow[strPropertyName].ToString();
                }
            }
            catch (Exception) 
            {
                strResult = null;
            }
            return strResult;
        }
        public void SetDataRowProperty(string strPropertyName, string strValue)
        {
            // A row must be set first; with none, the indexer access throws.
            m_drDataRow[strPropertyName] = strValue;
        }
        public void SetDataRow(DataRow drRow)
        {
            m_drDataRow = drRow;
        }

        public void Invalidate() 
        {
            m_drDataRow = null;
            DoInvalidate();
        }


    }
}
