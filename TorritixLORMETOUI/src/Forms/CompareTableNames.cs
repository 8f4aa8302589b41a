namespace Torritix.LORMETO.UI.Forms
{
    //newer versions of same updates
    static class CompareTableNames
    {
        /// <summary>
        /// These strings are used as table names, so renaming one changes every lookup by that
        /// name.
        /// </summary>
        public const string NewerVersions = "NewerVersions";
        
        //additions and removals are based on kit (bundle) of original catalog as opposed to newer files catalog
        public const string AddedUpdates = "AddedUpdates";
        public const string RemovedUpdates = "RemovedUpdates";


        //updates in both catalogs that have file with different hash
        public const string ChangedFiles = "ChangedFiles";
    }
}
