/*
 * Maps a manifest operating system's supported-language entries onto the language list of a shared
 * RepositoryCoreModel. An entry whose LangCode is already there is reused; otherwise a new entry
 * with a fresh Guid is added. One Id is returned per input entry, in input order, for the caller
 * to attach to its owner model.
 */
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    public class ImportLanguage
    {
        private readonly RepositoryCoreModel repositoryCoreModel;

        public ImportLanguage(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

        //Returns Id of LanguageCoreModel
        internal List<System.Guid> ReadLanguages(OperatingSystemSupportedLanguagesLanguage[] osLanguages)
        {
            var languageIds = new List<System.Guid>(); //Do not need to use Hashset as Manifest has unique entries

            if (!ImporterUtilities.ArrayNullOrEmpty(osLanguages))
            {
                foreach (var osLanguage in osLanguages)
                {
                    var languageCoreModel = new LanguageCoreModel();
                    // Copies the loop variable so the lambda captures a per-iteration local.
                    var osLanguage1 = osLanguage;
                    var language =
                        repositoryCoreModel.Languages.Where(lang => lang.LangCode == osLanguage1.lang).FirstOrDefault();
                    // Matching uses LangCode alone, so an existing entry keeps its first
                    // LanguageName even if this entry's Value differs.
                    if (language == null)
                    {
                        languageCoreModel.Id = System.Guid.NewGuid();
                        languageCoreModel.LangCode = osLanguage.lang;
                        languageCoreModel.LanguageName = osLanguage.Value;
                        repositoryCoreModel.Languages.Add(languageCoreModel);
                        // Two input entries with the same lang code return the same Id twice,
                        // because the first one is added before the second is looked up.
                        languageIds.Add(languageCoreModel.Id);
                    }
                    else
                    {
                        languageIds.Add(language.Id);
                    }
                }
            }
            return languageIds;
        }
    }
}
