using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using Interfaces.Applications.Objects;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities.BRIVOVO;
using RollingLog;
using Utilities;

namespace RepositoryController.Objects
{
    /// <summary>
    /// Holds a catalog in one of two modes: when repoIdSet is true every read and write goes to the
    /// data service, otherwise everything lives in m_dsData and the typed dictionaries built from
    /// it. Most members branch on repoIdSet first, so a new member needs both paths.
    /// </summary>
    public sealed class Repository : IRepository
    {
        /// <summary>
        /// The repository type to indicate it an empty repository
        /// </summary>
        public const short EMPTY_REPOTYPE = 0;

        /// <summary>
        /// The repository type OME
        /// </summary>
        public const short OME_REPOTYPE = 1;

        /// <summary>
        /// The repository type vCenter
        /// </summary>
        public const short VCENTER_REPOTYPE = 2;

        /// <summary>
        /// The file representing the refresh information metadata
        /// </summary>
        public const string REFRESHFILE = "Refreshinfo.bin";

        /// <summary>
        /// Whether or not this object was created new this session - ie, has it been serialized or not
        /// </summary>
        private bool newRepo;

        /// <summary>
        /// The id of a repository as retrieved from the data api
        /// </summary>
        internal Guid repositoryApiId;
        /// <summary>
        /// Set only by SetDataServiceRepository, and only after the service returns a repository
        /// for the id. It is never cleared, so once a repository is bound to the service it stays
        /// bound.
        /// </summary>
        private bool repoIdSet;
        internal List<Guid> componentIds;
        private List<global::RMDataServiceLibrary.DataServiceAPIDataObjects.BundleApiData> bundleApiDatas;
        internal List<global::RMDataServiceLibrary.DataServiceAPIDataObjects.ComponentApiData> componentApiDatas;
        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        internal int currCompIndex;

        private RepositoryRefreshInfo repoInfo;

        /// <summary>
        /// Dictionary of bundle repo objects.
        /// </summary>
        private Dictionary<string, BundleImpl> m_dicBundles;

        /// <summary>
        /// Dictionary of component repo objects.
        /// </summary>
        private Dictionary<string, Component> m_dicComponents;

        /// <summary>
        /// Dictionary of platform repo objects.
        /// </summary>
        private Dictionary<string, Platform> m_dicPlatforms;

        /// <summary>
        /// Dictionary of device repo objects.
        /// </summary>
        private Dictionary<string, Device> m_dicDevices;

        /// <summary>
        /// Dictionary of operating system repo objects.
        /// </summary>
        private Dictionary<string, OperatingSystemData> m_dicOperatingSystems;

        /// <summary>
        /// Dictionary of InventoryCollector components in this Repository.
        /// </summary>
        private Dictionary<string, InventoryComponent> m_dicInventoryCollectorData;

        /// <summary>
        /// THE DataSet holding all the data of this Repository object.
        /// </summary>
        private DataSet m_dsData;

        /// <summary>
        /// The data service used to access repositories held in the database.
        /// </summary>
        internal DataServiceApi dataServiceApi;

        /// <summary>
        /// Information about the contents of this repository that is downloaded from the internet
        /// </summary>
        public RepositoryRefreshInfo RefreshInfo
        {
            get { return repoInfo; }
            set { repoInfo = value; }
        }

        /// <summary>
        /// The Bundles in this Repository.
        /// </summary>
        public ICollection<IBundle> Bundles
        {
            get
            {
                // Returns a read-only snapshot, so bundles added to the dictionary afterwards do
                // not appear in a list already handed out.
                return ConvertKeysToInterfaceList<IBundle, BundleImpl>(BundleDict.Values);
            }
        }

        /// <summary>
        /// Whether or not the object was serialized to a file at creation time
        /// </summary>
        public bool NewRepo
        {
            get { return newRepo; }
            set { newRepo = value; }
        }

        /// <summary>
        /// Casts each value to the interface type and wraps the result read-only. Callers cannot
        /// add to or remove from the repository through the returned list.
        /// </summary>
        private IList<T> ConvertKeysToInterfaceList<T, U>(ICollection<U> collection) where U : T
        {
            var list = collection.Select(current => (T)current).ToList();
            return list.AsReadOnly();
        }

        private void GetInvCollectors()
        {
            // Only the data-service path fills this dictionary here. Entries are keyed by OS code,
            // so a second collector with the same OS code is dropped silently.
            List<global::RMDataServiceLibrary.DataServiceAPIDataObjects.InvComponentApiData> LSitem = dataServiceApi.GetInvComponent(repositoryApiId);

            foreach (var item in LSitem)
            {
                if (!m_dicInventoryCollectorData.ContainsKey(item.OsCode))
                {
                    InventoryComponent newLogicComp = new InventoryComponent(item);
                    newLogicComp.Repository = this;
                    m_dicInventoryCollectorData.Add(item.OsCode, newLogicComp);

                }
            }
        }


        public ICollection<IInventoryComponent> InventoryCollectorEntries
        {
            get
            {
                // Loading is lazy and keyed on an empty dictionary. A repository with no
                // collectors asks the service again on every read, and a DataSet-mode repository
                // (repoIdSet false) calls the service with whatever repositoryApiId holds.
                if (m_dicInventoryCollectorData.Count == 0)
                {
                    GetInvCollectors();
                }
                return ConvertKeysToInterfaceList<IInventoryComponent, InventoryComponent>(m_dicInventoryCollectorData.Values);
            }

        }

        /// <summary>
        /// The components in this Repository.
        /// </summary>
        public ICollection<IComponent> Components
        {
            get
            {
                return ConvertKeysToInterfaceList<IComponent, Component>(ComponentDict.Values);
            }

        }

        /// <summary>
        /// The Platforms in this repository.
        /// </summary>
        public ICollection<IPlatform> Platforms
        {
            get
            {
                return ConvertKeysToInterfaceList<IPlatform, Platform>(m_dicPlatforms.Values);
            }
        }

        /// <summary>
        /// The Devices in this repository
        /// </summary>
        public ICollection<IDevice> Devices
        {
            get
            {
                return ConvertKeysToInterfaceList<IDevice, Device>(m_dicDevices.Values);
            }
        }

        /// <summary>
        /// The OperatingSystems in this repository
        /// </summary>
        public ICollection<IOperatingSystem> OperatingSystems
        {
            get
            {
                // Same lazy rule as the inventory collectors: an empty OS dictionary triggers a
                // service load on each access.
                if (m_dicOperatingSystems.Count <= 0)
                    LoadOperatingSystems();
                return ConvertKeysToInterfaceList<IOperatingSystem, OperatingSystemData>(m_dicOperatingSystems.Values);
            }
        }

        /// <summary>
        /// The table containing size information about all the bundles in this repo.
        /// </summary>
        public DataTable BundleSizeTable
        {
            get
            {
                DataSet ds = GetData();
                if (ds != null)
                {
                    return ds.Tables["BundleSizes"];
                }
                return null;
            }
        }

        /// <summary>
        /// The table containing size information about all the components in this repo.
        /// </summary>
        public DataTable ComponentSizeTable
        {
            get
            {
                DataSet ds = GetData();
                if (ds == null)
                    return null;
                return ds.Tables["ComponentSizes"];
            }
        }

        /// <summary>
        /// A table containing all of the missing sizes entries for components in the repository.
        /// </summary>
        public DataTable FilesMissingSizes
        {
            get
            {
                DataSet ds = GetData();
                if (ds == null)
                {
                    return null;
                }
                DataTable dtSizes = ds.Tables["ComponentSizes"];
                // Clone copies only the schema, so dtFiles starts empty but has every column of
                // the file table. Only Filename and SubFilelibDir are filled on the rows added
                // below.
                DataTable dtFiles = ds.Tables[BRIVOVOTableRelations.FileInfoTableName].Clone();
                foreach (DataRow drFile in ds.Tables[BRIVOVOTableRelations.FileInfoTableName].Rows)
                {
                    // Filenames are concatenated into the filter, so a name that contains a single
                    // quote breaks the Select expression.
                    var rows = dtSizes == null ? new DataRow[0] : dtSizes.Select("filename = '" + drFile["Filename"] + "'");
                    // A file counts as missing a size when it has no size row or when its first
                    // size row holds -1. The cast needs the bytes column to hold a long.
                    if (rows.Length == 0 || (long)rows[0]["bytes"] == -1)
                    {//no size for this file
                        DataRow drNewFile = dtFiles.NewRow();
                        drNewFile["Filename"] = drFile["Filename"].ToString();
                        drNewFile["SubFilelibDir"] = drFile["SubFilelibDir"].ToString();

                        dtFiles.Rows.Add(drNewFile);
                    }
                }

                return dtFiles;
            }
        }

        /// <summary>
        /// Regenerate the table containing size information about all the bundles in this repo.
        /// </summary>
        /// <param name="dtComponentSizes">The tabel containing size information about all the components in this repo.</param>
        public void RegnerateBundleSizes(DataTable dtComponentSizes)
        {
            DataSet ds = GetData();
            if (ds == null)
                return;
            // Sizes are always computed again from the bundle and bundle-contents tables, never
            // patched, so the result follows the component sizes passed in.
            BundleSize bundleSize = new BundleSize(dtComponentSizes);

            DataTable dtSizes = bundleSize.GetBundleSizes(ds.Tables[BRIVOVOTableRelations.BundlesTableName],
                                                          ds.Tables[BRIVOVOTableRelations.BundleContentsTableName]);

            // Remove the current bundle size table
            DataTable dtCurrentSizes = ds.Tables["BundleSizes"];
            if (dtCurrentSizes != null)
            {
                // The old table has to be removed first because a DataSet cannot hold two tables
                // with the same name. It is assumed the new table is named BundleSizes as well.
                ds.Tables.Remove(dtCurrentSizes);
            }

            ds.Tables.Add(dtSizes);
        }

        /// <summary>
        /// Add the given component size table to the DataSet holding the BRIVOVO.
        /// In the process remove the old component sizes table.
        /// </summary>
        /// <param name="dtCompSizes">The DataTable to add.</param>
        public void MergeComponentSizeTable(DataTable dtCompSizes)
        {
            DataSet ds = GetData();
            if (ds == null)
            {
                return;
            }

            DataTable dtComponentSizesTable = ds.Tables["ComponentSizes"];

            if (dtComponentSizesTable != null)
            {
                // The table leaves the DataSet before its rows are pruned, so the merged result
                // can be added back under the same name.
                ds.Tables.Remove(dtComponentSizesTable);
                // Remove entries in the local table that indicate that the remote file size was -1
                DataRow[] minusOneRemoteByteEntries = dtComponentSizesTable.Select("bytes='-1'");
                foreach (var minusOneRemoteByteEntry in minusOneRemoteByteEntries)
                {
                    dtComponentSizesTable.Rows.Remove(minusOneRemoteByteEntry);
                }
                // The third argument is false here, while MergeBundleSizeTable uses the
                // two-argument form of Append.
                DataTable dtSizes = TableOperations.Append(dtComponentSizesTable, dtCompSizes, false);

                // Add new column size table.
                ds.Tables.Add(dtSizes);
            }
            else
            {
                // With no existing table the caller's table is added directly, so it becomes owned
                // by this DataSet and can no longer be added to another one.
                ds.Tables.Add(dtCompSizes);
            }
        }

        /// <summary>
        /// Merge a new bundle size table with the old.
        /// </summary>
        /// <param name="dtBundleSizes">The DataTable containing the new bundle sizes.</param>
        public void MergeBundleSizeTable(DataTable dtBundleSizes)
        {
            DataSet ds = GetData();
            if (ds == null)
            {
                return;
            }
            DataTable dtSizes = ds.Tables["BundleSizes"];
            if (dtSizes != null)
            {
                ds.Tables.Remove(dtSizes);
                DataTable dtNewSizes = TableOperations.Append(dtSizes, dtBundleSizes);
                ds.Tables.Add(dtNewSizes);
            }
            else
            {
                ds.Tables.Add(dtBundleSizes);
            }
        }

        /// <summary>
        /// Called by the UI when two bundle components are to be ordered in an attempt to satisfy component dependencies.
        /// </summary>
        /// <param name="bundle">The bundle to order</param>
        /// <returns>A value indicating success.</returns>
        public bool OrderBundleContents(Bundle bundle)
        {
            try
            {
                // Returns true straight away without reordering anything, so the catch below is
                // never reached.
                return true;
            }
            catch (Exception exc)
            {
                RollingLog.RollingTrace.TraceError("Exception in odering bundle components: " + exc.Message);
            }
            return false;
        }

        /// <summary>
        /// Default Constructor
        /// Creates a new repository in the data service.
        /// </summary>
        public Repository()
        {
            // This Guid is replaced at once by the id that CreateRepositoryInDb gets from the
            // service.
            repositoryApiId = Guid.NewGuid();
            CreateRepositoryInDb();
            SetDataServiceRepository(repositoryApiId);
        }

        /// <summary>
        /// Another Constructor
        /// </summary>
        public Repository(Guid repositoryId)
        {
            // If the service has no repository with this id, repoIdSet stays false and the
            // dictionaries stay null, so most members will then fail.
            SetDataServiceRepository(repositoryId);
        }

