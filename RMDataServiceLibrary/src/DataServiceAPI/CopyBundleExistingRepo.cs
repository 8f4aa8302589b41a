/*
 * Copies a set of bundles from one repository into each of several destination repositories using
 * one BundlesCopy instance.
 */
using System;
using System.Collections.Generic;
using RMDataServiceLibrary.RMDatabase.Copy;
using RMDataServiceLibrary.DataServiceAPIDataObjects;

namespace RMDataServiceLibrary.DataServiceAPI
{
    public class CopyBundleExistingRepo
    {
        public void CopyBundles(List<Guid> lstDestinationRepositoriesId, List<Guid> lstBundlesId, Guid fromRepositoryId)
        {
            // MakeUniqueReleaseId is set to false once, and the same instance is reused for every
            // destination.
            var product = new BundlesCopy {MakeUniqueReleaseId = false};
            foreach (var destinationId in lstDestinationRepositoriesId)
            {
                product.CopyBundles(lstBundlesId, fromRepositoryId, destinationId);
            }
        }
    }
}
