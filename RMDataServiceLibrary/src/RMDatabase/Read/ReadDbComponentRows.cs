/*
 * Builds ComponentCoreModel objects for a repository's components. Each related table is read
 * once, with a join on the same filtered component query, and grouped into a lookup by component
 * id. The type and category tables are read whole into dictionaries. The loop then assembles each
 * model from in-memory data only, with sizes taken from UpdateFiles matched by MD5 hash regardless
 * of case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public partial class ReadDbComponent
    {
        /// <summary>
        /// Reads the components of a repository with their type, categories, size (from the update
        /// file of the same MD5, UNKNOWN without one) and the ids of their devices, systems,
        /// operating systems and bundles; with a componentId other than Guid.Empty only that
        /// component is read.
        /// </summary>
        public List<ComponentCoreModel> ReadComponents(Guid repositoryId, Guid componentId)
        {
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                // This query is deferred and reused, since each query below joins it. Guid.Empty
                // as componentId reads every component of the repository, and any other id reads
                // only that one.
                var components = context.Components.Where(comp => comp.Repository_Id == repositoryId && (componentId == Guid.Empty || comp.Id == componentId));

                ILookup<Guid, Guid> deviceIds = (from dev in context.Devices
                                                 join comp in components on dev.Component_Id equals comp.Id
                                                 select dev).ToList().ToLookup(dev => dev.Component_Id, dev => dev.Id);
                ILookup<Guid, Guid> systemIds = (from cs in context.ComponentSystem
                                                 join comp in components on cs.Component_Id equals comp.Id
                                                 select cs).ToList().ToLookup(cs => cs.Component_Id, cs => cs.Systems_Id);
                ILookup<Guid, Guid> osIds = (from cos in context.ComponentOperatingSystem
                                             join comp in components on cos.Component_Id equals comp.Id
                                             select cos).ToList().ToLookup(cos => cos.Component_Id, cos => cos.OperatingSystems_Id);
                ILookup<Guid, Guid> bundleIds = (from bc in context.BundleComponent
                                                 join comp in components on bc.Components_Id equals comp.Id
                                                 select bc).ToList().ToLookup(bc => bc.Components_Id, bc => bc.Bundle_Id);
                ILookup<Guid, string> reservedData = (from rd in context.ReservedDatas
                                                      join comp in components on rd.Component_Id equals comp.Id
                                                      select rd).ToList().ToLookup(rd => rd.Component_Id, rd => rd.Data);
                // Parent_Id is nullable, so comp.Id is cast to Guid? for the join; only matched
                // rows are kept, so Parent_Id.Value below never sees null.
                ILookup<Guid, string> importantInfoDisplay = (from lt in context.LargeTextSet
                                                              join comp in components on lt.Parent_Id equals (Guid?)comp.Id
                                                              select lt).ToList().ToLookup(lt => lt.Parent_Id.Value, lt => lt.LargeTextField);
                // Both hashes are lowercased in the query, and the lookup key again in memory, so
                // "ABC1" and "abc1" match.
                var fileSizes = (from uf in context.UpdateFiles
                                 join comp in components on uf.MD5Hash.ToLower() equals comp.HashMD5.ToLower()
                                 select new { uf.MD5Hash, uf.Size }).ToList()
                                 .ToLookup(uf => uf.MD5Hash.ToLower(), uf => uf.Size);
                // These are whole tables keyed by id, so each component finds its type and
                // categories without further queries.
                Dictionary<Guid, ComponentType> types = context.ComponentTypes.ToDictionary(type => type.Id);
                Dictionary<Guid, Category> categories = context.Categories.ToDictionary(cat => cat.Id);
                Dictionary<Guid, LuCategory> luCategories = context.LuCategories.ToDictionary(cat => cat.Id);

                var result = new List<ComponentCoreModel>();
                // ToList runs the component query itself, and everything read after this point is
                // in memory.
                foreach (Component comp in components.ToList())
                {
                    ComponentType type;
                    Category category;
                    LuCategory luCategory;
                    // An id with no row leaves the out value null, and the initializer then uses
                    // empty strings for its names and codes.
                    types.TryGetValue(comp.ComponentType_Id, out type);
                    categories.TryGetValue(comp.Category_Id, out category);
                    luCategories.TryGetValue(comp.LuCategory_Id, out luCategory);
                    // A null hash becomes an empty key so ToLower is not called on null; the size
                    // lookup uses this lowercased form.
                    string hash = comp.HashMD5 == null ? string.Empty : comp.HashMD5.ToLower();

                    // FileName is the text after the last backslash or slash, e.g.
                    // drivers\net\setup.exe gives setup.exe; with no separator, LastIndexOfAny
                    // returns -1 and the whole path is kept. Size takes the first update file
                    // found for the hash, or DupSizer.UNKNOWN if there is none.
                    // ImportantInfoDisplay is the first large text, or null. The id sets come from
                    // the lookups: a component with no links gets an empty set, and duplicates
                    // collapse in the HashSet.
                    var coreModel = new ComponentCoreModel
                        {
                            Id = comp.Id,
                            Name = comp.Name,
                            ReleasedId = comp.ReleaseId,
                            PackageId = comp.PackageId,
                            HashMd5 = comp.HashMD5,
                            Path = comp.Path,
                            FileName = comp.Path == null ? null : comp.Path.Substring(comp.Path.LastIndexOfAny(new[] { '\\', '/' }) + 1),
                            CreationDate = comp.CreationDate ?? default(DateTime),
                            ReleaseDate = comp.ReleaseDate ?? default(DateTime),
                            AddedDate = comp.DateAdded ?? default(DateTime),
                            VendorVersion = comp.VendorVersion,
                            TorritixVersion = comp.TorritixVersion,
                            PackageType = comp.PackageType,
                            Description = comp.Description,
                            ValidStatus = comp.ValidStatus,
                            VersionHash = comp.VersionHash,
                            ImportantInfo = comp.ImportantInfo,
                            ImportantInfoDisplay = importantInfoDisplay[comp.Id].FirstOrDefault(),
                            Criticality = comp.Criticality,
                            Size = fileSizes.Contains(hash) ? fileSizes[hash].First() : DupSizer.UNKNOWN,
                            ComponentTypeId = comp.ComponentType_Id,
                            ComponentType = type == null ? string.Empty : type.Name,
                            ComponentTypeCode = type == null ? string.Empty : type.Code,
                            Category = comp.Category_Id,
                            SubCode = category == null ? string.Empty : category.Code,
                            SubCodeDisplay = category == null ? string.Empty : category.Name,
                            LuCategoryId = comp.LuCategory_Id,
                            LuCategory = luCategory == null ? string.Empty : luCategory.Name,
                            LuCategoryCode = luCategory == null ? string.Empty : luCategory.Code,
                            DeviceIds = new HashSet<Guid>(deviceIds[comp.Id]),
                            SystemIds = new HashSet<Guid>(systemIds[comp.Id]),
                            OsIds = new HashSet<Guid>(osIds[comp.Id]),
                            BundleIds = new HashSet<Guid>(bundleIds[comp.Id])
                        };
                    // All reserved-data rows of the component are added in the order the lookup
                    // holds them; a component with none gets nothing added.
                    coreModel.ReservedData.AddRange(reservedData[comp.Id]);
                    result.Add(coreModel);
                }
                return result;
            }
        }
    }
}
