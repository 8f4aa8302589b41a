/*
 * WPF user control with no logic beyond the constructor loading its XAML markup.
 */
using System.Windows.Controls;

namespace Torritix.LORMETO.UI.View
{
    public partial class AllRepositoriesView : UserControl
    {
        public AllRepositoriesView()
        {
            InitializeComponent();
        }
    }
}
