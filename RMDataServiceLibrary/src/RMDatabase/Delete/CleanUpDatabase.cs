/*
 * Removes orphaned rows from the database one table at a time: a row is dropped when the row it
 * points to, or every row that points to it, no longer exists. It then deletes the files behind
 * orphaned update-file rows. Clean picks groups of private steps by CleanType and runs them in a
 * fixed order. Each step opens its own context, loads whole tables into memory, finds the orphans
 * with LINQ set operations and commits with its own SaveChanges. Because each step commits before
 * the next starts, later steps see what earlier ones removed, so a parent table must be pruned
 * before the tables that depend on it.
 */
using DownloadManager;
using RMDataServiceLibrary.DataServiceAPI;
using RollingLog;
using System;
using System.Linq;
using System.Collections.Generic;


namespace RMDataServiceLibrary.RMDatabase.Delete
{
    /// <summary>
    /// Has no fields, so one instance can run Clean any number of times, and each step reads the
    /// database fresh.
    /// </summary>
    public class CleanUpDatabase
    {
        /// <summary>
        /// Clean all the tables in selected db.
        /// </summary>
        public void Clean()
        {
            // Full runs all three step groups in the overload below.
            this.Clean(CleanUpDatabase.CleanType.Full);
        }

        /// <summary>
        /// Clean some tables in selected db, per the CleanType.
        /// </summary>
        /// <param name="cleanType"></param>
        public void Clean(CleanUpDatabase.CleanType cleanType)
        {
            try
            {
                // Full-only steps prune bundles and components whose repository row is gone. They
                // must come first, because the later steps treat a missing bundle or component as
                // the reason to delete a row. BundleComponent runs after both so it sees their
                // committed removals.
                if (cleanType == CleanType.Full)
                {
                    Clean_Bundles_Table();
                    this.Clean_Component_Table();
                    this.Clean_BundleComponent_Table();
                }
                // BundleBundleOS must run before BundleOS, because BundleOS rows are kept only
                // while some BundleBundleOS row names them. With CleanType.Bundle alone the
                // Bundles table is not pruned first, so only links to bundles that are already
                // absent are removed.
                if (cleanType == CleanType.Full || cleanType == CleanType.Bundle)
                {
                    this.Clean_BundleBundleOS_Table();
                    this.Clean_BundleOS_Table();
                    this.Clean_BundleSystem_Table();
                }
                // Order follows dependency: ComponentSystem before Systems, Devices before
                // Dependencies, PCIInfoes and SubComponents, ComponentOperatingSystem before
                // OperatingSystems, OperatingSystems before OperatingSystemLanguage before
                // Languages, and Systems before SysDependencies. Categories, types and devices are
                // checked against Components, which is pruned first only in a Full run.
                if (cleanType == CleanType.Full || cleanType == CleanType.Component)
                {
                    this.Clean_InventoryCompenents_Table();
                    this.Clean_Categories_Table();
                    this.Clean_LuCategories_Table();
                    this.Clean_ComponentTypes_Table();
                    this.Clean_ComponentOperatingSystem_Table();
                    this.Clean_ComponentSystem_Table();
                    this.Clean_Systems_Table();
                    this.Clean_Devices_Table();
                    this.Clean_Dependencies_Table();
                    this.Clean_OperatingSystems();
                    this.Clean_OperatingSystemLanguage_Table();
                    this.Clean_Languages_Table();
                    this.Clean_PCIInfoes_Table();
                    this.Clean_ReservedDatas_Table();
                    this.Clean_SubComponents_Table();
                    this.Clean_SysDependencies_Table();
                    this.Clean_LargeText_Table();
                    // Clean_UpdateFilesTable deletes and commits the update-file rows first, and
                    // only then are the returned locations passed to the file store. If that
                    // commit throws, the file store is never reached.
                    var updateFileStore = new UpdateFileStore(default(Guid));
                    updateFileStore.DeleteUpdateFiles(Clean_UpdateFilesTable());
                }

                // Reached only when every selected step finished; an exception in any step skips
                // this reset.
                RMDatabaseCache.Instance.ResetAllCache();
            }
            catch (Exception ex)
            { 
                // A bare throw keeps the original stack trace. Steps that finished before the
                // failure stay committed, since each one saved on its own.
                throw;
            }
        }

