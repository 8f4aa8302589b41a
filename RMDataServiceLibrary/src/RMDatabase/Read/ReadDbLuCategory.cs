/*
 * Reads lookup categories from the database and maps them to LuCategoryCoreModel, either all
 * categories used by a repository's components or a single category by id. Each call opens its own
 * context, loads the entities, disposes the context and then maps in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
namespace RMDataServiceLibrary.RMDatabase.Read
{
    public class ReadDbLuCategory
    {
        #region    Implemented Methods

        /// <summary>
        /// Gets the all Categories.
        /// </summary>
        /// <param name="repositoryId"></param>
        /// <returns></returns>
        public List<LuCategoryCoreModel> ReadAllLuCategories(Guid repositoryId)
        {
            List<LuCategory> result;
            using (var entityObject = DatabaseSetup.CreateContext())
            {
                var comps = entityObject.Components.Where(comp => comp.Repository_Id == repositoryId);
                var luCategories = entityObject.LuCategories;
                // The join yields one category per matching component, so a category shared by
                // several components appears once for each of them.
                var luCategoryList = comps.Join(luCategories, comp => comp.LuCategory_Id, ctype => ctype.Id,
                    (comp, ctype) => ctype);
                result = luCategoryList.ToList();
            }

            // Distinct runs in memory after ToList, using the entity objects' equality, before
            // each category is mapped.
            var output = result.Distinct().Select(cat => MapDbLuCategory2CoreModel(cat)).ToList();
            return output;
        }
        /// <summary>
        /// Gets the Category By Id.
        /// </summary>
        /// <param name="lucategoryId"></param>
        /// <returns></returns>
        public LuCategoryCoreModel ReadSingleLuCategory(Guid lucategoryId)
        {
            LuCategoryCoreModel luCategoryObj = null;
            LuCategory luCatInst;
            using (var entityObject = DatabaseSetup.CreateContext())
            {
                // FirstOrDefault returns null when no category has this id.
                luCatInst = entityObject.LuCategories.FirstOrDefault(lucat => lucat.Id == lucategoryId);
            }

            // A missing category is returned as null, not as an empty model.
            if (luCatInst != null)
            {
                luCategoryObj = MapDbLuCategory2CoreModel(luCatInst);
            }

            return luCategoryObj;
        }

        private LuCategoryCoreModel MapDbLuCategory2CoreModel(LuCategory lucategory)
        {
            var luCategoryMapped = new LuCategoryCoreModel
                                       {
                                           Id = lucategory.Id,
                                           Name = lucategory.Name,
                                           Code = lucategory.Code
                                       };
            return luCategoryMapped;
        }

        #endregion Implemented Methods
    }
}
