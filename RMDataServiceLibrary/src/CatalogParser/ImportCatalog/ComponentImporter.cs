/*
 * Turns manifest entries for software and inventory components into database rows, adding every
 * row to one shared RepositoryTables. ReadComponent fills in the component's own fields. It then
 * hands the new component Id to helper importers for its large text, component type, categories,
 * devices, systems and operating systems, and each helper adds its own linked rows. Both overloads
 * end with ReadUpdateFile, which adds an UpdateFile for the component's MD5 hash unless
 * ExistUpdateFiles already holds one with that hash. A date that fails a plain parse is tried
 * again with its time part cut off.
 */
using System;
using System.Linq;
using System.IO;
using RMDataServiceLibrary.RMDatabase;
using RMDataServiceLibrary.CatalogParser.Import;
using RMDataServiceLibrary.DataServiceAPI;
using RollingLog;

namespace RMDataServiceLibrary.CatalogParser.ImportCatalog
{
    /// <summary>
    /// This class finds and populates entities for a component.
    /// </summary>
    public class ComponentImporter
    {
        /// <summary>
        /// Passed to every helper importer created here, so all rows from one import go into the
        /// same tables.
        /// </summary>
        private RepositoryTables repositoryTables;

        public ComponentImporter(RepositoryTables repositoryTables)
        {
            this.repositoryTables = repositoryTables;
        }

        /// <summary>
        /// Builds a Component and adds its child rows to the tables; the component itself is only
        /// returned and not added here, so the caller must store it.
        /// </summary>
        public Component ReadComponent(ManifestSoftwareComponent manifestComponent, Guid repositoryId)
        {
            Component component = new Component();
            // The Id is made first because the large text, devices, systems and operating systems
            // below use it as their parent key.
            component.Id = Guid.NewGuid();
            component.CreationDate = ConvertToDateTime(manifestComponent.dateTime);
            component.TorritixVersion = manifestComponent.torritixVersion;
            component.Description = ImporterUtilities.GetDescription(manifestComponent.Description);
            component.HashMD5 = manifestComponent.hashMD5;
            
            /// Important Info may have very long text and should be stored in Large Text Table
            component.ImportantInfo = ImporterUtilities.GetImportantInfo(manifestComponent.ImportantInfo);
            // Only the first ImportantInfo's first Display becomes a LargeText row; when there is
            // none, null comes back and nothing is added.
            LargeText largeText = ReadLargeText(manifestComponent.ImportantInfo,component.Id);
            if (largeText != null)
            {
                repositoryTables.LargeTextSet.Add(largeText);
            }

            component.Name = ImporterUtilities.GetName(manifestComponent.Name);
            component.PackageId = manifestComponent.packageID;
            component.PackageType = manifestComponent.packageType;
            component.Path = manifestComponent.path;
            component.ReleaseDate = ConvertToDateTime(manifestComponent.releaseDate);
            component.ReleaseId = manifestComponent.releaseID;
            component.VendorVersion = manifestComponent.vendorVersion;
            component.Repository_Id = repositoryId;

            // A missing or empty type array leaves ComponentType_Id unset; otherwise an existing
            // type with the same code is reused.
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.ComponentType))
            {
                ComponentTypeImporter imp = new ComponentTypeImporter(repositoryTables);
                component.ComponentType_Id = imp.GetComponentType(manifestComponent.ComponentType);
            }

