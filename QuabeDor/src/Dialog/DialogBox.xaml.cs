using System.Windows;

namespace QuabeDor.Dialog
{
    /// <summary>
    /// Modal window that shows a content control above OK/Cancel or Yes/No/Cancel buttons. It
    /// needs no WPF Application, so Windows Forms windows can show it.
    /// </summary>
    public partial class DialogBox : Window
    {
        public enum States
        {
            OkCancel,
            YesNoCancel
        }

        private States state;

        public DialogBox()
        {
            InitializeComponent();
            State = States.OkCancel;
        }

        public object MainContent
        {
            get { return mainContent.Content; }
            set { mainContent.Content = value; }
        }

        /// <summary>
        /// Chooses the buttons shown below the content.
        /// </summary>
        public States State
        {
            get { return state; }
            set
            {
                state = value;
                btnOk.IsDefault = (value == States.OkCancel);
                btnOk.Visibility = btnOk.IsDefault ? Visibility.Visible : Visibility.Collapsed;
                btnYes.IsDefault = !btnOk.IsDefault;
                btnYes.Visibility = btnYes.IsDefault ? Visibility.Visible : Visibility.Collapsed;
                btnNo.Visibility = btnYes.Visibility;
            }
        }

        /// <summary>
        /// Closes the box with the result the content completed with; no result counts as false.
        /// </summary>
        public void OnContentCompleted(object sender, ContentCompletedEventArgs e)
        {
            DialogResult = e.Result == true;
        }

        /// <summary>
        /// A DialogContentBase decides when to close; any other content closes at once.
        /// </summary>
        private void Press(bool? result)
        {
            DialogContentBase content = MainContent as DialogContentBase;
            if (content != null)
            {
                content.Complete(result);
            }
            else
            {
                DialogResult = result == true;
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Press(true);
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            Press(false);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Press(null);
        }
    }
}

