/*
 * Converts manifest OperatingSystem elements into OperatingSystemCoreModel entries in the shared
 * repository and returns one Id per element, in order. Each element gets its version, service
 * pack, architecture, code and vendor fields copied, and a name taken from its first Display. Its
 * language Ids come from ImportLanguage, working against the same repository. The built model is
 * then looked up in OperatingSystems: it is either added, or the Id of the entry returned by the
 * lookup is used instead.
 */
using System.Collections.Generic;
using System.Linq;
using RMDataServiceLibrary.RMDataStructure;

namespace RMDataServiceLibrary.CatalogParser.Import
{
    public class ImportOperatingSystem
    {
        private readonly RepositoryCoreModel repositoryCoreModel;

        public ImportOperatingSystem(RepositoryCoreModel repositoryCoreModel)
        {
            this.repositoryCoreModel = repositoryCoreModel;
        }

        //Returns OS id List
        internal List<System.Guid> ReadOperatingSystems(OperatingSystem[] operatingSystems)
        {
            var osCoreModelIds = new List<System.Guid>(); //Do not need to use Hashset as Manifest has unique entries
            if (!ImporterUtilities.ArrayNullOrEmpty(operatingSystems))
            {
                foreach (var operatingSystem in operatingSystems)
                {
                    var osCoreModel = new OperatingSystemCoreModel();
                    osCoreModel.Id = System.Guid.NewGuid();
                    osCoreModel.MajorVersion = operatingSystem.majorVersion;
                    osCoreModel.MinorVersion = operatingSystem.minorVersion;
                    osCoreModel.OsArchitecture = operatingSystem.osArch;
                    osCoreModel.OsCode = operatingSystem.osCode;
                    osCoreModel.OsVendor = operatingSystem.osVendor;
                    osCoreModel.SpMajorVersion = operatingSystem.spMajorVersion;
                    osCoreModel.SpMinorVersion = operatingSystem.spMinorVersion;

                    if (!ImporterUtilities.ArrayNullOrEmpty(operatingSystem.Display))
                    {
                        // Only the first Display is read; without one, OsName stays unset.
                        osCoreModel.OsName = operatingSystem.Display[0].Value;
                    }

                    // Both the SupportedLanguages array and its first element's Language array are
                    // checked before indexing; later SupportedLanguages elements are ignored.
                    if (!ImporterUtilities.ArrayNullOrEmpty(operatingSystem.SupportedLanguages) &&
                        !ImporterUtilities.ArrayNullOrEmpty(operatingSystem.SupportedLanguages[0].Language))
                    {
                        // Languages are imported before the lookup below, so new languages reach
                        // the repository even when this OS resolves to an existing entry.
                        var importLanguage = new ImportLanguage(repositoryCoreModel);
                        osCoreModel.Languages.AddRange(
                            importLanguage.ReadLanguages(operatingSystem.SupportedLanguages[0].Language));
                    }

                    var osoreModel = repositoryCoreModel.OperatingSystems.Where(os => os == osCoreModel).FirstOrDefault();

                    if (osoreModel == null)
                    {
                        repositoryCoreModel.OperatingSystems.Add(osCoreModel);
                        osCoreModelIds.Add(osCoreModel.Id);
                    }
                    else
                    {
                        // The freshly built model and its new Guid are discarded here; only the
                        // existing entry's Id is returned.
                        osCoreModelIds.Add(osoreModel.Id);
                    }
                }
            }
            return osCoreModelIds;
        }
    }
}
