/*
 * Resolves a manifest category or LU category to a Guid in the shared repository model, reusing an
 * existing entry with the same code or adding a new one. Both overloads read only the first array
 * entry and fall back to an empty code and name.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    internal class ImportCategory
    {
        private RepositoryCoreModel repositoryCoreModel;

        internal ImportCategory(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

        /// <summary>
        /// Code and name are read only when the first category has a Display entry; otherwise both
        /// stay empty, and the lookup finds or creates the single empty-code category. A matching
        /// code returns the existing id even when the stored name differs.
        /// </summary>
        internal Guid GetCatalog(Category[] categories)
        {
            var categoryName = "";
            var code="";
            if (!ImporterUtilities.ArrayNullOrEmpty(categories) && !ImporterUtilities.ArrayNullOrEmpty(categories[0].Display))
            {
                code = categories[0].value;
                categoryName = categories[0].Display[0].Value;
            }

            var existingCategory = repositoryCoreModel.Categories.FirstOrDefault(cat => cat.Code == code);
            if (existingCategory == null)
            {
                var catCore = new CategoryCoreModel();
                catCore.Id = Guid.NewGuid();
                catCore.Name = categoryName;
                catCore.Code = code;
                repositoryCoreModel.Categories.Add(catCore);
                return catCore.Id;
            }
            else
            {
                return existingCategory.Id;
            }
        }

       
        /// <summary>
        /// Works like the overload above but uses LuCategories and LuCategoryCoreModel.
        /// </summary>
        internal Guid GetCatalog(ManifestSoftwareComponentLUCategory[] lucategories)
        {
            var categoryName = "";
            var code = "";
            if (!ImporterUtilities.ArrayNullOrEmpty(lucategories) && !ImporterUtilities.ArrayNullOrEmpty(lucategories[0].Display))
            {
                code = lucategories[0].value;
                categoryName = lucategories[0].Display[0].Value;
            }

            var existingCategory = repositoryCoreModel.LuCategories.FirstOrDefault(cat => cat.Code == code);
            if (existingCategory == null)
            {
                var catCore = new LuCategoryCoreModel();
                catCore.Id = Guid.NewGuid();
                // A category displayed as NONE is stored with an empty name and code. The lookup
                // above uses the manifest code, so a later NONE category with a non-empty code
                // does not match that stored entry and adds another one.
                if (categoryName == "NONE")
                {
                    catCore.Name = string.Empty;
                    catCore.Code = string.Empty;
                }
                else 
                {
                    catCore.Name = categoryName; 
                    catCore.Code = code; 
                }
                repositoryCoreModel.LuCategories.Add(catCore);
                return catCore.Id;
            }
            else
            {
                return existingCategory.Id;
            }
        }
    }
}
