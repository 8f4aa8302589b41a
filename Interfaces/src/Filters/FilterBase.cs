/*
 * Subclasses filter a single DataTable and return nothing.
 */
using System.Data;
namespace Interfaces.Filters
{
    public abstract class FilterBase
    {
        public abstract void Filter(DataTable dtData);
    }
}
