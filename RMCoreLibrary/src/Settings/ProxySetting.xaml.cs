/*
 * Settings control that shows the stored proxy configuration and, on Apply, saves the user's
 * choice. Apply writes to UserConfig, sets the process-wide default web proxy, passes the proxy to
 * Utility.SetProxy and then closes the host window.
 */
using ControlLibrary.Controls.Dialog;
using RepositoryManager.Utilities;
using RollingLog;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RMCoreLibrary.Settings
{
    /// <summary>
    /// Interaction logic for ProxySetting.xaml
    /// </summary>
    public partial class ProxySetting : UserControl
    {
        public ProxySetting()
        {
            InitializeComponent();

            // Only the exact lowercase value "true" ticks the box; "True" leaves it unticked.
            if (!string.IsNullOrEmpty(UserConfig.UseProxy) && UserConfig.UseProxy == "true")
                this.ProxyCheckBox.IsChecked = true;

            if (!string.IsNullOrEmpty(UserConfig.ProxyServerURI))
            {
                Uri newProxyServerURI = new Uri(UserConfig.ProxyServerURI);
                if (newProxyServerURI != null)
                {
                    this.ProxyAddress.Text = newProxyServerURI.Host;
                    this.ProxyPort.Text = newProxyServerURI.Port.ToString();
                }
            }
        }


        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.ProxyCheckBox.IsChecked == true)
                {
                    if (!string.IsNullOrEmpty(this.ProxyAddress.Text))
                    {
                        Uri newProxyServerURI = new Uri(string.Format("http://{0}:{1}", this.ProxyAddress.Text, this.ProxyPort.Text));
                        System.Net.WebProxy userProxy = new System.Net.WebProxy();
                        userProxy.Address = newProxyServerURI;
                        System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy(newProxyServerURI);
                        Utility.SetProxy(userProxy);
                        UserConfig.ProxyServerURI = newProxyServerURI.ToString();
                    }
                    else
                    {
                        // A ticked box with an empty address removes the default proxy altogether
                        // but still stores UseProxy as "true".
                        System.Net.WebRequest.DefaultWebProxy = null;
                        UserConfig.ProxyServerURI = string.Empty;
                        Utility.SetProxy(null);
                    }
                    UserConfig.UseProxy = "true";
                }
                else
                {
                    // Unticking falls back to the system proxy. The stored URI is left as it was,
                    // so the fields refill from it next time.
                    UserConfig.UseProxy = "false";
                    System.Net.WebRequest.DefaultWebProxy = System.Net.WebRequest.GetSystemWebProxy();
                    Utility.SetProxy(System.Net.WebRequest.DefaultWebProxy);
                }   
                
                Window w = Window.GetWindow(this);
                w.Close();
            }
            catch (Exception exp)
            {
                // A host or port that the Uri constructor rejects lands here. The error is logged
                // and shown, and the window stays open so the user can correct it.
                RollingTrace.TraceError("Error setting proxy: " + exp.Message);
                Torritix_MessageBox.Show("Error setting proxy server details: " + exp.Message, "Proxy server settings", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
    }
}
