/*
 * Describes a repository's name, locations and identity, and exposes bundle and component sizes as
 * DataTables; the two methods take a component-size table to merge in or to rebuild the bundle
 * sizes from.
 */
using System;
using Interfaces.Filters;
using System.Data;

namespace Interfaces.Applications.Objects
{
    public interface IRepository
    {
        String Name { get; set; }
        String BaseLocation { get; set; }
        String DateTime { get; }
        String ID { get; }
        String Location { get; set; }
        String Description { get; set; }
        bool NewRepo { get; set; }
        DataTable BundleSizeTable { get; }
        DataTable ComponentSizeTable { get; }
        DataTable FilesMissingSizes { get; }

        void MergeComponentSizeTable(DataTable dtCompisizes);
        void RegnerateBundleSizes(DataTable dtComponentSizes);
    }
}
