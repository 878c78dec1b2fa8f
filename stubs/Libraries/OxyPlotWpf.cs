// Stand-in for OxyPlot.Wpf (the WPF view of OxyPlot; the model types come from the real OxyPlot.Core
// package): PlotView, as Page/DataTrim.xaml, Parts/Graph.xaml and Parts/SliderChart.xaml place it (XAML
// prefix oxy). It draws its Model with OxyPlot.SkiaSharp into a picture of its own size, again when the
// model is invalidated or the view resized; no zooming, panning or tracker.
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using OxyPlot;

[assembly: XmlnsDefinition("http://oxyplot.org/wpf", "OxyPlot.Wpf")]

namespace OxyPlot.Wpf
{
    public class PlotView : UserControl, IPlotView
    {
        /// <summary>A dependency property, so XAML can bind the chart to a view model's PlotModel.</summary>
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            nameof(Model), typeof(PlotModel), typeof(PlotView), new PropertyMetadata(null, (d, e) => ((PlotView)d).OnModelChanged((PlotModel)e.OldValue)));

        private readonly Image _image = new Image();

        public PlotView()
        {
            Content = _image;
            SizeChanged += (s, e) => Draw();
        }

        public PlotModel Model
        {
            get => (PlotModel)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        /// <summary>The model tells its view (this one) when it has changed, through InvalidatePlot.</summary>
        private void OnModelChanged(PlotModel oldModel)
        {
            ((IPlotModel)oldModel)?.AttachPlotView(null);
            ((IPlotModel)Model)?.AttachPlotView(this);
            Draw();
        }

        private void Draw()
        {
            if (Model == null || ActualWidth < 1 || ActualHeight < 1)
            {
                _image.Source = null;
                return;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                // Plain Skia text, as GraphHelper/Graph renders the report's graph.
                new OxyPlot.SkiaSharp.PngExporter { Width = (int)ActualWidth, Height = (int)ActualHeight, UseTextShaping = false }.Export(Model, stream);
                stream.Position = 0;
                _image.Source = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }

        PlotModel IPlotView.ActualModel => Model;
        Model IView.ActualModel => Model;
        IController IView.ActualController => null;
        OxyRect IView.ClientArea => new OxyRect(0, 0, ActualWidth, ActualHeight);
        void IPlotView.InvalidatePlot(bool updateData) => Dispatcher.BeginInvoke(new Action(Draw));
        void IPlotView.ShowTracker(TrackerHitResult trackerHitResult) { }
        void IPlotView.HideTracker() { }
        void IPlotView.SetClipboardText(string text) { }
        void IView.SetCursorType(CursorType cursorType) { }
        void IView.ShowZoomRectangle(OxyRect rectangle) { }
        void IView.HideZoomRectangle() { }
    }
}
