using RepositoryManager.Utilities;

namespace RMCoreLibrary.Updater.Updater
{
    /// <summary>
    /// component should implement this interface 
    /// for updatation
    /// </summary>
    public interface IUpdateAction
    {
        /// <summary>
        /// execute the action
        /// </summary>
        bool RunAction(ComponentUpdaterParams componentUpdaterParams);
    }

  
    /// <summary>
    /// enum to specify the Error Level
    /// </summary>
    public enum UpdateErrorLevel
    {
        /// <summary>
        /// Ordered from most to least severe, so a lower numeric value means a more serious level.
        /// </summary>
        Fatal,
        Error,
        Warning,
        Information
    }
}
