/*
 * Chooses the toolbar command template: a CommandViewModel shown in a FrameworkElement gets the
 * "Unstyled_Cmd" DataTemplate, and any other item or container falls back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using Torritix.LORMETO.UI.Core;

namespace Torritix.LORMETO.UI.Selectors
{
    public class ToolbarCmdDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            var cvm = item as CommandViewModel;

            if (element != null && cvm != null)
            {
                var displayName = cvm.DisplayName;

                // FindResource searches up the element tree and then application resources, and
                // throws if the key is not found.
                var dataTemplate = element.FindResource("Unstyled_Cmd") as DataTemplate;

                return dataTemplate;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
