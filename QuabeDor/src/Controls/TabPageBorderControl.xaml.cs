using System.Windows.Controls;

namespace QuabeDor
{
    /// <summary>
    /// The line under the tabs of the main window.
    /// </summary>
    public partial class TabPageBorderControl : UserControl
    {
        public TabPageBorderControl()
        {
            InitializeComponent();
        }
    }
}
