namespace RMDataServiceLibrary.RMDatabase.Create
{
    using global::System;
    using global::System.Linq;

    using RMDataServiceLibrary.RMDataStructure;

    /// <summary>
    /// Adds a supported system only once, with names compared without regard to case.
    /// </summary>
    public static class CreateDbSupportFileSystem
    {
        /// <summary>
        ///     This method creates a new entry into the SupportFileSystems_Table with the given fullSystemName and CoreModel model, if there is not an entry with the fullSystemName.
        /// </summary>
        /// <param name="fullSystemName">The system name to search for</param>
        /// <param name="systemCoreModel">The core model to get the information from</param>
        public static void SaveSystem(string fullSystemName, SystemCoreModel systemCoreModel)
        {
            // Fill SupportFileSystems_Table
            using (var entity = DatabaseSetup.CreateContext())
            {
                // Comparing in lower case means "ABC" and "abc" count as the same system.
                var sysFileSystem = from sys in entity.SupportFileSystems_Table
                                    where sys.SystemName.ToLower() == fullSystemName.ToLower()
                                    select sys;

                // Check if the system is already in the database, if it is no need to save the system again.
                if (sysFileSystem.Count() > 0 || systemCoreModel == null)
                {
                    // A null model returns without adding a row, even when the system name is new.
                    return;
                }

                var newFileSystem = new SupportFileSystems_Table();

                newFileSystem.SystemName = fullSystemName;
                newFileSystem.BrandName = systemCoreModel.BrandName;
                newFileSystem.BrandKey = systemCoreModel.BrandKey;
                newFileSystem.BrandPrefix = systemCoreModel.BrandPrefix;
                // The Id is generated here; the core model's SystemId goes into ModelId.
                newFileSystem.Id = Guid.NewGuid();
                newFileSystem.ModelId = systemCoreModel.SystemId;
                newFileSystem.ModelName = systemCoreModel.ModelName;

                entity.SupportFileSystems_Table.AddObject(newFileSystem);
                entity.SaveChanges();
            }
        }
    }
}
