/*
 * Builds System entities and their links to bundles and components in an in-memory
 * RepositoryTables set, and can also insert one system straight into the database. The system
 * field is shared state. CreateSystem points it at the system in repositoryTables.Systems with the
 * same Id, or at a newly filled one that it adds there. The linking methods then read system.Id,
 * so CreateSystem must run first. Only CreateNewSystem opens a context and saves; the other
 * methods only add to the in-memory lists.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Create
{
    public class CreateDbSystem
    {

        private readonly RMDataStructure.RepositoryCoreModel repositoryCoreModel;
        private readonly RepositoryTables repositoryTables;

        /// <summary>
        /// Current system, as found or built by the last CreateSystem or CreateNewSystem call; the
        /// link methods and CreateSystemProperty read its Id.
        /// </summary>
        private System system;

        public CreateDbSystem(RepositoryTables repositoryTables, RMDataStructure.RepositoryCoreModel repositoryCoreModel) {
            this.repositoryTables = repositoryTables;
            this.repositoryCoreModel = repositoryCoreModel;
            system = new System();
        }

        /// <summary>
        /// Starts from empty tables that hold at most the repository whose Id is repoid, read with
        /// a short-lived context; if no repository matches, Repositories stays empty and no error
        /// is raised.
        /// </summary>
        public CreateDbSystem(Guid repoid) {
            repositoryTables = new RepositoryTables();
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext()) {
                Repository repository = context.Repositories.FirstOrDefault(repo => repo.Id == repoid);
                if (repository != null) {
                    repositoryTables.Repositories.Add(repository);
                }
            }
            system = new System();
        }

        public void CreateSystemBundle(RMDataStructure.SystemCoreModel systemCoreModel, Guid bundleId) {
            CreateSystem(systemCoreModel);
//            create entity relation with bundleSystem table
            if (!repositoryTables.BundleSystem.Exists(buns => buns.Bundle_Id == bundleId && buns.System_Id == system.Id)) {
                repositoryTables.BundleSystem.Add(new BundleSystem { Bundle_Id = bundleId, System_Id = system.Id });
            }
        }

        public void CreateSystemComp(RMDataStructure.SystemCoreModel systemCoreModel, Guid componentId) {
            CreateSystem(systemCoreModel);
//            create entity relation with componentSystem table
            if (!repositoryTables.ComponentSystem.Exists(compsys => compsys.Component_Id == componentId && compsys.Systems_Id == system.Id)) {
                repositoryTables.ComponentSystem.Add(new ComponentSystem { Component_Id = componentId, Systems_Id = system.Id });
            }
        }

        /// <summary>
        /// Returns systemCoreModel.Id in both cases, since the lookup matches on it and a new
        /// system copies it.
        /// </summary>
        public Guid CreateSystemProperty(RMDataStructure.SystemCoreModel systemCoreModel) {
            CreateSystem(systemCoreModel);
            return system.Id;
        }

        public void CreateSystem(RMDataStructure.SystemCoreModel systemCoreModel) {
            // Lookup is by Id only; a match is reused as is, so differing brand or model fields in
            // systemCoreModel are not copied onto it.
            System existingSystem = repositoryTables.Systems.FirstOrDefault(sys => sys.Id == systemCoreModel.Id);
            if (existingSystem != null) {
                this.system = existingSystem;
            } else {
                this.system = new System();
                CreateSystemAttr(systemCoreModel);
                repositoryTables.Systems.Add(system);
            }
        }

        /// <summary>
        /// Writes onto the system object, which the callers first set to a new one. A null BrandName
        /// is stored as an empty string.
        /// </summary>
        private void CreateSystemAttr(RMDataStructure.SystemCoreModel systemCoreModel) {
            system.BrandKey = systemCoreModel.BrandKey;
            system.BrandName = systemCoreModel.BrandName ?? string.Empty;
            system.BrandPrefix = systemCoreModel.BrandPrefix;
            system.Id = systemCoreModel.Id;
            system.ModelId = systemCoreModel.SystemId;
            system.ModelName = systemCoreModel.ModelName;
        }

        /// <summary>
        /// Unlike CreateSystem, this saves at once: a new system is added to repositoryTables and
        /// to a fresh context, then saved. If the Id already exists in repositoryTables, it returns
        /// early and leaves the system field unchanged.
        /// </summary>
        public void CreateNewSystem(RMDataStructure.SystemCoreModel systemCoreModel)
        {
            System existingSystem = repositoryTables.Systems.FirstOrDefault(sys => sys.Id == systemCoreModel.Id);
            if (existingSystem != null)
            {
                return;
            }
       
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                system = new System();
                CreateSystemAttr(systemCoreModel);
                repositoryTables.Systems.Add(system);
                context.Systems.AddObject(system);
                context.SaveChanges();
            }
        }

    }
}
