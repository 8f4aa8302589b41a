/*
 * Picks a left-to-right two-stop gradient brush from a numeric binding value: a cyan gradient
 * below 100 and a green gradient at 100 or above. Both brushes are built new on every call, and
 * ConvertBack always throws.
 */
namespace Torritix.LORMETO.UI.Converters
{
    using System;
    using System.Windows.Data;
    using System.Windows;
    using System.Windows.Media;


    public class FillBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // StartPoint (0,0) and EndPoint (1,0) are relative to the filled area, so the gradient
            // runs horizontally; colours before the 0.182 stop and after the 0.833 stop stay
            // solid.
            LinearGradientBrush cyan = new LinearGradientBrush();
            cyan.StartPoint = new Point(0.0, 0.0);
            cyan.EndPoint = new Point(1.0, 0.0);

            cyan.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 32, 175, 189), 0.182));
            cyan.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 38, 214, 231), 0.833));

            LinearGradientBrush green = new LinearGradientBrush();
            green.StartPoint = new Point(0.0, 0.0);
            green.EndPoint = new Point(1.0, 0.0);

            green.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 87, 144, 26), 0.182));
            green.GradientStops.Add(new GradientStop(System.Windows.Media.Color.FromArgb(255, 133, 220, 41), 0.833));

            // The value must be a boxed int, or the cast throws. For example, 99 returns cyan and
            // 100 returns green.
            if ((int)value < 100)
            {

                return cyan;
            }
            else
            {

                return green;

            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException("The ConvertBack method is not implemented because this Converter should only be used in a one-way Binding.");
        }
    }
}
