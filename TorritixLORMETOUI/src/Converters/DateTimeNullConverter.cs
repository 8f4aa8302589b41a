namespace Torritix.LORMETO.UI.Converters
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Converts a date and time to text, showing an empty string for <see cref="DateTime.MinValue"/>.
    /// </summary>
    public class DateTimeNullConverter : IValueConverter
    {
        /// <summary>
        /// A generic value converter interface method implementation.
        /// </summary>
        /// <param name="value">value - the date and time</param>
        /// <param name="targetType">not used</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        /// <returns>value converted</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only DateTime values are accepted; null or any other type throws rather than showing
            // blank text.
            if (value is DateTime)
            {
                DateTime inputDateTime = (DateTime)value;
                // DateTime.MinValue stands for "no date" and displays as an empty string.
                if (inputDateTime == DateTime.MinValue)
                    return string.Empty;

                // Uses the current thread culture's default date and time format, not the
                // binding's culture argument.
                return inputDateTime.ToString();
            }

            throw new InvalidOperationException();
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
