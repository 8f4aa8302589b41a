/*
 * WPF user control whose constructor only builds its layout from the paired XAML markup.
 */
using System.Windows.Controls;

namespace Torritix.LORMETO.UI.View
{
    public partial class AllBundlesView : UserControl
    {
        public AllBundlesView()
        {
            InitializeComponent();
        }
    }
}
