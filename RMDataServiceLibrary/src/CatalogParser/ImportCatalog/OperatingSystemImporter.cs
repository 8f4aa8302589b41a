/*
 * Adds one OperatingSystem row per manifest entry, each with a fresh Id, plus a
 * ComponentOperatingSystem row that links it to the component, and passes the new OS Id to
 * LanguageImporter for its languages.
 */
using System;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.CatalogParser.Import;

namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    class OperatingSystemImporter
    {
        private RepositoryTables repositoryTables;

        public OperatingSystemImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }

        internal void ReadOperatingSystems(OperatingSystem[] operatingSystems, Guid componentId)
        {
            if (!ImporterUtilities.ArrayNullOrEmpty(operatingSystems))
            {
                // Every entry creates a new row, even when an identical OS was imported for
                // another component.
                foreach (OperatingSystem operatingSystem in operatingSystems) 
                {
                    RMDatabase.OperatingSystem os = new RMDatabase.OperatingSystem();
                    os.Id = Guid.NewGuid();
                    os.MajorVersion = operatingSystem.majorVersion;
                    os.MinorVersion = operatingSystem.minorVersion;
                    // The name comes from the first Display and stays unset when there is none.
                    if (!ImporterUtilities.ArrayNullOrEmpty(operatingSystem.Display))
                    {
                        os.Name = operatingSystem.Display[0].Value;
                    }
                    os.OsArch = operatingSystem.osArch;
                    os.OsCode = operatingSystem.osCode;
                    os.OsVendor = operatingSystem.osVendor;
                    os.SpMajorVersion = operatingSystem.spMajorVersion;
                    os.SpMinorVersion = operatingSystem.spMinorVersion;

                    // Only the first SupportedLanguages entry is read, and only when it lists at
                    // least one Language.
                    if (!ImporterUtilities.ArrayNullOrEmpty(operatingSystem.SupportedLanguages) &&
                        !ImporterUtilities.ArrayNullOrEmpty(operatingSystem.SupportedLanguages[0].Language))
                    {
                        LanguageImporter langImporter = new LanguageImporter(repositoryTables);
                        langImporter.ReadLanguages(operatingSystem.SupportedLanguages[0].Language, os.Id);
                    }

                    // The link row carries the component Id and the new OS Id; both rows are added
                    // only after the languages have been read.
                    ComponentOperatingSystem cos = new ComponentOperatingSystem();
                    cos.Component_Id = componentId;
                    cos.OperatingSystems_Id = os.Id;
                    
                    repositoryTables.OperatingSystems.Add(os);
                    repositoryTables.ComponentOperatingSystem.Add(cos);
                }
            }
        }       
      
    }
}
