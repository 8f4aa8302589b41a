/*
 * Displays progress content. Once loaded into a window, it removes that window's system menu style
 * through Win32 calls, so the title bar shows no system menu or close box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace Torritix.LORMETO.UI.View
{
    /// <summary>
    /// Interaction logic for ProgressDialogView.xaml
    /// </summary>
    internal partial class ProgressDialogView : UserControl
    {
        const int GWL_STYLE = -16;
        const int WS_SYSMENU = 0x80000;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);


        private Window _window;

        public ProgressDialogView()
        {
            InitializeComponent();

            this.Loaded += this.LoadEventHandler;
        }

        private void LoadEventHandler(object sender, RoutedEventArgs args)
        {
            // get window
            this._window = Window.GetWindow(this);

            if (this._window == null)
            {
                // When hosted without a window there is no handle to change, so nothing happens.
                return;
            }

            IntPtr hWnd = new WindowInteropHelper(this._window).Handle;
            // Reads the current style, clears only the WS_SYSMENU bit (0x80000) with AND NOT, and
            // writes the result back, leaving every other style bit unchanged.
            SetWindowLong(hWnd, GWL_STYLE, (GetWindowLong(hWnd, GWL_STYLE) & (~WS_SYSMENU)));

        }
    }
}
