using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
using System.Data.Objects;

namespace RMDataServiceLibrary.RMDatabase.Create
{
	/// <summary>
	/// Builds one bundle into the in-memory repository tables, reusing an existing bundle with the
	/// same id instead of adding a duplicate. Each instance holds one bundle at a time in its
	/// field.
	/// </summary>
	public class CreateDbBundle
	{
		//Initialize the variables
		private readonly RepositoryCoreModel repositoryCoreModel;
		/// <summary>
		/// Replaced by the existing table entry when the id is already present, so later links and
		/// ids always refer to the stored instance.
		/// </summary>
		private Bundle bundle;
		private readonly RepositoryTables repositoryTables;
		private Guid mainRepositoryId;

		public CreateDbBundle(RepositoryTables repositoryTables, RepositoryCoreModel repositoryCoreModel)
		{
			this.repositoryTables = repositoryTables;
			this.repositoryCoreModel = repositoryCoreModel;
			bundle = new Bundle();
		}

		/// <summary>
		/// This constructor leaves repositoryCoreModel null and bundle unset, so CreateBundle and
		/// CreateBundleRepo need the other constructor.
		/// </summary>
		public CreateDbBundle()
		{
			repositoryTables = new RepositoryTables();
		}

		public void CreateBundleRepo(BundleCoreModel bundleCoreModel, Guid repositoryId)
		{
			// Must be set before CreateBundle, because IterateComponents passes it on to each
			// component it creates.
			mainRepositoryId = repositoryId;
			CreateBundle(bundleCoreModel);
			// Set after CreateBundle because that call may swap the field for an existing bundle;
			// this ensures the stored one gets the repository id.
			bundle.Repository_Id = repositoryId;
		}

        /// <summary>
		/// This method creates an empty bundle.
		/// </summary>
        /// <param name="repositoryId">ID of parent repository</param>
        public Guid CreateEmptyBundle( Guid repositoryId)
        {
            // Local variable that shadows the bundle field, so this method never touches the field
            // or repositoryTables.
            Bundle bundle;
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                //Below are the mandatory fields
                bundle = new Bundle();
                bundle.Id = global::System.Guid.NewGuid();
                // The path is derived from the new id, so each empty bundle gets its own file
                // name.
                bundle.Path = @"sysman\" + bundle.Id + ".xml";
                bundle.Repository_Id = repositoryId;
                // An empty bundle has no release tag of its own, so the id string stands in to
                // keep ReleaseId filled and unique.
                bundle.ReleaseId = bundle.Id.ToString();
                bundle.DateAdded = DateTime.Now;

                //as the bundle is empty, so size is zero.
                bundle.Size = 0;

                //get the default component type id, if not exists then create one.
                bundle.ComponentType_Id = this.GetDefaultComponentType(context);
                // Saved before the cache reset so the rebuilt cache sees the new row.
                context.Bundles.AddObject(bundle);
                context.SaveChanges();

                //Note:
                // 1. Cache of RM is not used as there is only some db changes and all others
                // remains same.
                // 2. ResetCache() method triggers the generation of repository cache which is
                // the most time consuming task of create/Update request.

                // Reset the cache 
                RMDatabaseCache.Instance.ResetCache(bundle.Repository_Id);
            }

            // Read after the context is disposed; only the Guid already in memory is used.
            return bundle.Id;
        }

		/// <summary>
		/// Create Component and its dependencies
		/// </summary>
		/// <param name="bundleCoreModel">The system core model to be created</param>
		public void CreateBundle(BundleCoreModel bundleCoreModel)
		{
			// Matched only by id; on a match the incoming attributes are ignored, but OS,
			// component, system, category and type links are still applied below.
			Bundle existBundle = repositoryTables.Bundles.FirstOrDefault(bun => bun.Id == bundleCoreModel.Id);
			if (existBundle != null)
			{
				bundle = existBundle;
			}
			else
			{
				CreateBundleAttr(bundleCoreModel);
				repositoryTables.Bundles.Add(bundle);
			}

			// These run after the bundle is in place so the link rows use its final id.
			IterateBundleOs(bundleCoreModel.SupportedOsIds);
			IterateComponents(bundleCoreModel.ComponentIds);
			IterateSystem(bundleCoreModel.SystemIds);

			// An incoming type id of Guid.Empty is kept as Guid.Empty rather than created;
			// a category id that is found nowhere leaves the bundle without a category.
			bundle.Category_Id = GetCategoryId(bundleCoreModel.CategoryId);
			bundle.ComponentType_Id = GetComponentTypeId(bundleCoreModel.TypeId);
		}

		/// <summary>
		/// Create the basic attributes of the bundle
		/// </summary>
		/// <param name="bundleCoreModel">The bundle core model of the bundle</param>
		private void CreateBundleAttr(BundleCoreModel bundleCoreModel)
		{
			//Creating the basic fields of the bundle
			bundle.DateAdded = bundleCoreModel.AddedDate;
			bundle.Description = bundleCoreModel.Description;
			bundle.Id = bundleCoreModel.Id;
			bundle.ImportantInfoDescription = bundleCoreModel.ImportantInfo;
			bundle.Name = bundleCoreModel.Name;
			bundle.Path = bundleCoreModel.Path;
			bundle.ReleaseId = bundleCoreModel.ReleaseId;
			bundle.RevisionHistory = bundleCoreModel.RevisionHistory;
			bundle.VendorVersion = bundleCoreModel.VendorVersion;
			bundle.Size = bundleCoreModel.Size;
		}

