namespace QuabeDor
{
    /// <summary>
    /// Welcome shown at start-up in client mode, where the online catalog is the client catalog.
    /// </summary>
    public class WelcomeScreenClientContent : WelcomeScreenContent
    {
        public WelcomeScreenClientContent()
        {
            txtWelcome.Text = "Welcome to Repository Manager in client mode. Choose OK to create or open a repository.";
            chkAutoFtp.Content = "Import the online client catalog first";
        }
    }
}
