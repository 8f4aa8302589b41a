/*
 * Reads the languages linked to a repository's operating systems and maps each one to a
 * LanguageCoreModel. The operating system ids come from RMDatabaseCache, and the language join
 * runs against a database context that is open only for the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.RMDatabase.Read
{
    /// <summary>
    /// Reads language entities and maps them to core models.
    /// </summary>
    public class ReadDbLanguage
    {
        #region     Implemented Methods

        /// <summary>
        /// Reads the languages of the operating systems of a repository.
        /// </summary>
        public List<LanguageCoreModel> ReadAllLanguage(Guid repositoryId)
        {
            // The ids are loaded into a list first so the query can test membership with Contains;
            // a repository with no operating systems gives an empty list and so no languages.
            List<Guid> osIds = RMDatabaseCache.Instance.GetOperatingSystems(repositoryId).Select(os => os.Id).ToList();
            List<Language> languages;
            using (RM15DatabaseEntities context = DatabaseSetup.CreateContext())
            {
                languages = (from osLanguage in context.OperatingSystemLanguage
                             join language in context.Languages on osLanguage.Languages_Id equals language.Id
                             where osIds.Contains(osLanguage.OperatingSystem_Id)
                             select language).Distinct().ToList();
            }
            // Mapping happens after the context is disposed and works on the entities already
            // loaded.
            return languages.Select(MapDbLanguage2CoreModel).ToList();
        }

        private LanguageCoreModel MapDbLanguage2CoreModel(Language language)
        {
            var langMapped = new LanguageCoreModel
                                 {
                                     Id = language.Id,
                                     LangCode = language.LangCode,
                                     LanguageName = language.Name
                                 };
            return langMapped;
        }
        #endregion Implemented Methods
    }
}
