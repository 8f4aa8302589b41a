namespace RMDataServiceLibrary.RMDatabase.Read
{
    #region Using Namespaces
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using RMDataServiceLibrary.RMDataStructure;
    using OperatingSystem = RMDataServiceLibrary.RMDatabase.OperatingSystem;
    #endregion Using Namespaces

    /// <summary>
    /// Helper Class to read Operating System Data from the RM15 database. The operating systems of
    /// a repository are those its components support.
    /// </summary>
    public class ReadDbOperatingSystem
    {
        #region Public Functions

        /// <summary>
        /// Reads the operating systems of a repository as IOperatingSystem data, one per OS code.
        /// </summary>
        /// <param name="repositoryId">Repository Id to read from</param>
        /// <returns>List of OperatingSystemCoreData</returns>
        public List<OperatingSystemCoreData> ReadAllOperatingSystemsOfRepositoryCoreData(Guid repositoryId)
        {
            List<OperatingSystem> osList = RMDatabaseCache.Instance.GetOperatingSystems(repositoryId);

            // Distinct uses OperatingSystemCoreData equality, which compares the OS code.
            return osList.Select(os => new OperatingSystemCoreData()
                                     {
                                         Id = os.Id,
                                         Vendor = os.OsVendor ?? string.Empty,
                                         Architecture = os.OsArch ?? string.Empty,
                                         Description = os.Name ?? string.Empty,
                                         OSCode = os.OsCode ?? string.Empty,
                                         MajorVersion = os.MajorVersion ?? string.Empty,
                                         MinorVersion = os.MinorVersion ?? string.Empty
                                     }).Distinct().ToList();
        }

        /// <summary>
        /// Reads the operating systems of a repository with their language ids.
        /// </summary>
        public List<OperatingSystemCoreModel> ReadAllOperatingSystems(Guid repositoryId)
        {
            List<OperatingSystemCoreModel> osCoreModels = this.ReadAllOperatingSystemsWOLang(repositoryId);
            List<Guid> osIds = osCoreModels.Select(os => os.Id).ToList();
            ILookup<Guid, Guid> osLanguages;
            using (var context = DatabaseSetup.CreateContext())
            {
                osLanguages = context.OperatingSystemLanguage.Where(osl => osIds.Contains(osl.OperatingSystem_Id))
                    .ToList().ToLookup(osl => osl.OperatingSystem_Id, osl => osl.Languages_Id);
            }
            foreach (OperatingSystemCoreModel os in osCoreModels)
            {
                os.Languages.AddRange(osLanguages[os.Id]);
            }
            return osCoreModels;
        }

        /// <summary>
        /// Reads the operating systems of a repository without their languages.
        /// </summary>
        public List<OperatingSystemCoreModel> ReadAllOperatingSystemsWOLang(Guid repositoryId)
        {
            return RMDatabaseCache.Instance.GetOperatingSystems(repositoryId).Distinct().Select(MapDbOperatingSystem2CoreModel).ToList();
        }

        /// <summary>
        /// Reads the operating systems a component supports.
        /// </summary>
        public List<OperatingSystemCoreModel> ReadComponentOperatingSystems(Guid repositoryId, Guid componentId)
        {
            List<OperatingSystem> osList = RMDatabaseCache.Instance.GetCompOperatingSystems(repositoryId, componentId) ?? new List<OperatingSystem>();
            return osList.Distinct().Select(MapDbOperatingSystem2CoreModel).ToList();
        }

        /// <summary>
        /// Reads the first operating system of the repository with the given OS code, or null.
        /// </summary>
        public OperatingSystemCoreModel ReadSingleOperatingSystemByCode(Guid repositoryId, string osCode)
        {
            return this.ReadAllOperatingSystemsWOLang(repositoryId).FirstOrDefault(os => os.OsCode == osCode);
        }

        /// <summary>
        /// Reads a single operating system by id, or null when there is none.
        /// </summary>
        public OperatingSystemCoreModel ReadSingleOperatingSystem(Guid operatingSystemId)
        {
            OperatingSystem operatingSystem;
            using (var context = DatabaseSetup.CreateContext())
            {
                operatingSystem = context.OperatingSystems.FirstOrDefault(os => os.Id == operatingSystemId);
            }
            return operatingSystem == null ? null : MapDbOperatingSystem2CoreModel(operatingSystem);
        }

        #endregion Public Functions

        #region Helper Functions

        /// <summary>
        /// Helper function to map an OperatingSystem object to OperatingSystemCoreModel; OsName
        /// comes from Name and OsArchitecture from OsArch.
        /// </summary>
        private static OperatingSystemCoreModel MapDbOperatingSystem2CoreModel(OperatingSystem os)
        {
            return new OperatingSystemCoreModel()
                   {
                       Id = os.Id,
                       OsCode = os.OsCode,
                       OsName = os.Name,
                       OsVendor = os.OsVendor,
                       MajorVersion = os.MajorVersion,
                       MinorVersion = os.MinorVersion,
                       SpMajorVersion = os.SpMajorVersion,
                       SpMinorVersion = os.SpMinorVersion,
                       OsArchitecture = os.OsArch
                   };
        }

        #endregion
    }
}