        /// <summary>
        /// Another Constructor
        /// </summary>
        /// <param name="dsData">The DataSet to initialize repository with.</param>
        public Repository(DataSet dsData)
        {
            InitRepo(dsData);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="copy">The repository to copy.</param>
        public Repository(Repository copy)
        {
            // Works on a deep DataSet copy, so the two repositories share no rows. Copying a
            // service-bound repository gives GetDataSetCopy a null DataSet, and the copy ends up
            // with no data.
            InitRepo(copy.GetDataSetCopy());
        }

        /// <summary>
        /// Keys are built as the primary-key values each followed by "_". This lookup only matches
        /// when Component.PrimaryKeys is the filename alone; in service mode the keys are component
        /// ids, so the components are searched by file name instead.
        /// </summary>
        public Component FindComponentByFilename(string strName)
        {
            Component foundComponent;
            if (repoIdSet)
            {
                return ComponentDict.Values.FirstOrDefault(c => c.FileName == strName);
            }
            ComponentDict.TryGetValue(strName + "_", out foundComponent);
            return foundComponent;
        }

        /// <summary>
        /// Imports the given component into this repository.
        /// </summary>
        /// <param name="componentToImport">The component to import.</param>
        public bool ImportComponent(Component componentToImport)
        {
            Guid newCompId;
            if (repoIdSet)
            {
                // The copy is done on the service side. An empty Guid means it failed, and nothing
                // is then added to the local dictionary.
                newCompId = dataServiceApi.CopyComponentAlt(componentToImport.Repository.repositoryApiId, repositoryApiId,
                    componentToImport.ID);
                if (newCompId == Guid.Empty)
                {
                    RollingTrace.TraceError("Error importing component to repository: " + componentToImport.FileName);
                    return false;
                }
                CreateComponent(repositoryApiId, newCompId, dataServiceApi.GetComponent(repositoryApiId, newCompId));
                return true;
            }
            bool bImported = false;
            if (componentToImport != null)
            {
                DataRow drComponent = componentToImport.GetDataRow();
                // The key is built before the null check; BuildDictionaryKeyFromPrimaryKeys
                // returns an empty string for a null row, so this does not throw.
                string strKey = BuildDictionaryKeyFromPrimaryKeys(Component.PrimaryKeys, drComponent);
                if (drComponent != null)
                {
                    // A component that is already present is not imported again but still reports
                    // success.
                    if (!ComponentDict.ContainsKey(strKey))
                    {
                        DataSet dsCompDataSet = drComponent.Table.DataSet;

                        // The source DataSet's keys are removed so the deep copy and merge can
                        // hold rows that would otherwise clash. They are put back further down.
                        BRIVOVOTableRelations.RemoveAllPrimaryKeys(ref dsCompDataSet);
                        string strHash = componentToImport.FileName;

                        DataSet dsWorkingCopy = BRIVOVOTableRelations.GenerateDeepComponentCopy(strHash, dsCompDataSet);

                        // then, special case code for adding component sizes

                        // first create a new table to hold the sizes.
                        if (dsCompDataSet.Tables.Contains("ComponentSizes"))
                        {
                            var sizes = dsCompDataSet.Tables["ComponentSizes"].Clone();
                            var sizeRows = dsCompDataSet.Tables["ComponentSizes"].Select(string.Format("filename = '{0}'",
                                                                                                       componentToImport.FileName));
                            // Exactly one size row is carried over. With none or several, the
                            // table is added empty.
                            if (sizeRows.Length == 1)   // there should be only one entry per component
                            {
                                sizes.ImportRow(sizeRows[0]);
                            }
                            dsWorkingCopy.Tables.Add(sizes);
                        }

                        DataSet dsCurData = GetData();
                        if (dsCurData == null)
                        {
                            return false;
                        }
                        // The current data also loses its keys for the merge. SetData adds default
                        // keys to the merged result.
                        BRIVOVOTableRelations.RemoveAllPrimaryKeys(ref dsCurData);

                        DataSet dsNewData = RepositoryControllerUtilities.MergeRepoDataSets(dsCurData, dsWorkingCopy);

                        SetData(dsNewData);

                        // Keys go back on the source DataSet, which still belongs to the
                        // component's repository. dsCurData has been disposed by SetData at this
                        // point, so only the source call has a lasting effect.
                        BRIVOVOTableRelations.AddDefaultPrimaryKeysToDataSet(ref dsCompDataSet);
                        BRIVOVOTableRelations.AddDefaultPrimaryKeysToDataSet(ref dsCurData);
                        dsWorkingCopy.Dispose();
                    }
                    bImported = true;
                }
            }
            return bImported;
        }

        /// <summary>
        /// Copy the given Inventory Component from another repository, and add it to this repository.
        /// </summary>
        /// <param name="invCom">The InventoryComponent to be imported</param>
        public void UpdateInventoryComponent(InventoryComponent invCom)
        {

            // The copy is made on the service side. Only the returned copy goes into the
            // dictionary, and an existing collector with the same OS code is kept instead.
            InvComponentApiData LOinvd = dataServiceApi.CopyInvComponent(invCom.Repository.repositoryApiId, this.repositoryApiId, invCom.Id);

            InventoryComponent newLogicComp = new InventoryComponent(LOinvd);
            newLogicComp.Repository = this;
            if (!m_dicInventoryCollectorData.ContainsKey(newLogicComp.OSCode))
            {
                m_dicInventoryCollectorData.Add(newLogicComp.OSCode, newLogicComp);
            }
            newLogicComp.Repository = this;


        }

        /// <summary>
        /// Imports the given bundle into this repository.
        /// </summary>
        /// <param name="bundleToImport"></param>
        /// <returns></returns>
        public bool ImportBundle(Bundle bundleToImport)
        {
            return ImportBundle(bundleToImport, false);
        }

        /// <summary>
        /// Imports the given bundle into this repository.
        /// </summary>
        /// <param name="bundleToImport">The bundle to import.</param>
        /// <param name="bMakeUniqueBundleID">Whether or not to generate a new guid for the bundle id during the import process.</param>
        public bool ImportBundle(Bundle bundleToImport, bool bMakeUniqueBundleID)
        {
            Guid bundle;

            if (repoIdSet)
            {
                // The last argument asks the service to give the copied bundle a new id. An empty
                // Guid means the copy failed.
                bundle = dataServiceApi.CopyBundle(bundleToImport.Repository.repositoryApiId, repositoryApiId, bundleToImport.BundleId, bMakeUniqueBundleID);
                if (bundle == Guid.Empty)
                {
                    return false;
                }
                CreateBundle(repositoryApiId, bundle, dataServiceApi.GetBundle(repositoryApiId, bundle));
                return true;
            }

            bool bImported = false;
            if (bundleToImport != null)
            {
                DataRow drBundle = bundleToImport.GetDataRow();
                if (drBundle != null)
                {
                    // Kept before the copy is made, because ReplaceBundleIDInDataSet needs the old
                    // value to find matching rows.
                    string strOldBundleID = bundleToImport.ID;
                    DataSet dsBundleDataSet = drBundle.Table.DataSet;
                    // Source keys come off for the deep copy and go back on further down, the same
                    // as in ImportComponent.
                    BRIVOVOTableRelations.RemoveAllPrimaryKeys(ref dsBundleDataSet);

                    DataSet dsWorkingCopy = BRIVOVOTableRelations.GenerateDeepBundleCopy(drBundle, dsBundleDataSet);

                    // special case handling of Component Sizes (bundle size is a view of bundle contents so we can ignore it)
                    // This is to minimize the chance of having incorrect data in the merged ComponentSizes table.

                    DataTable dtCompSizes;
                    if (dsBundleDataSet.Tables.Contains("ComponentSizes"))
                    {
                        dtCompSizes = dsBundleDataSet.Tables["ComponentSizes"].Copy();
                        dsWorkingCopy.Tables.Add(dtCompSizes);
                    }

                    // then, special case handling of Bundle Sizes (we need to regenerate them locally anyway with the current local ComponentSizes info)
                    // This is to minimize the chance of having incorrect data in the merged BundleSizes table.
                    DataTable dtBundleSizesTable;
                    if (dsBundleDataSet.Tables.Contains("BundleSizes"))
                    {
                        dtBundleSizesTable = dsBundleDataSet.Tables["BundleSizes"].Copy();
                        dsWorkingCopy.Tables.Add(dtBundleSizesTable);
                    }

                    // handle case where the user wants to save this newly imported Bundle with a different Id
                    if (bMakeUniqueBundleID)
                    {
                        // generate a new Bundle ID.
                        string strNewBundleID = System.Guid.NewGuid().ToString();
                        // Rewrites both BundleID and ReleaseID columns in every table of the
                        // working copy, so contents, OS and platform rows follow the new id.
                        ReplaceBundleIDInDataSet(ref dsWorkingCopy, strOldBundleID, strNewBundleID);
                    }

                    DataSet dsCurrentData = GetData();
                    if (dsCurrentData == null)
                    {
                        return false;
                    }
                    BRIVOVOTableRelations.RemoveAllPrimaryKeys(ref dsCurrentData);

                    // special case handling of Files (remove duplicates from imported dataset before merging)
                    //  This is to minimize the chance of having incorrect data in the merged Files table.

                    RemoveDuplicateFilesFromDataSet(dsCurrentData, ref dsWorkingCopy);

                    DataSet dsNewData = RepositoryControllerUtilities.MergeRepoDataSets(dsCurrentData, dsWorkingCopy);

                    SetData(dsNewData);

                    BRIVOVOTableRelations.AddDefaultPrimaryKeysToDataSet(ref dsBundleDataSet);
                    BRIVOVOTableRelations.AddDefaultPrimaryKeysToDataSet(ref dsCurrentData);

                    // Bundle sizes are recomputed from the merged component sizes, because the
                    // imported BundleSizes rows may not match the local sizes.
                    RegnerateBundleSizes(this.ComponentSizeTable);
                    bImported = true;
                }
            }
            return bImported;
        }

        /// <summary>
        /// presume an original and new Bundle DataSet - even though the new 
        /// DataSet could have multiple bundles in it, for example during a 
        /// catalog.xml import.
        /// 
        /// It then proceeds to iterate over the Files in the new DataSet,
        /// and removes those whose file name already exists in the original.
        /// </summary>
        /// <param name="dsData"></param>
        /// <param name="dsNewBundleDataSet"></param>
        private void RemoveDuplicateFilesFromDataSet(DataSet dsData, ref DataSet dsNewBundleDataSet)
        {
            // Both DataSets need a file table, or these lookups return null and the loop throws.
            DataTable dtOriginalFilesTable = dsData.Tables[BRIVOVOTableRelations.FileInfoTableName];
            DataTable dtNewFilesTable = dsNewBundleDataSet.Tables[BRIVOVOTableRelations.FileInfoTableName];

            // The loop runs backwards so that removing a row does not shift the rows still to be
            // visited.
            for (int i = dtNewFilesTable.Rows.Count - 1; i >= 0; i--)
            {
                DataRow row = dtNewFilesTable.Rows[i];
                // File names are quoted directly into the filter, so a name with a single quote
                // breaks the Select.
                DataRow[] rows = dtOriginalFilesTable.Select("FileName='" + row["FileName"] + "'");
                if (rows.Length != 0)
                {
                    dtNewFilesTable.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// Replaces the given bundle id with a new one.
        /// </summary>
        /// <param name="dsData">The DataSet to replace the id in.</param>
        /// <param name="strOldBundleID">The bundle id to be replaced.</param>
        /// <param name="strNewBundleID">The id to replace the old time with.</param>
        private static void ReplaceBundleIDInDataSet(ref DataSet dsData, string strOldBundleID, string strNewBundleID)
        {
            DataTable dtParent;

            // iterate through each parent table 
            IEnumerator enumTableIterator = dsData.Tables.GetEnumerator();
            while (enumTableIterator.MoveNext())
            {
                dtParent = (DataTable)enumTableIterator.Current;

                // of those tables, search for and replace bundleid's that match
                foreach (DataRow row in dtParent.Rows)
                {
                    // The column checks run for every row, but a table without either column
                    // passes through unchanged.
                    if (dtParent.Columns.Contains("BundleID"))
                    {
                        // The comparison is case-sensitive and ordinal, so a Guid written in
                        // different letter case is not replaced.
                        if (row["BundleID"].ToString().Equals(strOldBundleID))
                        {
                            row["BundleID"] = strNewBundleID;
                        }
                    }
                    if (dtParent.Columns.Contains("ReleaseID"))
                    {
                        if (row["ReleaseID"].ToString().Equals(strOldBundleID))
                        {
                            row["ReleaseID"] = strNewBundleID;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Syncs the InventoryComponent BaseLocations with the Repository BaseLocation.
        /// </summary>
        public void SyncInventoryComponentBaseLocations()
        {
            foreach (IInventoryComponent invComponent in InventoryCollectorEntries)
            {
                InventoryComponent logicComponent = invComponent as InventoryComponent;
                if (logicComponent != null)
                {
                    // An empty repository base location falls back to the folder of Location. If
                    // both are empty, the collector's base location is left as it was.
                    if (string.IsNullOrEmpty(this.BaseLocation))
                    {
                        //set invColPath to the directory containing the repo's catalog.xml file.
                        string strLoc = Location;
                        if (!string.IsNullOrEmpty(strLoc))
                        {
                            string strLocDir = Path.GetDirectoryName(strLoc);
                            logicComponent.BaseLocation = strLocDir;
                        }
                    }
                    else
                    {
                        logicComponent.BaseLocation = BaseLocation;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the given Component from this repository.
        /// </summary>
        /// <param name="componentToRemove">The Component to remove.</param>
        public bool RemoveComponent(ref Component componentToRemove)
        {
            bool delSuccess = false;
            if (repoIdSet && componentToRemove != null)
            {
                // Uses the shared instance rather than the dataServiceApi field, so both should
                // refer to the same service.
                DataServiceApi dataServiceAPI = DataServiceApi.Instance;
                ComponentApiData componentApiData = new ComponentApiData();
                componentApiData.Id = componentToRemove.ID;

                dataServiceAPI.DeleteComponent(componentApiData, repositoryApiId);
                // In service mode the dictionary key is the component ID string, the same key
                // CreateComponent used.
                ComponentDict.Remove(componentToRemove.ID.ToString());
                // The caller's reference is cleared through ref, so the removed component cannot
                // be used against this repository again.
                componentToRemove.Repository = null;
                componentToRemove = null;
                delSuccess = true;
            }
            // DataSet-mode repositories are never changed here and always get false back.
            return delSuccess;
        }

        /// <summary>
        /// Removes the given Bundle from this repository.
        /// </summary>
        /// <param name="bundleToRemove">The Bundle to be removed.</param>
        public void RemoveBundle(ref Bundle bundleToRemove)
        {
            if (repoIdSet && bundleToRemove != null)
            {
                DataServiceApi dataServiceAPI = DataServiceApi.Instance;
                BundleApiData bundleApiData = new BundleApiData();
                bundleApiData.Id = bundleToRemove.BundleId;

                dataServiceAPI.DeleteBundle(bundleApiData, repositoryApiId);
                // Unlike RemoveComponent, the bundle keeps its Repository reference, and DataSet
                // mode does nothing and gives no result.
                BundleDict.Remove(bundleToRemove.BundleId.ToString());
            }
        }

        /// <summary>
        /// Helper initialization function.
        /// </summary>
        /// <param name="dsData"></param>
        private void InitRepo(DataSet dsData)
        {
            // The service instance is set even for DataSet repositories, so the lazy getters above
            // can still call it.
            dataServiceApi = DataServiceApi.Instance;
            m_dicBundles = new Dictionary<string, BundleImpl>();
            m_dicComponents = new Dictionary<string, Component>();
            m_dicPlatforms = new Dictionary<string, Platform>();
            m_dicDevices = new Dictionary<string, Device>();
            m_dicOperatingSystems = new Dictionary<string, OperatingSystemData>();
            m_dicInventoryCollectorData = new Dictionary<string, InventoryComponent>();

            // SetData adds primary keys, takes over the DataSet and builds all the typed objects
            // from it.
            SetData(dsData);
            return;
        }

        /// <summary>
        /// The name of this repository
        /// </summary>
        public string Name
        {
            get
            {
                if (repoIdSet)
                {
                    RepositoryApiData repositoryApiData = dataServiceApi.GetRepository(repositoryApiId);
                    if (repositoryApiData == null)
                    {
                        // If the service no longer knows this repository the result is an empty
                        // string, whereas a DataSet repository with no data gives null.
                        return "";
                    }
                    return repositoryApiData.Name;
                }
                DataSet ds = GetData();
                if (ds == null)
                {
                    return null;
                }
                if (ds.Tables.Contains(BRIVOVOTableRelations.CatalogInfoTableName))
                {
                    DataTable dt = ds.Tables[BRIVOVOTableRelations.CatalogInfoTableName];
                    
                    if ((dt.Rows.Count > 0) && dt.Columns.Contains("name"))
                    {
                        return dt.Rows[0]["name"].ToString();
                    }
                    // "none" marks a catalog with no name; callers may compare against this exact
                    // text.
                    return "none";
                }
                return "none";
            }
            set
            {
                if (repoIdSet)
                {
                    UpdateServiceHeader(repoHeader => repoHeader.Name = value);
                }
                DataSet ds = GetData();
                if (ds == null)
                {
                    return;
                }
                BRIVOVOUtilities.SetCatalogName(value, ds);
            }
        }

        /// <summary>
        /// The Base location of this repository
        /// </summary>
        public string BaseLocation
        {
            get
            {
                if (repoIdSet)
                {
                    RepositoryApiData repositoryApiData = dataServiceApi.GetRepository(repositoryApiId);
                    if (repositoryApiData == null)
                    {
                        return "";
                    }
                    return repositoryApiData.Baselocation;
                }
                DataSet ds = GetData();
                if (ds == null)
                {
                    return null;
                }
                if (ds.Tables.Contains(BRIVOVOTableRelations.CatalogInfoTableName))
                {
                    DataTable dt = ds.Tables[BRIVOVOTableRelations.CatalogInfoTableName];

                    if ((dt.Rows.Count > 0) && dt.Columns.Contains("BaseLocation"))
                    {
                        return dt.Rows[0]["BaseLocation"].ToString();
                    }
                    return string.Empty;
                }
                return string.Empty;
            }
            set
            {
                if (repoIdSet)
                {
                    UpdateServiceHeader(repoHeader => repoHeader.BaseLocation = value);
                }
                DataSet ds = GetData();
                if (ds == null)
                {
                    return;
                }
                BRIVOVOUtilities.SetBaseLocation(value, ds);
            }
        }

        /// <summary>
        /// The DateTime that this repository's catalog was generated
        /// </summary>
        public string DateTime
        {
            get
            {
                if (repoIdSet)
                {
                    RepositoryApiData repositoryApiData = dataServiceApi.GetRepository(repositoryApiId);
                    if (repositoryApiData == null)
                    {
                        return "";
                    }
                    // The invariant culture keeps the text the same whatever the machine's locale
                    // is.
                    return repositoryApiData.CreationDate.ToString(CultureInfo.InvariantCulture);
                }
                DataSet ds = GetData();
                if (ds == null)
                {
                    return null;
                }
                if (ds.Tables.Contains(BRIVOVOTableRelations.CatalogInfoTableName))
                {
                    DataTable dt = ds.Tables[BRIVOVOTableRelations.CatalogInfoTableName];
                    if ((dt.Rows.Count > 0) && dt.Columns.Contains("DateTime"))
                    {
                        return dt.Rows[0]["DateTime"].ToString();
                    }
                    // A catalog table without a date gives "unknown", but a DataSet with no
                    // catalog table gives an empty string.
                    return "unknown";
                }
                return "";
            }
        }

        /// <summary>
        /// The id (guid) of this repository
        /// </summary>
        public string ID
        {
            get
            {
                if (repoIdSet)
                {
                    return repositoryApiId.ToString();
                }
                DataSet ds = GetData();
                if (ds == null)
                {
                    return null;
                }
                if (ds.Tables.Contains(BRIVOVOTableRelations.CatalogInfoTableName))
                {
                    string strCatalogID = BRIVOVOUtilities.GetCatalogID(ds);
                    if (strCatalogID != null)
                        return strCatalogID;
                    return "";
                }
                return "";
            }
            set
            {
                Guid id;
                // The id can only bind the repository to the service once, and only for a string
                // that parses as a Guid. Other values are ignored without notice.
                if (repoIdSet == false && Guid.TryParse(value, out id))
                {
                    SetDataServiceRepository(id);
                }
            }
        }

        private void CreateRepositoryInDb()
        {
            dataServiceApi = DataServiceApi.Instance;
            // The service assigns the id; whatever was in repositoryApiId before is overwritten.
            repositoryApiId = dataServiceApi.CreateRepository();
        }

        private void SetDataServiceRepository(Guid repositoryId)
        {
            dataServiceApi = DataServiceApi.Instance;
            repositoryApiId = repositoryId;
            RepositoryApiData repositoryApiData = dataServiceApi.GetRepository(repositoryId);
            if (repositoryApiData == null)
            {
                return;
            }
            repoIdSet = true;
            // The dictionaries are created again before loading, so binding to the service
            // discards all DataSet-mode objects.
            componentIds = repositoryApiData.ComponentIds;
            m_dicBundles = new Dictionary<string, BundleImpl>();
            m_dicComponents = new Dictionary<string, Component>();
            m_dicPlatforms = new Dictionary<string, Platform>();
            m_dicDevices = new Dictionary<string, Device>();
            m_dicOperatingSystems = new Dictionary<string, OperatingSystemData>();
            m_dicInventoryCollectorData = new Dictionary<string, InventoryComponent>();
            // Bundles are loaded before components. Bundle component lists are filled lazily
            // later, from Repository.Components.
            LoadBundles();
            LoadComponents();
        }

        /// <summary>
        /// The dictionary of bundles
        /// </summary>
        private Dictionary<string, BundleImpl> BundleDict
        {
            get { return m_dicBundles; }
        }

        private void LoadBundles()
        {
            bundleApiDatas = dataServiceApi.GetBundles(repositoryApiId);
            foreach (var bundleApiData in bundleApiDatas)
            {
                CreateBundle(repositoryApiId, bundleApiData.Id, bundleApiData);
            }
        }

        /// <summary>
        /// The dictionary of components
        /// </summary>
        private Dictionary<string, Component> ComponentDict
        {
            get { return m_dicComponents; }
        }

        private void LoadComponents()
        {
            componentApiDatas = dataServiceApi.GetComponents(repositoryApiId);
            foreach (var componentApiData in componentApiDatas)
            {
                CreateComponent(repositoryApiId, componentApiData.Id, componentApiData);
            }
        }

        private void LoadOperatingSystems()
        {
            // Repeats the caller's empty check so the method can be called directly without adding
            // duplicate keys, since Dictionary.Add throws on a key it already has.
            if (m_dicOperatingSystems.Count > 0)
                return;
            List<OperatingSystemApiData> operatingSystemApiData = ConvertOperatingSystem2CoreModel.GetRepositoryOperatingSystem(repositoryApiId);
            foreach (var osData in operatingSystemApiData)
            {
                m_dicOperatingSystems.Add(osData.Id.ToString(), new OperatingSystemData(osData, repositoryApiId.ToString()));
            }
        }

        /// <summary>
        /// The location of this repository
        /// </summary>
        public string Location
        {
            get
            {
                if (repoIdSet)
                {
                    RepositoryApiData repositoryApiData = dataServiceApi.GetRepository(repositoryApiId);
                    if (repositoryApiData == null)
                    {
                        return "";
                    }
                    return repositoryApiData.Location;
                }
                DataSet ds = GetData();
                if (ds == null)
                {
                    return null;
                }
                if (ds.Tables.Contains(BRIVOVOTableRelations.CatalogInfoTableName))
                {
                    DataTable dt = ds.Tables[BRIVOVOTableRelations.CatalogInfoTableName];

                    if ((dt.Rows.Count > 0) && dt.Columns.Contains("Location"))
                    {
                        return dt.Rows[0]["Location"].ToString();
                    }
                    return string.Empty;
                }
                return string.Empty;
            }
            set
            {
                if (repoIdSet)
                {
                    UpdateServiceHeader(repoHeader => repoHeader.Location = value);
                }
                DataSet ds = GetData();
                if (ds == null)
                {
                    return;
                }
                BRIVOVOUtilities.SetCatalogURI(value, ds);
            }
        }

        public string Description
        {
            get //the string that is set in the Repository Viewer.
            {
                if (repoIdSet)
                {
                    RepositoryApiData repositoryApiData = dataServiceApi.GetRepository(repositoryApiId);
                    if (repositoryApiData == null)
                    {
                        return "";
                    }
                    return repositoryApiData.Description;
                }
                DataSet ds = GetData();
                if (ds == null) return null;
                if (ds.Tables.Contains(BRIVOVOTableRelations.CatalogInfoTableName))
                {
                    DataTable dt = ds.Tables[BRIVOVOTableRelations.CatalogInfoTableName];

                    if ((dt.Rows.Count > 0) && dt.Columns.Contains("Description"))
                    {
                        return dt.Rows[0]["Description"].ToString();
                    }

                    return string.Empty;
                }
                return string.Empty;
            }
            set
            {
                if (repoIdSet)
                {
                    dataServiceApi.UpdateRepositoryDescription(repositoryApiId, value);
                    return;
                }
                DataSet ds = GetData();
                if (ds == null) return;
                if (ds.Tables.Contains(BRIVOVOTableRelations.CatalogInfoTableName))
                {
                    DataTable dt = ds.Tables[BRIVOVOTableRelations.CatalogInfoTableName];
                    // Assumes the catalog table has at least one row and a Description column.
                    dt.Rows[0]["Description"] = value;
                }
            }
        }

        /// <summary>
        /// Returns a copy of this objects data set.
        /// </summary>
        /// <returns>A dataset representing the data in this Repository.</returns>
        public DataSet GetDataSetCopy()
        {
            DataSet dsOrigData = GetData();
            DataSet dsCopy = null;
            if (dsOrigData != null)
            {
                dsCopy = dsOrigData.Copy();
            }
            return dsCopy;
        }

        public string GetBrandAbbreviation(IPlatform platform)
        {
            if(repoIdSet)
            {
                // In service mode the platform has to be the concrete Platform type, or the cast
                // throws.
                return ((Platform)platform).BrandAbbrev;
            }
            DataSet ds = GetData();
            if (ds == null)
            {
                return null;
            }
            DataTable dt = ds.Tables[BRIVOVOTableRelations.ReleaseSystemTableName];

            // BIOSID is quoted into the filter, and the release-system table must exist.
            DataRow[] drc = dt.Select("BIOSID='" + platform.BiosID + "'");
            if (drc.Length > 0)
            {
                return drc[0]["BrandAbbrev"].ToString();
            }
            return string.Empty;
        }

        public void SetData(DataSet dsData)
        {
            // Locks on this instance, so outside code that locks the repository can block SetData.
            lock (this) // this will only be an issue if we destroy an old DataSet and start using a new one...
            {
                if (dsData != null)
                {
                    //Make sure primary keys are in place:
                    BRIVOVOTableRelations.AddDefaultPrimaryKeysToDataSet(ref dsData);
                }
                if (m_dsData != null)
                    m_dsData.Dispose();

                m_dsData = dsData;
                if (m_dsData == null)
                    return;

                // NOTE:
                // Currently, this is the one to handle all the data of the DataSet and
                // The data initiation of the Repository is done here, using this grouping function.
                RegenerateObjectStructure();
            }
        }

        private void RegenerateObjectStructure()
        {
            // Bundles and components are invalidated, while platforms, OSes and devices keep their
            // objects and are only re-pointed at new rows.
            RemoveTopLevelAssociations();
            PopulateRepoLevelCollections();
            BuildRepoDataAssociations();
        }

        /// <summary>
        /// Called after a new DataSet is placed into the Repository
        /// It removes all members of all collections and releases their DataRow associations
        /// Note that it does not remove those repository level associations - such as platform, os and device
        /// </summary>
        private void RemoveTopLevelAssociations()
        {
            // remove all bundles
            foreach (BundleImpl repoBundle in BundleDict.Values)
            {
                repoBundle.Invalidate();
            }

            foreach (Component repoComponent in ComponentDict.Values)
            {
                repoComponent.Invalidate();
            }
        }

        private void BuildRepoDataAssociations()
        {
            // Components are linked before bundles because bundle linking looks up components in
            // ComponentDict.
            BuildAdditionalComponentAssociations();
            BuildAdditionalBundleAssociations();
        }

        /// <summary>
        /// Called after a new dataset is placed into the Repository
        /// and after the top level collections have been generated
        /// This ensures that the OS/Platform/Device collections are populated
        /// </summary>
        private void BuildAdditionalComponentAssociations()
        {
            // In C# we have to use temporary variables to get around the ref problem.
            foreach (Component tmpRepoComponent in ComponentDict.Values)
            {
                Component repoComponent = tmpRepoComponent;
                AssociateDevicesWithComponent(ref repoComponent);
                AssociateOperatingSystemsWithComponent(ref repoComponent);
                AssociatePlatformsWithComponent(ref repoComponent);
            }
        }

        /// <summary>
        /// Associate all relevant additional relevant data such as os, platforms and components.
        /// </summary>
        private void BuildAdditionalBundleAssociations()
        {// In C# we have to use temporary variables to get around the ref problem.
            foreach (Repository.BundleImpl tmpRepoBundle in BundleDict.Values)
            {
                BundleImpl repoBundle = tmpRepoBundle;
                AssociateOperatingSystemWithBundle(ref repoBundle);
                AssociateComponentWithBundle(ref repoBundle);
                AssociatePlatformsWithBundle(ref repoBundle);
            }
        }

        private void AssociateComponentWithBundle(ref BundleImpl bundleParam)
        {
            if (bundleParam == null)
            {
                throw new ArgumentNullException("bundleParam");
            }

            // Components that were linked before but have no contents row in the new data are
            // unlinked at the end.
            List<IComponent> staleComponents = new List<IComponent>(bundleParam.Components);

            DataRow bundleRow = bundleParam.GetDataRow();
            DataSet dataSet = bundleRow.Table.DataSet;
            string strBundleId = bundleRow["BundleID"].ToString();

            DataTable bundleContentsTable = dataSet.Tables[BRIVOVOTableRelations.BundleContentsTableName];
            DataTable dtFiles = dataSet.Tables[BRIVOVOTableRelations.FileInfoTableName];

            //retrieve all Bundle->File (for component instance) association rows pertaining to the bundle
            DataRow[] rows = bundleContentsTable.Select("BundleID='" + strBundleId + "'");

            foreach (DataRow dr in rows)
            {
                string strFile = dr["FileName"].ToString();
                // Find needs a primary key on the file table, which SetData puts in place.
                var fileRow = dtFiles.Rows.Find(strFile);

                // Using the file Name, we find the Key and retrieve the component out of the Dictionary:
                string strKey = BuildDictionaryKeyFromPrimaryKeys(Component.PrimaryKeys, fileRow);
                Component foundComponent;
                ComponentDict.TryGetValue(strKey, out foundComponent);
                if (foundComponent == null)
                {//if this error was received, it is probably because the DataSet is corrupt or out of date
                    // Every bundle-contents row has to match a component. A contents row without
                    // one fails the whole rebuild.
                    throw new Exception("No component found corresponding to bundle content entry");
                }

                staleComponents.Remove(foundComponent);

                bundleParam.AssociateComponent(foundComponent);
                // Links both ways, so component and bundle each list the other.
                foundComponent.AssociateBundle(bundleParam);
            }

            foreach (IComponent component in staleComponents)
            {
                // DisassociateComponent also calls the data service, even when the repository is
                // in DataSet mode.
                bundleParam.DisassociateComponent(component);
            }
        }

        private void AssociatePlatformsWithBundle(ref BundleImpl bundleParam)
        {
            // Uses m_dsData, while the OS and component linking use the DataSet of the bundle's
            // own row.
            DataTable platformTable = m_dsData.Tables[BRIVOVOTableRelations.ReleaseSystemTableName];
            DataRow[] platformRows = platformTable.Select("ReleaseID='" + bundleParam.ID + "'");
            foreach (DataRow platformRow in platformRows)
            {
                string key = BuildDictionaryKeyFromPrimaryKeys(Platform.PrimaryKeys, platformRow);
                Platform plat;
                m_dicPlatforms.TryGetValue(key, out plat);
                // if nothing is found, create and add it
                if (plat == null)
                {
                    plat = new Platform(platformRow);
                    m_dicPlatforms.Add(key, plat);
                }
                else
                {
                    // otherwise just update the data/row
                    plat.SetDataRow(platformRow);
                }
                bundleParam.AssociatePlatform(plat);
            }
        }

        /// <summary>
        /// Associates the Bundle with the appropriate OS in the data structure,
        /// creating a new OS and adding it to the dictionary, if it doesn't already exist.
        /// </summary>
        /// <param name="repoBundle">The bundle which needs an OS</param>
        private void AssociateOperatingSystemWithBundle(ref BundleImpl repoBundle)
        {
            if (repoBundle != null)
            {
                DataRow archiveRow = repoBundle.GetDataRow();
                DataSet ds = archiveRow.Table.DataSet;
                string strBundleId = repoBundle.ID;
                DataTable dt = ds.Tables[BRIVOVOTableRelations.ReleaseOSesTableName];
                DataRow[] drOSRows = dt.Select("ReleaseID='" + strBundleId + "'");

                foreach (DataRow drOSRow in drOSRows)
                {
                    string strOSFullKey = BuildDictionaryKeyFromPrimaryKeys(OperatingSystemData.PrimaryKeys, drOSRow);

                    // retrieve the operating system from the dictiory..
                    OperatingSystemData operatingSystem;
                    m_dicOperatingSystems.TryGetValue(strOSFullKey, out operatingSystem);

                    // if nothing is found, create and add it
                    if (operatingSystem == null)
                    {
                        operatingSystem = new OperatingSystemData(drOSRow);
                        m_dicOperatingSystems.Add(strOSFullKey, operatingSystem);
                    }
                    else
                    {
                        // otherwise just update the data/row
                        operatingSystem.SetDataRow(drOSRow);
                    }
                    repoBundle.AssociateOperatingSystem(operatingSystem);
                }
            }
        }

        private void AssociateDevicesWithComponent(ref Component componentParam)
        {
            DataRow fileInfoRow = componentParam.GetDataRow();
            DataSet dsData = fileInfoRow.Table.DataSet;
            DataTable dtDevices = dsData.Tables[BRIVOVOTableRelations.ComponentInfoTableName];
            DataTable releaseComponentDataTable = dsData.Tables[BRIVOVOTableRelations.ReleaseComponentsTableName];
            // Components are linked to devices, OSes and platforms through ReleaseID, not through
            // the file name.
            string strReleaseId = fileInfoRow["ReleaseID"].ToString();

            DataRow[] rows = releaseComponentDataTable.Select("ReleaseID='" + strReleaseId + "'");

            foreach (DataRow drReleaseComponent in rows)
            {
                string strDeviceGenID = drReleaseComponent["DeviceGenID"].ToString();
                DataRow[] dtRows = dtDevices.Select("DeviceGenID='" + strDeviceGenID + "'");
                if (dtRows.Length > 0)
                {
                    string strKey = BuildDictionaryKeyFromPrimaryKeys(Device.PrimaryKeys, dtRows[0]);
                    Device dev;
                    m_dicDevices.TryGetValue(strKey, out dev);
                    if (dev == null)
                    {
                        dev = new Device(dtRows[0]);
                        m_dicDevices.Add(strKey, dev);
                    }
                    else
                    {
                        dev.SetDataRow(dtRows[0]);
                    }
                    componentParam.AssociateDevice(dev);
                }
            }
        }

        private void AssociateOperatingSystemsWithComponent(ref Component repoComponent)
        {
            if (repoComponent != null)
            {
                DataRow fileInfoRow = repoComponent.GetDataRow();
                DataSet ds = fileInfoRow.Table.DataSet;
                string strReleaseId = fileInfoRow["ReleaseID"].ToString();
                DataTable dt = ds.Tables[BRIVOVOTableRelations.ReleaseOSesTableName];
                DataRow[] drOSRows = dt.Select("ReleaseID='" + strReleaseId + "'");

                foreach (DataRow drOSRow in drOSRows)
                {
                    string strOSFullKey = BuildDictionaryKeyFromPrimaryKeys(OperatingSystemData.PrimaryKeys, drOSRow);

                    // retrieve the operating system from the dictionary..
                    OperatingSystemData os;
                    m_dicOperatingSystems.TryGetValue(strOSFullKey, out os);

                    // if nothing is found, create and add it
                    if (os == null)
                    {
                        os = new OperatingSystemData(drOSRow);
                        m_dicOperatingSystems.Add(strOSFullKey, os);
                    }
                    else
                    {
                        // otherwise just update the data/row
                        os.SetDataRow(drOSRow);
                    }
                    repoComponent.AssociateOperatingSystem(os);
                }
            }
        }

        private void AssociatePlatformsWithComponent(ref Component repoComponent)
        {
            DataRow fileInfoRow = repoComponent.GetDataRow();
            DataSet ds = fileInfoRow.Table.DataSet;
            string strReleaseId = fileInfoRow["ReleaseID"].ToString();
            DataTable dt = ds.Tables[BRIVOVOTableRelations.ReleaseSystemTableName];
            DataRow[] dr = dt.Select("ReleaseID='" + strReleaseId + "'");

            foreach (DataRow platformRow in dr)
            {
                string strKey = BuildDictionaryKeyFromPrimaryKeys(Platform.PrimaryKeys, platformRow);
                Platform plat;
                m_dicPlatforms.TryGetValue(strKey, out plat);
                if (plat == null)
                {
                    plat = new Platform(platformRow);
                    m_dicPlatforms.Add(strKey, plat);
                }
                else
                {
                    plat.SetDataRow(platformRow);
                }
                repoComponent.AssociatePlatform(plat);
            }
        }

        /// <summary>
        /// Takes the new dataset and uses it to regenerate collections of Repository Agnostic objects, i.e. objects that can 
        /// be associated with more than one data level (ex. multiple components per bundle).
        /// </summary>
        private void PopulateRepoLevelCollections()
        {
            // Order matters: platforms, devices and OSes come before components and bundles, so
            // the later linking finds shared objects already keyed.
            PopulateInventoryCollectorDataCollection();
            PopulatePlatformCollection();
            PopulateDeviceCollection();
            PopulateOperatingSystemCollection();
            PopulateComponentCollection();
            PopulateBundleCollection();
        }

        /// <summary>
        /// Populates the InventoryCollectorData collection of the repository.
        /// </summary>
        private void PopulateInventoryCollectorDataCollection()
        {


            // For this table the dictionary is keyed by the primary-key text, not by OS code as in
            // the service path.
            PopulateMemberCollection(ref m_dicInventoryCollectorData, BRIVOVOTableRelations.InvColTableName, InventoryComponent.PrimaryKeys);
        }

        /// <summary>
        /// Populates the bundle collection of the repository.
        /// </summary>
        private void PopulateBundleCollection()
        {
            PopulateMemberCollection(ref m_dicBundles, BRIVOVOTableRelations.BundlesTableName, BundleImpl.PrimaryKeys);
        }

        /// <summary>
        /// A generic function that sets up any object collection that can derive from the DataRowWrapper helper class.
        /// </summary>
        /// <typeparam name="T">A class that inherits from the DataRowWrapper class.</typeparam>
        /// <param name="memberCollection">The collection to have new objects associated with and added to.</param>
        /// <param name="strTableName">The name of the DataTables to derive the new objects from.</param>
        /// <param name="strArrPrimaryKeys">The DataTables primary keys - used to form a lookup string.</param>
        private void PopulateMemberCollection<T>(ref Dictionary<string, T> memberCollection, string strTableName
                                                 , string[] strArrPrimaryKeys) where T : DataRowWrapper, new()
        {
            DataSet ds = GetData();
            if (ds == null)
            {
                return;
            }

            // setup a list of all the keys that are currently known, we'll go through and remove the keys of the 
            // things that exist and are still in the new dataset and then delete the rest
            List<string> strDictionaryKeys = new List<string>(memberCollection.Keys);

            // Iterate over the DataTable.
            if (ds != null)
            {
                DataTable memberTable = ds.Tables[strTableName];
                if (memberTable != null)
                {
                    // For each row in the new DataSet we:
                    // Build the Collection Key from the top primary keys
                    // Retrieve the object out of the collection via the key as well if one exists
                    // If one doesn't exist - create one using the default ctor
                    // Update the data link
                    foreach (DataRow newMemberRow in memberTable.Rows)
                    {
                        string memberKey = BuildDictionaryKeyFromPrimaryKeys(strArrPrimaryKeys, newMemberRow);
                        T memberObject;
                        if (!memberCollection.TryGetValue(memberKey, out memberObject))
                        {
                            // A new object gets its Repository set before SetDataRow, since
                            // wrappers may need the repository when they bind to a row.
                            memberObject = new T();
                            memberObject.Repository = this;
                            memberCollection.Add(memberKey, memberObject);
                        }
                        // Existing objects are kept and only re-pointed, so references held by the
                        // UI stay valid across a SetData.
                        memberObject.SetDataRow(newMemberRow);

                        //file exists, remove the key from the list
                        strDictionaryKeys.Remove(memberKey);
                    }
                }
            }

            // foreach remaining key, remove from dictionary
            T memberToInvalidate;
            foreach (string strExtraDictionaryKey in strDictionaryKeys)
            {
                if (memberCollection.TryGetValue(strExtraDictionaryKey, out memberToInvalidate))
                {
                    // when we remove the rows from the DataSet, that will invalidate the op system rows
                    memberToInvalidate.Invalidate();
                    memberCollection.Remove(strExtraDictionaryKey);
                }
            }
        }

        /// <summary>
        /// Helper function to set up the component collection for the repo.
        /// </summary>
        private void PopulateComponentCollection()
        {


            PopulateMemberCollection(ref m_dicComponents, BRIVOVOTableRelations.FileInfoTableName, Component.PrimaryKeys);
        }

        /// <summary>
        /// Helper function to set up the platform collection for the repo.
        /// </summary>
        private void PopulatePlatformCollection()
        {


            PopulateMemberCollection(ref m_dicPlatforms, BRIVOVOTableRelations.ReleaseSystemTableName, Platform.PrimaryKeys);
        }


        /// <summary>
        /// Helper function to set up the device collection for the repo.
        /// </summary>
        private void PopulateDeviceCollection()
        {
            PopulateMemberCollection(ref m_dicDevices, BRIVOVOTableRelations.ComponentInfoTableName, Device.PrimaryKeys);

            DataSet ds = GetData();
            if (ds == null)
            {
                return;
            }

            // now init the devices with PCI Info
            // if this is something we need too often, we can restructure it similar to how the
            // data sets are loaded, i.e. init a collection of pci entries and assign them to their parent device
            foreach (Device repoDevice in m_dicDevices.Values)
            {
                // First we clear it.
                repoDevice.ClearPCIInfo();
                DataTable dt = ds.Tables[BRIVOVOTableRelations.PCIDataTableName];
                // Reads the PCI table for every device, so the table must exist whenever there are
                // devices.
                DataRow[] rows = dt.Select("DeviceGenId='" + repoDevice.ID + "'");
                foreach (DataRow pciRow in rows)
                {
                    // 1034 10de 10c1 17aa
                    // deviceID="1034" vendorID="10de" subDeviceID="10c1" subVendorID="17aa"
                    string strDeviceID = "deviceID=" + pciRow["PCIDeviceID"];
                    string strVendorID = "vendorID=" + pciRow["PCIVendorID"];
                    string strSubDeviceID = pciRow["PCISubsystemID"].ToString();
                    string strSubVendorID = pciRow["PCISubsystemVendorID"].ToString();
                    // An empty subsystem value becomes "*". For example, 1034/10de with no
                    // subsystem gives "deviceID=1034 vendorID=10de subDeviceID=* subVendorID=*".
                    if (string.IsNullOrEmpty(strSubDeviceID))
                        strSubDeviceID = "*";
                    strSubDeviceID = "subDeviceID=" + strSubDeviceID;
                    if (string.IsNullOrEmpty(strSubVendorID))
                        strSubVendorID = "*";
                    strSubVendorID = "subVendorID=" + strSubVendorID;
                    // now the full pci string
                    string strPci = string.Join(" ",
                                                new string[]
                                                    {
                                                        strDeviceID, strVendorID, strSubDeviceID,
                                                        strSubVendorID
                                                    });

                    repoDevice.AddPCIInfo(strPci);
                }
            }
        }

        /// <summary>
        /// Helper function to set up the OS collection for the repo.
        /// </summary>
        private void PopulateOperatingSystemCollection()
        {


            PopulateMemberCollection(ref m_dicOperatingSystems, BRIVOVOTableRelations.ReleaseOSesTableName, OperatingSystemData.PrimaryKeys);
        }

        #region HelperFunctions

        /// <summary>
        /// helper function to build the lookup string for the complex keys
        /// ex. _BIOSID_CategoryID_TypeID_OS_Version
        /// </summary>
        /// <param name="strArrPrimaryKeys"></param>
        /// <param name="drRow"></param>
        /// <returns></returns>
        private static string BuildDictionaryKeyFromPrimaryKeys(string[] strArrPrimaryKeys, DataRow drRow)
        {
            // An empty string is returned for a null or detached row, so several such rows all
            // share the key "" in a dictionary.
            string uniqueKey = string.Empty;
            // swallow the row not in table error, we just need some combination to sort on
            if (drRow != null)
            {
                try
                {
                    StringBuilder strKeyBuilder = new StringBuilder();
                    string strSeparator = "_";
                    foreach (string strKeyToken in strArrPrimaryKeys)
                    {
                        // Each value is followed by the separator, so keys end in "_". For
                        // example, keys ABC and 7 give "ABC_7_", and one key F gives "F_".
                        strKeyBuilder.Append(drRow[strKeyToken].ToString());
                        strKeyBuilder.Append(strSeparator);
                    }
                    uniqueKey = strKeyBuilder.ToString();
                }
                catch (RowNotInTableException)
                {
                    //Row does not belong to a table - ignore it
                }
            }
            return uniqueKey;
        }

#endregion HelperFunctions

        /// <summary>
        /// Creates a new bundle from the BundleId
        /// </summary>
        /// <param name="repositoryId"></param>
        /// <param name="bundleId"></param>
        /// <param name="bundleApiData"></param>
        public Bundle CreateBundle(Guid repositoryId, Guid bundleId, BundleApiData bundleApiData)
        {
            BundleImpl bundle = new BundleImpl(repositoryId, bundleId, bundleApiData);
            bundle.Repository = this;
            // A bundle already in the dictionary is kept, but the new, unregistered instance is
            // still returned.
            if (!BundleDict.ContainsKey(bundleId.ToString()))
            {
                BundleDict.Add(bundleId.ToString(), bundle);
            }
            return bundle;
        }

        public void CreateComponent(Guid repositoryId, Guid componentId, ComponentApiData componentApiData)
        {
            Component component = new Component(repositoryId, componentId, componentApiData);
            component.Repository = this;
            if (!ComponentDict.ContainsKey(component.ID.ToString()))
            {
                ComponentDict.Add(component.ID.ToString(), component);
            }
            else
            {
                // A duplicate keeps the existing object; the new one is thrown away.
                RollingTrace.TraceWarning("Error adding new component to collection as it is already present.");
            }
        }

        /// <summary>
        /// Adds a blank Bundle to the repository.
        /// </summary>
        public void CreateNewBundle(string strOSType, ref Bundle bundle)
        {
            CreateNewBundle(strOSType, "", "", ref bundle);
        }

        /// <summary>
        /// Adds a blank Bundle to the repository.
        /// </summary>
        /// <param name="strOSType">The OS for which this bundle was created.</param>
        /// <param name="name">Bundle name</param>
        /// <param name="version">Bundle version</param>
        public void CreateNewBundle(string strOSType, string name, string version, ref Bundle bundle)
        {
            BundleImpl newBundle;
            if (repoIdSet)
            {
                Guid guid = dataServiceApi.CreateBlankBundle(repositoryApiId);
                // The default Guid from the service means creation failed; the ref bundle is not
                // changed.
                if (guid == default(Guid))
                {
                    RollingTrace.TraceError("Error creating blank bundle");
                    return;
                }
                BundleApiData bundleApiData = dataServiceApi.GetBundle(repositoryApiId, guid);
                // The values are set on the local copy and sent to the service separately, so both
                // agree without loading the bundle again.
                bundleApiData.Name = name;
                bundleApiData.VendorVersion = version;
                dataServiceApi.UpdateBundleName(guid, name);
                dataServiceApi.UpdateBundleVersion(guid, version);

                newBundle = (BundleImpl)CreateBundle(repositoryApiId, guid, bundleApiData);
                if (strOSType.Equals(BRIVOVOBundles.WindowsBundle))
                {
                    dataServiceApi.AddGenericBundleOs2Bundle(guid, "WIN", "Microsoft", "Microsoft Windows");
                }
                else if (strOSType.Equals(BRIVOVOBundles.LinuxBundle))
                {
                    dataServiceApi.AddGenericBundleOs2Bundle(guid, "LIN", "Red Hat", "Red Hat Linux");
                    dataServiceApi.AddGenericBundleOs2Bundle(guid, "LIN", "Torritix", "Embedded Linux");
                    dataServiceApi.AddGenericBundleOs2Bundle(guid, "LIN", "VMware", "VMware ESX Server");
                    dataServiceApi.AddGenericBundleOs2Bundle(guid, "LIN", "Citrix", "Citrix Xen Server");
                }
                // Refresh reloads the bundle from the service and clears its lists, so the OSes
                // added above are picked up when next read.
                newBundle.Refresh();
                bundle = newBundle;
                return;
            }

            // grab the current dataset
            DataSet ds = GetData();
            if (ds == null)
            {
                return;
            }

            // remove the primary keys
            BRIVOVOTableRelations.RemoveAllPrimaryKeys(ref ds);

            // check the dataset, maybe the bundles didnt exist before, in which case we add them
            if (ds.Tables.Contains(BRIVOVOTableRelations.BundlesTableName) == false)
            {
                BRIVOVOTableRelations.AddDefaultBundleTablesToDataSet(ref ds);
            }

            DataTable dt = ds.Tables[BRIVOVOTableRelations.BundlesTableName];

            // add the new bundle row
            DataRow newBundleRow = dt.NewRow();
            // One Guid is used for both BundleID and BIOSID, so a new blank bundle gets a distinct
            // BIOS placeholder.
            string strNewBundleIdAndBiosId = Guid.NewGuid().ToString();

            newBundleRow["BundleID"] = strNewBundleIdAndBiosId;
            newBundleRow["BIOSID"] = strNewBundleIdAndBiosId;
            newBundleRow["OS"] = strOSType;
            newBundleRow["Display"] = name;
            newBundleRow["BundleVersion"] = version;
            newBundleRow["dateTime"] = BRIVOVOUtilities.GetBrivovoFormattedCurrentTime();

            if (strOSType.Equals(BRIVOVOBundles.WindowsBundle))
            {
                // Windows bundles use a backslash in the path and every other OS type uses a
                // forward slash.
                newBundleRow["path"] = @"sysman\" + strNewBundleIdAndBiosId + ".xml";
            }
            else
            {
                newBundleRow["path"] = @"sysman/" + strNewBundleIdAndBiosId + ".xml";
            }

            dt.Rows.Add(newBundleRow);

            // add all of the new tables and their rows
            newBundle = new BundleImpl(newBundleRow);
            bundle = newBundle;
            string strKey = BuildDictionaryKeyFromPrimaryKeys(BundleImpl.PrimaryKeys, newBundleRow);
            // The key comes from the new row, so it follows the same format as the keys
            // PopulateMemberCollection builds.
            BundleDict.Add(strKey, newBundle);

            if (strOSType.Equals(BRIVOVOBundles.WindowsBundle))
            {
                AddGenericWindowsOSReference(ref newBundle);
            }
            else if (strOSType.Equals(BRIVOVOBundles.LinuxBundle))
            {
                AddGenericLinuxOSReference(ref newBundle);
            }

            // finally, associate it
            newBundle.Repository = this;

            // AddPrimaryKey the primary keys again.
            BRIVOVOTableRelations.AddDefaultPrimaryKeysToDataSet(ref ds);

            if (!ds.Tables.Contains("BundleSizes"))
            {
                BundleSize bundleSize = new BundleSize(null);
                DataTable dtSizes = bundleSize.GetBundleSizes(ds.Tables[BRIVOVOTableRelations.BundlesTableName],
                                                              ds.Tables[BRIVOVOTableRelations.BundleContentsTableName]);
                ds.Tables.Add(dtSizes);
            }
            else
            {
                DataTable dtBundleSizes = ds.Tables["BundleSizes"];
                DataRow newRow = dtBundleSizes.NewRow();
                newRow["BundleID"] = strNewBundleIdAndBiosId;
                // An empty bundle starts at 0 bytes and is flagged empty.
                newRow["bytes"] = 0;
                newRow["empty"] = true;
                dtBundleSizes.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Adds an entry to the OSType table indicating that the given bundle supports Windows
        /// </summary>
        /// <param name="newBundle"></param>
        private void AddGenericWindowsOSReference(ref BundleImpl newBundle)
        {
            DataRow bundleRow = newBundle.GetDataRow();
            DataSet ds = bundleRow.Table.DataSet;
            // A row created in the Bundles table always belongs to this DataSet, so this guard
            // covers rows that were detached.
            if (ds == null)
            {
                return;
            }
            if (!ds.Tables.Contains(BRIVOVOTableRelations.ReleaseOSesTableName))
            {
                BRIVOVOTableRelations.AddDefaultBundleTablesToDataSet(ref ds);
            }
            string strBundleId = bundleRow["BundleID"].ToString();
            this.CreateDefaultOSDataRow(newBundle, ref ds, strBundleId, "WIN", "Microsoft Windows",
                                        "Microsoft");
        }

        /// <summary>
        /// Add generic linux os names to the bundle
        /// </summary>
        /// <param name="newBundle">The bundle to add the os to</param>
        private void AddGenericLinuxOSReference(ref BundleImpl newBundle)
        {
            DataRow bundleRow = newBundle.GetDataRow();
            DataSet ds = bundleRow.Table.DataSet;
            if (ds == null)
            {
                return;
            }
            if (!ds.Tables.Contains(BRIVOVOTableRelations.ReleaseOSesTableName))
            {
                BRIVOVOTableRelations.AddDefaultBundleTablesToDataSet(ref ds);
            }
            string strBundleId = bundleRow["BundleID"].ToString();
            this.CreateDefaultOSDataRow(newBundle, ref ds, strBundleId, "LIN", "Red Hat Linux",
                "Red Hat");
            this.CreateDefaultOSDataRow(newBundle, ref ds, strBundleId, "LIN", "Embedded Linux",
                                        "Torritix");
            this.CreateDefaultOSDataRow(newBundle, ref ds, strBundleId, "LIN", "VMware ESX Server",
                                        "VMware");
            this.CreateDefaultOSDataRow(newBundle, ref ds, strBundleId, "LIN", "SuSE Linux",
                                        "Novell");
        }
        /// <summary>
        /// Generates generic os data
        /// </summary>
        /// <param name="newBundle">The new bundle</param>
        /// <param name="dsData">The data set to which the os data should be added</param>
        /// <param name="strBundleID">The bundle id of the new bundle</param>
        /// <param name="strOSCode">The OS code to add</param>
        /// <param name="strOSDescription">The OS description to add</param>
        /// <param name="strOSVendor">The OS vendor to add</param>
        private void CreateDefaultOSDataRow(BundleImpl newBundle, ref DataSet dsData, string strBundleID, string strOSCode,
            string strOSDescription, string strOSVendor)
        {
            DataTable dtOSTable = dsData.Tables[BRIVOVOTableRelations.ReleaseOSesTableName];
            DataRow rowOS = dtOSTable.NewRow();
            TableOperations.AddValueToDataRow(ref rowOS, "ReleaseID", strBundleID);
            TableOperations.AddValueToDataRow(ref rowOS, "OSCode", strOSCode);
            TableOperations.AddValueToDataRow(ref rowOS, "OSDescription",
                                              strOSDescription);
            TableOperations.AddValueToDataRow(ref rowOS, "OSVendor", strOSVendor);
            TableOperations.AddValueToDataRow(ref rowOS, "MajorVersion", "");
            dtOSTable.Rows.Add(rowOS);

            OperatingSystemData osData;
            string strKey = BuildDictionaryKeyFromPrimaryKeys(OperatingSystemData.PrimaryKeys, rowOS);
            // An OS another bundle already has is shared, as AssociateOperatingSystemWithBundle does.
            if (!m_dicOperatingSystems.TryGetValue(strKey, out osData))
            {
                osData = new OperatingSystemData(rowOS);
                m_dicOperatingSystems.Add(strKey, osData);
            }
            newBundle.AssociateOperatingSystem(osData);
            osData.Repository = this;
        }

        private DataSet GetData()
        {
            return m_dsData;
        }

        /// <summary>
        /// Stores one changed header field of a service-bound repository; an id the service no
        /// longer holds is ignored.
        /// </summary>
        private void UpdateServiceHeader(Action<global::RMDataServiceLibrary.RMDataStructure.RepoHeaderCoreModel> change)
        {
            global::RMDataServiceLibrary.RMDataStructure.RepositoryCoreModel repositoryCoreModel = new global::RMDataServiceLibrary.RMDatabase.Read.ReadDbRepository().ReadSingleRepository(repositoryApiId);
            if (repositoryCoreModel != null)
            {
                change(repositoryCoreModel.RepoHeader);
                new global::RMDataServiceLibrary.RMDatabase.UpdateDbRepository().UpdateRepository(repositoryCoreModel.RepoHeader);
            }
        }

        public void RefreshBundle(IBundle bundle)
        {
            if (bundle != null)
                ((BundleImpl)bundle).Refresh();
        }

        /// <summary>
        /// A bundle that is either backed by a service record (repoIdSet true) or by a row of the
        /// Bundles table. List members cache associations and are cleared on invalidate or refresh.
        /// </summary>
        public class BundleImpl : Bundle
        {
            private delegate void SubDataRowWrapperCreationDelegate(string strTableName, DataRow drRow);

            /// <summary>
            /// The operating system this bundle supports.
            /// Because this is related to a bundle (not a component) it is tracked in the m_dsData object
            /// Though it can be dropped when filtering, it should always be written on persist
            /// </summary>
            private List<IOperatingSystem> m_lstOperatingSystems;

            /// <summary>
            /// The platforms that this bundle applies to
            /// Because this is related to a bundle (not a component) it is tracked in the m_dsData object
            /// Though it can be dropped when filtering, it should always be written on persist
            /// </summary>
            private List<IPlatform> m_lstPlatforms;

            /// <summary>
            /// The components in this bundle
            /// </summary>
            private List<IComponent> m_lstComponents;

            /// <summary>
            /// The id of the repository that contains this bundle.
            /// </summary>
            private Guid repositoryApiId;
            /// <summary>
            /// The id of this bundle as retrieved from the data api
            /// </summary>
            private readonly Guid bundleApiId;
            /// <summary>
            /// The boolean indicating whether or not the repository id has been set.
            /// </summary>
            private readonly bool repoIdSet;

            private BundleApiData bundleApiData;
            /// <summary>
            /// The DataRow that holds all the information for this bundle.
            /// </summary>
            private DataRow dataRow;

            /// <summary>
            /// Shared with PopulateMemberCollection and UpdateID, so all bundle dictionary keys use
            /// the same columns.
            /// </summary>
            public static readonly string[] PrimaryKeys = BRIVOVOTableRelations.strArrBundlePrimaryKeyColumnNames;

            public BundleImpl()
            {
                Init(null);
            }

            /// <summary>
            /// Creates an instance from the given DataRow.
            /// </summary>
            /// <param name="drBundleRow">The DataRow to create from.</param>
            public BundleImpl(DataRow drBundleRow)
            {
                Init(drBundleRow);
            }

            /// <summary>
            /// Creates an instance from the given BundleId and Repository Id.
            /// </summary>
            /// <param name="repositoryId">The Repository Id to create from.</param>
            /// <param name="bundleId">The Bundle Id to create from.</param>
            public BundleImpl(Guid repositoryId, Guid bundleId, BundleApiData _bundleApiData)
            {
                repositoryApiId = repositoryId;
                bundleApiId = bundleId;
                repoIdSet = true;
                bundleApiData = _bundleApiData;
                m_lstOperatingSystems = new List<IOperatingSystem>();
                m_lstPlatforms = new List<IPlatform>();
                m_lstComponents = new List<IComponent>();
            }

            public void Refresh()
            {
                // Refresh only reloads the service record and empties the lists. They refill
                // lazily from the property getters.
                bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                m_lstOperatingSystems = new List<IOperatingSystem>();
                m_lstPlatforms = new List<IPlatform>();
                m_lstComponents = new List<IComponent>();
            }

            /// <summary>
            /// Initiates a Bundle from the DataRow in the parameter.
            /// </summary>
            /// <param name="drBundleRow">The DataRow to initiate the Bundle from.</param>
            private void Init(DataRow drBundleRow)
            {
                SetDataRow(drBundleRow);
                m_lstOperatingSystems = new List<IOperatingSystem>();
                m_lstPlatforms = new List<IPlatform>();
                m_lstComponents = new List<IComponent>();
                return;
            }

            public override bool RemoveComponent(IComponent componentToRemove)
            {
                return DisassociateComponent(componentToRemove);
            }

            public bool DisassociateComponent(IComponent componentToRemove)
            {
                DataServiceApi dataServiceAPI = DataServiceApi.Instance;
                ComponentApiData componentApiData = new ComponentApiData();
                componentApiData.Id = componentToRemove.ID;
                // Always calls the service, even for a DataSet-mode bundle where BundleId is
                // Guid.Empty.
                dataServiceAPI.RemoveComponentFromBundle(componentApiData, BundleId);
                m_lstComponents.Remove(componentToRemove);
                return true;
            }

            /// <summary>
            /// Accesses a collection of the OperatingSystems
            /// </summary>
            public override ICollection<IOperatingSystem> OperatingSystems
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        // Lists load only while they are empty. Anything added locally to the list
                        // stops the service load.
                        if (m_lstOperatingSystems.Count == 0 && bundleApiData.OsTypeIds.Count > 0)
                        {
                            LoadOperatingSystems();
                        }
                    }
                    return m_lstOperatingSystems.AsReadOnly();
                }
            }

            /// <summary>
            /// Removes the specified platform from this bundle.
            /// </summary>
            /// <param name="platformToRemove">The platform to remove.</param>
            public override bool RemovePlatform(IPlatform platformToRemove)
            {
                bool success;
                if (repoIdSet)
                {
                    // The platform must be a concrete Platform; its service Id is what gets
                    // removed.
                    success = Repository.dataServiceApi.RemovePlatformBundle(bundleApiId, ((Platform)platformToRemove).Id);
                    if (success)
                        Refresh();
                    return success;
                }
                bool bCouldDelete = DeleteUniqueInstanceAndAssociation<Platform, IPlatform>(platformToRemove, m_lstPlatforms
                                                                                     , BRIVOVOTableRelations.ReleaseSystemTableName
                    );
                if (bCouldDelete)
                {
                    // In DataSet mode the row is removed first, then every object is rebuilt from
                    // the DataSet.
                    Repository.RegenerateObjectStructure();
                }
                return bCouldDelete;
            }

            /// <summary>
            /// Removes the specified operating system from this bundle.
            /// </summary>
            /// <param name="operatingSystemToRemove">The operating system to remove</param>
            public override bool RemoveOperatingSystem(IOperatingSystem operatingSystemToRemove)
            {
                bool success;
                if (repoIdSet)
                {
                    success = Repository.dataServiceApi.RemoveBundleOsBundle(bundleApiId,((OperatingSystemData) operatingSystemToRemove).Id);
                    if (success)
                        Refresh();
                    return success;
                }
                bool bCouldDelete = DeleteUniqueInstanceAndAssociation<OperatingSystemData, IOperatingSystem>
                    (operatingSystemToRemove, m_lstOperatingSystems, BRIVOVOTableRelations.ReleaseOSesTableName);
                if (bCouldDelete)
                {
                    Repository.RegenerateObjectStructure();
                }
                return bCouldDelete;
            }

            /// <summary>
            /// Adds the platforms from the given collection to the bundle object.
            /// </summary>
            /// <param name="platformsToAdd">The collection of platforms to add.</param>
            public override void AddPlatforms(ICollection<IPlatform> platformsToAdd)
            {
                if (repoIdSet)
                {
                    // Every platform is sent to the service. Aggregate is true if any single add
                    // worked, so partial failures are not reported.
                    bool success = platformsToAdd.Select(platform => Repository.dataServiceApi.AddPlatformByName2Bundle(bundleApiId,
                                                                       platform.BrandName, platform.BiosID)).
                                        Aggregate(false,
                                                  (current, result) => result || current);
                    if (success)
                        Refresh();
                    return;
                }
                CreateMultipleUniqueInstancesAndAssociations<Platform, IPlatform>(platformsToAdd, m_lstPlatforms
                                                                                  , CreateUniqueAssociation
                                                                                  , BRIVOVOTableRelations.ReleaseSystemTableName
                    );
            }

            /// <summary>
            /// Add the operating systems in the collection to the bundle.
            /// </summary>
            /// <param name="operatingSystemsToAdd">The operating systems to add.</param>
            public override void AddOperatingSystems(ICollection<IOperatingSystem> operatingSystemsToAdd)
            {
                if (repoIdSet)
                {
                    // Same any-success rule as AddPlatforms; each OS is sent with code, vendor and
                    // description.
                    bool success = operatingSystemsToAdd.Select(operatingSystem => Repository.dataServiceApi.AddGenericBundleOs2Bundle(bundleApiId, operatingSystem.OSCode, operatingSystem.Vendor, operatingSystem.Description)).Aggregate(false,
                        (current, result) => result || current);
                    if (success)
                        Refresh();
                    return;
                }
                CreateMultipleUniqueInstancesAndAssociations<OperatingSystemData, IOperatingSystem>
                    (operatingSystemsToAdd, m_lstOperatingSystems, CreateAssociatedOperatingSystemEntry, BRIVOVOTableRelations.ReleaseOSesTableName);
            }

            /// <summary>
            /// Removes the specified platforms from the bundle.
            /// </summary>
            /// <param name="platformsToRemove">The platforms to remove.</param>
            public override void RemovePlatforms(ICollection<IPlatform> platformsToRemove)
            {
                if (repoIdSet)
                {
                    bool success = platformsToRemove.Select(platform => Repository.dataServiceApi.RemovePlatformBundle(bundleApiId, ((Platform)platform).Id)).Aggregate(false,
                        (current, result) => result || current);
                    if (success)
                        Refresh();
                    return;
                }
                DeleteMultipleUniqueInstancesAndAssociations<Platform, IPlatform>(platformsToRemove, m_lstPlatforms
                                                                                  , BRIVOVOTableRelations.ReleaseSystemTableName
                    );
            }

            /// <summary>
            /// Removes the specified operating systems from the bundle.
            /// </summary>
            /// <param name="operatingSystemsToRemove">The operating systems to remove.</param>
            public override void RemoveOperatingSystems(ICollection<IOperatingSystem> operatingSystemsToRemove)
            {
                if (repoIdSet)
                {
                    bool success = operatingSystemsToRemove.Select(operatingSystem => Repository.dataServiceApi.RemoveBundleOsBundle(bundleApiId, ((OperatingSystemData)operatingSystem).Id)).Aggregate(false,
                        (current, result) => result || current);
                     
                    if (success)
                        Refresh();
                    return;
                }
                DeleteMultipleUniqueInstancesAndAssociations<OperatingSystemData, IOperatingSystem>(operatingSystemsToRemove, m_lstOperatingSystems
                                                                                                      , BRIVOVOTableRelations.ReleaseOSesTableName
                    );
            }

            public void NewAddPlatform(IPlatform platformToAdd)
            {
                if (!m_lstPlatforms.Contains(platformToAdd))
                {
                    m_lstPlatforms.Add(platformToAdd);
                }
            }

            /// <summary>
            /// Novel addition of platforms to repository - this may have implications on the implementation of existing addtocomponentmethod.
            /// </summary>
            /// <param name="platformToAdd">The platform to be added.</param>
            public override bool AddPlatform(IPlatform platformToAdd)
            {
                bool success;
                if (repoIdSet)
                {
                    success = Repository.dataServiceApi.AddPlatformByName2Bundle(bundleApiId,
                                                                       platformToAdd.BrandName, platformToAdd.BiosID);
                    if (success)
                        Refresh();
                    return success;
                }
                bool bNewPlatformAssociationAdded = CreateUniqueInstanceAndAssociation<Platform, IPlatform>(platformToAdd
                                                                                                            , m_lstPlatforms
                                                                                                            , CreateUniqueAssociation
                                                                                                            , BRIVOVOTableRelations.ReleaseSystemTableName
                    );
                if (bNewPlatformAssociationAdded)
                {
                    HandleComponentValidityCriteriaChanged();
                }
                return bNewPlatformAssociationAdded;
            }

            public void NewAddOperatingSystem(IOperatingSystem operatingSystemToAdd)
            {
                if (!m_lstOperatingSystems.Contains(operatingSystemToAdd))
                {
                    m_lstOperatingSystems.Add(operatingSystemToAdd);
                }
            }
            /// <summary>
            /// Adds the given operating system to the bundle.
            /// </summary>
            /// <param name="operatingSystemToAdd">The operating system to add.</param>
            public override bool AddOperatingSystem(IOperatingSystem operatingSystemToAdd)
            {
                bool success;
                if (repoIdSet)
                {
                    // Unlike AddOperatingSystems, the description is not passed here.
                    success = Repository.dataServiceApi.AddGenericBundleOs2Bundle(bundleApiId, operatingSystemToAdd.OSCode, operatingSystemToAdd.Vendor);
                    if (success)
                        Refresh();
                    return success;
                }
                bool newOSAssociationAdded = CreateUniqueInstanceAndAssociation<OperatingSystemData, IOperatingSystem>
                    (operatingSystemToAdd, m_lstOperatingSystems, CreateAssociatedOperatingSystemEntry, BRIVOVOTableRelations.ReleaseOSesTableName);
                if (newOSAssociationAdded)
                {
                    HandleComponentValidityCriteriaChanged();
                }
                return newOSAssociationAdded;
            }

            private void HandleComponentValidityCriteriaChanged()
            {
                // The rebuild runs first so the bundle's OS and platform lists match the data
                // before components are checked against them.
                Repository.RegenerateObjectStructure();
                RemoveInvalidComponents();
            }

            private void RemoveInvalidComponents()
            {
                IBundleValidation validity = null;
                // Every component in the list must be a concrete Component for this cast.
                List<Component> components = m_lstComponents.ConvertAll(TypeConverter.ArbitraryCast<IComponent, Component>());
                int nComponentsRemoved = 0;

                BundleValidationUtilities.ValidateComponentsAgainstBundle(components, this, ref validity, ref
                                                                                                          nComponentsRemoved);

                // if we have invalid components - remove them
                if (validity.BundleIsValid == false)
                {
                    // Only OS, platform and language failures cause removal; other validation
                    // states keep the component.
                    eValidationState[] keys = new[] { eValidationState.eInvalidOperatingSystem
                                                        , eValidationState.eInvalidPlatform
                                                        , eValidationState.eInvalidLanguage };
                    foreach (eValidationState error in keys)
                    {
                        List<IComponent> invalidComponents;
                        validity.ValidationResults.TryGetValue(error, out invalidComponents);
                        if (invalidComponents != null)
                        {
                            foreach (IComponent invalidComponent in invalidComponents)
                            {
                                RemoveComponent(invalidComponent);
                            }
                        }
                    }
                }
            }

            private void CreateAssociatedOperatingSystemEntry(string strTargetTableName, DataRow drEntryDataRow)
            {
                // The OS row is copied first, then its language and service-pack rows for the same
                // release and OS code are copied, all pointed at this bundle.
                CreateUniqueAssociation(strTargetTableName, drEntryDataRow);
                ImportOperatingSystemsRelatedRows(drEntryDataRow);
            }

            private void ImportOperatingSystemsRelatedRows(DataRow operatingSystemEntry)
            {
                var ds = operatingSystemEntry.Table.DataSet;

                string strOSCode = operatingSystemEntry["OSCode"].ToString().Trim();
                string strReleaseId = operatingSystemEntry["ReleaseID"].ToString().Trim();

                // os languages
                DataTable dtOSLanguages = ds.Tables[BRIVOVOTableRelations.ReleaseOSLanguagesTableName];
                var osLanguageRows = dtOSLanguages.Select("ReleaseID='" + strReleaseId +
                                           "' and OSCode='" + strOSCode + "'");
                foreach (var osLanguageRow in osLanguageRows)
                {
                    this.CreateUniqueAssociation(BRIVOVOTableRelations.ReleaseOSLanguagesTableName, osLanguageRow);
                }

                // service packs
                DataTable dtServicePacks = ds.Tables[BRIVOVOTableRelations.ReleaseServicePacksTableName];
                var spRows = dtServicePacks.Select("ReleaseID='" + strReleaseId +
                                       "' and OSCode='" + strOSCode + "'");
                foreach (var spRow in spRows)
                {
                    this.CreateUniqueAssociation(BRIVOVOTableRelations.ReleaseServicePacksTableName, spRow);
                }
            }

            private void CreateMultipleUniqueInstancesAndAssociations<T, U>(ICollection<U> objectsToAdd, List<U> m_lstAssociation
                                                                            , SubDataRowWrapperCreationDelegate creationDelegate
                                                                            , string strTargetTableName
                )
                where T : DataRowWrapper, U
            {
                bool bListChanged = false;
                foreach (U objectToAdd in objectsToAdd)
                {
                    bool bChanged = CreateUniqueInstanceAndAssociation<T, U>(objectToAdd, m_lstAssociation, creationDelegate
                                                                             , strTargetTableName
                        );
                    if (bChanged)
                    {
                        bListChanged = true;
                    }
                }
                if (bListChanged)
                {
                    HandleComponentValidityCriteriaChanged();
                }
            }

            private void DeleteMultipleUniqueInstancesAndAssociations<T, U>(ICollection<U> objectsToRemove, List<U> m_lstAssociation
                                                                            , string strTargetTableName
                )
                where T : DataRowWrapper, U
            {
                bool bListChanged = false;
                // The input is copied because removing an item can change the caller's list while
                // it is being looped over.
                List<U> tmpList = new List<U>(objectsToRemove);
                foreach (U objectToRemove in tmpList)
                {
                    bool bChanged = DeleteUniqueInstanceAndAssociation<T, U>(objectToRemove, m_lstAssociation, strTargetTableName
                        );
                    if (bChanged)
                    {
                        bListChanged = true;
                    }
                }
                if (bListChanged)
                {
                    HandleComponentValidityCriteriaChanged();
                }
            }

            private bool DeleteUniqueInstanceAndAssociation<T, U>(U objectToRemove, List<U> m_lstAssociation
                                                                  , string strTargetTableName) where T : DataRowWrapper, U
            {
                bool bChanged = false;
                T repoObject = (T)objectToRemove;

                // Only removes an association from this repository that the bundle actually has,
                // and only when the bundle has an id.
                if (!string.IsNullOrEmpty(ID) && repoObject.Repository == this.Repository
                    && m_lstAssociation.Contains(repoObject))
                {
                    m_lstAssociation.Remove(repoObject);
                    DataRow drRow = repoObject.GetDataRow();
                    DataSet ds = drRow.Table.DataSet;
                    DataTable dtTable = ds.Tables[strTargetTableName];
                    // Removes the wrapper's own row from the target table, so a row shared with
                    // another bundle is removed for both.
                    dtTable.Rows.Remove(drRow);
                    bChanged = true;
                }
                return bChanged;
            }

            private bool CreateUniqueInstanceAndAssociation<T, U>(U objectToAdd, List<U> m_lstAssociation
                                                                  , SubDataRowWrapperCreationDelegate creationDelegate
                                                                  , string strTargetTableName) where T : DataRowWrapper, U
            {
                bool bChanged = false;
                T repoObject = (T)objectToAdd;

                // if the association wasn't created in the first place, then create the association
                if (!string.IsNullOrEmpty(ID) && !m_lstAssociation.Contains(repoObject))
                {
                    DataRow drRow = repoObject.GetDataRow();
                    creationDelegate(strTargetTableName, drRow);
                    bChanged = true;
                }
                return bChanged;
            }

            /// <summary>
            /// This is a "special case" code and as such is largely outside the scope of the normal abstract
            /// functions defined as helper functions in the DataRowWrapper class.  It exists to make certain
            /// that classes which are repo agnostic (OperatingSystem and Platform) don't get dropped in
            /// a multiple bundle repository (ie, agent)
            /// </summary>
            /// <param name="strTargetTableName">The name of the table to associate this item with</param>
            /// <param name="drEntryDataRow">The data row that should be copied and then associated with this bundle</param>
            private void CreateUniqueAssociation(string strTargetTableName, DataRow drEntryDataRow)
            {
                // grab the data that will be the basis for the association
                DataSet ds = Repository.m_dsData;

                // create the new association and all of its information
                DataTable dtTarget = ds.Tables[strTargetTableName];
                // Works on Repository.m_dsData, not on the source row's DataSet, so the source can
                // belong to another repository.
                DataRow drNewItem = dtTarget.NewRow();

                // the column count should always match, i'd rather not hard code it as the columns count can and has change(d) in the past
                for (int i = 0, nColumnCount = dtTarget.Columns.Count; i < nColumnCount; ++i)
                {
                    // column(n) == column(n)
                    drNewItem[i] = drEntryDataRow[i];
                }

                // this is the most important part - the ReleaseId should be pointed at this ArchiveRelease
                drNewItem["ReleaseID"] = ID;

                dtTarget.Rows.Add(drNewItem);
            }

            /// <summary>
            /// Add the given component to this bundle.
            /// </summary>
            /// <param name="componentToAdd"></param>
            public override bool AddComponent(IComponent componentToAdd)
            {
                if (repoIdSet)
                {
                 
                    bool success = false;
                    IBundleValidation validation = null;
                    List<Component> components = new List<Component>();
                    // Only the new component is validated here, while the DataSet path below
                    // validates the whole component list plus the new one.
                    components.Add((Component)componentToAdd);
                    int nComponentsRemoved = 0;

                    BundleValidationUtilities.ValidateComponentsAgainstBundle(components, this, ref validation, ref
                                                                                                                   nComponentsRemoved);

                    if (validation.BundleIsValid)
                    {
                        success = Repository.dataServiceApi.AddComponent2Bundle(repositoryApiId, bundleApiId, componentToAdd.ID);
                        if (success)
                        {
                            m_lstComponents.Add(componentToAdd);
                            ((Component)componentToAdd).AssociateBundle(this);
                        }
                        // The service cache for this repository is reset after every valid
                        // attempt, whether or not it worked.
                        global::RMDataServiceLibrary.RMDatabase.RMDatabaseCache.Instance.ResetCache(repositoryApiId);
                    }
                    else
                    {
                        foreach (KeyValuePair<eValidationState, List<IComponent>> result in validation.ValidationResults)
                        {
                            RollingTrace.TraceError(string.Format( "Error adding {0} to bundle \"{1}\" due to validation error: {2} ", componentToAdd.FileName, Name,  result.Key));
                        }
                    }
                    return success;
                }
                bool componentAssociationAdded = false;
                Component component = (Component)componentToAdd;

                // if we already have an association, then it is invalid to re-associate anyways
                // if the association (repository) is wrong then it is invalid to re-associate anyways
                if (!string.IsNullOrEmpty(ID) && component.Repository == this.Repository
                    && m_lstComponents.Contains(component) == false)
                {
                    // the new association is provisional and must be validated here to avoid bloating the UI with edge case code
                    IBundleValidation bundleValidity = null;
                    List<Component> tmpList = m_lstComponents.ConvertAll(TypeConverter.ArbitraryCast<IComponent, Component>());
                    tmpList.Add(component);
                    int nComponentsRemoved = 0;

                    BundleValidationUtilities.ValidateComponentsAgainstBundle(tmpList, this, ref bundleValidity,
                        ref nComponentsRemoved);
                    if (bundleValidity.BundleIsValid)
                    {
                        string strFilename = component.FileName;

                        DataRow drCurrRow = this.GetDataRow();
                        DataSet ds = drCurrRow.Table.DataSet;
                        DataTable dtBundleContents = ds.Tables[BRIVOVOTableRelations.BundleContentsTableName];
                        DataRow newBundleContentsRow = dtBundleContents.NewRow();

                        newBundleContentsRow["BundleID"] = ID;
                        newBundleContentsRow["FileName"] = strFilename;

                        dtBundleContents.Rows.Add(newBundleContentsRow);

                        m_lstComponents.Add(componentToAdd);
                        component.AssociateBundle(this);

                        // special case handling for Component Sizes
                        // regenerate the bundle sizes
                        Repository.RegnerateBundleSizes(ds.Tables["ComponentSizes"]);

                        componentAssociationAdded = true;
                    }
                }
                return componentAssociationAdded;
            }

            /// <summary>
            /// Helper function for certain operating system filters.
            /// </summary>
            /// <param name="osObject">The object to associate the bundleobject with.</param>
            public bool AssociateOperatingSystem(IOperatingSystem osObject)
            {
                bool bChanged = false;
                if (!m_lstOperatingSystems.Contains(osObject))
                {
                    // The null check comes after Contains, so a null argument is looked up before
                    // it is turned away.
                    if (osObject == null)
                        return false;
                    // An OS without a code or vendor is never linked.
                    if (string.IsNullOrEmpty(osObject.OSCode))
                        return false;
                    if (string.IsNullOrEmpty(osObject.Vendor))
                        return false;
                    m_lstOperatingSystems.Add(osObject);
                    bChanged = true;
                }
                return bChanged;
            }

            /// <summary>
            /// Accesses a read only collection of platform information that is applicable to this bundle.
            /// </summary>
            public override ICollection<IPlatform> Platforms
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (m_lstPlatforms.Count == 0 && bundleApiData.PlatformIds.Count > 0)
                        {
                            LoadPlatforms();
                        }
                    }
                    return m_lstPlatforms.AsReadOnly();
                }
            }

            private void LoadComponents()
            {
                if (bundleApiData.ComponentIds == null || bundleApiData.ComponentIds.Count <= 0)
                {
                    return;
                }
                foreach (Guid compID in bundleApiData.ComponentIds)
                {
                    // The repository list is built again for each id, so the cost grows with both
                    // counts.
                    ICollection<IComponent> components = Repository.Components;
                    IComponent component = components.FirstOrDefault(component1 => component1.ID == compID);
                    {
                        if (component != null)
                        {
                            m_lstComponents.Add(component);
                        }
                    }
                }
            }

            private void LoadPlatforms()
            {

                if (bundleApiData.PlatformIds == null || bundleApiData.PlatformIds.Count <= 0)
                {
                    return;
                }
                List<PlatformApiData> platformApiData = ConvertPlatform2CoreModel.GetBundlePlatforms(repositoryApiId, bundleApiData.Id);
                {
                    foreach (PlatformApiData platform in platformApiData)
                    {
                        // Each platform is tagged with the bundle's release id.
                        m_lstPlatforms.Add(new Platform(platform, bundleApiData.ReleaseId));
                    }
                }
            }

            private void LoadOperatingSystems()
            {
                if (bundleApiData.OsTypeIds == null || bundleApiData.OsTypeIds.Count <= 0)
                {
                    return;
                }
                List<OperatingSystemApiData> operatingSystemApiDataList = ConvertOperatingSystem2CoreModel.GetBundleOperatingSystems(repositoryApiId, bundleApiData.Id);
                
                    foreach (OperatingSystemApiData operatingSystemApiData in operatingSystemApiDataList)
                    {
                        m_lstOperatingSystems.Add(new OperatingSystemData(operatingSystemApiData,bundleApiData.ReleaseId));
                    }
               
            }
            /// <summary>
            /// Helper function to for certain platform filters.
            /// </summary>
            /// <param name="platformObject">The object to associate the bundleobject with.</param>
            public bool AssociatePlatform(IPlatform platformObject)
            {
                bool bChanged = false;
                if (!m_lstPlatforms.Contains(platformObject))
                {
                    m_lstPlatforms.Add(platformObject);
                    bChanged = true;
                }
                return bChanged;
            }

            /// <summary>
            /// Accesses a read only collection of Components that are a part of this bundle.
            /// </summary>
            public override ICollection<IComponent> Components
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (m_lstComponents.Count == 0 && bundleApiData.ComponentIds.Count > 0)
                        {
                            LoadComponents();
                        }
                    }
                    return m_lstComponents.AsReadOnly();
                }
            }


            /// <summary>
            /// Helper function to for certain component filters.
            /// </summary>
            /// <param name="componentObject">The object to associate the bundleobject with.</param>
            public bool AssociateComponent(IComponent componentObject)
            {
                bool bChanged = false;
                if (!m_lstComponents.Contains(componentObject))
                {
                    m_lstComponents.Add(componentObject);
                    bChanged = true;
                }
                return bChanged;
            }

            /// <summary>
            /// A Guid that is globally unique and persistent for the release of this bundle
            /// indicates that a given version of this bundle is unique across all repositories
            /// </summary>
            public override string ID
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (bundleApiData.ReleaseId == null)
                        {
                            return "";
                        }
                        return bundleApiData.ReleaseId;
                    }
                    // In DataSet mode the release id is the BundleID column.
                    return GetDataRowProperty("BundleID");
                }
                set
                {
                    // Always calls the service, even in DataSet mode.
                    Repository.dataServiceApi.ChangeBundleReleaseId(bundleApiId, value);
                }
            }

            /// <summary>
            /// A Guid that is globally unique and persistent for this exact bundle
            /// indicates that a given version of this bundle has been changed or updated to a new release
            /// </summary>
            public override Guid BundleId
            {
                get
                {
                    if (repoIdSet)
                    {
                        return bundleApiId;
                    }
                    return Guid.Empty;
                }
            }

            /// <summary>
            /// The dictionary entry is removed before the id changes and added again after, because
            /// the key is built from the id columns.
            /// </summary>
            private void UpdateID(string newID)
            {
                DataSet dsData = Repository.GetData();
                var drBundle = GetDataRow();

                // remove the dictionary entry for now
                string strOldKey = BuildDictionaryKeyFromPrimaryKeys(PrimaryKeys, drBundle);
                Repository.BundleDict.Remove(strOldKey);

                // update the bundleId across the whole dataset
                ReplaceBundleIDInDataSet(ref dsData, ID, newID);

                // rehash the collection dictionary
                string strNewKey = BuildDictionaryKeyFromPrimaryKeys(PrimaryKeys, drBundle);
                Repository.BundleDict.Add(strNewKey, this);

            }

            /// <summary>
            /// The name of the bundle
            /// </summary>
            public override string Name
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (bundleApiData.Name == null)
                        {
                            return "";
                        }
                        return bundleApiData.Name;
                    }
                    return GetDataRowProperty("Display");
                }
                set
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        // In service mode only the cached record changes; nothing is sent to the
                        // service here.
                        bundleApiData.Name = value;
                    }
                    if (dataRow != null)
                    {
                        dataRow["Display"] = value;
                    }
                }
            }

