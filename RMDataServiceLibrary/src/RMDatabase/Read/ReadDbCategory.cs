/*
 * Reads categories from the database and maps each one to a CategoryCoreModel that holds only its
 * Id, Name and Code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity;
using RMDataServiceLibrary;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public class ReadDbCategory
    {
       
        /// <summary>
        /// Collects the categories referenced by the repository's components and by its bundles
        /// through two joins in one context. Each join yields one category per referencing row, so
        /// the combined list goes through Distinct in memory before mapping.
        /// </summary>
        public List<CategoryCoreModel> ReadAllCategories(Guid repositoryId)
        {
            List<Category> dbCategories = new List<Category>();
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                List<Category> cats = context.Components.Where(comp=> comp.Repository_Id == repositoryId)
                    .Join(context.Categories, comp=> comp.Category_Id, ctype => ctype.Id,
                        (comp,ctype) =>ctype)
                    .ToList();
                dbCategories.AddRange(cats);

                List<Category> bcats = context.Bundles.Where(bun => bun.Repository_Id == repositoryId)
                    .Join(context.Categories, comp => comp.Category_Id, ctype => ctype.Id,
                        (comp, ctype) => ctype)
                    .ToList(); 
                dbCategories.AddRange(bcats);
            }
            return dbCategories.Distinct().Select(cat => MapDbCategory2CoreModel(cat)).ToList();
        }

        /// <summary>
        /// Returns null when no category has the id. Mapping after the context is disposed works
        /// because only scalar properties are copied.
        /// </summary>
        public CategoryCoreModel ReadSingleCategory(Guid categoryId)
        {
            CategoryCoreModel coreModel = null;
            Category dbCat = null;
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                dbCat = context.Categories.FirstOrDefault(cat => cat.Id == categoryId);
            }
           
            if (dbCat != null) coreModel = MapDbCategory2CoreModel(dbCat);
            return coreModel;
        }

        private CategoryCoreModel MapDbCategory2CoreModel(Category category)
        {
            CategoryCoreModel m = new CategoryCoreModel()
            {
                Id = category.Id,
                Name = category.Name,
                Code = category.Code
            };

            return m;
        }
    }
}
