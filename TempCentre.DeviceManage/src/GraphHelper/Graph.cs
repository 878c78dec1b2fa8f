using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ElroTia;
using OxyPlot;
using OxyPlot.Axes;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.ReportService;
using TordeVex.DeviceManage.GraphHelper;

namespace TempCentre.DeviceManage.GraphHelper
{
    /// <summary>
    /// The kinds of X axis a graph can have, as the record views number them (Graph.XAxisType).
    /// </summary>
    public static class XAxis
    {
        public static class XAxisType
        {
            /// <summary>Date and time of each reading (the user's format, local time).</summary>
            public const int Date = 1;
            /// <summary>Time since the record's first reading.</summary>
            public const int ElapsedTime = 2;
            /// <summary>Number of the reading (1 for the first).</summary>
            public const int DataPoints = 3;
        }
    }

    /// <summary>
    /// Draws the readings of one or more records as a chart: an OxyPlot model, or that model as a
    /// PNG (drawn with SkiaSharp, so it needs no WPF and runs on any thread and any platform).
    /// Readings are UTC; marks (IsMark points) are left out of the curves and can be drawn as
    /// vertical lines instead. Set the IsShow... switches and XAxisType before drawing.
    /// </summary>
    public class Graph
    {
        private const string TemperatureAxisKey = "Y";
        private const string HumidityAxisKey = "Y1";
        /// <summary>GraphExtention ties every series to the bottom axis by this key.</summary>
        private const string TimeAxisKey = "X";
        private static readonly OxyColor MarkerColour = OxyColor.Parse("#FF808080");

        public Graph()
        {
            XAxisType = XAxis.XAxisType.Date;
        }

        /// <summary>An XAxis.XAxisType value. IsShowElpasedTime overrides it.</summary>
        public int XAxisType { get; set; }

        /// <summary>The X axis shows the time since each record's first reading (1d2h30m, ...).</summary>
        public bool IsShowElpasedTime { get; set; }

        /// <summary>Draw the temperature curves (channel 1), on the left axis.</summary>
        public bool IsShowTemperature { get; set; }

        /// <summary>
        /// Draw the humidity curves (channel 2) of the records that record humidity, on a 0-100 %RH
        /// axis: the right one beside temperature, the left one alone.
        /// </summary>
        public bool IsShowHumidity { get; set; }

        /// <summary>Draw each record's alarm limits as horizontal lines.</summary>
        public bool IsShowLimitLine { get; set; }

        /// <summary>Write the limit's value on each limit line.</summary>
        public bool IsShowLimitLineLabel { get; set; }

        /// <summary>Shade the band between each record's lower and upper alarm limits.</summary>
        public bool IsShowIdealRange { get; set; }

        /// <summary>Draw the marks as vertical lines.</summary>
        public bool IsShowMarkers { get; set; }

        /// <summary>
        /// The span of the readings (marks left out) of devices that lie in a window of
        /// [minSeconds, maxSeconds] seconds from the earliest of them. int.MinValue for either bound
        /// leaves that side open, so Calculate(int.MinValue, int.MinValue, devices) gives the
        /// earliest and latest reading. Null when no device has a reading in the window.
        /// </summary>
        public XYRange Calculate(int minSeconds, int maxSeconds, ISuperDevice[] devices)
        {
            List<DateTime> times = ReadingTimes(devices);
            if (times.Count == 0) return null;
            DateTime first = times.Min();
            DateTime from = minSeconds == int.MinValue ? DateTime.MinValue : first.AddSeconds(minSeconds);
            DateTime to = maxSeconds == int.MinValue ? DateTime.MaxValue : first.AddSeconds(maxSeconds);
            List<DateTime> inWindow = times.Where(t => t >= from && t <= to).ToList();
            if (inWindow.Count == 0) return null;
            return new XYRange { MinTime = inWindow.Min(), MaxTime = inWindow.Max() };
        }

        /// <summary>
        /// The small overview chart of the trim dialog, as DataTrimGraph draws it: no visible axes,
        /// a date X axis running from range.MinTime to range.MaxTime (UTC, as
        /// DateTimeAxis.ToDouble gives them, so a slider over the same doubles lines up), the
        /// readings in that span in the profile's curve colours. An empty model when range is null
        /// or there is no device.
        /// </summary>
        public PlotModel InitSamllGraph(XYRange range, ISuperDevice[] devices)
        {
            PlotModel model = new PlotModel { Background = OxyColors.White };
            if (range == null || devices == null || devices.Length == 0) return model;

            double begin = DateTimeAxis.ToDouble(range.MinTime);
            double end = DateTimeAxis.ToDouble(range.MaxTime);
            // DateTimeAxis doubles are days: a single reading gets an hour's width.
            if (end <= begin) end = begin + 1.0 / 24;
            model.AddDateTimeAxis(false, begin, end, "");

            List<CurveData> curves = BuildCurves(devices, false, range.MinTime, range.MaxTime);
            AddAxesAndCurves(model, curves, devices, false);
            return model;
        }

