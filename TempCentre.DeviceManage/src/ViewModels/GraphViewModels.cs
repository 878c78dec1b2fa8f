using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.ViewModel;
using OxyPlot;
using ElroTia;
using TempCentre.DeviceManage.GraphHelper;

namespace TempCentre.DeviceManage.ViewModels
{
    /// <summary>
    /// View model of the record graphs (Parts/Graph, the slider chart under it and the comparison
    /// legend), and base of RightdataViewModel. BindOverViewGraph draws the records with the chosen
    /// options; RefreshGraphData draws the last ones again.
    /// </summary>
    public class GraphViewModels : NotificationObject
    {
        private PlotModel _GraphModel;
        private PlotModel _SliderModel;
        private double _GraphWidth = 1000;
        private ObservableCollection<ComparedGraphLegendItem> _LegendItems = new ObservableCollection<ComparedGraphLegendItem>();

        private List<ISuperDevice> lastDevices;
        private List<TempCentre.Model.MarkList> lastMarkers;
        private Graph lastGraph;

        /// <summary>
        /// The chart of Parts/Graph.
        /// </summary>
        public PlotModel GraphModel
        {
            get { return _GraphModel; }
            set { _GraphModel = value; RaisePropertyChanged("GraphModel"); }
        }

        /// <summary>
        /// The small overview chart under the graph (Parts/SliderChart).
        /// </summary>
        public PlotModel SliderModel
        {
            get { return _SliderModel; }
            set { _SliderModel = value; RaisePropertyChanged("SliderModel"); }
        }

        /// <summary>
        /// Width of the graph and of the slider chart under it.
        /// </summary>
        public double GraphWidth
        {
            get { return _GraphWidth; }
            set { _GraphWidth = value; RaisePropertyChanged("GraphWidth"); }
        }

        /// <summary>
        /// One row per compared record: its name in the colour of its curve.
        /// </summary>
        public ObservableCollection<ComparedGraphLegendItem> LegendItems
        {
            get { return _LegendItems; }
            set { _LegendItems = value; RaisePropertyChanged("LegendItems"); }
        }

        /// <summary>
        /// Draws the records: temperature (channel 1) and humidity (channel 2) curves as chosen, the
        /// marks, the alarm limit lines with or without their labels and the ideal range, on the X
        /// axis of XAxisType (1 date and time, 2 elapsed time, 3 data points). More than one record
        /// is drawn in the record colours and listed in LegendItems. Null or no records clears the
        /// charts.
        /// </summary>
        public void BindOverViewGraph(List<ISuperDevice> devices, bool IsCH1Checked, bool IsCH2Checked, bool IsShowMarkerChecked,
            bool IsShowAlarmLineChecked, bool IsShowLimitLineLabelChecked, bool IsShowIdealRangeChecked, int FormType, int XAxisType, List<TempCentre.Model.MarkList> markers)
        {
            Graph graph = new Graph();
            graph.IsShowTemperature = IsCH1Checked;
            graph.IsShowHumidity = IsCH2Checked;
            graph.IsShowMarkers = IsShowMarkerChecked;
            graph.IsShowLimitLine = IsShowAlarmLineChecked;
            graph.IsShowLimitLineLabel = IsShowLimitLineLabelChecked;
            graph.IsShowIdealRange = IsShowIdealRangeChecked;
            graph.XAxisType = XAxisType;

            lastDevices = devices;
            lastMarkers = markers;
            lastGraph = graph;
            Draw();
        }

        /// <summary>
        /// Draws the records of the last BindOverViewGraph again, with the same options.
        /// </summary>
        public void RefreshGraphData()
        {
            if (lastGraph == null)
                return;
            Draw();
        }

        /// <summary>
        /// Sets the width of the graph and of the slider chart together.
        /// </summary>
        public void SetGraphLEFTRIGHTWidth(double width)
        {
            GraphWidth = width;
        }

        private void Draw()
        {
            LegendItems.Clear();
            ISuperDevice[] devices = lastDevices == null ? new ISuperDevice[0] : lastDevices.Where(d => d != null).ToArray();
            if (devices.Length == 0)
            {
                GraphModel = null;
                SliderModel = null;
                return;
            }
            bool isCompare = devices.Length > 1;
            GraphModel = lastGraph.BuildModel(lastMarkers, devices, isCompare);
            SliderModel = lastGraph.InitSamllGraph(lastGraph.Calculate(int.MinValue, int.MinValue, devices), devices);
            if (isCompare)
            {
                for (int i = 0; i < devices.Length; i++)
                {
                    LegendItems.Add(new ComparedGraphLegendItem()
                    {
                        Index = i + 1,
                        RecordName = devices[i].RecordName,
                        RecordID = devices[i].SerialNumber + "_" + devices[i].TripNumber,
                        Color = ReportService.PdfElementGenerator.RecordColours[i % ReportService.PdfElementGenerator.RecordColours.Length],
                    });
                }
            }
        }
    }

    /// <summary>
    /// A row of the comparison legend: the record's number, name and ID, in the colour of its curve.
    /// </summary>
    public class ComparedGraphLegendItem
    {
        public int Index { get; set; }
        public string RecordName { get; set; }
        public string RecordID { get; set; }
        /// <summary>The curve's colour as #RRGGBB.</summary>
        public string Color { get; set; }
    }
}