            /// <summary>
            /// The build date of the bundle.
            /// </summary>
            public override string Date
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        return bundleApiData.BundleDateTime.ToString();
                    }
                    return GetDataRowProperty("dateTime");
                }
            }

            /// <summary>
            /// The vendor version - ie, a value that the vendor can control to indicate an update.
            /// </summary>
            public override string Version
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (bundleApiData.VendorVersion == null)
                        {
                            return "";
                        }
                        return bundleApiData.VendorVersion;
                    }
                    return GetDataRowProperty("BundleVersion");
                }
                set
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        bundleApiData.VendorVersion = value;
                    }
                    if (dataRow != null)
                    {
                        dataRow["BundleVersion"] = value;
                    }
                }
            }

            /// <summary>
            /// A description of the bundle
            /// </summary>
            public override string Description
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (bundleApiData.Description == null)
                        {
                            return "";
                        }
                        return bundleApiData.Description;
                    }
                    return GetDataRowProperty("Description");
                }
                set
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        bundleApiData.Description = value;
                    }
                    else
                    {
                        DataRow drBundle = GetDataRow();
                        if (drBundle != null)
                        {
                            drBundle["Description"] = value;
                        }
                    }
                }
            }

            /// <summary>
            /// The OS Type for the bundle (Linux, Windows)
            /// </summary>
            public override string OSType
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (bundleApiData.OsType == null)
                        {
                            return "";
                        }
                        return bundleApiData.OsType;
                    }
                    return GetDataRowProperty("OS");
                }
            }

            /// <summary>
            /// The OS for the bundle.
            /// </summary>
            public override string OS
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (bundleApiData.OsType == null)
                        {
                            return "";
                        }
                        return bundleApiData.OsType;
                    }
                    return GetDataRowProperty("OS");
                }
            }

            /// <summary>
            /// A relative path to the bundle Catalog.xml
            /// </summary>
            public override string Path
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (bundleApiData.BundlePath == null)
                        {
                            return "";
                        }
                        return bundleApiData.BundlePath;
                    }
                    return GetDataRowProperty("path");
                }
                set
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        bundleApiData.BundlePath = value;

                    }
                }
            }

            protected override void DoInvalidate()
            {
                m_lstOperatingSystems.Clear();
                m_lstPlatforms.Clear();
                m_lstComponents.Clear();
            }

            public override long Size
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        return bundleApiData.Size;
                    }
                    // -3 is what a DataSet-mode bundle reports as its size.
                    return -3;
                }
                set
                {
                    if (bundleApiData != null)
                    {
                        bundleApiData.Size = value;
                    }
                }
            }

            /// <summary>
            /// The PLAC Generation of this bundle.
            /// </summary>
            public override string Generation
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (bundleApiData.Generation == null)
                        {
                            return "";
                        }
                        return bundleApiData.Generation;
                    }
                    return string.Empty;
                }
            }

            public override string Brand
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (bundleApiData.Brand == null)
                        {
                            return "";
                        }
                        return bundleApiData.Brand;
                    }
                    return string.Empty;
                }
            }

            public override string Author
            {
                get
                {
                    if (repoIdSet)
                    {
                        if (bundleApiData == null)
                        {
                            bundleApiData = Repository.dataServiceApi.GetBundle(repositoryApiId, bundleApiId);
                        }
                        if (bundleApiData.Author == null)
                        {
                            return "";
                        }
                        return bundleApiData.Author;
                    }
                    return string.Empty;
                }
            }

            public override void UpdateValues()
            {
                Refresh();
            }

            public override DataRow GetDataRow()
            {
                if (dataRow == null)
                {
                    // In service mode the row is built on demand in a separate table, not in the
                    // repository DataSet. Without a record the bundle's catalog row is given.
                    CreateDataRow();
                }
                return dataRow ?? ((DataRowWrapper)this).GetDataRow();
            }

            private void CreateDataRow()
            {
                DataTable table = BRIVOVOTableRelations.CreateBundleDataTable();
                if (bundleApiData != null)
                {
                    dataRow = table.NewRow();
                    dataRow["BundleID"] = bundleApiData.Id;
                    dataRow["BundleVersion"] = bundleApiData.VendorVersion;
                    dataRow["Display"] = bundleApiData.Name;
                    // BIOSID comes only from the first platform.
                    if (bundleApiData.PlatformIds.Count > 0)
                    {
                        PairApiData pairApiData = bundleApiData.PlatformIds.FirstOrDefault();
                        if (pairApiData != null)
                        {
                            PlatformApiData platformApiData = Repository.dataServiceApi.GetPlatform(repositoryApiId, pairApiData.Id);
                            if (platformApiData != null)
                            {
                                dataRow["BIOSID"] = platformApiData.BiosId;
                            }
                            else
                            {
                                dataRow["BIOSID"] = "";
                            }
                        }
                    } 
                    else
                    {
                        dataRow["BIOSID"] = "";
                    }
                    dataRow["OS"] = bundleApiData.OsType;
                    dataRow["dateTime"] = bundleApiData.BundleDateTime;
                    dataRow["path"] = bundleApiData.BundlePath;
                    dataRow["Description"] = bundleApiData.Description;
                    dataRow["RevisionHistory"] = "";
                    dataRow["CategoryDisplay"] = bundleApiData.Category;
                }
            }
        }

        public class InventoryComponent : DataRowWrapper, IInventoryComponent, IFileAsset
        {
            private InvComponentApiData invComponentApiData;

            public InventoryComponent()
            {
            }

            public InventoryComponent(InvComponentApiData invComponentApiData)
            {
                this.invComponentApiData = invComponentApiData;
            }

            public InventoryComponent(DataRow drRow)
                : base(drRow)
            {
            }
            public Guid Id
            {
                get
                {
                    // Throws when built from a DataRow, because the service record is then null.
                    return invComponentApiData.Id;
                }
            }
            public string ReleaseID
            {
                get
                {
                    // Each getter chooses the source by the owning repository's mode, so
                    // Repository must be set before any getter is used.
                    if (Repository.repoIdSet)
                    {
                        return invComponentApiData.ReleaseId;
                    }
                    return GetDataRowProperty("ReleaseID");
                }
            }

            public string MD5Hash
            {
                get
                {
                    if (Repository.repoIdSet)
                    {
                        return invComponentApiData.HashMd5;
                    }
                    return GetDataRowProperty("MD5Hash");
                }
            }

            public string FullPath
            {
                get
                {
                    if (Repository.repoIdSet)
                    {
                        // Combines with Repository.BaseLocation, not with this collector's
                        // BaseLocation property.
                        return System.IO.Path.Combine(Repository.BaseLocation, invComponentApiData.Path);
                    }
                    StringBuilder completePath = new StringBuilder();
                    if (Repository != null && GetDataRow() != null)
                    {
                        completePath.Append(BaseLocation);
                        string relativePath = GetDataRowProperty("Path");
                        if (!string.IsNullOrEmpty(relativePath))
                        {
                            // The DataSet path joins with '/' and ignores the repository's base
                            // location.
                            completePath.Append(System.IO.Path.AltDirectorySeparatorChar);
                            completePath.Append(relativePath);
                        }
                    }
                    return completePath.ToString();
                }
            }

            public string BaseLocation
            {
                get;
                set;
            }

            public string Path
            {
                get
                {
                    if (Repository.repoIdSet)
                    {
                        return invComponentApiData.Path;
                    }
                    return GetDataRowProperty("Path");
                }
            }

            public string DateTime
            {
                get
                {
                    if (Repository.repoIdSet)
                    {
                        return invComponentApiData.ReleaseDate.ToString(CultureInfo.InvariantCulture);
                    }
                    return GetDataRowProperty("DateTime");
                }
            }

            public string ReleaseDate
            {
                get
                {
                    if (Repository.repoIdSet)
                    {
                        return invComponentApiData.ReleaseDate.ToString(CultureInfo.InvariantCulture);
                    }
                    return GetDataRowProperty("ReleaseDate");
                }
            }

            public string VendorVersion
            {
                get
                {
                    if (Repository.repoIdSet)
                    {
                        return invComponentApiData.VendorVersion;
                    }
                    return GetDataRowProperty("VendorVersion");
                }
            }

            public string TorritixVersion
            {
                get
                {
                    if (Repository.repoIdSet)
                    {
                        return invComponentApiData.TorritixVersion;
                    }
                    return GetDataRowProperty("TorritixVersion");
                }
            }

            public string OSCode
            {
                get
                {
                    if (Repository.repoIdSet)
                    {
                        return invComponentApiData.OsCode;
                    }
                    return GetDataRowProperty("OSCode");
                }
            }

            protected override void DoInvalidate()
            {
            }

            public static string[] PrimaryKeys = BRIVOVOTableRelations.strArrInventoryCollectorPrimaryKeyColumnNames;
        }

        /// <summary>
        /// A comparer class used for BRIVOVO repository ordering.
        /// </summary>
        private class ComponentOrder : IComparer
        {
            /// <summary>
            /// Helper function.
            /// </summary>
            int IComparer.Compare(object x, object y)
            {
                DataRow rX = (DataRow)x;
                DataRow rY = (DataRow)y;

                // first, order the type
                string strTypeX = rX["TypeCode"].ToString().ToUpper();
                string strTypeY = rY["TypeCode"].ToString().ToUpper();

                // then order the categories within the types
                string strCategoryX = rX["CategoryName"].ToString().ToUpper();
                string strCategoryY = rY["CategoryName"].ToString().ToUpper();

                // BIOS and BIOS are obviously equal
                if (strTypeX == "BIOS" && strTypeY == "BIOS")
                {
                    return 0;
                }
                // unless they're one or the other
                if (strTypeX == "BIOS")
                {
                    // Positive means x sorts after y, which puts BIOS at the end.
                    return 1;
                }
                if (strTypeY == "BIOS")
                {
                    return -1;
                }
                // if not BIOS, is it firmware?
                if (strTypeX == "FRMW" && strTypeY == "FRMW")
                {
                    if (strCategoryX == "ES" && strCategoryY == "ES")
                    {
                        return 0;
                    }
                    // ES will always be the last firmware updated
                    if (strCategoryX == "ES")
                    {
                        return 1;
                    }
                    if (strCategoryY == "ES")
                    {
                        return -1;
                    }
                }
                if (strTypeX == "FRMW")
                {
                    return 1;
                }
                if (strTypeY == "FRMW")
                {
                    return -1;
                }
                return 0;
            }
        }
    }
}
