/*
 * Code-behind for a WPF user control whose constructor just builds its markup-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Torritix.LORMETO.UI.View
{
    public partial class FilterView : UserControl
    {
        public FilterView()
        {
            // Loads the XAML so its named elements exist before anything uses them.
            InitializeComponent();
        }
    }
}
