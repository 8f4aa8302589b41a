/*
 * Builds the table row for one operating system from the core model and links it to a component
 * and to its languages. CreateOperatingSystem reuses a row with the same Id or fills the blank
 * operatingSystem field. It then passes operatingSystem.Id to a new CreateDbLanguage per matching
 * language, which deduplicates both the language row and the OS–language link.
 * CreateOperatingSystemComp adds the component link afterwards.
 */
using System.Linq;
using System.Collections.Generic;
using RMDataServiceLibrary.RMDataStructure;
using System;


namespace RMDataServiceLibrary.RMDatabase.Create
{
    public class CreateDbOperatingSystem
    {
        private readonly RepositoryCoreModel repositoryCoreModel;
        private readonly RepositoryTables repositoryTables;
        /// <summary>
        /// Blank until CreateOperatingSystem fills it or swaps it for the existing row; later steps
        /// read its Id.
        /// </summary>
        private OperatingSystem operatingSystem;

        public CreateDbOperatingSystem(RepositoryTables repositoryTables, RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryTables = repositoryTables;
            this.repositoryCoreModel = repositoryCoreModel;
            operatingSystem = new OperatingSystem();
        }

        public void CreateOperatingSystemComp(OperatingSystemCoreModel operatingSystemCoreModel, Guid componentId)
        {
            // Runs first so operatingSystem.Id is known before the link is checked; checking the
            // (component, OS) pair means repeat calls add at most one ComponentOperatingSystem
            // row.
            CreateOperatingSystem(operatingSystemCoreModel);

            // Check if the OperatingSystem - COmponent many-to-many table is already there, if not, add it
            if (!repositoryTables.ComponentOperatingSystem.Exists(cos => cos.Component_Id == componentId && cos.OperatingSystems_Id == operatingSystem.Id))
            {
                repositoryTables.ComponentOperatingSystem.Add(new ComponentOperatingSystem()
                {
                    Component_Id = componentId,
                    OperatingSystems_Id = operatingSystem.Id
                });
            }
        }

        public void CreateOperatingSystem(OperatingSystemCoreModel operatingSystemCoreModel)
        {
            // Need to check and make sure that the OperatingSystem does not already exist in the list of OperatingSystem table since there can only be one occurance of a OperatingSystem
            OperatingSystem sameOS = repositoryTables.OperatingSystems.FirstOrDefault(os => os.Id == operatingSystemCoreModel.Id);

            // A reused row keeps its attributes, yet its languages are still walked below, so new
            // language links can be added to an existing OS.
            if (sameOS != null)
            {
                operatingSystem = sameOS;
            }
            else
            {
                // Create and add the OperatingSystem
                CreateOperatingSystemAttr(operatingSystemCoreModel);

                // Add the OperatingSystem for saving
                repositoryTables.OperatingSystems.Add(operatingSystem);
            }

            IterateLanguages(operatingSystemCoreModel.Languages);
        }

        private void CreateOperatingSystemAttr(OperatingSystemCoreModel osCoreModel)
        {
            operatingSystem.Id = osCoreModel.Id;
            operatingSystem.Name = osCoreModel.OsName;
            operatingSystem.MajorVersion = osCoreModel.MajorVersion;
            operatingSystem.MinorVersion = osCoreModel.MinorVersion;
            operatingSystem.OsArch = osCoreModel.OsArchitecture;
            operatingSystem.OsCode = osCoreModel.OsCode;
            operatingSystem.OsVendor = osCoreModel.OsVendor;
            operatingSystem.SpMajorVersion = osCoreModel.SpMajorVersion;
            operatingSystem.SpMinorVersion = osCoreModel.SpMinorVersion;
        }

        private void IterateLanguages(List<Guid> languageCoreModelIds)
        {
            // Core-model languages whose Id is in the list are used; an id listed twice still
            // yields one pass, since the filter runs over the languages, not the ids.
            List<LanguageCoreModel> languages = repositoryCoreModel.Languages.Where(lang => languageCoreModelIds.Contains(lang.Id)).ToList();
            foreach (LanguageCoreModel language in languages)
            {
                var createDbLanguage = new CreateDbLanguage(repositoryTables);
                createDbLanguage.CreateLanguageOs(language, operatingSystem.Id);
            }
        }
    }
}
