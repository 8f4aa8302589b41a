namespace RMCoreLibrary.CreationWizard.ViewModels
{
    #region public classes


    /// <remarks>
    /// Usage Modes
    /// </remarks>
    public enum UsageMode
    {
        //Select source form main page for Repository Creation, Compare and Set Default Repositories    
        SelectSource,
        //Load saved Repository when invoked from OpenRepository
        LoadRepository,
        /// <summary>
        /// Set Default Repository when invoked from Set Default Repository in Update Catalog page  
        /// </summary>
        SetDefault,
        /// <summary>
        /// Set Compare Repository for Fetching catalog when invoked from Offline Catalog in Update Catalog page
        /// </summary>
        SetCompare,        
        /// <summary>
        /// Set Source repository while creating new repository
        /// </summary>
        SetSourceRepo
    }

   /// <summary>
    /// Available options for Repository Source
    /// </summary>
    public enum SourceOptions
    {
       /// <summary>
       /// Ftp, Local and Recent are the only source choices; a value added here needs matching
       /// handling wherever a source is picked.
       /// </summary>
       Ftp,
       Local,
       Recent

    }
   #endregion
}
