/*
 * Deletes one bundle and its BundleComponent, BundleSystem and BundleBundleOS rows through a
 * context supplied by the caller. It then saves all pending changes and resets the cache for the
 * given repository.
 */
using System;
using System.Linq;

namespace RMDataServiceLibrary.RMDatabase.Delete
{
	internal class DeleteDbBundle
	{
		private readonly RM15DatabaseEntities rm15DatabaseEntities;

		public DeleteDbBundle(RM15DatabaseEntities rM15DatabaseEntities)
		{
			rm15DatabaseEntities = rM15DatabaseEntities;
		}

		internal void DeleteBundle(Guid bundleId, Guid repoId)
		{
			// An unknown bundle id deletes nothing, but SaveChanges and the cache reset still run,
			// which commits any other pending changes on the shared context.
			var bundles = rm15DatabaseEntities.Bundles.FirstOrDefault(n => n.Id == bundleId);
			if (bundles != null)
			{
				var bundleComponents = rm15DatabaseEntities.BundleComponent.Where(bc => bc.Bundle_Id == bundles.Id);
				foreach (var bundleComponent in bundleComponents)
				{
					rm15DatabaseEntities.BundleComponent.DeleteObject(bundleComponent);
				}
				var bundlesystems = rm15DatabaseEntities.BundleSystem.Where(bs => bs.Bundle_Id == bundles.Id);
				foreach (var bundlesystem in bundlesystems)
				{
					rm15DatabaseEntities.BundleSystem.DeleteObject(bundlesystem);
				}
				var bundlebundleOss = rm15DatabaseEntities.BundleBundleOS.Where(bo => bo.Bundle_Id == bundles.Id);
				foreach (var bundleBundleO in bundlebundleOss)
				{
					rm15DatabaseEntities.BundleBundleOS.DeleteObject(bundleBundleO);
				}

				// The child rows and the bundle are marked first, and all of them are committed by
				// the single SaveChanges call.
				rm15DatabaseEntities.Bundles.DeleteObject(bundles);
			}
			rm15DatabaseEntities.SaveChanges();
			// The cache is reset for the repoId argument, which is not checked against the bundle.
			RMDatabaseCache.Instance.ResetCache(repoId);
		}
	}
}
