using System.Windows.Controls;

namespace QuabeDor.Dialogs.PleaseWaitControls
{
    /// <summary>
    /// Progress view bound to a PleaseWaitViewModelBase; PleaseWaitDialog wires its buttons.
    /// </summary>
    public partial class PleaseWaitForm : UserControl
    {
        public PleaseWaitForm()
        {
            InitializeComponent();
        }
    }
}
