/*
 * Builds Dependency rows in the in-memory RepositoryTables.Dependencies list from
 * DependencyCoreModel values, adding a row only when none with the same Id is there.
 * CreateDependencyDevice drives it: CreateDependency points the shared dependency field at the
 * existing or newly filled row, and the device id is then written onto that row.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Create
{
    class CreateDbDependency
    {
        private readonly RepositoryTables repositoryTables;
        private Dependency dependency;

        public CreateDbDependency(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
            dependency = new Dependency();
        }

        private Guid CreateDependency(DependencyCoreModel dependencyCoreModel)
        {
            // Matching is by Id only, and a found row is reused unchanged, with no model values
            // copied onto it.
            var depTemp = repositoryTables.Dependencies.FirstOrDefault(d => d.Id == dependencyCoreModel.Id);
            if (depTemp != null)
            {
                dependency = depTemp;
            }
            else
            {
                CreateDependencyAttr(dependencyCoreModel);
                repositoryTables.Dependencies.Add(dependency);
            }
            return dependency.Id;
        }

        public void CreateDependencyDevice(DependencyCoreModel dependencyCoreModel, Guid deviceId)
        {
            CreateDependency(dependencyCoreModel);
            dependency.Device_Id = deviceId;
        }

        private void CreateDependencyAttr(DependencyCoreModel dep)
        {
            dependency.Id = dep.Id;
            dependency.ComponentType = dep.ComponentType;
            dependency.ComponentId = dep.ComponentId;
            dependency.Version = dep.Version;
            dependency.Name = dep.Name;
        }
    }
}
