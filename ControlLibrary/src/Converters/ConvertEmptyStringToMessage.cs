/*
 * Converts a null or empty string to a localized placeholder for display, and converts that
 * placeholder back to an empty string. The placeholder text comes from the application resource
 * L_NotSpecified, with a literal fallback.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace ControlLibrary.Converters
{
    [ValueConversion(typeof(string), typeof(string))]
    public class ConvertEmptyStringToMessage : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (string.IsNullOrEmpty(value as string))
                {
                    // If the resource is missing or is not a string, the literal is used. With no
                    // Application.Current, the call throws and the catch returns the value
                    // unchanged.
                    return ((Application.Current.TryFindResource("L_NotSpecified") as string) ?? "Not Specified");
                }
                else return value;
            }
            catch 
            {
                return value;
            }            
        }

        public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = string.Empty;

            try
            {
                string stringValue = value as string;
                if (!string.IsNullOrEmpty(stringValue))
                {
                    string notSpecified = (Application.Current.TryFindResource("L_NotSpecified") as string) ?? "Not Specified";
                    // Both the placeholder and empty input map back to an empty string; any other
                    // text passes through unchanged.
                    if (stringValue != notSpecified)
                    {
                        result = stringValue;
                    }
                }
            }
            catch 
            {
            }
            return result;
        }
    }
}
