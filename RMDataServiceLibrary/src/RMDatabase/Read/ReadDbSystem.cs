namespace RMDataServiceLibrary.RMDatabase.Read
{
	#region Using Namespaces
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Data.Objects;
	using global::System.Data.Objects.SqlClient;
	using global::System.Linq;
    using global::System.Linq.Expressions;
	using RMDataServiceLibrary.RMDataStructure;
	#endregion Using Namespaces

	/// <summary>
	/// Helper Class to read System Data from the RM15 database.
	/// </summary>
	public class ReadDbSystem
	{
		#region Members

		#endregion

		#region Public Functions

        /// <summary>
        /// Reads all Systems supported by this repository
        /// </summary>
        /// <param name="repositoryId">Respository Id to read from</param>
        /// <returns>List of PlatformCoreData</returns>
        public List<PlatformCoreData> ReadAllComponentSystemsOfRepositoryCoreData(Guid repositoryId)
        {
            List<PlatformCoreData> listPlatformCoreData;

            RMDatabaseCache dbcache = RMDatabaseCache.Instance;

            List<System> sysList = dbcache.GetSystems(repositoryId);

            // Distinct here compares PlatformCoreData instances, so duplicates collapse only if
            // that type defines equality; otherwise every system yields its own entry.
            listPlatformCoreData = sysList.Select(system => new PlatformCoreData()
                                           {
                                               BrandName = system.BrandName,
                                               ModelName = system.ModelName,
                                               BiosID = system.ModelId
                                           }).Distinct().ToList<PlatformCoreData>();

            // Null fields are turned into empty strings so callers can compare or display them
            // without null checks.
            foreach (PlatformCoreData filter in listPlatformCoreData)
            {
                if (string.IsNullOrEmpty(filter.BiosID))
                {
                    filter.BiosID = string.Empty;
                }
                if (string.IsNullOrEmpty(filter.BrandName))
                {
                    filter.BrandName = string.Empty;
                }
                // FormFactor is derived only from a non-empty model name; with no name it stays
                // empty instead of calling the lookup.
                if (string.IsNullOrEmpty(filter.ModelName))
                {
                    filter.ModelName = string.Empty;
                    filter.FormFactor = string.Empty;
                }
                else
                {
                    // The model name is mapped to a system type and stored as its text form, for
                    // example the enum member name.
                    filter.FormFactor = Utilities.BRIVOVO.TorritixPlatform.GetSystemTypeFromSystemName(filter.ModelName).ToString();
                }
            }
            return listPlatformCoreData;
        }

        /// <summary>
        /// Reads all Systems supported by all bundles in this repository
        /// </summary>
        /// <param name="repositoryId">Respository Id to read from</param>
        /// <returns>List of PlatformCoreData</returns>
        public List<PlatformCoreData> ReadAllBundleSystemsOfRepositoryCoreData(Guid repositoryId)
        {
            List<PlatformCoreData> listPlatformCoreData;

            RMDatabaseCache dbcache = RMDatabaseCache.Instance;

            List<System> sysList = dbcache.GetBundleSystems(repositoryId);

            // Same projection as for the component systems, but built from the bundle systems
            // list; Distinct has the same equality caveat.
            listPlatformCoreData = sysList.Select(system => new PlatformCoreData()
                                           {
                                               BrandName = system.BrandName,
                                               ModelName = system.ModelName,
                                               BiosID = system.ModelId
                                           }).Distinct().ToList<PlatformCoreData>();

            foreach (PlatformCoreData filter in listPlatformCoreData)
            {
                if (string.IsNullOrEmpty(filter.BiosID))
                {
                    filter.BiosID = string.Empty;
                }
                if (string.IsNullOrEmpty(filter.BrandName))
                {
                    filter.BrandName = string.Empty;
                }
                // Keep this normalization in step with the component version so both lists have
                // the same shape.
                if (string.IsNullOrEmpty(filter.ModelName))
                {
                    filter.ModelName = string.Empty;
                    filter.FormFactor = string.Empty;
                }
                else
                {
                    filter.FormFactor = Utilities.BRIVOVO.TorritixPlatform.GetSystemTypeFromSystemName(filter.ModelName).ToString();
                }
            }
            return listPlatformCoreData;
        }

		/// <summary>
		/// Read a single System
		/// </summary>
		/// <param name="brand">Brand Name</param>
		/// <param name="model">Model Name</param>
		/// <returns>SystemCoreModel</returns>
		public SystemCoreModel ReadSystem(string brand, string model)
		{
			SystemCoreModel readSystem;

			using (var context = DatabaseSetup.CreateContext())
			{
				// Both sides are lowercased so the match ignores case; a null brand or model
				// argument makes the comparison fail instead of matching nulls.
				var foundSystem = from sys in context.Systems where sys.BrandName.ToLower() == brand.ToLower() && sys.ModelName.ToLower() == model.ToLower() select 
					new SystemCoreModel()
                  	{
					
						Id = sys.Id,
						BrandKey = sys.BrandKey,
						BrandName = sys.BrandName,
						BrandPrefix = sys.BrandPrefix,
						ModelName = sys.ModelName,
                        SystemId = sys.ModelId
                 	}; 
				// Only the first match is returned, so if several rows share brand and model the
				// pick is not defined by this query; no match gives null.
				readSystem = foundSystem.FirstOrDefault();
			}
			return readSystem;
		}
		/// <summary>
		/// Read a single System
		/// </summary>
        /// <param name="sysID">System ID</param>
		/// <returns>SystemCoreModel.</returns>
        public SystemCoreModel ReadSystemBySystemID(string sysID)
        {
            SystemCoreModel readSystem;

            using (var context = DatabaseSetup.CreateContext())
            {
                // The system id is compared against ModelId without regard to case.
                var foundSystem = from sys in context.Systems where sys.ModelId.ToLower() == sysID.ToLower() select
                    new SystemCoreModel()
                    {
					
                        Id = sys.Id,
                        BrandKey = sys.BrandKey,
                        BrandName = sys.BrandName,
                        BrandPrefix = sys.BrandPrefix,
                        ModelName = sys.ModelName,
                        SystemId = sys.ModelId
                    }; 
                readSystem = foundSystem.FirstOrDefault();
            }
            return readSystem;
        }

        /// <summary>
        /// Function to read all Systems
        /// </summary>
        /// <param name="repositoryId">Repository Id for which to read the systems</param>
        /// <returns>List of SystemCoreModel</returns>
        public List<SystemCoreModel> ReadAllSystems(Guid repositoryId)
        {
            RMDatabaseCache dbcache = RMDatabaseCache.Instance;
            List<System> catalogSystems = dbcache.GetSystems(repositoryId);
            List<System> bundleSystems = dbcache.GetBundleSystems(repositoryId);

            // A copy of the catalog list is made so adding the bundle systems never changes the
            // list held by the cache.
            List<System> allSystem = new List<System>(catalogSystems);
            allSystem.AddRange(bundleSystems);

            // Distinct uses the System entity equality, so a system present in both lists appears
            // once only if both lists hold the same instance or equal entities.
            List<SystemCoreModel> systemCoreList = allSystem.Distinct().Select(sys => MapDbSystem2CoreModel(sys)).ToList<SystemCoreModel>();
            return systemCoreList;
        }

        /// <summary>
        /// Function to read all Systems based on component supported.
        /// </summary>
        /// <param name="repositoryId">Repository Id for which to read the systems</param>
        /// <returns>List of SystemCoreModel</returns>
        public List<SystemCoreModel> ReadAllComponentSystems(Guid repositoryId)
        {
            RMDatabaseCache dbcache = RMDatabaseCache.Instance;
            List<System> catalogSystems = dbcache.GetSystems(repositoryId);

            List<SystemCoreModel> systemCoreList = catalogSystems.Distinct().Select(sys => MapDbSystem2CoreModel(sys)).ToList<SystemCoreModel>();

            return systemCoreList;
        }

        /// <summary>
        /// Function to get a list of Systems that are supported by all Bundles.
        /// </summary>
        /// <param name="repositoryId">Repository Id of the Repository.</param>
        /// <returns>List of SystemCoreModel.</returns>
        public List<SystemCoreModel> ReadAllBundleSystems(Guid repositoryId)
        {
            RMDatabaseCache dbcache = RMDatabaseCache.Instance;
            List<System> bundleSystems = dbcache.GetBundleSystems(repositoryId);

            List<SystemCoreModel> systemCoreList = bundleSystems.Distinct().Select(sys => MapDbSystem2CoreModel(sys)).ToList<SystemCoreModel>();
            return systemCoreList;
        }

        /// <summary>
        /// Read systems the Bundle is supported on in this repository
        /// </summary>
        /// <param name="repositoryId">Repository to search.</param>
        /// <param name="bundleId">Bundle Id</param>
        /// <returns>List of SystemCoreModel</returns>
        public List<SystemCoreModel> ReadBundleSystems(Guid repositoryId, Guid bundleId)
        {
            RMDatabaseCache dbcache = RMDatabaseCache.Instance;
            List<System> systemList = dbcache.GetBundleSystems(repositoryId, bundleId);

            List<SystemCoreModel> systemCoreList = systemList.Distinct().Select(sys => MapDbSystem2CoreModel(sys)).ToList<SystemCoreModel>();

            return systemCoreList;
        }

        /// <summary>
        /// Function to return the systems supported by a Component
        /// </summary>
        /// <param name="repositoryId">Repository to whom the component belongs.</param>
        /// <param name="componentId">ComponentId</param>
        /// <returns>List of SystemCoreModel</returns>
        public List<SystemCoreModel> ReadComponentSystems(Guid repositoryId, Guid componentId)
        {
            RMDatabaseCache dbcache = RMDatabaseCache.Instance;
            List<System> systemList = dbcache.GetCompSystems(repositoryId, componentId);

            List<SystemCoreModel> systemCoreList = systemList.Distinct().Select(sys => MapDbSystem2CoreModel(sys)).ToList<SystemCoreModel>();

            return systemCoreList;
        }

        /// <summary>
        ///  Read a single system from a given repository.
        /// </summary>
        /// <param name="repositoryId">Repository Id to read from</param>
        /// <param name="systemId">Id of the system</param>
        /// <returns>SystemCoreModel</returns>
        public SystemCoreModel ReadSingleSystem(Guid repositoryId, Guid systemId)
        {
            // Builds the full merged list and then filters it, so the cost grows with repository
            // size; an id not in either list returns null.
            return this.ReadAllSystems(repositoryId).FirstOrDefault(sys => sys.Id == systemId);
        }

		#endregion Public Functions

		#region Helper Functions

		/// <summary>
		/// Helper function to map a System object to SystemCoreModel
		/// </summary>
		/// <param name="system">System object</param>
		/// <returns>SystemCoreModel object</returns>
		private SystemCoreModel MapDbSystem2CoreModel(System system)
        {
            // Private counterpart of the subcomponent mapper; SystemId takes its value from
            // ModelId.
            return new SystemCoreModel()
                   {
                       Id = system.Id,
                       BrandKey = system.BrandKey,
                       BrandName = system.BrandName,
                       BrandPrefix = system.BrandPrefix,
                       ModelName = system.ModelName,
                       SystemId = system.ModelId
                   };
		}

		#endregion
	}
}