        /// <summary>
        /// The graph of one record's report as a PNG of width × height pixels: curves in the
        /// profile's colours, with the marks of markList (null or empty: the record's own marks)
        /// when IsShowMarkers. Null when there is nothing to draw.
        /// </summary>
        public byte[] GenerateImage(int width, int height, List<TempCentre.Model.MarkList> markList, ISuperDevice[] devices)
        {
            return Render(BuildReportModel(markList, devices, false), width, height);
        }

        /// <summary>
        /// The graph of a comparison report as a PNG of width × height pixels: record n's curve is
        /// drawn in the record colour n (the colour of its number in the report's record list).
        /// Marks as in GenerateImage. Null when there is nothing to draw.
        /// </summary>
        public byte[] NewGenerateImage(int width, int height, List<TempCentre.Model.MarkList> markList, ISuperDevice[] devices)
        {
            return Render(BuildReportModel(markList, devices, true), width, height);
        }

        /// <summary>
        /// The chart of the record screens (one record, or record colours for a comparison), as an
        /// OxyPlot model for the WPF PlotView. Null when there is nothing to draw.
        /// </summary>
        public PlotModel BuildModel(List<TempCentre.Model.MarkList> markList, ISuperDevice[] devices, bool recordColours)
        {
            return BuildReportModel(markList, devices, recordColours);
        }

        #region Model
        /// <summary>The readings of one channel of one record, ready for GraphExtention.AddLineSeries.</summary>
        private class CurveData
        {
            public int DeviceIndex;
            public bool IsHumidity;
            public List<TempCentreData> Points;
        }

        private bool ElapsedAxis
        {
            get { return IsShowElpasedTime || XAxisType == XAxis.XAxisType.ElapsedTime; }
        }

        private bool DataPointAxis
        {
            get { return !ElapsedAxis && XAxisType == XAxis.XAxisType.DataPoints; }
        }

        private string XField
        {
            get { return ElapsedAxis ? "TimeInterval" : DataPointAxis ? "DataNamu" : "PointTime"; }
        }

        private PlotModel BuildReportModel(List<TempCentre.Model.MarkList> markList, ISuperDevice[] devices, bool recordColours)
        {
            if (devices == null) return null;
            devices = devices.Where(d => d != null).ToArray();
            if (devices.Length == 0) return null;

            List<CurveData> curves = BuildCurves(devices, recordColours, DateTime.MinValue, DateTime.MaxValue);
            if (curves.Count == 0) return null;

            PlotModel model = new PlotModel
            {
                Background = OxyColors.White,
                PlotAreaBorderColor = OxyColor.Parse("#FFAAAAAA"),
                PlotAreaBorderThickness = new OxyThickness(1),
                Padding = new OxyThickness(4, 8, 8, 4),
                DefaultFont = "Arial",
            };
            AddTimeAxis(model, curves);
            AddAxesAndCurves(model, curves, devices, recordColours);

            if (IsShowMarkers)
            {
                AddMarkers(model, markList, devices, recordColours);
            }
            return model;
        }

