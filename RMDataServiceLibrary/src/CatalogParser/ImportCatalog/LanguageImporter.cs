using System;
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.CatalogParser.Import;


namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    class LanguageImporter
    {
        private RepositoryTables repositoryTables;

        //Cache for OperatingSystemLanguage entities. Id will be OSId + LanguageId
        static Dictionary<string, OperatingSystemLanguage> oslDictionary;

        public LanguageImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
    
            if (oslDictionary == null) oslDictionary = new Dictionary<string, OperatingSystemLanguage>();
        }

        internal void ReadLanguages(OperatingSystemSupportedLanguagesLanguage[] osLanguages, Guid osId)
        {
            if (!ImporterUtilities.ArrayNullOrEmpty(osLanguages))
            {

                foreach (OperatingSystemSupportedLanguagesLanguage lang in osLanguages)
                {
                    // Check if this language code is already in the repository tables, add it if not
                    string langcode = lang.lang;
                    // Languages are matched by exact, case-sensitive code; the first name seen for
                    // a code is kept.
                    Language language = (from l in repositoryTables.Languages where l.LangCode == langcode select l).FirstOrDefault();

                    if (language == null)
                    {
                        language = new Language();
                        language.Id = Guid.NewGuid();
                        language.LangCode = langcode;
                        language.Name = lang.Value;
                        repositoryTables.Languages.Add(language);
                    }

                    // If there isn't an entry in our cache for the current operatingSystemId + languageId pair, add it
                    // so we can avoid duplicates.
                    if (!oslDictionary.ContainsKey(osId.ToString() + language.Id.ToString()))
                    {
                        OperatingSystemLanguage ol = new OperatingSystemLanguage();
                        ol.OperatingSystem_Id = osId;
                        ol.Languages_Id = language.Id;
                        repositoryTables.OperatingSystemLanguage.Add(ol);
                        oslDictionary.Add(ol.OperatingSystem_Id.ToString() + ol.Languages_Id.ToString(), ol);
                    }
                }
            }
        }
       
    }
}