            // One CategoryImporter serves both the main category and the LU category.
            CategoryImporter catImp = new CategoryImporter(repositoryTables);

            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.Category))
            {
                component.Category_Id = catImp.GetCatalog(manifestComponent.Category);
            }
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.LUCategory))
            {
                component.LuCategory_Id = catImp.GetCatalog(manifestComponent.LUCategory);
            }

            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.SupportedDevices))
            {
                DeviceImporter driverSystemImporter = new DeviceImporter(repositoryTables);
                driverSystemImporter.ReadDevices(manifestComponent.SupportedDevices, component.Id);
            }
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.SupportedSystems))
            {
                SystemImporter systemImporter = new SystemImporter(repositoryTables);
                systemImporter.ReadSystem(manifestComponent.SupportedSystems, component.Id);
            }
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.SupportedOperatingSystems))
            {
                OperatingSystemImporter osImporter = new OperatingSystemImporter(repositoryTables);
                // Only the first SupportedOperatingSystems entry is read, and only when it holds
                // at least one OperatingSystem.
                if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.SupportedOperatingSystems[0].OperatingSystem)) {
                    osImporter.ReadOperatingSystems(manifestComponent.SupportedOperatingSystems[0].OperatingSystem, component.Id);
                }
            }

            // determine and set criticality             
            if (!ImporterUtilities.ArrayNullOrEmpty(manifestComponent.Criticality))
            {
                // Only the first Criticality entry counts: 1 maps to Recommended, 2 to Urgent and
                // 3 to Optional, and any other value leaves Criticality unset.
                string criticalityValue = manifestComponent.Criticality[0].value;

                if ( criticalityValue == "1" )
                {
                    component.Criticality = "Recommended";
                }
                if (criticalityValue == "2")
                {
                    component.Criticality = "Urgent";
                }

                if (criticalityValue == "3")
                {
                    component.Criticality = "Optional";
                }
            }

         
            

            // Runs last so that HashMD5 and Path are already set, because the UpdateFile is
            // matched on the hash and copies the path.
            ReadUpdateFile(component);
            
            return component;
        }

        /// <summary>
        /// Returns null when there is no ImportantInfo or its first entry has no Display, so the
        /// caller adds a row only when there is text.
        /// </summary>
        private LargeText ReadLargeText(ImportantInfo[] importantInfos, Guid componentId)
        {
            LargeText largeText = null;
            if (!ImporterUtilities.ArrayNullOrEmpty(importantInfos) && !ImporterUtilities.ArrayNullOrEmpty(importantInfos[0].Display))
            {
                largeText = new LargeText();
                largeText.Id = Guid.NewGuid();
                // Takes only the first Display value; it may be null, which the length check below
                // lets through.
                string largeTextField = importantInfos[0].Display[0].Value;
                //6000 is the maximum value
                if (largeTextField != null && largeTextField.Length > 6000)
                {
                    RollingTrace.TraceWarning("Truncating important info text to less than 6000 characters.");
                    // Keeps the first 6000 characters, so a 6500-character text is stored as 6000
                    // characters and a warning is logged.
                    largeTextField = largeTextField.Substring(0, 6000);
                }
                largeText.LargeTextField = largeTextField;
                largeText.Parent_Id = componentId;
            }
            return largeText;

        }

        /// <summary>
        /// Copies the manifest fields straight across, taking ReleaseDate from the manifest's
        /// dateTime, runs no child importers, then adds the UpdateFile the same way as the software
        /// overload.
        /// </summary>
        public InventoryComponent ReadComponent(ManifestInventoryComponent manifestComponent, Guid repositoryId)
        {
            InventoryComponent component = new InventoryComponent();
            component.Id = Guid.NewGuid();
            component.ReleaseDate = ConvertToDateTime(manifestComponent.dateTime);
            component.ReleaseId = manifestComponent.releaseID;
            component.VendorVersion = manifestComponent.vendorVersion;
            component.OsCode = manifestComponent.osCode;
            component.TorritixVersion = manifestComponent.torritixVersion;
            component.HashMD5 = manifestComponent.hashMD5;
            component.Path = manifestComponent.path;
            component.Repository_Id = repositoryId;

            ReadUpdateFile(component);
            return component;
        }

        /// <summary>
        /// Tries a plain DateTime.TryParse first. If that fails and the text has a T of either case
        /// after its first character, the part before the T is parsed alone, which gives that date
        /// at midnight. Otherwise the exception stops the import.
        /// </summary>
        private static DateTime ConvertToDateTime(string strDateTime)
        {
            DateTime dt;

            // First try to parse given time.
            if (DateTime.TryParse(strDateTime, out dt))
                return dt;

            // Now, try to extract date time while removing time zone info.
            RollingTrace.TraceWarning("Unsupported date time format in package/catalog. Trying to change to compatible format");
            // Upper-casing lets a lowercase t mark the split too; a T at index 0 gives locOfT 0,
            // which the check below turns down.
            int locOfT = strDateTime.ToUpper().IndexOf('T');
            if (locOfT > 0 && DateTime.TryParse(strDateTime.Substring(0,locOfT), out dt))
                return dt;


            RollingTrace.TraceError("Error reading package/catalog: Unsupported DateTime format found.");
            // Ideally, we do not reach here.
            throw new Exception("Error reading package/catalog: Unsupported DateTime format");
        }

        /// <summary>
        /// Populates Update File Object
        /// Since the HashMD5 is a good key, we check if a matching entry already exists in the Repository Tables
        /// before adding a new one.
        /// </summary>
        /// <param name="component"></param>
        private void ReadUpdateFile(Component component)
        {
            // Hashes are compared ignoring case, so an uppercase and a lowercase spelling of the
            // same MD5 match the same existing file.
            UpdateFile updateFile = (from f in repositoryTables.ExistUpdateFiles where String.Compare(f.MD5Hash, component.HashMD5, StringComparison.InvariantCultureIgnoreCase) == 0 select f).FirstOrDefault();
            
            // When a match already exists, nothing is added.
            if (updateFile == null)
            {
                // A new file starts with an empty ActualLocation and the DupSizer size, and takes
                // its base location from the first repository through formatUpdateFilebaseLoc.
                updateFile = new UpdateFile
                {
                    ActualLocation = string.Empty,
                    Size = DupSizer.UPDATING_SIZE,
                    Path = component.Path,
                    BaseLocation = formatUpdateFilebaseLoc(repositoryTables.Repositories[0]),
                    MD5Hash = component.HashMD5,
                    Id = Guid.NewGuid()
                };
                repositoryTables.UpdateFiles.Add(updateFile);
            }
        }


        /// <summary>
        /// Populates Update File Object for Inventory Component
        /// </summary>
        /// <param name="component"></param>
        private void ReadUpdateFile(InventoryComponent component)
        {
            // Same lookup and creation as the Component overload, using the inventory component's
            // hash and path.
            UpdateFile updateFile = (from f in repositoryTables.ExistUpdateFiles where String.Compare(f.MD5Hash, component.HashMD5, StringComparison.InvariantCultureIgnoreCase) == 0 select f).FirstOrDefault();

            if (updateFile == null)
            {
                updateFile = new UpdateFile
                {
                    ActualLocation = string.Empty,
                    Size = DupSizer.UPDATING_SIZE,
                    Path = component.Path,
                    BaseLocation = formatUpdateFilebaseLoc(repositoryTables.Repositories[0]),
                    MD5Hash = component.HashMD5,
                    Id = Guid.NewGuid()
                };
                repositoryTables.UpdateFiles.Add(updateFile);
            }
        }

        /// <summary>
        /// Returns an empty string for a null repository.
        /// </summary>
        private static string formatUpdateFilebaseLoc(Repository header)
        {
            if (header == null)
                return "";

            // BaseLocation is used when it is set; otherwise Location is used.
            string basefileloc = String.IsNullOrEmpty(header.BaseLocation) ? header.Location : header.BaseLocation;
            Uri baseLoc;
            // An absolute URI, such as a file URI or a rooted Windows path to C:\repo\catalog.xml,
            // gives the folder of its local path, C:\repo; a location that names the folder
            // C:\repo itself would give C:\.
            if (Uri.TryCreate(basefileloc, UriKind.Absolute, out baseLoc))
                return new FileInfo(baseLoc.LocalPath).DirectoryName;
            else if (basefileloc.EndsWith(@"\") || basefileloc.EndsWith(@"/"))
                return basefileloc.Substring(0, basefileloc.Length - 1);

            return basefileloc;
        }
    }
}    
