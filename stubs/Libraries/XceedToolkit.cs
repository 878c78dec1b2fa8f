// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit): DateTimePicker (Page/Calibration.xaml,
// Parts/Config.xaml) and RangeSlider (Page/DataTrim.xaml, DataTrimViewModels), XAML prefix xctk.
// The date and time is a TextBox; the range is two Sliders on one track.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>A date and time box: Value, shown in FormatString; a date and time typed in it is taken into Value when it loses focus.</summary>
    public class DateTimePicker : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(System.DateTime?), typeof(DateTimePicker),
            new PropertyMetadata(null, (d, e) => ((DateTimePicker)d).ShowValue()));
        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register("FormatString", typeof(string), typeof(DateTimePicker),
            new PropertyMetadata(null, (d, e) => ((DateTimePicker)d).ShowValue()));
        public System.DateTime? Value { get => (System.DateTime?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public string FormatString { get => (string)GetValue(FormatStringProperty); set => SetValue(FormatStringProperty, value); }

        private void ShowValue() => Text = Value?.ToString(FormatString);

        /// <summary>Text that is no date and time in FormatString leaves Value as it was and is shown again.</summary>
        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            if (DateTime.TryParseExact(Text, FormatString ?? "G", null, DateTimeStyles.None, out DateTime value))
                Value = value;
            ShowValue();
            base.OnLostKeyboardFocus(e);
        }
    }

    /// <summary>
    /// A slider with two thumbs choosing the range LowerValue..HigherValue within Minimum..Maximum: two
    /// Sliders on one track, the one whose thumb is nearer the mouse on top, so either thumb can be taken.
    /// </summary>
    public class RangeSlider : UserControl
    {
        private readonly Slider _lower = new Slider();
        private readonly Slider _higher = new Slider();

        public RangeSlider()
        {
            Content = new Grid { Children = { _lower, _higher } };
            _lower.ValueChanged += (s, e) => LowerValueChanged?.Invoke(this, new RoutedEventArgs());
            _higher.ValueChanged += (s, e) => HigherValueChanged?.Invoke(this, new RoutedEventArgs());
        }

        public double Minimum { get => _lower.Minimum; set { _lower.Minimum = value; _higher.Minimum = value; } }
        public double Maximum { get => _lower.Maximum; set { _lower.Maximum = value; _higher.Maximum = value; } }
        public double LowerValue { get => _lower.Value; set => _lower.Value = value; }
        public double HigherValue { get => _higher.Value; set => _higher.Value = value; }

        public event RoutedEventHandler LowerValueChanged;
        public event RoutedEventHandler HigherValueChanged;

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Released)
            {
                double at = Minimum + (Maximum - Minimum) * e.GetPosition(this).X / ActualWidth;
                Panel.SetZIndex(_lower, Math.Abs(at - LowerValue) < Math.Abs(at - HigherValue) ? 1 : 0);
            }
            base.OnMouseMove(e);
        }
    }
}
