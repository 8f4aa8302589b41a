/*
 * Computes a data grid's subheader height as the largest desired height among the subheader
 * elements attached to its columns, for one-way bindings only, since converting back throws.
 * Columns are scanned once and the running maximum is returned as a double.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Controls;
using ControlLibrary.Controls.TorritixDataGrid;

namespace ControlLibrary.Converters
{
    [ValueConversion(typeof(DataGrid), typeof(double))]
    public class DataGridSubheaderHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Stays 0 when no column has subheader content.
            double result = 0;

            // The value must be a DataGrid; any other type fails the cast, and null fails on
            // reading Columns.
            foreach (DataGridColumn dataGridColumn in ((DataGrid)value).Columns)
            {
                // Reads the subheader through the attached property, so each column carries its
                // own value; a column without one yields null and is skipped.
                object subheader = dataGridColumn.GetValue(Torritix_DataGrid.SubheaderContentProperty);
                if (subheader != null)
                {
                    // The subheader must be a FrameworkElement. DesiredSize is zero until it has
                    // been measured. Heights of 18 and 24 give 24.
                    double desiredHeight = ((System.Windows.FrameworkElement)subheader).DesiredSize.Height;
                    result = Math.Max(desiredHeight, result);
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
