namespace QuabeDor
{
    /// <summary>
    /// Components view of the main window in client mode; it works as the server-mode view.
    /// </summary>
    public class ClientComponentsContentControl : ComponentsContentControl
    {
    }
}
