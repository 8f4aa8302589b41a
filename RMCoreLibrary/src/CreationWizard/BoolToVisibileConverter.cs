/*
 * Converts between bool and WPF Visibility for bindings: true shows an element, false hides it
 * while keeping its layout space, and converting back treats only Visible as true.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace RMCoreLibrary.CreationWizard
{
    public class BoolToVisibileConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType,object parameter, System.Globalization.CultureInfo culture)
        {
            
                bool val = (bool)value;

                if (val)
                    return Visibility.Visible;

                return Visibility.Hidden;
          
        }

        public object ConvertBack(object value, Type targetType, 
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Both Hidden and Collapsed come back as false.
            Visibility val = (Visibility)value;
            if (val == Visibility.Visible)
                return true;
            return false;
        }	
        #endregion

    }
}
