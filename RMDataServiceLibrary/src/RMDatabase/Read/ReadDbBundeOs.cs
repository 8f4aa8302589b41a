/*
 * Reads bundle operating systems from the database and maps each to a BundleOsCoreModel, either
 * for one bundle, for all bundles of a repository, or by its own Id. Each query materializes its
 * rows before the context is disposed. The shared mapper then builds a display name when the
 * stored Name is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public class ReadDbBundeOs
    {

        public List<BundleOsCoreModel> ReadBundleBundleOs(Guid bundleId)
        {
            List<BundleOsCoreModel> bundleOsCoreModelList = null;
            List<BundleO> bundleOses;
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                // Joins each BundleOS row to its BundleBundleOS link rows and keeps those linked
                // to bundleId; ToList runs the query while the context is still open.
                bundleOses = context.BundleOS.Join(context.BundleBundleOS,
                        bundleOs => bundleOs.Id,
                        bundleBundleO => bundleBundleO.BundleOS_Id,
                        (bundleOs, bundleBundleO) => new { bundleOs, bundleBundleO })
                        .Where(h => h.bundleBundleO.Bundle_Id == bundleId).Select(h => h.bundleOs).ToList();

            }
            // Distinct runs here in memory on the loaded objects, after the context is closed; an
            // unknown bundleId yields an empty list, not null.
            bundleOsCoreModelList = bundleOses.Distinct().Select(MapDbBundleOs2CoreModel).ToList();
            return bundleOsCoreModelList;
        }

        /// <summary>
        /// Reads every bundle operating system that a bundle of the repository links to.
        /// </summary>
        public List<BundleOsCoreModel> ReadAllBundleOses(Guid repositoryId)
        {
            List<BundleO> bundleOses;
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                // Goes from BundleOS through the link rows to bundles and keeps those of
                // repositoryId; Distinct is part of the database query, so an OS linked from
                // several bundles appears once.
                bundleOses = (from bundleOs in context.BundleOS
                              join bundleBundleO in context.BundleBundleOS on bundleOs.Id equals bundleBundleO.BundleOS_Id
                              join bundle in context.Bundles on bundleBundleO.Bundle_Id equals bundle.Id
                              where bundle.Repository_Id == repositoryId
                              select bundleOs).Distinct().ToList();
            }
            return bundleOses.Select(MapDbBundleOs2CoreModel).ToList();
        }

        public BundleOsCoreModel ReadSingleBundleOs(Guid bundleOsId)
        {
            BundleOsCoreModel bundleOsCoreModel = null;
            BundleO bundleOs;
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                bundleOs = context.BundleOS.FirstOrDefault(bunos => bunos.Id == bundleOsId);
            }
            // Returns null when no row has bundleOsId.
            if (bundleOs != null)
            {
                bundleOsCoreModel = MapDbBundleOs2CoreModel(bundleOs);
            }
            return bundleOsCoreModel;
        }

        private BundleOsCoreModel MapDbBundleOs2CoreModel(BundleO bundleOs)
        {
            var bundleOsCoreModel = new BundleOsCoreModel();
            bundleOsCoreModel.Id = bundleOs.Id;
            // A stored Name wins. Otherwise the name comes from OsCode and OsVendor: vendor V with
            // code LIN gives "V Linux", and any code other than LIN or WIN, null included, gives
            // "Any". A null OsVendor concatenates as empty, giving " Linux".
            if (bundleOs.Name != null) {
                bundleOsCoreModel.OsName = bundleOs.Name;
            }
            else {
                switch (bundleOs.OsCode) {
                    case "LIN":
                        bundleOsCoreModel.OsName  = bundleOs.OsVendor + " Linux";
                        break;
                    case "WIN":
                        bundleOsCoreModel.OsName  = bundleOs.OsVendor + " Windows";
                        break;
                    default:
                        bundleOsCoreModel.OsName = "Any";
                        break;
                }
            }
            bundleOsCoreModel.OsVendor = bundleOs.OsVendor;
            bundleOsCoreModel.OsCode = bundleOs.OsCode;
            return bundleOsCoreModel;
        }
    }
}
