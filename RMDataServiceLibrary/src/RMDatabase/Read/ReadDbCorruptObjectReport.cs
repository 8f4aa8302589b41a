#region NameSpaces to use
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
#endregion

namespace RMDataServiceLibrary.RMDatabase.Read
{
    /// <summary>
    /// Builds a plain text warning about platforms that appear more than once as supported
    /// platforms of the same update file in a repository.
    /// </summary>
    public class ReadDbCorruptObjectReport
    {
        #region Methods
        /// <summary>
        /// Get a text report on the corrupt objects of a repository
        /// </summary>
        /// <returns></returns>
        public string ReadErrorReport(Guid repositoryId)
        {
            List<CorruptObject> corruptSet;
            using (var ctx = DatabaseSetup.CreateContext())
            {
                // The list is materialized before the context is disposed, because the report is
                // built afterwards from memory.
                corruptSet = ctx.CorruptObjectSet.Where(cor => cor.Repository_Id == repositoryId).ToList();
            }

            // Returns an empty string when no duplicate platforms are found.
            return GetPlatformErrorReport(corruptSet, repositoryId);
        }

        /// <summary>
        /// Gets the parent component name
        /// </summary>
        /// <param name="componentId"></param>
        /// <param name="repositoryId"></param>
        /// <returns></returns>
        private string GetParentComponentName(Guid componentId, Guid repositoryId)
        {
            string errorFileName = string.Empty;
            // Returns an empty string when the component is not found in the repository.
            var component = DataServiceApi.Instance.GetComponent(repositoryId, componentId);
            if (component != null)
            {
                errorFileName = component.FileName;
            }

            return errorFileName;
        }

        /// <summary>
        /// Get the error report that need to be logged
        /// </summary>
        /// <param name="corruptSet">The corrupt objects found for the repository</param>
        /// <param name="repositoryId">The repository to report on</param>
        /// <returns></returns>
        private string GetPlatformErrorReport(List<CorruptObject> corruptSet, Guid repositoryId)
        {
            // Get all the platforms for the repository
            var systems = RMDatabaseCache.Instance.GetSystems(repositoryId);
            var components = DataServiceApi.Instance.GetComponents(repositoryId);

            // Only corrupt entries that tie a System to a parent Component of this repository are
            // reported; other object types are ignored.
            var corruptPlatforms = corruptSet.Where(cor => cor.ObjectType == @"System" && cor.ParentType == "Component" && cor.Repository_Id == repositoryId);

            // Get a list of platforms that were found multiple times in the same component
            var duplicatePlatformsByComponent = corruptPlatforms.Join(components, 
                corruptObject => corruptObject.ParentId,
                componentApiData => (Guid?)componentApiData.Id, (corruptObject, componentApiData) => new { corruptObject, componentApiData }).Join(systems, a => a.corruptObject.ObjectId, system => (Guid?)system.Id, (a, system) => new { a, system }).GroupBy(a => string.Format(@"{0} {1}", a.system.BrandName, a.system.ModelName), a => a.a.componentApiData.FileName).Select(corruptGrouping => corruptGrouping);

            // At this point we have found any platforms that are listed more than once in the archive.
            var errorLog = new StringBuilder();
            // Each query result is enumerated again here and in the loop below, so the joins and
            // grouping run twice.
            if (duplicatePlatformsByComponent.Count() > 0)
            {
                errorLog.AppendLine(@"WARNING: The following platforms were listed multiple times as a supported platform for the update files that are listed.");
                errorLog.AppendLine(@" ");
                foreach (var corruptGrouping in duplicatePlatformsByComponent)
                {
                    // The group key is the brand and model separated by a space, e.g. "Brand
                    // Model", so two systems with the same brand and model share one heading.
                    errorLog.AppendLine(string.Format(@"{0} was listed multiple times for:", corruptGrouping.Key));
                    foreach (var fileName in corruptGrouping)
                    {
                        // A file name appears once per matching corrupt entry, so the same name
                        // can repeat under one platform.
                        errorLog.AppendLine(string.Format("\t{0}", fileName));
                    }
                }
            }

            return errorLog.ToString();
        }
        #endregion
    }
}
