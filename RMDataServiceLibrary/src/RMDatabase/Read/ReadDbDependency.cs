/*
 * Reads dependency records from the database context and maps them to DependencyCoreModel, either
 * all records attached to one device or a single record by id. Both readers open a context per
 * call and pass the loaded entities to the static mapper. The mapper copies Id, ComponentType,
 * ComponentId, Version and Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    class ReadDbDependency
    {        
        public List<DependencyCoreModel> ReadAllDependency(Guid deviceId)
        {
            List<DependencyCoreModel> modelResults;
            using (RM15DatabaseEntities ctx = DatabaseSetup.CreateContext())
            {
                // This list holds at most the one id equal to deviceId, and only if that device
                // exists. An unknown device therefore gives an empty list and no dependencies.
                var deps = ctx.Devices.Where(d => d.Id == deviceId).Select(d=>d.Id).ToList();
                // Dependencies are matched by their Device_Id against the device id; AsEnumerable
                // makes the mapping run in memory, not in the query.
                modelResults = ctx.DependencySet.Where(d => deps.Contains(d.Device_Id)).AsEnumerable().Select(d=> MapDbDependency2CoreModel(d)).ToList() ;
            }
            return modelResults;
        }

        /// <summary>
        /// Looks up a Dependency by its own id, not a device id, and returns null when none
        /// matches.
        /// </summary>
        public DependencyCoreModel ReadSinglePCIInfo(Guid pciInfoId)
        {
            DependencyCoreModel result = null;
            Dependency dependency;
            using (RM15DatabaseEntities ctx = DatabaseSetup.CreateContext())
            {
                dependency = ctx.DependencySet.FirstOrDefault(d => d.Id == pciInfoId);
            }
            if (dependency != null)
            {
                result = MapDbDependency2CoreModel(dependency);
            }
            return result;
        }

        public  static DependencyCoreModel  MapDbDependency2CoreModel(Dependency d)
        {
            return new DependencyCoreModel
            {
                Id = d.Id,
                ComponentType = d.ComponentType,
                ComponentId = d.ComponentId,
                Version = d.Version,
                Name = d.Name
            };                     
        }
    }
}
