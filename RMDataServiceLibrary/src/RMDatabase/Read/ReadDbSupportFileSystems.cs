/*
 * Looks up supported brand and model systems and projects each row into a SystemCoreModel, copying
 * the table's ModelId into SystemId. Each method opens and disposes its own context and runs its
 * query inside it. Single lookups compare lower-cased text, so case never matters, and they return
 * the first match or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    public class ReadDbSupportFileSystems
    {
        #region Public Methods

        /// <summary>
        /// Both the brand and the model must match. For example, "ACME" and "X1" find a row holding
        /// "acme" and "x1". If several rows match, only the first is returned.
        /// </summary>
        public SystemCoreModel ReadSupportSystem(String brandName, String modelName)
        {
            using (RM15DatabaseEntities rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                // FirstOrDefault runs the query before the context is disposed at the end of the
                // using block. Returning the deferred query instead would fail once the context is
                // gone.
                var model = rm15DatabaseEntities.SupportFileSystems_Table.Where(sys => sys.BrandName.ToLower() == brandName.ToLower() && sys.ModelName.ToLower() == modelName.ToLower())
                    .Select(system => new SystemCoreModel()
                    {
                        Id = system.Id,
                        BrandKey = system.BrandKey,
                        BrandName = system.BrandName,
                        BrandPrefix = system.BrandPrefix,
                        ModelName = system.ModelName,
                        SystemId = system.ModelId
                    }).FirstOrDefault();
                return model;
            }
        }
        /// <summary>
        /// Matches the single SystemName column rather than combining brand and model, so the name
        /// must match that stored text exactly, apart from case.
        /// </summary>
        public SystemCoreModel ReadSupportSystem(String fullSystemName)
        {
            using (RM15DatabaseEntities rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                var model = rm15DatabaseEntities.SupportFileSystems_Table.Where(sys => sys.SystemName.ToLower() == fullSystemName.ToLower())
                    .Select(system => new SystemCoreModel()
                    {
                        Id = system.Id,
                        BrandKey = system.BrandKey,
                        BrandName = system.BrandName,
                        BrandPrefix = system.BrandPrefix,
                        ModelName = system.ModelName,
                        SystemId = system.ModelId
                    }).FirstOrDefault();
                return model;
            }
        }
        /// <summary>
        /// Reads every row without filtering or ordering. An empty table gives an empty list, not
        /// null.
        /// </summary>
        public List<SystemCoreModel> ReadAllSystems()
        {
            using (RM15DatabaseEntities rm15DatabaseEntities = DatabaseSetup.CreateContext())
            {
                // ToList pulls all rows into memory while the context is still open. The
                // projection matches the two lookups, so callers receive the same field mapping
                // from every method.
                var models = rm15DatabaseEntities.SupportFileSystems_Table.Select(system => new SystemCoreModel()
                    {
                        Id = system.Id,
                        BrandKey = system.BrandKey,
                        BrandName = system.BrandName,
                        BrandPrefix = system.BrandPrefix,
                        ModelName = system.ModelName,
                        SystemId = system.ModelId
                    }).ToList();
                return models;
            }
        }

        #endregion Public Methods
    }
}
