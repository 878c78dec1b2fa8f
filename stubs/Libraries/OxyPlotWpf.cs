// Stand-in for OxyPlot.Wpf (the WPF view of OxyPlot; the model types come from the real OxyPlot.Core
// package): PlotView, as Page/DataTrim.xaml places it (XAML prefix oxy). Compile-only: it holds the
// model, draws nothing.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using OxyPlot;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    public class PlotView : Control
    {
        /// <summary>A dependency property, so XAML can bind the chart to a view model's PlotModel.</summary>
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            nameof(Model), typeof(PlotModel), typeof(PlotView));

        public PlotModel Model
        {
            get => (PlotModel)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }
    }
}
