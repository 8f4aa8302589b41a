/*
 * Deletes a repository row by id through the entity context given at construction. After the
 * delete is saved, it runs a separate database cleanup.
 */
using System;
using System.Linq;


namespace RMDataServiceLibrary.RMDatabase.Delete
{
    public class DeleteDbRepository
    {
        private readonly RM15DatabaseEntities rm15DatabaseEntities;

        public DeleteDbRepository(RM15DatabaseEntities rm15DatabaseEntities)
        {

            this.rm15DatabaseEntities = rm15DatabaseEntities;
        }

        public void DeleteRepository(Guid repositoryId)
        {
            var repository =
            rm15DatabaseEntities.Repositories.FirstOrDefault(n => n.Id == repositoryId);

            // An unknown id deletes nothing and skips the cleanup. The final SaveChanges still
            // runs and commits any other pending changes on the shared context.
            if (repository != null)
            {
                rm15DatabaseEntities.Repositories.DeleteObject(repository);
                rm15DatabaseEntities.SaveChanges();

                CleanUpDatabase cleanUpDatabase = new CleanUpDatabase();
                cleanUpDatabase.Clean();
            }
            rm15DatabaseEntities.SaveChanges();
        }
    }
}
