using System;
using System.Windows;
using System.Windows.Data;
using Torritix.LORMETO.UI.Core;


namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Maps true to Visible and false to Hidden, so the element keeps its layout space when not
    /// shown.
    /// </summary>
    class BoolToVisibleOrHidden : IValueConverter
    {
        public BoolToVisibleOrHidden() { }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a bool; null or another type throws on the cast.
            bool param = (bool)value;
            if (param)
                return Visibility.Visible;

            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Visibility param = (Visibility)value;
            if (param == Visibility.Visible)
                return true;
            return false;
        }
    }
}
