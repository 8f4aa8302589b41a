namespace Torritix.LORMETO.UI.Converters
{
    using System;
    using System.Windows.Data;

    /// <summary>
    /// Converts value using a double parameter to get a reduced value.
    /// Value and parameter should be in numbers (double values).
    /// </summary>
    [ValueConversion(typeof(double), typeof(double))]
    public class DoubleValueReductionConverter : IValueConverter
    {

        /// <summary>
        /// Converts the value using the double value converter.
        /// Value and parameter should be in numbers (double values).
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">When the method was not overridden in a derived class, the targetType parameter is ignored.</param>
        /// <param name="parameter">The parameter.The parameter is optional.
        /// If specified, its value is considered as a double valued string.</param>
        /// <param name="culture">When the method was not overridden in a derived class, the culture parameter is ignored.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Null is returned when the value is null or its text does not parse as a double.
            object returnValue = null;

            double doubleValue;

            // The value is parsed from its ToString text, so numeric types and numeric strings
            // both work; parsing uses the current culture's number format.
            if (value != null && Double.TryParse(value.ToString(), out doubleValue))
            {

                // Stays 0 when the parameter is absent, so the value passes through unchanged.
                double intValue = 0;

                if (parameter != null)
                {

                    // A parameter that fails to parse leaves intValue at 0 rather than failing,
                    // because TryParse sets its out value to 0 on failure. Example: value 250 with
                    // parameter "30" gives 220; with parameter "abc" gives 250.
                    Double.TryParse(parameter.ToString(), out intValue);
                }
                

                returnValue = doubleValue - intValue;
            }

            return returnValue;
        }

        /// <summary>
        /// Converts the value back.
        /// Converts a value using DoubleValueReductionConverter.
        /// </summary>
        /// <param name="value">The value produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.When the method was not overridden in a derived class, the targetType parameter is ignored.</param>
        /// <param name="parameter">The parameter.The parameter is optional.
        /// If specified, its value is considered as a double valued string.</param>
        /// <param name="culture">The culture to use in the converter.When the method was not overridden in a derived class, the culture parameter is ignored.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        /// <exception cref="System.NotImplementedException">The ConvertBack method is not implemented because this Converter should only be used in a one-way Binding.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("The ConvertBack method is not implemented because this Converter should only be used in a one-way Binding.");
        }
    }
}
