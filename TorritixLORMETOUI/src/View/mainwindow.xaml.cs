using System.Windows;
using System.Windows.Input;
using ControlLibrary.Controls;

namespace Torritix.LORMETO.UI.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            InitializeComponent();

            // The masthead is the only drag handle, because dragging is started from its mouse
            // moves.
            uiMasthead.MouseMove += MasterHeader_MouseMove;
            StateChanged += MainWindow_StateChanged;
        }

        private void MainWindow_StateChanged(object sender, System.EventArgs e)
        {
            // Corners are square while maximized and return to a radius of 5 in the normal and
            // minimized states.
            if (WindowState == WindowState.Maximized)
            {
                FrameBorder.CornerRadius = new CornerRadius(00);
            }
            else
            {
                FrameBorder.CornerRadius = new CornerRadius(5);
            }
        }
        private void MasterHeader_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging starts only while the left button is held. The cast requires the
            // application's main window to be a Torritix_Window.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                ((Torritix_Window)Application.Current.MainWindow).DragIt();
            }
        }
    }
}
