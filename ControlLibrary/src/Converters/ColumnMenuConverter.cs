using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ControlLibrary.Controls.TorritixDataGrid;

namespace ControlLibrary.Converters
{
    [ValueConversion(typeof(Torritix_DataGrid), typeof(bool))]
    public class ColumnMenuConverter:IMultiValueConverter
    {
        /// <summary>
        /// Kept from the last Convert call for use in ConvertBack.
        /// </summary>
        private Torritix_DataGrid _dataGrid;
        private int _columnDisplayIndex;

        /// <summary>
        /// Takes in two values for the datagrid in question and the column being right clicked and
        /// then decides wheter or not the menu item indicating a column is frozen should be enabled.
        /// If the right-clicked column is the is one of the frozen columns then the frozen option is enabled.
        /// </summary>
        /// <returns>True if the column is one of the frozen columns, false if it is not</returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            this._dataGrid = (Torritix_DataGrid)values[0];
            // values[1] must be a boxed int, or the unboxing throws.
            this._columnDisplayIndex = (int)values[1];

            // For example, with FrozenColumnCount 2, display indexes 0 and 1 give true and index 2
            // gives false.
            if (_columnDisplayIndex < _dataGrid.FrozenColumnCount)
            {
                return true;
            }

            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool && (bool)value)
            {
                this._dataGrid.ColumnFromDisplayIndex(this._columnDisplayIndex).DisplayIndex = 0;
            }
            return null;
        }
    }
}
