/*
 * Builds the export form of a component's supported operating systems. InputOperatingSystem turns
 * each OS core model into an OperatingSystem through GetOperatingSystems. That method maps the
 * scalar fields, then attaches, via ExportLanguage, the languages the repository model lists for
 * that OS. All operating systems end up in one ManifestSoftwareComponentSupportedOperatingSystems,
 * returned as a single-element array.
 */
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Export
{
    public class ExportOperatingSystem
    {
        public ManifestSoftwareComponentSupportedOperatingSystems[] InputOperatingSystem(List<OperatingSystemCoreModel> operatingSystemCoreModels, RepositoryCoreModel repositoryCoreModel)
        {
            List<OperatingSystem> supportedOperatingSystemsList = new List<OperatingSystem>();
            foreach (var operatingSystemCoreModel in operatingSystemCoreModels)
            {
                OperatingSystem supportedOperatingSystems = GetOperatingSystems(operatingSystemCoreModel, repositoryCoreModel);
                supportedOperatingSystemsList.Add(supportedOperatingSystems);
            }

            ManifestSoftwareComponentSupportedOperatingSystems manifestSoftwareComponentSupportedOperatingSystemList = new ManifestSoftwareComponentSupportedOperatingSystems()
            {
                OperatingSystem = supportedOperatingSystemsList.ToArray()
            };

            ManifestSoftwareComponentSupportedOperatingSystems[] manifestSoftwareComponentSupportedOperatingSystems = new ManifestSoftwareComponentSupportedOperatingSystems[] { manifestSoftwareComponentSupportedOperatingSystemList };

            return manifestSoftwareComponentSupportedOperatingSystems;
        }

        public OperatingSystem GetOperatingSystems(OperatingSystemCoreModel operatingSystemCoreModel, RepositoryCoreModel repositoryCoreModel)
        {
            OperatingSystem supportedOperatingSystem = MapCoreModel2OperatingSystem(operatingSystemCoreModel);

            //Add supported languages
            var supportedLanguagesForOS = repositoryCoreModel.Languages.Where(lang => operatingSystemCoreModel.Languages.Contains(lang.Id)).ToList();
            // Languages are chosen by matching repository language Ids against the OS's Languages
            // list, so they keep repository order: repository Ids 1, 2, 3 with an OS list of 3, 1
            // give languages 1 then 3. An Id that is absent from the repository produces no entry.
            ExportLanguage exportLanguage = new ExportLanguage();
            supportedOperatingSystem.SupportedLanguages = exportLanguage.InputLanguages(supportedLanguagesForOS);

            return supportedOperatingSystem;
        }
       
        /// <summary>
        /// Codes, vendor, architecture and version numbers are copied directly; only the OS name
        /// goes through ExporterUtilities.SetDisplay to become the Display value.
        /// SupportedLanguages is left for GetOperatingSystems to fill.
        /// </summary>
        internal OperatingSystem MapCoreModel2OperatingSystem(OperatingSystemCoreModel operatingSystemCoreModel)
        {
            OperatingSystem operatatingSystem = new OperatingSystem()
            {
                osCode = operatingSystemCoreModel.OsCode,
                osVendor = operatingSystemCoreModel.OsVendor,
                osArch = operatingSystemCoreModel.OsArchitecture,
                spMajorVersion = operatingSystemCoreModel.SpMajorVersion,
                spMinorVersion = operatingSystemCoreModel.SpMinorVersion,
                majorVersion = operatingSystemCoreModel.MajorVersion,
                minorVersion = operatingSystemCoreModel.MinorVersion,
                Display = ExporterUtilities.SetDisplay(operatingSystemCoreModel.OsName)
            };
            return operatatingSystem;
        }
    }
}
