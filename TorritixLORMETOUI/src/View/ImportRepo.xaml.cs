/*
 * Hosts the repository import form, with ImportRepoViewModel as the DataContext and its
 * RequestClose event closing the window that contains this control. The window is looked up on
 * Loaded, outside design mode. Keyboard focus goes to the RepoPath box and is pulled back to it
 * once if it leaves during initial load.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torritix.LORMETO.UI.ViewModel;
using System.ComponentModel;

namespace Torritix.LORMETO.UI.View
{
    public partial class ImportRepo : System.Windows.Controls.UserControl
    {
        private Window _parentWindow;
        public ImportRepoViewModel importVM = new ImportRepoViewModel();
        private bool bInitLoad = true;

        public ImportRepo()
        {
            InitializeComponent();
            importVM.RequestClose += this.CloseWindow;
            this.DataContext = importVM;
            this.Loaded += this.ImportWindow_Loaded;
        }

        private void ImportWindow_Loaded(Object sender, RoutedEventArgs e)
        {
            // In the designer no window is captured, so _parentWindow stays null and CloseWindow
            // does nothing.
            if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue!= true)
            {
                // get window
                this._parentWindow = Window.GetWindow(this);
            }

            // request focus
            Keyboard.Focus(this.RepoPath);
        }


        //ViewModel functionality to close View
        public void CloseWindow(object source, EventArgs args)
        {
            if (this._parentWindow != null)
                this._parentWindow.Close();
        }

        private void RepoPath_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Only the first focus loss is undone; after that bInitLoad is false and focus can
            // move freely.
            if (this.bInitLoad == true)
            {
                Keyboard.Focus(this.RepoPath);
                this.bInitLoad = false;
            }
        }
    }
}
