/*
 * Routes component deletion requests to the database layer. Whole components go through a
 * DeleteDbComponent built per call on a context from DatabaseSetup.CreateContext, while taking a
 * component out of one bundle goes through ModifyDbBundle.
 */
using System;
using System.Collections.Generic;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDatabase.Delete;
using RMDataServiceLibrary.RMDatabase.Modify;
namespace RMDataServiceLibrary.DataServiceAPI
{
    class DeleteComponentApi
    {
        internal void DeleteComponents(List<Guid> compList,Guid RepoId)
        {
            var deleteBundle = new DeleteDbComponent(DatabaseSetup.CreateContext());
            deleteBundle.DeleteComponents(compList,RepoId);
        }
        internal void DeleteComponent(Guid ComponentId, Guid RepoId)
        {
            var deleteComponent = new DeleteDbComponent(DatabaseSetup.CreateContext());
            deleteComponent.DeleteComponent(ComponentId, RepoId);
        }
        /// <summary>
        /// Passes resetCache through unchanged, whereas the two-argument overload calls
        /// DeleteDbComponent without it.
        /// </summary>
        internal void DeleteComponent(Guid ComponentId, Guid RepoId, bool resetCache)
        {
            var deleteComponent = new DeleteDbComponent(DatabaseSetup.CreateContext());
            deleteComponent.DeleteComponent(ComponentId, RepoId, resetCache);
        }
        /// <summary>
        /// Only the link between the component and the bundle is removed here; no repository Id is
        /// passed and no context is created for this call.
        /// </summary>
        internal void DeleteComponentFromBundle(Guid componentId, Guid bundleId)
        {
            var deleteDbBundle = new ModifyDbBundle();
            deleteDbBundle.RemoveComponentFromBundle(componentId, bundleId);
        }
  }
}
