namespace QuabeDor
{
    /// <summary>
    /// Tabs of the main window in client mode, which opens on the Components tab.
    /// </summary>
    public class ClientTabbedGridControl : TabbedGridControl
    {
        public ClientTabbedGridControl()
        {
            SelectTab(false);
        }
    }
}
