/*
 * Maps WPF Visibility to bool for bindings: Visible gives true, while Hidden and Collapsed give
 * false.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace Torritix.LORMETO.UI.Core
{
    public class VisibilityToBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((Visibility) value == Visibility.Visible);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {            
            // False maps to Collapsed, never Hidden, so Hidden comes back as Collapsed; a null
            // value throws on the cast.
            return ((bool)value==true)?Visibility.Visible:Visibility.Collapsed;
        }

        #endregion
    }
}
