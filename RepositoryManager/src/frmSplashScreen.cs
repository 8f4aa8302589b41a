using System;
using System.Reflection;
using System.Windows.Forms;

namespace RepositoryManager
{
    /// <summary>
    /// Splash screen shown by the application base class while the main form is being created.
    /// </summary>
    public partial class frmSplashScreen : Form
    {
        public frmSplashScreen()
        {
            InitializeComponent();
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            lblVersion.Text = String.Format("Version {0}.{1}.{2}", ver.Major, ver.Minor, ver.Build);
        }
    }
}
