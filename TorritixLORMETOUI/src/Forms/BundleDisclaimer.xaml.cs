/*
 * Shows the names of a set of bundles, supplied either as IBundle objects or as plain names, and
 * records the user's do-not-show choice when OK is pressed. The list is filled on Loaded, which
 * also captures the host window so OK can close it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Interfaces.Applications.Objects;

namespace Torritix.LORMETO.UI.Forms
{
    /// <summary>
    /// Interaction logic for BundleDisclaimer.xaml
    /// </summary>
    public partial class BundleDisclaimer 
    {
        private List<string> _bundleNameList;
        private List<IBundle> _bundleList;
        private Window _window;

        public BundleDisclaimer(List<string> bundleNameList)
        {
            InitializeComponent();
            _bundleNameList = bundleNameList;
            Loaded += BundleDisclaimer_Loaded;
        }

        public BundleDisclaimer(List<IBundle> bundleList)
        {
            InitializeComponent();
            _bundleList = bundleList;
            Loaded += BundleDisclaimer_Loaded;
        }

        private void BundleDisclaimer_Loaded(object sender, RoutedEventArgs e)
        {
            // Each constructor sets only one source; the IBundle list is checked first.
            if (_bundleList != null)
            {
                foreach (IBundle bundle in _bundleList)
                {
                    BundleNameList.Items.Add(bundle.Name);
                }
            }
            else if (_bundleNameList != null)
            {
                foreach (string strBundlename in _bundleNameList)
                {
                    BundleNameList.Items.Add(strBundlename);
                }
            }
            // Looked up here because the control has a host window only once it is loaded;
            // btnOk_Click uses it.
            _window = Window.GetWindow(this);
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, so only an explicit true disables the disclaimer; null or
            // false re-enables it.
            if (DonotShow.IsChecked.Equals(true))
            {
                ApplicationLoader.ShowBundleDisclaimer = false;
            }
            else
            {
                ApplicationLoader.ShowBundleDisclaimer = true;
            }

            // Setting DialogResult closes a window shown with ShowDialog.
            _window.DialogResult = true;
        }

    }
}
