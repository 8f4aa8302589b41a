namespace ControlLibrary.Controls.TorritixDataGrid
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// DataGrid whose columns can carry subheader content below their headers.
    /// </summary>
    public class Torritix_DataGrid : DataGrid
    {
        /// <summary>
        /// Attached to a DataGridColumn; holds the FrameworkElement shown as that column's subheader.
        /// </summary>
        public static readonly DependencyProperty SubheaderContentProperty = DependencyProperty.RegisterAttached("SubheaderContent", typeof(object), typeof(Torritix_DataGrid));
    }
}
