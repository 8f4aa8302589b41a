/*
 * Converts language core models into the export structure listing an operating system's supported
 * languages. InputLanguages maps each model through MapCoreModel2Language and packs every result
 * into one OperatingSystemSupportedLanguages, which it returns as a single-element array. An empty
 * list still yields that one wrapper, holding an empty Language array.
 */
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    public class ExportLanguage
    {
        public OperatingSystemSupportedLanguages[] InputLanguages(List<LanguageCoreModel> languageCoreModels)
        {
            List<OperatingSystemSupportedLanguagesLanguage> supportedLanguageList = new List<OperatingSystemSupportedLanguagesLanguage>();

            foreach (var languageCoreModel in languageCoreModels)
            {
                supportedLanguageList.Add(MapCoreModel2Language(languageCoreModel));
            }

            OperatingSystemSupportedLanguages operatingSystemSupportedLanguages = new OperatingSystemSupportedLanguages()
            {
                Language = supportedLanguageList.ToArray()
            };

            return new OperatingSystemSupportedLanguages[] { operatingSystemSupportedLanguages };
        }

        /// <summary>
        /// Copies LangCode into lang and LanguageName into Value; no other fields are set.
        /// </summary>
        private OperatingSystemSupportedLanguagesLanguage MapCoreModel2Language(LanguageCoreModel languageCoreModel)
        {
            OperatingSystemSupportedLanguagesLanguage supportedLanguage = new OperatingSystemSupportedLanguagesLanguage()
            {
                lang = languageCoreModel.LangCode,
                Value = languageCoreModel.LanguageName
            };

            return supportedLanguage;
        }
    }
}
