/*
 * Holds the application's menu and toolbar captions as string constants, plus one string
 * extension, ToGridCaptionString, that strips the caption markup so the same text can be shown
 * where access keys and ellipses are not wanted. An underscore before a letter marks that letter
 * as the WPF access key.
 */
namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// System wide menu captions defined centrally so that it can be used by Toolbar, menu etc., without getting into hardcoding captions
    /// </summary>
    public static class MenuCaptions
    {
        /// <summary>
        /// Each constant holds its own text, even where the text matches another, so editing one
        /// caption never changes the others.
        /// </summary>
        public const string ImportRepository = "I_mport Legacy Repository...";
        public const string RepoSyncDatabaseWithSource = "Sy_nc Database with Source";
        public const string RepoExport = "_Save...";
        public const string RepoRefreshInv = "_Refresh Inventory...";
        public const string RepoCheckforUpdates = "_Run a comparison...";
        public const string RepoProperties = "_Properties";
        public const string RepoCreateNew = "_Customize Repository...";
        public const string RepoCreateOme = "Torritix _OpenManage Essentials (OME) inventory...";
        public const string RepoCreateVCenter = "Torritix _System Mgmt Plug-in for vCenter inventory...";
        public const string RepoCreateEmpty = "E_mpty (no inventory)...";
        public const string RepoDelete = "_Delete";

        public const string RefreshMyRepo = "Refresh _My Repositories";

        public const string BundleAdd = "_Add...";
        /// <summary>
        /// Bundle, component and repository actions each keep their own Delete and Properties
        /// caption so one group can be renamed alone.
        /// </summary>
        public const string BundleDelete = "_Delete";
        public const string BundleCompare = "_Compare...";
        public const string BundleClone = "Clo_ne...";
        public const string BundleExport = "E_xport...";
        public const string BundleProperties = "_Properties";

        public const string ComponentNewBundle = "_New Bundle...";
        public const string ComponentDelete = "_Delete";
        public const string ComponentCopyTo = "Copy _To...";
        public const string ComponentDownloadFile = "Do_wnload File...";
        public const string ComponentImport = "I_mport...";
        public const string ComponentProperties = "_Properties";

        public const string SearchTorritixSupportFiles = "_Search the Torritix Support Site";
        public const string ScheduleSearchforSupportFiles = "Schedule _Automatic Search";
        public const string ApplicationSettings = "_Settings";
        public const string AppSettingsSourceRepo = "_Source Repository";

        public const string AppSettingsProxy = "Default _Proxy";
        public const string AppSettingsPlugIn = "Plug-_in Update";
        public const string AppSettingsFileStore = "_FileStore";


        public const string CheckforApplicationUpdate = "Check for Application _Update";

        public const string CloseTab = "_Close Selected Tab";
        public const string ViewSourceCatalog = "_View Source";

        public const string JobsStop = "_Stop";
        public const string JobsStart = "S_tart";
        public const string JobsRemove = "_Remove";
        public const string JobsDetails = "_Details";

        public const string HelpOnlineTopics = "Online _Help Topics";
        public const string HelpAbout = "_About";
        public const string HelpWelcome = "View _Welcome tab";

        /// <summary>
        /// AppName has no underscore or ellipsis, so ToGridCaptionString returns it unchanged.
        /// </summary>
        public const string AppName = "Torritix Repository Manager";
        /// <summary>
        /// Extension method: returns the caption without access-key underscores and ellipses, and
        /// returns an empty string for null or empty input.
        /// </summary>
        public static string ToGridCaptionString(this string input)
        {
            if (!string.IsNullOrEmpty(input))
            {
                // Every underscore and every "..." is removed, not just the first; for example
                // "_Refresh Inventory..." becomes "Refresh Inventory" and "Clo_ne..." becomes
                // "Clone".
                return input.Replace("_", "").Replace("...", "");
            }
            else return "";
        }
    }
}
