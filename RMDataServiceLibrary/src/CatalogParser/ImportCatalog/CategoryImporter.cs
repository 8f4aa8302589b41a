/*
 * Resolves a manifest's category arrays to the Ids of Category or LuCategory rows held in
 * RepositoryTables, creating a row the first time a code is seen. Both GetCatalog overloads read
 * only the first array entry and its first Display value. They look up an existing row by Code
 * alone and add a new row with a fresh Guid when none matches.
 */
using System;
using System.Linq;
using RMDataServiceLibrary.RMDatabase;


namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    class CategoryImporter
    {
        private readonly RepositoryTables repositoryTables;

        public CategoryImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }

        internal Guid GetCatalog(Category[] categories)
        {
            string categoryName = "";
            string categoryCode = "";
            // Code and name are read only when the first entry has a Display value. Otherwise both
            // stay empty and the lookup runs on the empty code, so every such category maps to one
            // shared row.
            if (categories != null && categories.Length > 0 &&  null != categories[0].Display && categories[0].Display.Length > 0)
            {
                categoryCode = categories[0].value;
                categoryName = string.IsNullOrEmpty(categories[0].Display[0].Value) ? string.Empty : categories[0].Display[0].Value; 
             }
            var category = repositoryTables.Categories.FirstOrDefault(cat => cat.Code == categoryCode);
            if (category != null)
            {
                return category.Id;
            }

            var catalog = new RMDatabase.Category();
            catalog.Id = Guid.NewGuid();
            catalog.Name = categoryName;
            catalog.Code = categoryCode;
           repositoryTables.Categories.Add(catalog);
            return catalog.Id;
        }

        internal Guid GetCatalog(ManifestSoftwareComponentLUCategory[] lucategories)
        {
            string categoryName = "";
            string categoryCode = "";
            if (lucategories != null && lucategories.Length > 0 && null != lucategories[0].Display && lucategories[0].Display.Length > 0)
            {
                categoryCode = lucategories[0].value;
                // Unlike the other overload, a null Display value is stored as null rather than
                // converted to an empty string.
                categoryName = lucategories[0].Display[0].Value;
            }

            var category = repositoryTables.LuCategories.FirstOrDefault(cat => cat.Code == categoryCode);
            if (category != null)
            {
                return category.Id;
            }

            var catalog = new LuCategory();
            catalog.Id = Guid.NewGuid();
            catalog.Name = categoryName;
            catalog.Code = categoryCode;
	        repositoryTables.LuCategories.Add(catalog);
	        return catalog.Id;
        }
    }
}
