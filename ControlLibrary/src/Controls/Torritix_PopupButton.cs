/*
 * A button that opens its ContextMenu below itself on a normal left click. When no ContextMenu is
 * set, the click does nothing except being marked handled.
 */
namespace ControlLibrary.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    public class Torritix_PopupButton : Button
    {
        static Torritix_PopupButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Torritix_PopupButton), new FrameworkPropertyMetadata(typeof(Torritix_PopupButton)));
        }

        public Torritix_PopupButton()
        {
            this.Click += new RoutedEventHandler(this.PopupButton_Click);
        }

        private void PopupButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.ContextMenu != null)
            {
                // Setting PlacementTarget anchors the menu to this button before IsOpen shows it.
                this.ContextMenu.PlacementTarget = this;
                this.ContextMenu.IsOpen = true;
            }

            // Marking the click handled stops it from bubbling to ancestor elements.
            e.Handled = true;
        }
    }
}
