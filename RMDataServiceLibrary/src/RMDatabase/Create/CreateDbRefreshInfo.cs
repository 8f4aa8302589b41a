namespace RMDataServiceLibrary.RMDatabase.Create
{
    using global::System;
    using global::System.Linq;

    using RollingLog;

    using RMDataServiceLibrary.RMDataStructure;
    using RMDataServiceLibrary.DataServiceAPI;

    /// <summary>
    /// Writes and updates the per-repository refresh settings.
    /// </summary>
    public class CreateDbRefreshInfo
    {
        #region Methods

        /// <summary>
        ///     This method creates a Repo refresh entry.
        /// </summary>
        /// <param name="refreshCoreModel">Contains all information about repository to create.</param>
        /// <returns>Returns true if the adding a new object worked.</returns>
        public bool CreateRepoRefreshInfo(RepoRefreshCoreModel refreshCoreModel)
        {
            // Every field is taken from the model as is, and failures are logged and return false.
            using (RM15DatabaseEntities entity = DatabaseSetup.CreateContext())
            {
                try
                {
                    RepositoryRefreshInfo information = new RepositoryRefreshInfo();
                    information.Repo_Id = refreshCoreModel.Repository_Id;
                    information.Repo_Type = refreshCoreModel.Repo_Type;
                    information.Source_Repo_Id = refreshCoreModel.SourceRepository_ID;
                    information.InventoryXML = refreshCoreModel.InventoryXML;
                    information.Host = refreshCoreModel.Host;
                    information.VCHost = refreshCoreModel.VCHost;
                    information.GetAllDeviceUpdates = refreshCoreModel.GetAllDeviceUpdates;
                    entity.RepositoryRefreshInfoes.AddObject(information);
                    entity.SaveChanges();
                }
                catch (Exception ex)
                {
                    RollingTrace.TraceError("Exception writing repo refersh info to DB: " + ex.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        ///     This method updates the RepositoryRefreshInfo entry of the given repository.
        /// </summary>
        /// <param name="RepoID">The Repo to match.</param>
        /// <param name="host">The new host value.</param>
        /// <param name="vchost">The new VCHOST value.</param>
        /// <param name="SourceRepoID">The new source Repo.</param>
        /// <param name="inventoryXML">The inventory file.</param>
        /// <returns>Returns true if the entry could be updated and found.</returns>
        public bool UpdateInventoryXML(Guid RepoID, string host, string vchost, Guid SourceRepoID, string inventoryXML)
        {
            using (RM15DatabaseEntities entity = DatabaseSetup.CreateContext())
            {
                // Only the first entry for the repository is updated when there are several.
                var info =
                    entity.RepositoryRefreshInfoes.Where(entry => entry.Repo_Id == RepoID).FirstOrDefault();

                if (info == null)
                {
                    // No entry is created here; the caller must use CreateRepoRefreshInfo first.
                    return false;
                }

                // Repo_Type and GetAllDeviceUpdates are left as they were.
                info.Host = host;
                info.VCHost = vchost;
                info.InventoryXML = inventoryXML;
                info.Source_Repo_Id = SourceRepoID;
                // Exceptions from SaveChanges are not caught here, unlike CreateRepoRefreshInfo.
                entity.SaveChanges();
            }

            return true;
        }

        #endregion
    }
}
