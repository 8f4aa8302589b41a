namespace RMDataServiceLibrary.RMDatabase
{
    using global::System.Linq;
    using RMDataServiceLibrary.RMDataStructure;

    /// <summary>
    /// Repository-related queries for the database.
    /// </summary>
    public class UpdateDbRepository
    {
        /// <summary>
        /// Update Repository in Database.
        /// </summary>
        /// <param name="repoHeaderCoreModel">
        /// The repo header core model.
        /// </param>
        public void UpdateRepository(RepoHeaderCoreModel repoHeaderCoreModel)
        {
            // A repository that is not already in the database is ignored: nothing is inserted and
            // the cache is not reset.
            using (var context = DatabaseSetup.CreateContext())
            {
                Repository repository =
                    context.Repositories.FirstOrDefault(
                    tempRepository => tempRepository.Id == repoHeaderCoreModel.Id);

                if (repository != null)
                {
                    // update existings
                    UpdateRepoAttr(repository, repoHeaderCoreModel);

                    // The cache is reset only after the save succeeds, so a failed save leaves the
                    // cached copy unchanged.
                    context.SaveChanges();

                    // Update Repository Cache
                    RMDatabaseCache.Instance.ResetCache(repoHeaderCoreModel.Id);
                }
            }
        }

        /// <summary>
        /// Update the repository attributes.
        /// </summary>
        /// <param name="repository">
        /// The repository to update.
        /// </param>
        /// <param name="repoHeaderCoreModel">
        /// The repo header core model.
        /// </param>
        private void UpdateRepoAttr(Repository repository, RepoHeaderCoreModel repoHeaderCoreModel)
        {
            // Assigning the same Id leaves the entity unchanged, because the generated key setter
            // reports a change only when the value differs.
            repository.Id = repoHeaderCoreModel.Id;
            repository.BaseLocation = repoHeaderCoreModel.BaseLocation;
            repository.Description = repoHeaderCoreModel.Description;
            repository.Name = repoHeaderCoreModel.Name;
            repository.Location = string.IsNullOrEmpty(repoHeaderCoreModel.Location) ? null : repoHeaderCoreModel.Location;
            repository.ReleaseId = repoHeaderCoreModel.ReleaseId;
            repository.RepoType = repoHeaderCoreModel.RepoType;
            repository.RepoCode = repoHeaderCoreModel.RepoCode;
        }
    }
}