		/// <summary>
		/// Iterate through the list of os elements in the bundle
		/// </summary>
		/// <param name="bundleOsCoreModelIds">List of bundle os element to iterate through</param>
		private void IterateBundleOs(List<Guid> bundleOsCoreModelIds)
		{
			// Ids with no matching core model are skipped without error.
			List<BundleOsCoreModel> filteredBundleOSCoreModels = repositoryCoreModel.BundleOs.Where(bunos => bundleOsCoreModelIds.Contains(bunos.Id)).ToList();
			foreach (BundleOsCoreModel bundleOsCoreModel in filteredBundleOSCoreModels)
			{
				//Creator element for the BundleOs element.
				CreateDbBundleOs createDbBundleOs = new CreateDbBundleOs(repositoryTables);
				createDbBundleOs.CreateBundleOsBundle(bundleOsCoreModel, bundle.Id);
			}
		}

		/// <summary>
		/// Iterate through the list of component elements in the bundle
		/// </summary>
		/// <param name="componentCoreModelIds">List of component element to iterate through</param>
		private void IterateComponents(List<Guid> componentCoreModelIds)
		{
			List<ComponentCoreModel> filteredComponentCoreModels = repositoryCoreModel.Components.Where(comp => componentCoreModelIds.Contains(comp.Id)).ToList();
			foreach (ComponentCoreModel componentCoreModel in filteredComponentCoreModels)
			{
				//Creator element for the Component element.
				CreateDbComponent createDbComponent = new CreateDbComponent(repositoryTables, repositoryCoreModel);
				createDbComponent.CreateComponentBundle(componentCoreModel, mainRepositoryId, bundle.Id);
			}
		}

		/// <summary>
		/// Iterate through the list of system supported by the bundle
		/// </summary>
		/// <param name="systemCoreModelIds">List of system element to iterate through</param>
		private void IterateSystem(List<Guid> systemCoreModelIds)
		{
			List<SystemCoreModel> filteredSystemCoreModels = repositoryCoreModel.Systems.Where(sys => systemCoreModelIds.Contains(sys.Id)).ToList();
			foreach (SystemCoreModel systemCoreModel in filteredSystemCoreModels)
			{
				//Creator element for the System element.
				CreateDbSystem createDbSystem = new CreateDbSystem(repositoryTables, repositoryCoreModel);
				createDbSystem.CreateSystemBundle(systemCoreModel, bundle.Id);
			}
		}

		/// <summary>
		/// Get the system id of the bundle. Create the system if not available
		/// </summary>
		/// <param name="systemId">System id</param>
		/// <returns></returns>
		private Guid GetSystemId(List<Guid> systemId)
		{
			if (repositoryTables.Systems.Exists(sys => sys.Id == systemId.FirstOrDefault()))
			{
				return systemId.FirstOrDefault();
			}
			CreateDbSystem createDBSystem = new CreateDbSystem(repositoryTables, repositoryCoreModel);
			SystemCoreModel systemCoreModel = repositoryCoreModel.Systems.FirstOrDefault(sys => sys.Id == systemId.FirstOrDefault());

			return createDBSystem.CreateSystemProperty(systemCoreModel);
		}

		/// <summary>
		/// Creates the category element
		/// </summary>
		/// <param name="categoryId">id of the category element to be created</param>
		/// <returns></returns>
		private Guid? GetCategoryId(Guid categoryId)
		{
			// Reuses an existing category by id; otherwise one is created from the core model,
			// and null is returned when the id is unknown there too.
			if (repositoryTables.Categories.Exists(cat => cat.Id == categoryId))
			{
				return categoryId;
			}
			CreateDbCategory createDBCategory = new CreateDbCategory(repositoryTables);
			CategoryCoreModel categoryCoreModel = repositoryCoreModel.Categories.FirstOrDefault(cat => cat.Id == categoryId);
			if (categoryCoreModel == null)
			{
				return null;
			}

			return createDBCategory.CreateCategory(categoryCoreModel);
		}

		/// <summary>
		/// Create the componenttype
		/// </summary>
		/// <param name="componentTypeId">ComponentType id to create</param>
		/// <returns></returns>
		private Guid GetComponentTypeId(Guid componentTypeId)
		{
			// Guid.Empty means no type was given, so nothing is looked up or created.
			if (componentTypeId.Equals(default(Guid)))
			{
				return default(Guid);
			}
			if (repositoryTables.ComponentTypes.Exists(cat => cat.Id == componentTypeId))
			{
				return componentTypeId;
			}
			CreateDbComponentType createDBComponentType = new CreateDbComponentType(repositoryTables);
			ComponentTypeCoreModel componentTypeCoreModel = repositoryCoreModel.ComponentTypes.FirstOrDefault(cat => cat.Id == componentTypeId);

			return createDBComponentType.CreateComponentType(componentTypeCoreModel);
		}
		
		/// <summary>
		/// Get default component type id.
		/// </summary>
		/// <returns></returns>
        private Guid GetDefaultComponentType(RM15DatabaseEntities context)
        {
            ObjectSet<ComponentType> compType = context.ComponentTypes;

            // Compared in upper case so any casing of the code matches.
            ComponentType defaultType = compType.FirstOrDefault(cat => cat.Code.ToUpper() == "SBDL");
            if (defaultType != null)
            {
                return defaultType.Id;
            }
			
			//create default component type 
			CreateDbComponentType createDBComponentType = new CreateDbComponentType(repositoryTables, context);
            return createDBComponentType.CreateComponentType(null);
        }

	}
}
