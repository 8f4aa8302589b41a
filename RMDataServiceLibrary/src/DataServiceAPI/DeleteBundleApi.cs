/*
 * Deletes a bundle by passing the Id from the API data object and the repository Id to
 * DeleteDbBundle, which is built on a context from DatabaseSetup.CreateContext.
 */
using System;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDatabase.Delete;
using RMDataServiceLibrary.RMDataStructure;
using RollingLog;

namespace RMDataServiceLibrary.DataServiceAPI
{
    class DeleteBundleApi
    {
        internal void DeleteBundle(BundleApiData bundleApiData, Guid repoId)
        {
            var deleteBundle = new DeleteDbBundle(DatabaseSetup.CreateContext());
            deleteBundle.DeleteBundle(bundleApiData.Id,repoId);
        }
  }
}
