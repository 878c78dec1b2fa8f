// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit): DateTimePicker (Page/Calibration.xaml,
// Parts/Config.xaml) and RangeSlider (Page/DataTrim.xaml, DataTrimViewModels), XAML prefix xctk.
// Compile-only: it holds the values set, draws nothing.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>A date and time box: Value, shown in FormatString.</summary>
    public class DateTimePicker : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(System.DateTime?), typeof(DateTimePicker));
        public static readonly DependencyProperty FormatStringProperty = DependencyProperty.Register("FormatString", typeof(string), typeof(DateTimePicker));
        public System.DateTime? Value { get => (System.DateTime?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public string FormatString { get => (string)GetValue(FormatStringProperty); set => SetValue(FormatStringProperty, value); }
    }

    /// <summary>A slider with two thumbs choosing the range LowerValue..HigherValue within Minimum..Maximum.</summary>
    public class RangeSlider : Control
    {
        private double _lowerValue;
        private double _higherValue;

        public double Minimum { get; set; }
        public double Maximum { get; set; }

        public double LowerValue
        {
            get => _lowerValue;
            set { if (_lowerValue == value) return; _lowerValue = value; LowerValueChanged?.Invoke(this, new RoutedEventArgs()); }
        }

        public double HigherValue
        {
            get => _higherValue;
            set { if (_higherValue == value) return; _higherValue = value; HigherValueChanged?.Invoke(this, new RoutedEventArgs()); }
        }

        public event RoutedEventHandler LowerValueChanged;
        public event RoutedEventHandler HigherValueChanged;
    }
}
