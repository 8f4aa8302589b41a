using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities.BRIVOVO;

namespace RepositoryController
{
    /// <summary>
    /// DataSet and list helpers shared by the repository objects, receivers and commands.
    /// </summary>
    internal static class RepositoryControllerUtilities
    {
        /// <summary>
        /// A new DataSet with the rows of both, each table holding every distinct row once. Both
        /// are expected to have no primary keys.
        /// </summary>
        public static DataSet MergeRepoDataSets(DataSet dsData, DataSet dsDataToMerge)
        {
            DataSet dsResult = dsData.Copy();
            dsResult.Merge(dsDataToMerge, false, MissingSchemaAction.Add);
            foreach (DataTable table in dsResult.Tables)
            {
                HashSet<string> setRows = new HashSet<string>();
                foreach (DataRow row in table.Rows.Cast<DataRow>().ToList())
                {
                    if (!setRows.Add(string.Join("\u0001", row.ItemArray)))
                    {
                        table.Rows.Remove(row);
                    }
                }
            }
            return dsResult;
        }

        public static DataSet CreateNewEmptyRepositoryDataSet(string strName)
        {
            return CreateNewEmptyRepositoryDataSet(strName, Guid.NewGuid());
        }

        /// <summary>
        /// A repository DataSet with every repository table, empty but for the catalog row naming
        /// the repository and its id.
        /// </summary>
        public static DataSet CreateNewEmptyRepositoryDataSet(string strName, Guid guidRepositoryId)
        {
            DataSet dsData = new DataSet();
            BRIVOVOTableRelations.AddDefaultComponentTablesToDataSet(BRIVOVOTableRelations.FileInfoTableName, ref dsData);
            BRIVOVOTableRelations.AddDefaultBundleTablesToDataSet(ref dsData);
            BRIVOVOTableRelations.AddMissingTables(dsData, BRIVOVOTableRelations.InvColTableName);
            BRIVOVOUtilities.SetCatalogName(strName, dsData);
            DataRow drCatalog = dsData.Tables[BRIVOVOTableRelations.CatalogInfoTableName].Rows[0];
            drCatalog["ReleaseID"] = guidRepositoryId.ToString();
            drCatalog["DateTime"] = BRIVOVOUtilities.GetBrivovoFormattedCurrentTime();
            return dsData;
        }

        /// <summary>
        /// Whether no bundle of the repository has the given id.
        /// </summary>
        public static bool IsIDUnique(string strID, Repository repository)
        {
            return repository.Bundles.All(bundle => bundle.ID != strID);
        }

        /// <summary>
        /// The components of the bundles, each once, in the order first met.
        /// </summary>
        public static List<IComponent> BundlesListToComponentList(List<IBundle> lstBundles)
        {
            return lstBundles.Cast<Bundle>().SelectMany(bundle => bundle.Components).Distinct().ToList();
        }
    }
}
