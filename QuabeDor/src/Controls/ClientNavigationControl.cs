namespace QuabeDor
{
    /// <summary>
    /// Repository list and search of the main window in client mode; it offers the same commands.
    /// </summary>
    public class ClientNavigationControl : NavigationControl
    {
    }
}
