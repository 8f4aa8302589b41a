namespace RepositoryController
{
    using System;
    using global::RepositoryController.Objects;
    using Interfaces.Applications.Objects;

    /// <summary>
    /// Provides a nice interface for integrating with legacy (Platform A) code bases
    /// </summary>
    public class Legacy2ApiBridge
    {
        /// <summary>Create and return an IRepository interface around an existing DB repository object given the repository id.</summary>
        /// <param name="repositoryId">The id of a repository pulled from a database.</param>
        /// <returns>An IRepository interface around an existing DB repository object given the repository id.</returns>
        public static IRepository OpenRepositoryFromDb(Guid repositoryId)
        {
            // The repository is built from its id alone; no check is made here that the id exists.
            Repository repository = new Repository(repositoryId);

			return repository;
        }
    }
}
