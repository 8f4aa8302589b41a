/*
 * Adds a category to the repository tables unless one with the same id is already there, and
 * returns that id either way. The category object lives in a field between calls, so the instance
 * made in the constructor is the one filled for the first new category.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using RMDataServiceLibrary.RMDataStructure;
using System.Linq; 

namespace RMDataServiceLibrary.RMDatabase.Create
{
    public class CreateDbCategory
    {
        private readonly RepositoryTables repositoryTables;
        /// <summary>
        /// Starts as a fresh Category. After each call it holds whichever category the last
        /// CreateCategory call returned, whether that category was found or newly added.
        /// </summary>
        private Category category;    

        #region Constructor

        public CreateDbCategory(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
            category = new Category();
        }

        #endregion

        public Guid CreateCategory(CategoryCoreModel categoryCoreModel)
        {

            Category existingCategory = repositoryTables.Categories.FirstOrDefault(cat => cat.Id == categoryCoreModel.Id);
            if (existingCategory != null)
            {
                category = existingCategory;
            }
            else
            {
                CreateCategoryAttr(categoryCoreModel);
                repositoryTables.Categories.Add(category);
            }

            return category.Id;
        }

        private void CreateCategoryAttr(CategoryCoreModel categoryCoreModel)
        {
             // These writes go into the instance held in the field. That instance is then added to
             // the tables as it is.
             category.Id = categoryCoreModel.Id;
             category.Code = categoryCoreModel.Code;
             category.Name = categoryCoreModel.Name;
        }
    }
}
