/*
 * A content control with no logic of its own; its static constructor makes WPF apply the default
 * style keyed to this type.
 */
namespace ControlLibrary.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    public class Torritix_PageInfo : ContentControl
    {
        static Torritix_PageInfo()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Torritix_PageInfo), new FrameworkPropertyMetadata(typeof(Torritix_PageInfo)));
        }
    }
}
