/*
 * Collects a user name and password, attaches them as network credentials to the application's
 * proxy, and tests the connection before closing the hosting window. When the content loads, it
 * finds its window, hooks the OK and Cancel buttons and focuses the user name box. OK builds a
 * NetworkCredential, stores the proxy with it and checks the connection. Cancel clears the
 * controller's proxy and reports a false result. Complete lets a hosting DialogBox's own buttons
 * reuse those two paths, and HostDialog builds that DialogBox on the UI dispatcher.
 */
using System;
using System.Net;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ControlLibrary.Controls.Dialog;
using RepositoryManager.Utilities;

namespace QuabeDor
{
    /// <summary>
    /// Interaction logic for NetworkCredentialsContent
    /// </summary>
    public partial class NetworkCredentialsContent : QuabeDor.Dialog.DialogContentBase
    {
        #region Private Members
        /// <summary>
        /// Stays null until Loaded runs; the OK handler sets DialogResult through it, so OK must
        /// not run before the content is loaded.
        /// </summary>
        private Window _window=null;
        #endregion Private Members 

        #region Constructors
        public NetworkCredentialsContent()
        {
            InitializeComponent();
            // Finding the window and wiring the buttons wait for Loaded, because GetWindow can
            // only find the window once the content is in the visual tree.
            this.Loaded +=new RoutedEventHandler(NetworkCredentialsContent_Loaded);
        }

        private void NetworkCredentialsContent_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            _window = System.Windows.Window.GetWindow(this);           
            AttachViewEvents();           
            uiUsername.Focus();            
        }

        /// <summary>
        /// For instanced membes where we need the callbacks to be setup after construction.
        /// </summary>
        private void AttachViewEvents()
        {
            this.uiOkButton.Click += new RoutedEventHandler(this.uiOkButton_Click);
            this.uiCancelButton.Click += new RoutedEventHandler(this.uiCancelButton_Click);
        }

        #endregion Constructors///

        #region Event Handlers

        private void uiOkButton_Click(object sender, System.Windows.RoutedEventArgs rea)
        {
            string sError = "";
            IWebProxy iProxy = null;
            try
            {                                
                // Either an exception or a null proxy ends the dialog with DialogResult false;
                // sError carries the message for the null case.
                iProxy = Utility.GetProxy(ref sError);
            }
            catch (Exception ex)
            {
                Torritix_MessageBox.Show(ex.Message, "Connection Failure", MessageBoxButton.OK, MessageBoxImage.Hand);
                _window.DialogResult = false;
                return;
            }
            if (iProxy == null)
            {
                Torritix_MessageBox.Show(sError, "Connection Failure", MessageBoxButton.OK, MessageBoxImage.Hand);
                _window.DialogResult = false;
                return;
            }

            ICredentials credentials = null;
            string username = uiUsername.Text;
            string domain = "";
            //Strip out the domain from username if given;
            if (username.Contains(@"/") || username.Contains(@"\"))
            {
                // "CORP\alice" or "CORP/alice" gives domain "CORP" and user "alice". Input with
                // more than one separator, such as "a\b\c", splits into three parts and is passed
                // whole with an empty domain.
                string[] split = username.Split(new char[] { '/', '\\'});               
                if (split.Length == 2)
                {
                    username = split[1];
                    domain = split[0];
                }
            }

            credentials = new NetworkCredential(username, uiPassword.Password, domain);
            iProxy.Credentials = credentials;
            // The proxy is stored with the new credentials before the connection is checked.
            Utility.SetProxy(iProxy);
            try
            {
                // On a failed check the handler returns without setting DialogResult, so the
                // window stays open and the user can correct the entry and try again.
                if (!Utility.CheckConnection(ref sError))
                {
                    Torritix_MessageBox.Show(sError, "Connection Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
            }
            catch (Exception e)
            {
                Torritix_MessageBox.Show(e.Message, "Connection Failure", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            _window.DialogResult = true;      
        }

        private void uiCancelButton_Click(object sender, System.Windows.RoutedEventArgs rea)
        {
            // A controller is created only to clear its proxy; if none is returned, the dialog
            // still completes.
            Interfaces.Applications.IController controller = 
                                            Utility.CreateController();
            if ( controller != null )
                    controller.SetProxy(null);            
            OnContentCompleted(false);
        }

        /// <summary>
        /// The OK and Cancel buttons of a hosting DialogBox act as the content's own buttons.
        /// </summary>
        public override void Complete(bool? result)
        {
            // Both false and null take the Cancel path. The handlers never read their event
            // arguments, so passing null is harmless.
            if (result == true)
            {
                uiOkButton_Click(this, null);
            }
            else
            {
                uiCancelButton_Click(this, null);
            }
        }
        #endregion Event Handlers ///

        public static ControlLibrary.Controls.Dialog.DialogBox HostDialog
        {
            get
            {
                Func<ControlLibrary.Controls.Dialog.DialogBox> createDialog =
                (Func<ControlLibrary.Controls.Dialog.DialogBox>)(() =>
                {
                    return new ControlLibrary.Controls.Dialog.DialogBox
                    {
                        Title = "Network Credentials",
                        EnableDoNotShowThisAgain = false,
                        IconType = ControlLibrary.Controls.Dialog.IconType.Key,
                        ResizeMode = System.Windows.ResizeMode.NoResize,
                        HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                        VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                        WindowStartupLocation = WindowStartupLocation.CenterScreen
                    };
                });
                // WPF objects must be created on the dispatcher's thread, so Invoke runs the
                // factory there synchronously and returns the new box.
                System.Windows.Threading.Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
                if (dispatcher != null)
                {
                    return (ControlLibrary.Controls.Dialog.DialogBox)dispatcher.Invoke(createDialog);
                }
                // Without a dispatcher the box is created on the calling thread.
                return createDialog();
            }
        }

    }
}
