using System;
using System.Collections.Generic;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.Utilities
{
    //===========================================================================
    //Utility class to hold the status paramaters when importing in Torritix Remote Command - Windows Edition(LORMETO).
    //Holds fields such as:
    //1. The DSET/Catalog
    //2. The repository once imported
    //3. The status Filters involved
    //etc.
    //===========================================================================
    public class ImportData
    {
        //fields
        public string Name = null;
        public string Description = null;

        //Location and Source
        public string Location = null;
        /// <summary>
        /// The default source is read from Utility.RemoteRepositoryPath when each instance is
        /// constructed; RepositorySourceId starts as Guid.Empty.
        /// </summary>
        public string RepositorySource = Utility.RemoteRepositoryPath;
        public Guid RepositorySourceId = Guid.Empty;

        //options and their related values
        public bool FtpTorritixCom = false;
        /// <summary>
        /// The source option flags all start false, and nothing here keeps them exclusive.
        /// </summary>
        public bool LocalRepository = false;
        public bool RecentRepository = false;

        //Filters
        public bool AllSystemModels = true;
        /// <summary>
        /// All model and form-factor flags start true, while the selected model and operating
        /// system lists start empty.
        /// </summary>
        public bool RackFormFactor = true;
        public bool TowerFormFactor = true;
        public bool BladeChassisFormFactor = true;
        public bool Optiplex = true;
        public bool Latitude = true;
        public bool Precision = true;
        public bool AdditionalComponents = true;
        public List<IPlatform> SelectedSystemModels = new List<IPlatform>();
        public List<string> SelectedOperatingSystems = new List<string>();
        /// <summary>
        /// Unlike the lists, OsFilter starts as All until assigned.
        /// </summary>
        public OperatingSystemFilter OsFilter = OperatingSystemFilter.All;
        public bool MostRecentBundles = false;
        public bool LoadExisting = false;
        public bool ExportComponents = false;
        public bool ExportBundles = false;
        /// <summary>
        /// CreateEmpty starts true and LoadExisting false, so a fresh instance describes creating
        /// an empty repository.
        /// </summary>
        public bool CreateEmpty = true;

        // RepositoriesInDatabase
        public List<RepositoryIdName> RepositoriesInDatabase = new List<RepositoryIdName>();

        // ImportBundles - setting for package exports
        public bool ImportBundles = true;

        // Stack of steps
        // To indicate the level of the last step
        public int stepStack = 0;

        //Reference to the Repository
        public IRepository Repository = null;
        public IRepository NewRepository = null;
        public IRepository SelectedRepository = null;

        // memory to tell LORMETO whether the state of export information has been changed since last save
        public bool DirtyFlag = true;

        // a collection of selected bundles to understand import features
        public List<IBundle> SelectedBundles = new List<IBundle>();
        
        // a collection of bundles to understand import bundle features
        public List<IBundle> Bundles = new List<IBundle>();
    }
}
