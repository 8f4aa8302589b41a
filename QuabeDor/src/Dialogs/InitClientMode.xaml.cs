/*
 * A WPF user control that lets the user pick client or server mode, preselected from the stored
 * setting, and saves the choice when OK is pressed. It looks up its host window on Loaded so that
 * the buttons can close it. Cancelling closes that window and ends the process. Callers read
 * IsClient and the two clicked flags once the window has closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using RepositoryManager.Utilities;
using RepositoryManager;

namespace QuabeDor.Dialogs
{
    /// <summary>
    /// Provides the option to open repositories and plug-ins in client mode or server mode
    /// </summary>
    public partial class InitClientServerMode : System.Windows.Controls.UserControl
    {
        public bool IsClient
        {
            get
            {
                // False both for server mode and when no choice was captured (null).
                return ((isClient.HasValue) && (isClient.Value == true));
            }
            set
            {
                isClient = value;
            }
        }

        public bool bOKClicked { get; private set; }
        public bool bCancelClicked { get; private set; }

        Nullable<Boolean> isClient;
        System.Windows.Window _window = null;

        public InitClientServerMode()
        {
            InitializeComponent();
            // Starts as cancelled, so a window closed without OK reads as a cancel.
            bCancelClicked = true;
            this.Loaded += new RoutedEventHandler(InitClientServerModeLoaded);

            rbtClientMode.IsChecked = Utility.IsInitClientMode();
            // Server mode is set to the negation of client mode, so only one of the two starts
            // checked.
            rbtServerMode.IsChecked = !rbtClientMode.IsChecked;
        }

        /// <summary>
        /// Shows the choice in a window of its own, for a caller that has no dialog to host it;
        /// IsClient holds the choice afterwards.
        /// </summary>
        public bool? ShowDialog()
        {
            Window window = new Window();
            window.Title = "Select Version";
            window.Content = this;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.ResizeMode = ResizeMode.NoResize;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            return window.ShowDialog();
        }

        void InitClientServerModeLoaded(object sender, RoutedEventArgs e)
        {
            // The host window is found only after loading, whether the control sits in
            // ShowDialog's window or in another one.
            _window = System.Windows.Window.GetWindow(this);
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Only the client button is read; unchecked means server.
            isClient = rbtClientMode.IsChecked;

            if (isClient.HasValue)
            {
                // The setting is persisted only when the button state is known.
                Utility.SetInitClientMode(isClient.Value);
            }
            bOKClicked = true;
            bCancelClicked = false;

            _window.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _window.Close();
            // After the window closes, the whole process exits, so no code after the dialog call
            // runs.
            System.Environment.Exit(0);
        }
    }
}