        /// <summary>
        /// delete no use data in Large_Text table
        /// </summary>
        private void Clean_LargeText_Table()
        {
            // Deletes LargeText rows whose Parent_Id matches no Component Id.
            using (var db = DatabaseSetup.CreateContext())
            {
                var table = db.LargeTextSet;
                var refereneceTable = db.Components;

                // The group join pairs each LargeText row with its matching components, and an
                // empty group (j.Count() == 0) marks an orphan. This works as an anti-join run by
                // the query provider, and it returns only Ids.
                var deleteIds = (from lt in table
                                 join ltGroups in refereneceTable
                                 on lt.Parent_Id equals ltGroups.Id into j
                                 where (j.Count() == 0)
                                 select lt.Id).ToList();

                // Each Id is fetched again with its own query before it is marked. The null check
                // skips an Id whose row is no longer found.
                foreach (var deleteId in deleteIds)
                {
                    var deleteObject = db.LargeTextSet.FirstOrDefault(l => l.Id == deleteId);
                    if (deleteObject != null)
                    {

                        db.LargeTextSet.DeleteObject(deleteObject);
                    }
                }
                // Unlike the other steps, this commits even when no row was marked.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Delete items of Bundles table if their repository was deleted.
        /// </summary>
        private void Clean_Bundles_Table()
        {
            List<Bundle> bundles, keepBundles, deleteBundles;
            using (var db = DatabaseSetup.CreateContext())
            {
                // Repository Ids are held in a List, so Contains is a linear scan for each bundle.
                var repoIds = db.Repositories.Select(repo => repo.Id).ToList();
                bundles = db.Bundles.ToList();
                keepBundles = bundles.Where(bun => repoIds.Contains(bun.Repository_Id)).ToList();
                // Except subtracts the kept bundles from the full list. For example, with bundles
                // B1 (repo R1) and B2 (repo R9) and only R1 present, B2 is deleted.
                deleteBundles = bundles.Except(keepBundles).ToList();
                foreach (var deleteBundle in deleteBundles)
                {
                    if (deleteBundle != null)
                    {
                        db.Bundles.DeleteObject(deleteBundle);
                    }
                }
                // Commits only when something was marked, so an empty table or a table with no
                // orphans causes no write. The other steps follow the same pattern.
                if (deleteBundles.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

       /// <summary>
        /// Delete items of BundleComponent table if their bundle and component were deleted.
        /// </summary>
        private void Clean_BundleComponent_Table()
        {
            List<BundleComponent> cleanedData, bundleClean, compClean, needDelete, delete;
            using (var db = DatabaseSetup.CreateContext())
            {

                // ToDictionary throws if two rows share an Id. Only ContainsKey is used on these
                // dictionaries.
                var dicBundles = db.Bundles.ToDictionary(bun => bun.Id, bun => bun);
                var dicComponents = db.Components.ToDictionary(comp => comp.Id, comp => comp);

                cleanedData = db.BundleComponent.ToList();
                bundleClean = cleanedData.Where(bc => dicBundles.ContainsKey(bc.Bundle_Id)).ToList();
                compClean = cleanedData.Where(bc => dicComponents.ContainsKey(bc.Components_Id)).ToList();

                // needDelete holds the links whose bundle is missing. Removing from it the links
                // whose component still exists leaves only the links missing both. Example: L1
                // (bundle gone, component present) stays, L2 (both gone) is deleted, and L3
                // (bundle present, component gone) stays.
                needDelete = cleanedData.Except(bundleClean).ToList();
                delete = needDelete.Except(compClean).ToList();

                foreach (var deleteItem in delete)
                {
                    if (deleteItem != null)
                    {
                        db.BundleComponent.DeleteObject(deleteItem);
                    }
                }

                if (delete.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items of Component table if their repository was deleted.
        /// </summary>
        /// <returns>Id list of the removed components</returns>
        private List<Guid> Clean_Component_Table()
        {
            // Collects the Id of each component marked for deletion; the list is returned after
            // the commit.
            List<Guid> removedCompId = new List<Guid>();
            List<Component> components, cleanedData, delete;
            using (var db = DatabaseSetup.CreateContext())
            {
                components = db.Components.ToList();

                var repoIds = db.Repositories.Select(repo => repo.Id).ToList();

                // A component is kept when its Repository_Id matches an existing repository Id,
                // and the rest are deleted.
                cleanedData = components.Where(comp => repoIds.Contains(comp.Repository_Id)).ToList();
                delete = components.Except(cleanedData).ToList();
                foreach (var deleteOne in delete)
                {
                    if (deleteOne != null)
                    {
                        db.Components.DeleteObject(deleteOne);
                    }
                    if (deleteOne != null)
                    {
                        removedCompId.Add(deleteOne.Id);
                    }
                }
                if (delete.Count > 0)
                {
                    db.SaveChanges();
                }
            }
            // Returned only if SaveChanges and the dispose did not throw; otherwise the exception
            // propagates and the list is lost.
            return removedCompId;
        }

        /// <summary>
        /// Delete items of BundleBundleOSTable if their bundle was deleted.
        /// </summary>
        private void Clean_BundleBundleOS_Table()
        {
            List<BundleBundleO> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {

                // Reads Bundles as it stands, so in a Full run the bundles removed by
                // Clean_Bundles_Table are already absent here.
                var bundleIds = db.Bundles.Select(bun => bun.Id).ToList();

                allData = db.BundleBundleOS.ToList();
                cleanedData = allData.Where(bb => bundleIds.Contains(bb.Bundle_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var deleteOne in deleteData)
                {
                    if (deleteOne != null)
                    {
                        db.BundleBundleOS.DeleteObject(deleteOne);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items of BundlesOS table if they are not used by BundleBundleOS table.
        /// </summary>
        private void Clean_BundleOS_Table()
        {
            List<BundleO> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {

                // Relies on Clean_BundleBundleOS_Table having committed first; otherwise BundleOS
                // rows referenced only by stale links would survive this pass.
                var bundleBundleOsId = db.BundleBundleOS.Select(bbo => bbo.BundleOS_Id).ToList();

                allData = db.BundleOS.ToList();
                cleanedData = allData.Where(bbo => bundleBundleOsId.Contains(bbo.Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var deleteOne in deleteData)
                {
                    if (deleteOne != null)
                    {
                        db.BundleOS.DeleteObject(deleteOne);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }

        }

        /// <summary>
        /// Delete items of Category table if they are not used by Component.
        /// </summary>
        private void Clean_Categories_Table()
        {
            List<Category> allData, deleteData, delData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.Categories.ToList();
                // Whatever the names say, deleteData holds the categories some component uses, and
                // delData, the remainder, is what gets deleted.
                var componentCategoryIds = db.Components.Select(comp => comp.Category_Id).ToList();

                                deleteData = allData.Where(cat => componentCategoryIds.Contains(cat.Id)).ToList();
                delData = allData.Except(deleteData).ToList();
                foreach (var toDelete in delData)
                {
                    if (toDelete != null)
                    {
                        db.Categories.DeleteObject(toDelete);
                    }
                }
                if (delData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items in ComponentOperatingSystem table if their component was deleted.
        /// </summary>
        private void Clean_ComponentOperatingSystem_Table()
        {
            List<ComponentOperatingSystem> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.ComponentOperatingSystem.ToList();
                // Rows whose Component_Id matches no Component are deleted. The dictionary gives a
                // hashed lookup instead of a scan per row.
                var dicComponents = db.Components.ToDictionary(comp => comp.Id, comp => comp);

                cleanedData = allData.Where(cos => dicComponents.ContainsKey(cos.Component_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.ComponentOperatingSystem.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items in ComponentSystem table if their component was deleted.
        /// </summary>
        private void Clean_ComponentSystem_Table()
        {
            List<ComponentSystem> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.ComponentSystem.ToList();
                var dicComponents = db.Components.ToDictionary(comp => comp.Id, comp => comp);

                // Same rule as the ComponentOperatingSystem step: a ComponentSystem row is kept
                // only if its Component_Id is a current Component Id.
                cleanedData = allData.Where(cs => dicComponents.ContainsKey(cs.Component_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.ComponentSystem.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items of ComponentType table if they are not used by Component and Bundle.
        /// </summary>
        private void Clean_ComponentTypes_Table()
        {
            List<ComponentType> allData, deleteData, delData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.ComponentTypes.ToList();
                // A type is kept when any component or any bundle uses it. Component type ids come
                // first, and bundle type ids are appended to the same list.
                var componentTypeIds = db.Components.Select(comp => comp.ComponentType_Id).ToList();
                // This Distinct query is not run here; it runs when AddRange enumerates it, which
                // happens while the context is still open.
                var bundleTypes = db.Bundles.Select(bundle => bundle.ComponentType_Id).Distinct();

                // Bundle ComponentType_Id is nullable, so ?? turns each value into a Guid that
                // fits the list of component type ids.
                componentTypeIds.AddRange(bundleTypes.Select(bCtypeID => bCtypeID ?? default(Guid)));

                // deleteData holds the types in use, and delData, the unused ones, is deleted.
                deleteData = allData.Where(cat => componentTypeIds.Contains(cat.Id)).ToList();
                delData = allData.Except(deleteData).ToList();
                foreach (var toDelete in delData)
                {
                    if (toDelete != null)
                    {
                        db.ComponentTypes.DeleteObject(toDelete);
                    }
                }
                if (delData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items in Dependency talbe if their device was deleted.
        /// </summary>
        private void Clean_Dependencies_Table()
        {
            List<Dependency> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.DependencySet.ToList();
                var deviceIds = db.Devices.Select(dev => dev.Id).ToList();

                // Runs after Clean_Devices_Table in the Component group, so dependencies of
                // devices removed there are also removed in the same run.
                cleanedData = allData.Where(dep => deviceIds.Contains(dep.Device_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.DependencySet.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items in Device table if their components were deleted.
        /// </summary>
        private void Clean_Devices_Table()
        {
            List<Device> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.Devices.ToList();
                var dicComponents = db.Components.ToDictionary(comp => comp.Id, comp => comp);

                // Devices whose Component_Id matches no Component are deleted. In a Full run that
                // includes devices of components removed by Clean_Component_Table.
                cleanedData = allData.Where(dev => dicComponents.ContainsKey(dev.Component_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.Devices.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items in InventoryCompenent table if their repository was deleted.
        /// </summary>
        private void Clean_InventoryCompenents_Table()
        {
            List<InventoryComponent> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.InventoryComponents.ToList();
                var repositoryIds = db.Repositories.Select(rep => rep.Id).ToList();
                // Inventory components are kept only while their Repository_Id matches an existing
                // repository. The update-file step later relies on what survives here.
                cleanedData = allData.Where(inv => repositoryIds.Contains(inv.Repository_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.InventoryComponents.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items of LuCategory table if they are not used by Component.
        /// </summary>
        private void Clean_LuCategories_Table()
        {
            List<LuCategory> allData, deleteData, delData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.LuCategories.ToList();
                var componentLuCategoryIds = db.Components.Select(comp => comp.LuCategory_Id).ToList();
                // As in the categories step, deleteData holds the LuCategories in use and delData,
                // the unused remainder, is deleted.
                deleteData = allData.Where(cat => componentLuCategoryIds.Contains(cat.Id)).ToList();
                delData = allData.Except(deleteData).ToList();
                foreach (var toDelete in delData)
                {
                    if (toDelete != null)
                    {
                        db.LuCategories.DeleteObject(toDelete);
                    }
                }
                if (delData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items in PciInfo talbe if their device was deleted.
        /// </summary>
        private void Clean_PCIInfoes_Table()
        {
            List<PciInfo> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.PciInfoSet.ToList();
                var dicDevices = db.Devices.ToDictionary(dev => dev.Id, dev => dev);

                // Runs after Clean_Devices_Table has committed, so PCI info of the devices removed
                // there is caught too.
                cleanedData = allData.Where(pci => dicDevices.ContainsKey(pci.Device_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.PciInfoSet.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items of ReservedData table if the component was deleted.
        /// </summary>
        private void Clean_ReservedDatas_Table()
        {
            List<ReservedData> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.ReservedDatas.ToList();
                var componentIds = db.Components.Select(comp => comp.Id).ToList();

                // ReservedData rows are kept while their Component_Id is among the current
                // Component Ids, which are held in a List and scanned for each row.
                cleanedData = allData.Where(res => componentIds.Contains(res.Component_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.ReservedDatas.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items in SubComponent table if their device was deleted.
        /// </summary>
        private void Clean_SubComponents_Table()
        {
            List<SubComponent> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.SubComponentSet.ToList();
                var devicesId = db.Devices.Select(dev => dev.Id).ToList();

                // SubComponents are checked against Devices after Clean_Devices_Table has
                // committed, in the same way as the Dependency and PciInfo steps.
                cleanedData = allData.Where(sub => devicesId.Contains(sub.Device_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.SubComponentSet.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items in SysDependency table if their system was deleted.
        /// </summary>
        private void Clean_SysDependencies_Table()
        {
            List<SysDependency> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.SysDependencySet.ToList();
                var systemIds = db.Systems.Select(sys => sys.Id).ToList();

                // Systems is read after Clean_Systems_Table has committed, so dependencies of the
                // systems it removed are deleted here.
                cleanedData = allData.Where(sd => systemIds.Contains(sd.System_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.SysDependencySet.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items of System table if they are not used by BundleSystem and ComponentSystem.
        /// </summary>
        private void Clean_Systems_Table()
        {
            List<System> allData, deleteData_compSystem, deleteData_bundSystem, deleteData_onlyComp, delData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.Systems.ToList();
                // The lookups key BundleSystem rows by System_Id and ComponentSystem rows by
                // Systems_Id, and Contains only tests whether a key exists.
                var dicBundleSystem = db.BundleSystem.ToLookup(bs => bs.System_Id, bs => bs);
                var dicComponentSystem = db.ComponentSystem.ToLookup(cs => cs.Systems_Id, cs => cs);

                deleteData_bundSystem = allData.Where(sys => dicBundleSystem.Contains(sys.Id)).ToList();
                deleteData_compSystem = allData.Where(sys => dicComponentSystem.Contains(sys.Id)).ToList();

                // A system is deleted only when neither table names it, and the deleteData_ lists
                // hold the systems in use. Example: S1, named only in BundleSystem, is kept; S2,
                // named in neither table, is deleted.
                deleteData_onlyComp = allData.Except(deleteData_compSystem).ToList();
                delData = deleteData_onlyComp.Except(deleteData_bundSystem).ToList();
                foreach (var toDelete in delData)
                {
                    if (toDelete != null)
                    {
                        db.Systems.DeleteObject(toDelete);
                    }
                }
                if (delData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items of OperatingSystems if they are not used by BundleOS and ComponentOperatingSystem.
        /// </summary>
        private void Clean_OperatingSystems()
        {
            List<OperatingSystem> allData, delUsedByComp, delUsedByBundles, delOnlyComp, delete;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.OperatingSystems.ToList();
                var dicCompOs = db.ComponentOperatingSystem.ToLookup(cos => cos.OperatingSystems_Id, cos => cos);
                // Bundle use is matched by OsCode, not by Id, while component use is matched by
                // OperatingSystems_Id.
                var bundOsCodes = db.BundleOS.Select(bunos => bunos.OsCode).ToList();

                delUsedByComp = allData.Where(os => dicCompOs.Contains(os.Id)).ToList();
                delUsedByBundles = allData.Where(os => bundOsCodes.Contains(os.OsCode)).ToList();
                delOnlyComp = allData.Except(delUsedByComp).ToList();
                // An OS is deleted only when neither check matches. Example: an OS with code C and
                // no component links is still kept if some BundleOS row has OsCode C.
                delete = delOnlyComp.Except(delUsedByBundles).ToList();
                foreach (var toDelete in delete)
                {
                    if (toDelete != null)
                    {
                        db.OperatingSystems.DeleteObject(toDelete);
                    }
                }
                if (delete.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }
 
        /// <summary>
        /// Delete items in OperatingSystemLanguage if their OperatingSystem was deleted.
        /// </summary>
        private void Clean_OperatingSystemLanguage_Table()
        {
            List<OperatingSystemLanguage> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.OperatingSystemLanguage.ToList();
                var dicOs = db.OperatingSystems.ToDictionary(os => os.Id, os => os);

                // Runs after Clean_OperatingSystems has committed, so language links of the
                // operating systems removed there are deleted.
                cleanedData = allData.Where(osl => dicOs.ContainsKey(osl.OperatingSystem_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.OperatingSystemLanguage.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete items of Languages if they are not used by OperatingSystemLanguage.
        /// </summary>
        private void Clean_Languages_Table()
        {
            List<Language> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.Languages.ToList();
                var dicOsLang = db.OperatingSystemLanguage.ToLookup(osl => osl.Languages_Id, osl => osl);

                // A language is kept while any OperatingSystemLanguage row has Languages_Id equal
                // to its Id. This relies on the previous step having pruned those rows.
                cleanedData = allData.Where(lang => dicOsLang.Contains(lang.Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.Languages.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete all files in UpdateFile table that are used by no component and no inventory component.
        /// </summary>
        /// <returns>The locations of the deleted files</returns>
        private List<string> Clean_UpdateFilesTable()
        {

            List<UpdateFile> allData, cleanedComponents, cleanedInventoryComponents, toDelete;

            using (var db = DatabaseSetup.CreateContext())
            {
                allData = db.UpdateFiles.ToList();

                // An update file counts as in use when its MD5Hash equals the HashMD5 of any
                // component or any inventory component. The lookup and the distinct list give
                // those two sets.
                var dicComponents = db.Components.ToLookup(comp => comp.HashMD5, comp => comp);
                var InvFileMD5Ids = db.InventoryComponents.Select(inv => inv.HashMD5).Distinct().ToList();

                cleanedComponents = allData.Where(up => dicComponents.Contains(up.MD5Hash)).ToList();
                cleanedInventoryComponents = allData.Where(up => InvFileMD5Ids.Contains(up.MD5Hash)).ToList();


                // Subtracting both in-use sets leaves the files referenced by neither. A file used
                // by either one is kept.
                toDelete = allData.Except(cleanedComponents).ToList().Except(cleanedInventoryComponents).ToList();

                foreach (var up in toDelete)
                {
                    if (up != null)
                    {
                        db.UpdateFiles.DeleteObject(up);
                    }
                }
                if (toDelete.Count > 0)
                {
                    db.SaveChanges(); 
                }
            }
            // Reads ActualLocation from the objects already in memory after the context is
            // disposed. The result is an empty list when nothing was deleted.
            return toDelete.Select(o => o.ActualLocation).ToList();
        }

        /// <summary>
        /// Delete items in BundleSystem if their bundle was deleted.
        /// </summary>
        private void Clean_BundleSystem_Table()
        {
            List<BundleSystem> allData, cleanedData, deleteData;
            using (var db = DatabaseSetup.CreateContext())
            {
                var dicBundles = db.Bundles.ToDictionary(bun => bun.Id, bun => bun);

                allData = db.BundleSystem.ToList();
                // Removes links whose Bundle_Id no longer matches a Bundle. Clean_Systems_Table
                // later reads BundleSystem, so in a Full run this must commit first.
                cleanedData = allData.Where(bb => dicBundles.ContainsKey(bb.Bundle_Id)).ToList();
                deleteData = allData.Except(cleanedData).ToList();
                foreach (var toDelete in deleteData)
                {
                    if (toDelete != null)
                    {
                        db.BundleSystem.DeleteObject(toDelete);
                    }
                }
                if (deleteData.Count > 0)
                {
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Delete type
        /// </summary>
        public enum CleanType
        {
            /// <summary>
            /// Full runs the Full-only steps plus both the Bundle and Component groups.
            /// </summary>
            Full,
            /// <summary>
            /// Bundle runs only the three bundle link steps and leaves the Bundles table unpruned.
            /// </summary>
            Bundle,
            /// <summary>
            /// Component runs the component steps and the update-file deletion without first
            /// pruning Components.
            /// </summary>
            Component
        }
    }
}
