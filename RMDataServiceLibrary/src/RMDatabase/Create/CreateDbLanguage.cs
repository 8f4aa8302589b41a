using System.Linq;
using RMDataServiceLibrary.RMDataStructure;
using System;

namespace RMDataServiceLibrary.RMDatabase.Create
{
    /// <summary>
    /// Builds Language rows and their operating system links, each added once per Id or per pair.
    /// </summary>
    public class CreateDbLanguage
    {
        private readonly RepositoryTables repositoryTables;
        private Language language;

        public CreateDbLanguage(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
            language = new Language();

        }

        public void CreateLanguageOs(LanguageCoreModel languageCoreModel, Guid osId)
        {
            // Must run first so language refers to the stored row whose Id goes into the link.
            CreateLanguage(languageCoreModel);
            // Make sure that the same Os - Language many-to-many link is not already there, if not, add it to the db
            if (!repositoryTables.OperatingSystemLanguage.Exists(oslang => oslang.Languages_Id == language.Id && oslang.OperatingSystem_Id == osId))
            {
                // The link row is added only when no row exists for this language and operating
                // system pair.
                repositoryTables.OperatingSystemLanguage.Add(new OperatingSystemLanguage()
                {
                    Languages_Id = language.Id,
                    OperatingSystem_Id = osId
                });
            }
        }

        public void CreateLanguage(LanguageCoreModel languageCoreModel)
        {
            // Need to check and make sure that the language does not already exist in the list of languages table since there can only be one occurance of a language
            Language sameUpdt = repositoryTables.Languages.FirstOrDefault(lang => lang.Id == languageCoreModel.Id);

            if (sameUpdt != null)
            {             
                language = sameUpdt;
                // A reused language keeps its stored attributes; the values in this model are not
                // applied.
                return;
            }
            
            language = new Language();
            CreateLanguageAttr(languageCoreModel);

            // Add the language for saving
            repositoryTables.Languages.Add(language);
        }

        private void CreateLanguageAttr(LanguageCoreModel languageCoreModel)
        {
            language.Id = languageCoreModel.Id;
            language.LangCode = languageCoreModel.LangCode;
            language.Name = languageCoreModel.LanguageName;
        }


    }
}
