using System;
using System.Collections.Generic;
using System.Linq;
using Interfaces.Applications.Objects;

namespace RepositoryManager.Utilities
{
    //===========================================================================
    //Utility class to hold the status paramaters when exporting from Torritix Remote Command - Windows Edition(LORMETO).
    //Holds fields such as:
    //1. The kind of export (DSET/New)
    //2. The Operating Systems selected
    //3. The Selected Bundles
    //4. The Selected Components
    //etc.
    //===========================================================================
    public class ExportData
    {
        //export types
        public bool ExportToRepository = true; //export to LormetoRepository
        public bool ExportDriverPack = false; //export as DP
        public bool ExportToISO = false; //export as ISO
        /// <summary>
        /// ExportToNew starts false and ExportToExisting starts true, so a fresh instance targets
        /// an existing repository. Nothing in this class keeps the two exclusive; whoever sets one
        /// has to clear the other.
        /// </summary>
        public bool ExportToNew = false; //export to new repository - overrides other fields
        public bool ExportToExisting = true; //export to existing repository - overrides other fields
        public bool ExportToNewBundle = false; //export to new bundle
        public bool ExportToExistingBundle = false; //export to existing bundle
        public bool ExportLightWeightDeploy = false; //export light weight deploy
        public bool ExportToSUUISO = false; //export to SUU as an iso
        public bool ExportToSUUDirectory = false; //export to SUU as a directory of inventory and bundle
        public bool ExportLWDPForce = false; //force update of light weight deploy package
        public bool ExportLWDPCombine = false; //combine update
        /// <summary>
        /// Null until an output folder is chosen.
        /// </summary>
        public string OutPutFolder = null; //output folder for the exported repository

        //object pointers - set by the completion event or through supporting controls
        public IRepository Repository = null; //the repository pointer
        /// <summary>
        /// Both repository references stay null until the completion event or a supporting control
        /// assigns them.
        /// </summary>
        public IRepository NewRepository = null; //newly created repository

        //the selected operating system type
        public OSType SelectedOS;

        //field to hold the data collected from the repository creation page. The "data" of the repository creation page.
        public string strNewRepositoryName = ""; //the name to be given to the new repository
        public string strNewRepositoryDescription = ""; //the description to be given to the new repository
        /// <summary>
        /// Every list starts empty rather than null, so callers can add to a fresh instance without
        /// checks.
        /// </summary>
        public List<IRepository> ExistingRepositories = new List<IRepository>(); //a collection of repositories already in our disk location

        //this is what parses and returns the repositories in database
        public List<RepositoryIdName> RepositoriesInDatabase = new List<RepositoryIdName>(); //a collection of repositories in the database already

        //Fields to hold the bundle data - adopted from BundleStackWidget/ImportBundleWizard
        public string strBundleName = Utility.GetNewBundleName();
        /// <summary>
        /// The default bundle name is computed by Utility.GetNewBundleName each time an ExportData
        /// is constructed; the version starts at 1.0.
        /// </summary>
        public string strBundleVersion = "1.0";

        //Fields to hold the operating systems - adopted from OperatingSystemFilter
        public List<IRepository> SelectedRepositories = new List<IRepository>();
        /// <summary>
        /// Kept separately from SelectedRepositories; nothing here keeps the two lists in step.
        /// </summary>
        public List<Guid> SelectedRepositoriesId = new List<Guid>();
        public List<IBundle> SelectedBundles = new List<IBundle>();
        public List<IComponent> SelectedComponents = new List<IComponent>();
        public List<IOperatingSystem> lstOperatingSystems = new List<IOperatingSystem>(); //os filters
        public List<IPlatform> lstPlatforms = new List<IPlatform>(); //platform filters

        //Fields exposing script content - export custom scripts
        private bool bDoReplaceScript = false;
        /// <summary>
        /// ReplaceScript and AppendScript are independent flags; both can be true at once, and this
        /// class does not decide between them.
        /// </summary>
        public bool ReplaceScript
        {
            get { return bDoReplaceScript; }
            set { bDoReplaceScript = value; }
        }
        private bool bDoAppendScript = false;
        public bool AppendScript
        {
            get { return bDoAppendScript; }
            set { bDoAppendScript = value; }
        }
        private string strCustomBundleScript = string.Empty;
        public string CustomBundleScript
        {
            get 
            {
                // The getter never returns null: a null stored through the setter reads back as an
                // empty string, while the field itself keeps the null.
                if (strCustomBundleScript != null)
                    return strCustomBundleScript;
                return string.Empty;
            }
            set { strCustomBundleScript = value; }
        }

        // memory to tell LORMETO whether the state of export information has been changed since last save
        public bool DirtyFlag = true;
    }
}
