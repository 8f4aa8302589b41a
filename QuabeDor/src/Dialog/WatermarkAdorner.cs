/*
 * Draws a half-transparent watermark over a control, as an adorner with a single ContentPresenter
 * child. The presenter is offset by the control's left and top margin plus padding, centred for
 * item lists other than combo boxes, and sized to the control's rendered size. The adorner ignores
 * hit testing so input reaches the control, and a binding makes its visibility follow the
 * control's IsVisible.
 */
namespace QuabeDor.Dialog
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using System.Windows.Media;

    internal class WatermarkAdorner : Adorner
    {
        private readonly ContentPresenter contentPresenter;

        public WatermarkAdorner(UIElement adornedElement, object watermark)
            : base(adornedElement)
        {
            this.IsHitTestVisible = false;

            this.contentPresenter = new ContentPresenter();
            this.contentPresenter.Content = watermark;
            this.contentPresenter.Opacity = 0.5;
            // The Control property casts the adorned element, so any element that is not a Control
            // throws InvalidCastException here.
            this.contentPresenter.Margin = new Thickness(
                this.Control.Margin.Left + this.Control.Padding.Left,
                this.Control.Margin.Top + this.Control.Padding.Top,
                0,
                0);

            if (this.Control is ItemsControl && !(this.Control is ComboBox))
            {
                this.contentPresenter.VerticalAlignment = VerticalAlignment.Center;
                this.contentPresenter.HorizontalAlignment = HorizontalAlignment.Center;
            }

            var binding = new Binding("IsVisible");
            binding.Source = adornedElement;
            binding.Converter = new BooleanToVisibilityConverter();
            this.SetBinding(VisibilityProperty, binding);
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        private Control Control
        {
            get { return (Control)this.AdornedElement; }
        }

        protected override Visual GetVisualChild(int index)
        {
            // The index is ignored because VisualChildrenCount reports exactly one child.
            return this.contentPresenter;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Measures against the control's current rendered size rather than the constraint, so
            // the adorner matches the control.
            this.contentPresenter.Measure(this.Control.RenderSize);
            return this.Control.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            this.contentPresenter.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
