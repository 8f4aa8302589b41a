namespace Torritix.LORMETO.UI.Converters
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Converts a status string into the matching status icon resource.
    /// </summary>
    [ValueConversion(typeof(string), typeof(BitmapSource))]
    public class StatusToIconConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Returns an icon only for "Succeeded", "Failed", "Stopped" and "Pending_Confirmation";
        /// matching is exact and case-sensitive, so any other text, null or empty yields null and
        /// no icon is shown.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            object retValue = null;
            string statusString = value as string;

            if (!string.IsNullOrEmpty(statusString))
            {
                switch (statusString)
                {
                    case "Succeeded":
                        {
                            // TryFindResource returns null rather than throwing when the key is
                            // absent, so a missing icon resource shows nothing instead of failing
                            // the binding.
                            retValue = Application.Current.TryFindResource("status_ok");
                            break;
                        }
                    case "Failed":
                        {
                            retValue = Application.Current.TryFindResource("status_critical");
                            break;
                        }
                    // Pending confirmation shares the non-critical icon with a stopped status.
                    case "Pending_Confirmation": // Same as "Stopped"
                    case "Stopped":
                        {
                            retValue = Application.Current.TryFindResource("status_noncritical");
                            break;
                        }
                    default:
                        {
                            retValue = null;
                            break;
                        }
                }
            }

            return retValue;
        }

        /// <summary>
        /// One-way only; a two-way binding would throw here when the target changes.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("The ConvertBack method is not implemented because this Converter should only be used in a one-way Binding.");
        }
        #endregion
    }

    /// <summary>
    /// Converts a single string parameter into a <see cref="Brush"/>.
    /// </summary>
    [ValueConversion(typeof(string), typeof(Brush))]
    public class StatusToBrushConverter : MarkupExtension, IValueConverter
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the default brush.
        /// </summary>
        public Brush DefaultBrush { get; set; }

        /// <summary>
        /// Gets or sets the success brush.
        /// </summary>
        public Brush CompletedBrush { get; set; }

        /// <summary>
        /// Gets or sets the error brush.
        /// </summary>
        public Brush FailedBrush { get; set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets blue, green and red defaults so the converter works without any brushes set in
        /// markup; markup may replace each property.
        /// </summary>
        public StatusToBrushConverter()
            :base()
        {
            DefaultBrush = new SolidColorBrush(Colors.Blue);
            CompletedBrush = new SolidColorBrush(Colors.Green);
            FailedBrush = new SolidColorBrush(Colors.Red);
        }
        #endregion

        #region IValueConverter Members

        /// <summary>
        /// Converts the value.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The converted value.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Every input, including null and empty, yields DefaultBrush; CompletedBrush and
            // FailedBrush are never returned by this method.
            object retValue = DefaultBrush;
            string statusString = value as string;

            if (!string.IsNullOrEmpty(statusString))
            {
                retValue = DefaultBrush;
            }

            return retValue;
        }

        /// <summary>
        /// Converts the value back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The value converted back.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// When implemented in a derived class, returns an object that is provided as the value of the target property for this markup extension.
        /// </summary>
        /// <param name="serviceProvider">A service provider helper that can provide services for the markup extension.</param>
        /// <returns>The object value to set on the property where the extension is applied.</returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returns this instance so the converter can be written inline as a markup extension
            // instead of being declared as a resource.
            return this;
        }
        #endregion
    }
}
