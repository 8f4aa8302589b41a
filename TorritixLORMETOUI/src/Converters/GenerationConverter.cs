using System;
using System.Windows.Data;


namespace Torritix.LORMETO.UI.Converters
{

    /// <summary>
    /// Removes leading zeros from a generation string.
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class GenerationConverter : IValueConverter
    {
        /// <summary>
        /// A generic value converter interface method implementation.
        /// </summary>
        /// <param name="value">value - generation text</param>
        /// <param name="targetType">not used</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        /// <returns>value converted</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // The cast throws for non-string values, and a null value fails at StartsWith.
            string s = (string)value;
            // All leading zeros are removed, so "007" becomes "7" but "000" becomes an empty
            // string.
            if (s.StartsWith("0"))
                return s.TrimStart('0');

            return s;
        }

        /// <summary>
        /// This method is not implemented because this Converter should only be used in a one-way Binding.
        /// </summary>
        /// <param name="value">not used</param>
        /// <param name="targetType">not used</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        /// <returns>throws <see cref="NotImplementedException"/></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("The ConvertBack method is not implemented because this Converter should only be used in a one-way Binding.");
        }

    }
}
