/*
 * Adds an Enable attached property for DataGrid columns. Setting it to true collapses the column
 * when the application runs in client mode and otherwise leaves it visible. Visibility is worked
 * out only when Enable changes, so the client-mode flag is read at that moment.
 */
using System.Windows;
using System.Windows.Controls;


namespace Torritix.LORMETO.UI.Helpers
{
    #region InputValidation
    public sealed class DgColHideInCliModeBehavior : FrameworkElement
    {
        #region Enable

        static PropertyChangedCallback foo = delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // The property can be attached to any object; anything other than a DataGridColumn is
            // ignored.
            DataGridColumn dataGridColumn = o as DataGridColumn;

            if (dataGridColumn == null)
            {
                return;
            }

            // Enable true in client mode gives Collapsed. Enable true outside client mode, or
            // Enable false, gives Visible.
            dataGridColumn.Visibility = GetEnable(dataGridColumn) && RepositoryManager.Utilities.Utility.IsClientMode ? Visibility.Collapsed : Visibility.Visible;
        };

        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable",
                typeof(bool),
                typeof(DgColHideInCliModeBehavior), new PropertyMetadata(foo));

        public static bool GetEnable(DataGridColumn dataGridCol)
        {
            return (bool)dataGridCol.GetValue(EnableProperty);
        }

        public static void SetEnable(DataGridColumn dataGridCol, bool value)
        {
            dataGridCol.SetValue(EnableProperty, value);
        }

        #endregion           
    }
    #endregion
}
