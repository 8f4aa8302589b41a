// Stands in for Xceed.Wpf.Toolkit.DateTimeUpDown of the Extended WPF Toolkit (WPFToolkit.Extended):
// a text box showing Value in the chosen Format; the Up/Down arrow keys step the hour.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// The display formats of DateTimeUpDown.
    /// </summary>
    public enum DateTimeFormat
    {
        /// <summary>
        /// This enum has only six formats; the toolkit's DateTimeFormat also has others, such as
        /// MonthDay and YearMonth.
        /// </summary>
        FullDateTime,
        LongDate,
        LongTime,
        ShortDate,
        ShortTime,
        Custom
    }

    /// <summary>
    /// A date and time entry box: Value is shown in Format; typed text is parsed on leaving the box.
    /// </summary>
    public class DateTimeUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime?), typeof(DateTimeUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(
            "Format", typeof(DateTimeFormat), typeof(DateTimeUpDown),
            new FrameworkPropertyMetadata(DateTimeFormat.FullDateTime, OnValueChanged));

        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register(
            "FormatString", typeof(string), typeof(DateTimeUpDown),
            new FrameworkPropertyMetadata(null, OnValueChanged));

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public DateTimeFormat Format
        {
            get { return (DateTimeFormat)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        public string FormatString
        {
            get { return (string)GetValue(FormatStringProperty); }
            set { SetValue(FormatStringProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DateTimeUpDown box = (DateTimeUpDown)d;
            box.Text = box.Value.HasValue ? box.Value.Value.ToString(box.GetFormatString()) : string.Empty;
        }

        private string GetFormatString()
        {
            switch (Format)
            {
                case DateTimeFormat.LongDate: return "D";
                case DateTimeFormat.LongTime: return "T";
                case DateTimeFormat.ShortDate: return "d";
                case DateTimeFormat.ShortTime: return "t";
                case DateTimeFormat.Custom: return FormatString ?? "G";
                default: return "F";
            }
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            DateTime parsed;
            if (DateTime.TryParse(Text, out parsed))
            {
                // A time-only format keeps the date part of the current value.
                DateTime old = Value ?? DateTime.Today;
                Value = (Format == DateTimeFormat.ShortTime || Format == DateTimeFormat.LongTime) ? old.Date + parsed.TimeOfDay : parsed;
            }
            else
            {
                OnValueChanged(this, new DependencyPropertyChangedEventArgs());
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if ((e.Key == Key.Up || e.Key == Key.Down) && Value.HasValue)
            {
                // In this stub the arrow keys always step the hour, wherever the caret is; the
                // toolkit's control steps the date part under the caret.
                Value = Value.Value.AddHours(e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }
    }
}
