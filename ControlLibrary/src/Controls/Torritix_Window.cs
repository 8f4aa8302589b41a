/*
 * A Window subclass that carries out the routed WindowCommands (close, minimize, maximize toggle
 * and help) for controls inside it, such as the masthead. It forwards MinWidth and MinHeight
 * changes to a WinMaxMinNativeCode instance, and hooks that instance's WindowProc into the
 * window's message loop once the native handle exists. Help is passed on to subscribers of the
 * HelpClicked event. DragIt lets the caller drag the window, restoring it first if it is
 * maximized.
 */
namespace ControlLibrary.Controls
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using ControlLibrary.Commands;
    using ControlLibrary.Utils;

    public class Torritix_Window : Window
    {
        /// <summary>
        /// One instance per window. It receives the minimum size and supplies the message hook
        /// added in OnSourceInitialized.
        /// </summary>
        private WinMaxMinNativeCode _winMaxMin = new WinMaxMinNativeCode();

        public event EventHandler HelpClicked;

        /// <summary>
        /// Imported from the Desktop Window Manager library; a missing DLL is reported as
        /// DllNotFoundException at the first call.
        /// </summary>
        [DllImport("DwmApi.dll", EntryPoint = "DwmExtendFrameIntoClientArea")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hwnd, ref MARGINS pMarInset);

        static Torritix_Window()
        {
            // Overriding the metadata adds change callbacks. They run only when the value changes,
            // so a MinWidth or MinHeight left at its default never reaches _winMaxMin.
            MinWidthProperty.OverrideMetadata(typeof(Torritix_Window), new FrameworkPropertyMetadata(OnMinWidthPropertyChanged));
            MinHeightProperty.OverrideMetadata(typeof(Torritix_Window), new FrameworkPropertyMetadata(OnMinHeightPropertyChanged));
        }

        public Torritix_Window()
        {
            // These bindings let any element inside the window, such as a masthead button, run the
            // commands against this window.
            this.CommandBindings.Add(new CommandBinding(WindowCommands.CloseCommand, this.Close_Executed, this.Close_CanExecute));
            this.CommandBindings.Add(new CommandBinding(WindowCommands.MinimizeCommand, this.Min_Executed, this.Min_CanExecute));
            this.CommandBindings.Add(new CommandBinding(WindowCommands.MaximizeCommand, this.Max_Executed, this.Max_CanExecute));
            this.CommandBindings.Add(new CommandBinding(WindowCommands.HelpCommand, this.Help_Executed, this.Help_CanExecute));
        }

        private static void OnMinWidthPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            Torritix_Window dw = obj as Torritix_Window;

            if (dw != null)
            {
                // Convert.ToInt32 rounds a double to the nearest whole number, with ties going to
                // the even number: 150.5 becomes 150 and 151.5 becomes 152.
                dw._winMaxMin.MinWidth = Convert.ToInt32(args.NewValue);
            }
        }

        private static void OnMinHeightPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            Torritix_Window dw = obj as Torritix_Window;

            if (dw != null)
            {
                dw._winMaxMin.MinHeight = Convert.ToInt32(args.NewValue);
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The native handle exists only from SourceInitialized onward; before that
            // WindowInteropHelper returns a zero handle and no HwndSource is found.
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            HwndSource hwndSource = HwndSource.FromHwnd(hwnd);
            hwndSource.AddHook(new HwndSourceHook(_winMaxMin.WindowProc));
        }

        public void DragIt()
        {
            // A maximized window is restored first and moved to the top of the screen, and then
            // the drag begins. DragMove throws InvalidOperationException unless the left mouse
            // button is down, so this must be called from a mouse-down handler.
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
                this.Top = 0;
            }

            this.DragMove();
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.Close();
            e.Handled = true;
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Min_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
            e.Handled = true;
        }

        private void Min_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Max_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Toggles the state: maximized goes to Normal, and Normal or Minimized goes to
            // Maximized.
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
            }
            else
            {
                this.WindowState = WindowState.Maximized;
            }

            e.Handled = true;
        }

        private void Max_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Help_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The command is marked handled only when someone is subscribed; otherwise the
            // Executed event keeps routing.
            if (this.HelpClicked != null)
            {
                this.HelpClicked(sender, new EventArgs());
                e.Handled = true;
            }
        }

        private void Help_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Clears the composition background to fully transparent and asks DWM to extend the frame
        /// into the client area, converting device-independent units to pixels through the screen
        /// DPI. If DwmApi.dll is missing, it paints the main window white instead.
        /// </summary>
        private void MakeGlassWindow()
        {
            try
            {
                IntPtr hwnd = new WindowInteropHelper(this).Handle;
                HwndSource hwndSource = HwndSource.FromHwnd(hwnd);
                hwndSource.CompositionTarget.BackgroundColor = System.Windows.Media.Color.FromArgb(0, 0, 0, 0);

                Graphics g = System.Drawing.Graphics.FromHwnd(hwnd);
                float dpiX = g.DpiX;
                float dpiY = g.DpiY;

                MARGINS marInset;
                // All four margins get the same value, half of ActualWidth scaled by dpiX / 96.
                // For example, 800 wide at 120 DPI gives 400 × 1.25 = 500.
                marInset.cxLeftWidth = Convert.ToInt32(this.ActualWidth / 2 * (dpiX / 96));
                marInset.cxRightWidth = Convert.ToInt32(this.ActualWidth / 2 * (dpiX / 96));
                marInset.cyTopHeight = Convert.ToInt32(this.ActualWidth / 2 * (dpiX / 96));
                marInset.cyBottomHeight = Convert.ToInt32(this.ActualWidth / 2 * (dpiX / 96));

                int result = DwmExtendFrameIntoClientArea(hwndSource.Handle, ref marInset);
            }
            catch (DllNotFoundException)
            {
                Application.Current.MainWindow.Background = System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// The field order matches the native MARGINS structure passed by reference to
        /// DwmExtendFrameIntoClientArea; C# structs use sequential layout by default.
        /// </summary>
        public struct MARGINS
        {
            public int cxLeftWidth;
            public int cxRightWidth;
            public int cyTopHeight;
            public int cyBottomHeight;
        }
    }
}
