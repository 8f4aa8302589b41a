/*
 * Turns manifest dependency entries into dependency records in the shared repository model and
 * returns their new ids. ReadDependency fills DependencySet with DependencyCoreModel records, and
 * ReadSysDependency fills SysDependencySet with SysDependencyCoreModel records; apart from that,
 * the two copy the same fields.
 */
using System;
using System.Collections.Generic;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    internal class ImportDependency
    {
        private RepositoryCoreModel repositoryCoreModel;

        internal ImportDependency(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

              
        /// <summary>
        /// Nothing is looked up first: every entry, including exact repeats, is added with a new
        /// Guid. Ids are returned in input order, and null or empty input gives an empty list.
        /// </summary>
        internal List<Guid> ReadDependency(Dependency[] dependency)
        {
            var joinedDependencies = new List<Guid>();
            if (!ImporterUtilities.ArrayNullOrEmpty(dependency))
            {
                foreach (var mdependency in dependency)
                {
                    var dependencyCoreModel = new DependencyCoreModel();
                    dependencyCoreModel.ComponentType = mdependency.componentType;
                    dependencyCoreModel.ComponentId = mdependency.componentID;
                    dependencyCoreModel.Version = mdependency.version;
                    dependencyCoreModel.Id = Guid.NewGuid();
                    if (!ImporterUtilities.ArrayNullOrEmpty(mdependency.Display))
                    {
                        // Name stays unset when the entry has no Display values; otherwise only
                        // the first one is used.
                        dependencyCoreModel.Name = mdependency.Display[0].Value;
                    }
                    repositoryCoreModel.DependencySet.Add(dependencyCoreModel);
                    joinedDependencies.Add(dependencyCoreModel.Id);
                }
            }
            return joinedDependencies;
        }

        /// <summary>
        /// Behaves per entry like ReadDependency, with the same empty-input result.
        /// </summary>
        internal List<Guid> ReadSysDependency(Dependency[] dependency)
        {
            var joinedDependencies = new List<Guid>();
            
            if (!ImporterUtilities.ArrayNullOrEmpty(dependency))
            {
                foreach (var mdependency in dependency)
                {
                    var sysdependencyCoreModel = new SysDependencyCoreModel();
                    sysdependencyCoreModel.ComponentType = mdependency.componentType;
                    sysdependencyCoreModel.ComponentId = mdependency.componentID;
                    sysdependencyCoreModel.Version = mdependency.version;
                    sysdependencyCoreModel.Id = Guid.NewGuid();
                    if (!ImporterUtilities.ArrayNullOrEmpty(mdependency.Display))
                    {
                        sysdependencyCoreModel.Name = mdependency.Display[0].Value;
                    }
                    repositoryCoreModel.SysDependencySet.Add(sysdependencyCoreModel);
                    joinedDependencies.Add(sysdependencyCoreModel.Id);
                }
            }
            return joinedDependencies;
        }       
    }
}
