/*
 * Subclasses filter the named table of a DataSet and return nothing.
 */
using System.Data;

namespace Interfaces.Filters
{
    public abstract class DataSetFilterBase
    {
        public abstract void Filter(DataSet dsData, string strTableName);
    }
}