        /// <summary>
        /// One curve for each shown channel of each device that has readings in [from, to]: its
        /// readings, numbered from 1, with TimeInterval in seconds from the device's first reading.
        /// </summary>
        private List<CurveData> BuildCurves(ISuperDevice[] devices, bool recordColours, DateTime from, DateTime to)
        {
            List<CurveData> curves = new List<CurveData>();
            for (int i = 0; i < devices.Length; i++)
            {
                ISuperDevice device = devices[i];
                if (device == null) continue;
                DateTime? origin = FirstReading(device);
                if (origin == null) continue;

                if (IsShowTemperature && device.tempList != null)
                {
                    List<TempCentreData> points = new List<TempCentreData>();
                    int number = 0;
                    foreach (PointKeyValue p in device.tempList.Where(p => p != null && !p.IsMark).OrderBy(p => p.PointTime))
                    {
                        number++;
                        if (p.PointTime < from || p.PointTime > to) continue;
                        points.Add(new TempCentreData
                        {
                            DataNamu = number,
                            TimeInterval = (p.PointTime - origin.Value).TotalSeconds,
                            PointTime = p.PointTime,
                            PointTemp = p.PointTemp,
                            SerialNumber = device.SerialNumber,
                            TripNumber = device.TripNumber,
                        });
                    }
                    if (points.Count > 0) curves.Add(new CurveData { DeviceIndex = i, IsHumidity = false, Points = points });
                }

                if (IsShowHumidity && device.IsHumidity && device.RHList != null)
                {
                    List<TempCentreData> points = new List<TempCentreData>();
                    int number = 0;
                    foreach (PointRHKeyValue p in device.RHList.Where(p => p != null && !p.IsMark).OrderBy(p => p.PointTime))
                    {
                        number++;
                        if (p.PointTime < from || p.PointTime > to) continue;
                        points.Add(new TempCentreData
                        {
                            DataNamu = number,
                            TimeInterval = (p.PointTime - origin.Value).TotalSeconds,
                            PointTime = p.PointTime,
                            PointRH = p.PointRH,
                            SerialNumber = device.SerialNumber,
                            TripNumber = device.TripNumber,
                        });
                    }
                    if (points.Count > 0) curves.Add(new CurveData { DeviceIndex = i, IsHumidity = true, Points = points });
                }
            }
            return curves;
        }

        /// <summary>
        /// The bottom axis (key "X") over the curves' span: dates in the user's format and local
        /// time, elapsed time, or reading numbers.
        /// </summary>
        private void AddTimeAxis(PlotModel model, List<CurveData> curves)
        {
            IEnumerable<TempCentreData> all = curves.SelectMany(c => c.Points);
            Axis axis;
            if (ElapsedAxis)
            {
                double max = Math.Max(all.Max(p => p.TimeInterval), 1);
                axis = new TimeSpanAxis
                {
                    Minimum = 0,
                    Maximum = max,
                    LabelFormatter = v => TimeSpan.FromSeconds(v).ToElapsed(),
                };
            }
            else if (DataPointAxis)
            {
                double max = Math.Max(all.Max(p => (double)p.DataNamu.GetValueOrDefault()), 2);
                axis = new LinearAxis
                {
                    Minimum = 1,
                    Maximum = max,
                    StringFormat = "0",
                };
            }
            else
            {
                double min = DateTimeAxis.ToDouble(all.Min(p => p.PointTime));
                double max = DateTimeAxis.ToDouble(all.Max(p => p.PointTime));
                if (max <= min) max = min + 1.0 / 24;
                model.AddDateTimeAxis(true, min, max, "");
                axis = model.Axes.Last();
                string format = DateFormat();
                axis.LabelFormatter = v => DateTimeAxis.ToDateTime(v, TimeSpan.FromSeconds(1)).ToLocalTime().ToString(format, CultureInfo.CurrentCulture);
            }

            if (!model.Axes.Contains(axis))
            {
                axis.Position = AxisPosition.Bottom;
                axis.Key = TimeAxisKey;
                axis.TickStyle = TickStyle.None;
                axis.IsPanEnabled = false;
                axis.IsZoomEnabled = false;
                axis.MinimumPadding = 0;
                axis.MaximumPadding = 0;
                axis.Font = "Arial";
                axis.FontSize = 12;
                model.Axes.Add(axis);
            }
            axis.IsAxisVisible = true;
            axis.TextColor = OxyColors.Black;
            axis.MajorGridlineStyle = LineStyle.Dash;
            axis.MajorGridlineColor = OxyColor.Parse("#FFDEDEDE");
        }

