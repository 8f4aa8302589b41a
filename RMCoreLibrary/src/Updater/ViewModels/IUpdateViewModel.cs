namespace RMCoreLibrary.Updater.ViewModels
{
    /// <summary>
    /// A result tab of the repository compare: GetData compares the repositories (off the UI
    /// thread), Load fills the bound lists (on the UI thread).
    /// </summary>
    public interface IUpdateViewModel
    {
        void GetData();

        void Load();

        /// <summary>
        /// Number of components the user picked for the update; changes are raised as
        /// "SelectedComponents".
        /// </summary>
        int SelectedComponents { get; }
    }
}
