namespace RMCoreLibrary.RMCore
{
    using Interfaces.Applications.Objects;
    using RepositoryController.Objects;
    using RMDataServiceLibrary.DataServiceAPI;
    using RepositoryManager.Utilities;

    /// <summary>
    /// This class has functionality to create a repository without any catalog or inventory or bundles.
    /// </summary>
    public class CreateEmptyRepository
    {
        /// <summary>
        /// Default repository name is "Repository" suffixed by a number (n+1).
        /// </summary>
        private static int currentRepo = 1;

        private const string defaultName = "Repository {0}";

        /// <summary>
        /// This method creates the new repository when there is no catalog, inventory or bundles
        /// </summary>
        /// <returns>returns an IRepository.</returns>
        public IRepository HandleCreateEmptyRepository()
        {
            // With currentRepo at 1 this gives "Repository 1", and the next call gives "Repository
            // 2"; the name does not depend on existing repositories.
            string repoName = string.Format(defaultName, currentRepo);
            currentRepo++;

            // Starts with no flags set; only client mode adds TRUECLIENT, otherwise zero is
            // passed.
            RepoCode newRepositoryType = 0;
            // Case-insensitive check; any mode other than "client" creates a non-client
            // repository.
            if (Utility.RMMode.ToLower() == "client")
            {
                newRepositoryType |= RepoCode.TRUECLIENT;
            }

            DataServiceApi apiInstance = DataServiceApi.Instance;
            System.Guid newCreatedRepo = apiInstance.CreateRepository(repoName, newRepositoryType);

            // Wraps the identifier returned by the data service; no repository contents are loaded
            // here.
            return new Repository(newCreatedRepo);
        }
    }
   
}
