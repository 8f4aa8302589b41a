using Utilities.Applications.Framework;

namespace RepositoryManager.Utilities
{
    #region Delegates Defination

    // Reset toolbar delegate.
    public delegate void ResetToolBarDelegate();

    #endregion Delegates Defination

    #region Enum

    // Top button action definitions.
    public enum eActionButtons
    {
        /// <summary>
        /// Values are distinct powers of two, so buttons can be OR-combined into one mask; bit 1 is
        /// left unused.
        /// </summary>
        Add = 2,
        Remove = 4,
        Clone = 8,
        Export = 16,
        Properties = 32,
        Compare = 64,
        Download = 128,
        BundleComp = 256,
    }

    // Treeview Defination.
    public enum eCurrentSelection
    {
        AllComponents = 0,
        UnAssignedComponents
    }

    /// <summary>
    /// Each option is a separate bit, so several report sections can be requested at once, e.g.
    /// 0x01 | 0x04 = 5.
    /// </summary>
    public enum eDiffReportOptions
    {
        NewerVersions = 0x01,
        ChangedFiles = 0x02,
        AddedUpdates = 0x04,
        RemovedUpdates = 0x08,

    }

    public enum eDownloadOptions
    {
        SaveRepository,
        ExportDeploymentPack,
        DownloadComponent
    }

    public enum OSType
    {
        /// <summary>
        /// None is 2 rather than 0, so a default-initialized value means Windows, not no system.
        /// </summary>
        Windows = 0,
        Linux = 1,
        None = 2
    }
    #endregion Enum

}
