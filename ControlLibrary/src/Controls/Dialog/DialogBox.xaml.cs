/*
 * A window-based dialog that turns strings added to Buttons into footer buttons and records the
 * text of the button that closed it in DialogResultString. Adding to Buttons creates one Button
 * per string in FooterContent, and a string added at index 0 becomes DefaultButton. Changing
 * DefaultButton moves IsDefault to the footer button whose text matches. The ShowDialog overloads
 * all lead to the IntPtr overload, which marks the dialog modal and sets its native owner before
 * showing it. Because they are declared new, a call made through a Window reference reaches the
 * base method and skips this setup.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Diagnostics;
using System.Windows.Media;
using System.Drawing;

namespace ControlLibrary.Controls.Dialog
{
    /// <summary>
    /// Interaction logic for DialogBox.xaml
    /// </summary>
    public partial class DialogBox : Torritix_Window
    {
        #region Dependency Properties

        public static readonly DependencyProperty TypeProperty = DependencyProperty.Register("Type", typeof(DialogTypes), typeof(DialogBox), new FrameworkPropertyMetadata(DialogTypes.Normal));
        public static readonly DependencyProperty IconTypeProperty = DependencyProperty.Register("IconType", typeof(IconType), typeof(DialogBox), new FrameworkPropertyMetadata(IconType.Warning));
        #region UnusedDialogProperties
        public static readonly DependencyProperty MainContentProperty = DependencyProperty.Register("MainContent", typeof(object), typeof(DialogBox));
        /// <summary>
        /// There is no default value; the constructor assigns the collection that
        /// Buttons_CollectionChanged fills.
        /// </summary>
        public static readonly DependencyProperty FooterContentProperty = DependencyProperty.Register("FooterContent", typeof(ObservableCollection<UIElement>), typeof(DialogBox), new FrameworkPropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty HasCloseProperty = DependencyProperty.Register("HasClose", typeof(bool), typeof(DialogBox), new FrameworkPropertyMetadata(true));
        public static readonly DependencyProperty EnableDoNotShowThisAgainProperty = DependencyProperty.Register("EnableDoNotShowThisAgain", typeof(bool), typeof(DialogBox), new FrameworkPropertyMetadata(true));
        #endregion
        /// <summary>
        /// There is no default value; the constructor creates the collection and subscribes to it,
        /// and that subscription drives button creation.
        /// </summary>
        public static readonly DependencyProperty ButtonsProperty = DependencyProperty.Register("Buttons", typeof(ObservableCollection<string>), typeof(DialogBox), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// The default is an empty string. The callback moves IsDefault between footer buttons, so
        /// the matching button must already exist when this value is set.
        /// </summary>
        public static readonly DependencyProperty DefaultButtonProperty = DependencyProperty.Register("DefaultButton", typeof(string), typeof(DialogBox), new UIPropertyMetadata(string.Empty, OnDefaultButtonChanged));
        #region results

        /// <summary>
        /// button_Click sets this to the clicked button's text; the close-button path leaves it
        /// unchanged.
        /// </summary>
        public static readonly DependencyProperty DialogResultStringProperty = DependencyProperty.Register("DialogResultString", typeof(string), typeof(DialogBox));
        public static readonly DependencyProperty MessageBoxResultProperty = DependencyProperty.Register("MessageBoxResult", typeof(MessageBoxResult), typeof(DialogBox), new PropertyMetadata(MessageBoxResult.None));
        #endregion
        #endregion

        #region properties
        public DialogTypes Type {
            get { return (DialogTypes)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        public IconType IconType {
            get { return (IconType)GetValue(IconTypeProperty); }
            set { SetValue(IconTypeProperty, value); }
        }

        public object MainContent {
            get { return GetValue(MainContentProperty); }
            set { SetValue(MainContentProperty, value); }
        }

        public ObservableCollection<UIElement> FooterContent {
            get { return (ObservableCollection<UIElement>)GetValue(FooterContentProperty); }
            set { SetValue(FooterContentProperty, value); }
        }

        public bool HasClose {
            get { return (bool)GetValue(HasCloseProperty); }
            set { SetValue(HasCloseProperty, value); }
        }

        public bool EnableDoNotShowThisAgain {
            get { return (bool)GetValue(EnableDoNotShowThisAgainProperty); }
            set { SetValue(EnableDoNotShowThisAgainProperty, value); }
        }
        #endregion

        /// <summary>
        /// uiCloseButton_Click reads this flag because setting DialogResult on a window that was
        /// not shown modally throws InvalidOperationException.
        /// </summary>
        protected bool _isModal = false;	//set to true when showDialog called

        #region buttons

        public ObservableCollection<string> Buttons {
            get { return (ObservableCollection<string>)GetValue(ButtonsProperty); }
            set { SetValue(ButtonsProperty, value); }
        }

        public string DefaultButton {
            get { return (string)GetValue(DefaultButtonProperty); }
            set { SetValue(DefaultButtonProperty, value); }
        }

        /// <summary>
        /// Walks the footer and clears IsDefault on the button whose text equals the old value,
        /// then sets it on the one equal to the new value. For example, changing "OK" to "Cancel"
        /// moves the default between those two buttons. Buttons with empty or non-string content
        /// are left alone, and buttons that share the same text all change together.
        /// </summary>
        private static void OnDefaultButtonChanged(DependencyObject instance, DependencyPropertyChangedEventArgs args) {
            DialogBox db = instance as DialogBox;
            if (db != null) {
                foreach (Button button in db.FooterContent) {
                    if (button.Content is string) {
                        string item = button.Content as string;
                        if (!string.IsNullOrEmpty(item)) {
                            if (item == (string)args.OldValue)
                                button.IsDefault = false;
                            if (item == (string)args.NewValue)
                                button.IsDefault = true;
                        }
                    }
                }
            }
        }
        #endregion

        #region results

        public string DialogResultString {
            get { return (string)GetValue(DialogResultStringProperty); }
            set { SetValue(DialogResultStringProperty, value); }
        }

        public MessageBoxResult MessageBoxResult {
            get { return (MessageBoxResult)GetValue(MessageBoxResultProperty); }
            set { SetValue(MessageBoxResultProperty, value); }
        }
        #endregion

        /// <summary>
        /// With an application, its MainWindow must be set, because the icon is copied from it;
        /// without one the dialog has no icon.
        /// </summary>
        public DialogBox() {
            InitializeComponent();
            //set the window icon to the main window icon
            this.Icon = Application.Current?.MainWindow.Icon;
            // FooterContent must exist before Buttons is subscribed, because the handler adds to
            // it.
            FooterContent = new ObservableCollection<UIElement> { };
            Buttons = new ObservableCollection<string>();
            Buttons.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Buttons_CollectionChanged);
        }

        #region handlers

        //this is how we enable dynamic creation of buttons in the button area
        private void Buttons_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            // Remove and Reset notifications carry no new items, so footer buttons that were
            // already created stay in place.
            if (e.NewItems == null)
                return;
            foreach (string newItem in e.NewItems) {
                Button b = new Button();
                // The right margin spaces the buttons 7 units apart.
                b.Margin = new Thickness(0, 0, 7, 0);
                b.Content = newItem;
                b.Click += new RoutedEventHandler(button_Click);
                // The button is added before DefaultButton is set, so OnDefaultButtonChanged can
                // find it by its text.
                this.FooterContent.Add(b);
                // Only an item inserted at index 0 becomes the default. For example, Add("OK") on
                // an empty list gives index 0 and makes "OK" the default; a following
                // Add("Cancel") gives index 1 and changes nothing.
                if (e.NewStartingIndex == 0)
                    DefaultButton = newItem;
            }
        }

        //handles the button clicks
        private void button_Click(object sender, RoutedEventArgs e) {
            // Content is always the string taken from Buttons, so ToString returns that text.
            this.DialogResultString = ((Button)sender).Content.ToString();
            this.Close();
        }

        //handles the window close button
        private void uiCloseButton_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Setting DialogResult on a modal window also closes it and ends ShowDialog.
            if (_isModal) {
                DialogResult = false;
            } else if (!_isModal) {
                this.Close();
            }
        }
        #endregion

        #region show method overriding

        //overrides the showDialog to be able to set the owner handle (what parent window this window belongs to)
        public new bool? ShowDialog () {
            // The process's main window handle is used as the owner only if it equals the handle
            // of Application.Current.MainWindow. Any failure, such as having no application,
            // leaves the handle as zero, and the dialog is then shown without an owner.
            IntPtr hOwner = IntPtr.Zero;
            try {
                using (Process currentProcess = Process.GetCurrentProcess()) {
                    hOwner = currentProcess.MainWindowHandle;
                }

                IntPtr appHandle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                if (hOwner != appHandle) {
                    hOwner = IntPtr.Zero;
                }
            } catch (Exception) {
                hOwner = IntPtr.Zero;
            }
            return ShowDialog(hOwner);
        }

        //allows the set the parent window
        public new bool? ShowDialog(Window owner) {
            // A null owner, or one whose native window has not been created yet (its handle is
            // zero), leads to no owner being set.
            IntPtr hOwner = IntPtr.Zero;
            if (owner != null) {
                try {
                    hOwner = new WindowInteropHelper(owner).Handle;
                }
                catch (Exception) {
                    hOwner = IntPtr.Zero;
                }
            }

            return ShowDialog(hOwner);
        }

        //overide the showDialog and enable the owner handle setting
        public new bool? ShowDialog(IntPtr hWndOwner) {
            try {
                // Set before showing, so the close button can use DialogResult while the dialog is
                // open.
                _isModal = true; // indicate that this window was created using ShowDialog
                if (hWndOwner != IntPtr.Zero) {
                    // The native owner must be set before base.ShowDialog creates and shows the
                    // window.
                    WindowInteropHelper wih = new WindowInteropHelper(this);
                    wih.Owner = hWndOwner;
                }
            }
            catch (Exception) {
            }
            return base.ShowDialog();
        }
        #endregion
        
        #region Glass Effect

        /// <summary>
        /// Clears the composition background to transparent and reads the screen DPI through GDI+.
        /// It then sets each of the four frame margins to half of ActualWidth, scaled by DPI/96,
        /// and extends the DWM frame by those amounts. For example, a width of 400 at 120 DPI gives
        /// 200 × 1.25 = 250 per margin. If the DWM library cannot be loaded, the application's main
        /// window background is set to white instead.
        /// </summary>
        private void MakeGlassWindow() {
            try {
                //Get the window handle
                var hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
                //Get the DPI (for a DPI of 96, GetDeviceCaps will return 96. For 120dpi it will return 120 and so on)
                var source = System.Windows.Interop.HwndSource.FromHwnd(hwnd);
                source.CompositionTarget.BackgroundColor = System.Windows.Media.Color.FromArgb(0, 0, 0, 0);
                System.Drawing.Graphics grfx = System.Drawing.Graphics.FromHwnd(hwnd);
                var dpiX = grfx.DpiX;
                var dpiY = grfx.DpiY;

                Torritix_Window.MARGINS margins = new Torritix_Window.MARGINS();
                margins.cxLeftWidth = Convert.ToInt32((this.ActualWidth / 2.0) * (dpiX / 96.0));
                margins.cxRightWidth = Convert.ToInt32((this.ActualWidth / 2.0) * (dpiX / 96.0));
                margins.cyTopHeight = Convert.ToInt32((this.ActualWidth / 2.0) * (dpiX / 96.0));
                margins.cyBottomHeight = Convert.ToInt32((this.ActualWidth / 2.0) * (dpiX / 96.0));
                int result = Torritix_Window.DwmExtendFrameIntoClientArea(source.Handle, ref margins);
            }
            catch (DllNotFoundException) {
                Application.Current.MainWindow.Background = System.Windows.Media.Brushes.White;
            }
        }
        #endregion
    }
}