        /// <summary>
        /// The value axes, the limit lines and ideal ranges (when asked for) and the curves. The
        /// axes are visible only in the report graphs (model with a visible X axis).
        /// </summary>
        private void AddAxesAndCurves(PlotModel model, List<CurveData> curves, ISuperDevice[] devices, bool recordColours)
        {
            bool visible = model.Axes.Any(a => a.IsAxisVisible);
            var profile = GlobalCommon.GlobalProfile;
            bool showTemperature = IsShowTemperature;
            bool showHumidity = IsShowHumidity && devices.Any(d => d != null && d.IsHumidity);

            // Each device with its upper and lower limits, for the lines, the ideal ranges and the axis span.
            var temperatureLimits = new List<Tuple<ISuperDevice, List<double>, List<double>>>();
            var humidityLimits = new List<Tuple<ISuperDevice, List<double>, List<double>>>();
            foreach (ISuperDevice device in devices.Where(d => d != null))
            {
                if (showTemperature) temperatureLimits.Add(Tuple.Create(device, UpperTemperatureLimits(device), LowerTemperatureLimits(device)));
                if (showHumidity && device.IsHumidity && device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
                    humidityLimits.Add(Tuple.Create(device, ParseLimits(device.AlarmHighHumidityLimit), ParseLimits(device.AlarmLowHumidityLimit)));
            }

            if (showTemperature)
            {
                List<double> values = curves.Where(c => !c.IsHumidity).SelectMany(c => c.Points).Select(p => p.PointTemp).ToList();
                if (IsShowLimitLine || IsShowIdealRange)
                    values.AddRange(temperatureLimits.SelectMany(l => l.Item2.Concat(l.Item3)));
                double min, max;
                NiceRange(values, out min, out max);
                model.AddLineAxis(TemperatureAxisKey, min, max, visible, AxisPosition.Left);
                if (visible)
                {
                    string unit = devices.Where(d => d != null).Select(d => d.TempUnit).FirstOrDefault(u => !string.IsNullOrEmpty(u)) ?? "C";
                    Axis axis = model.Axes.Last();
                    axis.Title = "°" + unit;
                    axis.TitleFontSize = 12;
                    axis.StringFormat = StepFormat(max - min);
                }
            }
            if (showHumidity)
            {
                AxisPosition position = showTemperature ? AxisPosition.Right : AxisPosition.Left;
                model.AddLineAxis(HumidityAxisKey, 0, 100, visible, position);
                if (visible)
                {
                    Axis axis = model.Axes.Last();
                    axis.Title = "%RH";
                    axis.TitleFontSize = 12;
                    axis.StringFormat = "0";
                    axis.MajorGridlineStyle = showTemperature ? LineStyle.None : LineStyle.Dash;
                }
            }
            if (!showTemperature && !showHumidity) return;

            // Ideal ranges below everything else, then limit lines, then the curves on top.
            if (IsShowIdealRange)
            {
                foreach (var l in temperatureLimits.Where(l => l.Item2.Count > 0 && l.Item3.Count > 0))
                    model.AddRectangle(l.Item3.Max(), l.Item2.Min(), Transparent(profile.Sensor1IdealRangeRGB, 0x40), TemperatureAxisKey);
                foreach (var l in humidityLimits.Where(l => l.Item2.Count > 0 && l.Item3.Count > 0))
                    model.AddRectangle(l.Item3.Max(), l.Item2.Min(), Transparent(profile.Sensor2IdealRangeRGB, 0x40), HumidityAxisKey);
            }
            if (IsShowLimitLine)
            {
                var drawn = new HashSet<string>();
                foreach (var l in temperatureLimits)
                    AddLimitLines(model, l.Item1, l.Item2.Concat(l.Item3), "°" + l.Item1.TempUnit, profile.Sensor1AlarmLineRGB,
                        profile.Sensor1AlarmLineLinear, TemperatureAxisKey, drawn);
                foreach (var l in humidityLimits)
                    AddLimitLines(model, l.Item1, l.Item2.Concat(l.Item3), "%RH", profile.Sensor2AlarmLineRGB,
                        profile.Sensor2AlarmLineLinear, HumidityAxisKey, drawn);
            }

            foreach (CurveData curve in curves)
            {
                OxyColor colour = recordColours
                    ? OxyColor.Parse(PdfElementGenerator.RecordColours[curve.DeviceIndex % PdfElementGenerator.RecordColours.Length])
                    : ParseColour(curve.IsHumidity ? profile.Sensor2CurveRGB : profile.Sensor1CurveRGB, OxyColors.Blue);
                string linear = curve.IsHumidity ? profile.Sensor2CurveLinear : profile.Sensor1CurveLinear;
                model.AddLineSeries(curve.IsHumidity ? HumidityAxisKey : TemperatureAxisKey, colour, OxyColors.Transparent,
                    XField, curve.IsHumidity ? "PointRH" : "PointTemp", curve.Points, LineStyleOf(linear), LineWeightOf(linear));
            }
        }

        private void AddLimitLines(PlotModel model, ISuperDevice device, IEnumerable<double> limits, string unit, string rgb,
            string linear, string axisKey, HashSet<string> drawn)
        {
            OxyColor colour = ParseColour(rgb, OxyColors.Red);
            foreach (double limit in limits)
            {
                // Records that share a limit share its line.
                if (!drawn.Add(axisKey + ":" + limit.ToString("R", CultureInfo.InvariantCulture))) continue;
                string text = IsShowLimitLineLabel ? FormatValue(limit) + unit : null;
                model.AddHorizontalLine(limit, text, colour, colour, LineWeightOf(linear), LineStyleOf(linear), true, axisKey);
            }
        }

        /// <summary>
        /// Vertical lines at the marks: those of markList that belong to a drawn device (by serial and
        /// trip number when set), else each device's own mark points; numbered in time order. Grey,
        /// or in the record's colour in a comparison graph; a mark that falls on one already drawn
        /// with the same text is left out.
        /// </summary>
        private void AddMarkers(PlotModel model, List<TempCentre.Model.MarkList> markList, ISuperDevice[] devices, bool recordColours)
        {
            var drawn = new HashSet<string>();
            for (int i = 0; i < devices.Length; i++)
            {
                ISuperDevice device = devices[i];
                OxyColor colour = recordColours ? OxyColor.Parse(PdfElementGenerator.RecordColours[i % PdfElementGenerator.RecordColours.Length]) : MarkerColour;
                DateTime? origin = FirstReading(device);
                if (origin == null) continue;

                var marks = new List<Tuple<DateTime, string>>();
                if (markList != null)
                {
                    foreach (TempCentre.Model.MarkList mark in markList)
                    {
                        if (mark == null) continue;
                        if (!string.IsNullOrEmpty(mark.SN) && mark.SN != device.SerialNumber) continue;
                        if (!string.IsNullOrEmpty(mark.TN) && mark.TN != device.TripNumber) continue;
                        DateTime time;
                        if (!TryParseMarkTime(mark.MarkTime, out time)) continue;
                        marks.Add(Tuple.Create(time, mark.MarkName));
                    }
                }
                if (marks.Count == 0 && device.tempList != null)
                {
                    marks.AddRange(device.tempList.Where(p => p != null && p.IsMark).Select(p => Tuple.Create(p.PointTime, (string)null)));
                }

                int number = 0;
                foreach (var mark in marks.OrderBy(m => m.Item1))
                {
                    number++;
                    double x;
                    if (ElapsedAxis) x = (mark.Item1 - origin.Value).TotalSeconds;
                    else if (DataPointAxis) x = (device.tempList ?? new List<PointKeyValue>()).Count(p => p != null && !p.IsMark && p.PointTime <= mark.Item1);
                    else x = DateTimeAxis.ToDouble(mark.Item1);
                    string text = string.IsNullOrEmpty(mark.Item2) ? "M" + number : mark.Item2;
                    if (!drawn.Add(x.ToString("R", CultureInfo.InvariantCulture) + "|" + text)) continue;
                    model.AddVerticalLine(x, text, colour, 1);
                }
            }
        }
        #endregion

        #region Rendering
        private static byte[] Render(PlotModel model, int width, int height)
        {
            if (model == null || width <= 0 || height <= 0) return null;
            using (MemoryStream stream = new MemoryStream())
            {
                var exporter = new OxyPlot.SkiaSharp.PngExporter
                {
                    Width = width,
                    Height = height,
                    // Plain Skia text: no HarfBuzz shaping, which needs a native library of its own.
                    UseTextShaping = false,
                };
                exporter.Export(model, stream);
                return stream.ToArray();
            }
        }
        #endregion

        #region Helpers
        private static List<DateTime> ReadingTimes(ISuperDevice[] devices)
        {
            List<DateTime> times = new List<DateTime>();
            if (devices == null) return times;
            foreach (ISuperDevice device in devices)
            {
                if (device == null || device.tempList == null) continue;
                times.AddRange(device.tempList.Where(p => p != null && !p.IsMark).Select(p => p.PointTime));
            }
            return times;
        }

        /// <summary>The time of the device's first reading (temperature, else humidity); null when it has none.</summary>
        private static DateTime? FirstReading(ISuperDevice device)
        {
            if (device == null) return null;
            var temps = device.tempList == null ? new List<DateTime>() : device.tempList.Where(p => p != null && !p.IsMark).Select(p => p.PointTime).ToList();
            if (temps.Count > 0) return temps.Min();
            var rhs = device.RHList == null ? new List<DateTime>() : device.RHList.Where(p => p != null && !p.IsMark).Select(p => p.PointTime).ToList();
            if (rhs.Count > 0) return rhs.Min();
            return null;
        }

        /// <summary>Upper alarm limits of channel 1: high (mode 1) or A1 to A3 (mode 2).</summary>
        private static List<double> UpperTemperatureLimits(ISuperDevice device)
        {
            if (device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow) return ParseLimits(device.AlarmHighTemperatureLimit);
            if (device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple) return ParseLimits(device.A1, device.A2, device.A3);
            return new List<double>();
        }

        /// <summary>Lower alarm limits of channel 1: low (mode 1) or A4, A5 and L3 (mode 2).</summary>
        private static List<double> LowerTemperatureLimits(ISuperDevice device)
        {
            if (device.CH1AlarmMode == ElroTia.Enums.AlarmMode.HighLow) return ParseLimits(device.AlarmLowTemperatureLimit);
            if (device.CH1AlarmMode == ElroTia.Enums.AlarmMode.Multiple) return ParseLimits(device.A4, device.A5, device.L3);
            return new List<double>();
        }

        /// <summary>The limits that are set: stored texts use '.' or ',' as the decimal symbol.</summary>
        private static List<double> ParseLimits(params string[] texts)
        {
            List<double> limits = new List<double>();
            foreach (string text in texts)
            {
                if (string.IsNullOrWhiteSpace(text)) continue;
                double value;
                if (double.TryParse(text.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    limits.Add(value);
            }
            return limits;
        }

        private static bool TryParseMarkTime(string text, out DateTime time)
        {
            time = DateTime.MinValue;
            if (string.IsNullOrWhiteSpace(text)) return false;
            // Marks are stored as the reading's (UTC) time in the default format, yyyy-MM-dd HH:mm:ss.
            return DateTime.TryParseExact(text.Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out time);
        }

        /// <summary>
        /// Bounds for a value axis of 10 equal steps (GraphExtention.AddLineAxis) that hold every
        /// value with some room, the steps being 1, 2, 2.5 or 5 times a power of ten.
        /// </summary>
        private static void NiceRange(List<double> values, out double min, out double max)
        {
            if (values.Count == 0) { min = 0; max = 10; return; }
            double low = values.Min(), high = values.Max();
            double span = high - low;
            double margin = Math.Max(span * 0.1, 1);
            low -= margin;
            high += margin;
            double rough = (high - low) / 10;
            double magnitude = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double step = magnitude * 10;
            foreach (double factor in new[] { 1, 2, 2.5, 5, 10 })
            {
                double candidate = factor * magnitude;
                double start = Math.Floor(low / candidate) * candidate;
                if (start + 10 * candidate >= high) { step = candidate; break; }
            }
            min = Math.Floor(low / step) * step;
            max = min + 10 * step;
        }

        private static string StepFormat(double span)
        {
            double step = span / 10;
            return Math.Abs(step - Math.Round(step)) < 1e-9 ? "0" : "0.0";
        }

        /// <summary>A value with one decimal in the user's decimal symbol.</summary>
        private static string FormatValue(double value)
        {
            string text = value.ToString("0.0", CultureInfo.InvariantCulture);
            string symbol = null;
            try { symbol = GlobalCommon.GlobalProfile.symbol; } catch { }
            return symbol == "," ? text.Replace(".", ",") : text;
        }

        private static string DateFormat()
        {
            string format = null;
            try { format = GlobalCommon.GlobalProfile.DateTimeFormator; } catch { }
            if (string.IsNullOrWhiteSpace(format)) format = "yyyy-MM-dd HH:mm:ss";
            // Date above time, as DataTrimGraph.GetXAxis does.
            return format.Replace(" ", "\n");
        }

        /// <summary>A profile line setting: 0-2 solid, 3 or more dashed.</summary>
        private static LineStyle LineStyleOf(string linear)
        {
            return LinearOf(linear) < 3 ? LineStyle.Solid : LineStyle.Dash;
        }

        /// <summary>A profile line setting: thickness is the setting mod 3 plus 1.</summary>
        private static double LineWeightOf(string linear)
        {
            return LinearOf(linear) % 3 + 1;
        }

        private static int LinearOf(string linear)
        {
            int value;
            return int.TryParse(linear, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) && value >= 0 ? value : 0;
        }

        private static OxyColor ParseColour(string rgb, OxyColor fallback)
        {
            if (string.IsNullOrWhiteSpace(rgb)) return fallback;
            try { return OxyColor.Parse(rgb); }
            catch (FormatException) { return fallback; }
        }

        private static OxyColor Transparent(string rgb, byte alpha)
        {
            OxyColor colour = ParseColour(rgb, OxyColors.Cyan);
            return OxyColor.FromAColor(alpha, colour);
        }
        #endregion
    }
}
