namespace RMCoreLibrary.Updater.UserControls
{
    /// <summary>
    /// tab control sholud inherit this interface
    /// to get the notification of tab selection
    /// of a particular uer control
    /// </summary>
    public interface IWinFormTabControl
    {
        /// <summary>
        /// tab should call this method
        /// </summary>
        void HandleTabSelectionEvent();
    }
}
