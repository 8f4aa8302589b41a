namespace QuabeDor
{
    /// <summary>
    /// Masthead of the main window in client mode.
    /// </summary>
    public class ClientHeaderGridControl : HeaderGridControl
    {
        public ClientHeaderGridControl()
        {
            txtTitle.Text = "Repository Manager - Client Mode";
        }
    }
}
