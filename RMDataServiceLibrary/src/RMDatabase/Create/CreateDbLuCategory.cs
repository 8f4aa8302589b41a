using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
using System;

namespace RMDataServiceLibrary.RMDatabase.Create
{
    /// <summary>
    /// Builds LuCategory rows, adding one per Id and returning that Id.
    /// </summary>
    public class CreateDbLuCategory
    {
        private readonly RepositoryTables repositoryTables;
        private LuCategory luCategory;

        public CreateDbLuCategory(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
            luCategory = new LuCategory();
        }

        /// <summary>
        /// A null model throws on Id access, so callers must pass an existing model.
        /// </summary>
        public Guid CreateLuCategory(LuCategoryCoreModel luCategoryCoreModel)
        {
            // Need to check and make sure that the luCategory does not already exist in the list of luCategories table since there can only be one occurance of a luCategory
            LuCategory sameLuCategory = repositoryTables.LuCategories.FirstOrDefault(luc => luc.Id == luCategoryCoreModel.Id);

            if (sameLuCategory != null)
            {
                // The stored row is kept, so its Code and Name win over this model.
                luCategory = sameLuCategory;
            }
            else
            {
                luCategory = new LuCategory();
                CreateLuCategoryAttr(luCategoryCoreModel);
                // Add the luCategory for saving
                repositoryTables.LuCategories.Add(luCategory);
            }

            return luCategory.Id;
        }

        private void CreateLuCategoryAttr(LuCategoryCoreModel luCategoryCoreModel)
        {
            luCategory.Id = luCategoryCoreModel.Id;
            luCategory.Code = luCategoryCoreModel.Code;
            luCategory.Name = luCategoryCoreModel.Name;
        }

    }
}
