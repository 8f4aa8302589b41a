/*
 * Copies an OS entry from a core model into the shared repository tables and links it to a bundle.
 * CreateBundleOs reuses a row with the same id or fills and adds this instance's own BundleO;
 * CreateBundleOsBundle then adds the bundle link only when that pair is not already listed.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Create
{
	public class CreateDbBundleOs
	{
		private readonly RepositoryTables repositoryTables;
		private BundleO bundleOs ;
	
		public CreateDbBundleOs(RepositoryTables repositoryTables)
		{
			this.repositoryTables = repositoryTables;
			bundleOs = new BundleO();
		}

		public void CreateBundleOsBundle(BundleOsCoreModel bundleOsCoreModel, Guid bundleId)
		{
			// Must run first so that bundleOs.Id names the reused or newly added row used in the
			// link.
			CreateBundleOs(bundleOsCoreModel);
			//Creates the relationship of the osbundle with bundle
			if (!repositoryTables.BundleBundleOs.Exists(bbo => bbo.Bundle_Id == bundleId && bbo.BundleOS_Id == bundleOs.Id))
			{
				repositoryTables.BundleBundleOs.Add(new BundleBundleO { Bundle_Id = bundleId, BundleOS_Id = bundleOs.Id });
			}
		}

		public void CreateBundleOs(BundleOsCoreModel bundleOsCoreModel)
		{
			BundleO existBundleOs = repositoryTables.BundleOs.FirstOrDefault(bos => bos.Id == bundleOsCoreModel.Id);
			if (existBundleOs != null)
			{
				// An existing row's values are kept, not overwritten from the core model.
				bundleOs = existBundleOs;
				return;
			}
			CreateBundleOsAttr(bundleOsCoreModel);
			repositoryTables.BundleOs.Add(bundleOs);
		}

		private void CreateBundleOsAttr(BundleOsCoreModel bundleOsCoreModel)
		{
			bundleOs.Id = bundleOsCoreModel.Id;
			bundleOs.OsCode = bundleOsCoreModel.OsCode;
			bundleOs.OsVendor = bundleOsCoreModel.OsVendor;
			bundleOs.Name = bundleOsCoreModel.OsName;
		}
	}
}
