/*
 * Deletes the repository with the given id by passing a newly created database context to
 * DeleteDbRepository for one call.
 */
using System;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.RMDatabase.Delete;

namespace RMDataServiceLibrary.DataServiceAPI
{
	internal class DeleteRepositoryApi
	{
		public void DeleteRepository(Guid repositoryId)
		{
			var deleteDbRepository = new DeleteDbRepository(DatabaseSetup.CreateContext());
			deleteDbRepository.DeleteRepository(repositoryId);
		}
	}
}
