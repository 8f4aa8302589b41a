using RepositoryManager.Utilities;
using QuabeDor.Dialog;

namespace QuabeDor
{
    /// <summary>
    /// Welcome shown at start-up in server mode. OK goes on to the create-repository wizard,
    /// importing the online catalog first when chosen; both choices are kept for the next start.
    /// </summary>
    public partial class WelcomeScreenContent : DialogContentBase
    {
        public WelcomeScreenContent()
        {
            InitializeComponent();
            chkAutoFtp.IsChecked = Utility.CheckAutoFtp();
            chkDoNotShow.IsChecked = Utility.CheckDoNotShow();
        }

        public override void Complete(bool? result)
        {
            Utility.SetAutoFtp(chkAutoFtp.IsChecked == true);
            Utility.SetDoNotShow(chkDoNotShow.IsChecked == true);
            OnContentCompleted(result);
        }
    }
}
