#region Using Directives

using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RMDataServiceLibrary.RMDatabase.Create;
using RMDataServiceLibrary.RMDataStructure;

#endregion

namespace RMDataServiceLibrary.DataServiceAPI
{
	/// <summary>
	/// The create repository API
	/// </summary>
    internal class CreateRepositoryApi
    {
        #region Public Methods

        /// <summary>
        /// Creates the repository.
        /// </summary>
        /// <param name="repocode">The repocode.</param>
        /// <returns></returns>
        public System.Guid CreateRepository(RepoCode repocode)
        {
            // An unnamed repository gets an empty string rather than null as its name.
            return CreateRepository(string.Empty, repocode);
        }

        /// <summary>
        /// Creates the repository.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="repoCode">The repo code.</param>
        /// <returns></returns>
        public System.Guid CreateRepository(string name, RepoCode repoCode)
        {
            RepositoryCoreModel repositoryModel = new RepositoryCoreModel();

            repositoryModel.RepoHeader = new RepoHeaderCoreModel();
            repositoryModel.RepoHeader.Id = System.Guid.NewGuid();
			// The release id is the new identifier's text form, so a fresh repository's ReleaseId
			// always equals Id.ToString(), in the 36-character hyphenated "D" format.
			repositoryModel.RepoHeader.ReleaseId = repositoryModel.RepoHeader.Id.ToString();
			// DateTime.Now gives local time, not UTC.
			repositoryModel.RepoHeader.CreationDate = System.DateTime.Now;
            // This copies the creation value instead of reading the clock a second time, so both
            // timestamps are identical at creation.
            repositoryModel.RepoHeader.ModifiedDate = repositoryModel.RepoHeader.CreationDate;
            repositoryModel.RepoHeader.Name = name;
			// The repo code is stored as its underlying integer value.
			repositoryModel.RepoHeader.RepoCode = (int)repoCode;

			return CreateRepositoryMain(repositoryModel);
        }

		/// <summary>
		/// Creates the repository.
		/// </summary>
		/// <param name="repositoryApiData">The repository API data.</param>
		/// <returns></returns>
		public System.Guid CreateRepository(RepositoryApiData repositoryApiData)
        {
           return System.Guid.Empty;
        }

		/// <summary>
		/// Creates the repository.
		/// </summary>
		/// <param name="repositoryCoreModel">The repository core model.</param>
		/// <returns></returns>
		private System.Guid CreateRepositoryMain(RepositoryCoreModel repositoryCoreModel)
        {
			// The caller receives the identifier returned by the database layer.
			CreateDbRepository createDbRepository = new CreateDbRepository(repositoryCoreModel);
			return createDbRepository.CreateRepository();
        }

        #endregion
    }
}
