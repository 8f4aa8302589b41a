/*
 * Renames repositories and rewrites their descriptions. Each call opens its own database context,
 * saves, and disposes it. Renaming first rejects any name already used by a repository with the
 * same origin code, chosen by ClientMode, and only then looks up the target by id.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
using Utilities;

namespace RMDataServiceLibrary.RMDatabase.Modify
{
    public class ModifyDbRepository
    {
        /// <summary>
        /// Chooses which repositories the duplicate-name check scans: true checks the ServiceTag
        /// code, false checks the Models code.
        /// </summary>
        public bool ClientMode;
        public Error_Code_ModifyDbRepo UpdateRepositoryName(Guid repositoryId, String name)
        {
            using (RM15DatabaseEntities rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                #region Check Duplicate Name

                Repository existingRepository;
                if (ClientMode == true)
                {
                    // A null RepoCode counts as 0. Names are compared trimmed and upper-cased, so
                    // " Repo A" clashes with "repo a". The target repository itself is also
                    // matched, so renaming to its current name returns DUPLICATE_NAME.
                    existingRepository = rm15DatabaseEntities.Repositories.Where(repo => (int)AddRepositoryFrom.ServiceTag == (repo.RepoCode ?? 0)).FirstOrDefault(rep => rep.Name.Trim().ToUpper() == name.Trim().ToUpper());
                }
                else
                {
                    existingRepository = rm15DatabaseEntities.Repositories.Where(repo => (int)AddRepositoryFrom.Models == (repo.RepoCode ?? 0)).FirstOrDefault(rep => rep.Name.Trim().ToUpper() == name.Trim().ToUpper());
                }
                #endregion Check Duplicate Name

                // The clash check runs before the id lookup, so a clashing name returns
                // DUPLICATE_NAME even for an unknown id.
                if (existingRepository != null)
                {
                    return Error_Code_ModifyDbRepo.DUPLICATE_NAME;
                }

                var repository = rm15DatabaseEntities.Repositories.FirstOrDefault(rep => rep.Id == repositoryId);
                if (repository == null)
                {
                    return Error_Code_ModifyDbRepo.REPOSITORY_NOT_FOUND;
                }
                // The name is stored as given, without the trimming used in the comparison.
                repository.Name = name;
                rm15DatabaseEntities.SaveChanges();
                return Error_Code_ModifyDbRepo.SUCCESS;
            }
        }
        /// <summary>
        /// Runs no duplicate check and returns nothing, so an unknown id is silently ignored.
        /// </summary>
        public void UpdateRepositoryDescription(Guid repositoryId, String description)
        {
            using (RM15DatabaseEntities rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var repository = rm15DatabaseEntities.Repositories.FirstOrDefault(rep => rep.Id == repositoryId);
                if (repository == null)
                {
                    return;
                }
                repository.Description = description;
                rm15DatabaseEntities.SaveChanges();
            }
        }
    }
}
