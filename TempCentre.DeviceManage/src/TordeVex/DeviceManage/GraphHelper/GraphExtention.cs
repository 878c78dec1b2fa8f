/*
 * Extension methods that build OxyPlot chart parts onto a PlotModel: linear and date-time axes,
 * line series, horizontal and vertical reference lines, text labels, shaded bands and numbered
 * series tags, plus Clear to empty the model and a few small number and text formatters. Series
 * and annotations find their axes through key strings, so each Y key a caller passes must match
 * the key given to one of the AddLineAxis variants. AddLineSeries binds each series to the X axis
 * keyed "X", the key AddDateTimeAxis gives its axis. Every Add method appends to the model, so a
 * redraw calls Clear first and then adds axes, series and annotations again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;
using OxyPlot.Annotations;
using TordeVex.BLL;
using System.Windows.Media;

namespace TordeVex.DeviceManage.GraphHelper
{
    public static class GraphExtention
    {

        /// <summary>
        /// Y axis with dashed gridlines in 8 intervals: for min 0 and max 40 the major step is 5.
        /// Labels show one decimal, except on a right-hand axis, which shows whole numbers.
        /// </summary>
        public static void AddLineAxis(this PlotModel plotModel, string key,double min, double max, AxisPosition axisPosition)
        {
            OxyColor axisGridColor = OxyColor.Parse("#FFDEDEDE");
            LinearAxis lineAxis = new LinearAxis
            {
                Position = axisPosition,
                TextColor = OxyColors.Black,
                IsAxisVisible = true,
                MajorGridlineColor = axisGridColor,
                MajorGridlineStyle = LineStyle.Dash,
                TickStyle = TickStyle.None,
                IsPanEnabled = false,
                MajorStep = (max - min) / 8 ,
                StringFormat = "0.0",
                FontSize = 12,
                Minimum = min,
                Maximum = max,
                Key = key,
                IsZoomEnabled = false,
            };
            if (axisPosition == AxisPosition.Right)
                lineAxis.StringFormat = "0";
            plotModel.Axes.Add(lineAxis);
        }

        /// <summary>
        /// Variant with 10 intervals and font size 11: for 0 to 50 the step is 5. When
        /// isAxisVisible is false the labels are transparent as well as the axis being hidden.
        /// </summary>
        public static void AddLineAxis(this PlotModel plotModel, string key, double min,double max, bool isAxisVisible,AxisPosition axisPosition)
        {
            OxyColor axisGridColor = OxyColor.Parse("#FFDEDEDE");            
            LinearAxis lineAxis = new LinearAxis
            {
                Position = axisPosition,
                TextColor = isAxisVisible ? OxyColors.Black : OxyColors.Transparent,
                IsAxisVisible = isAxisVisible,
                MajorGridlineColor = axisGridColor,
                MajorGridlineStyle = LineStyle.None,
                TickStyle = TickStyle.None,
                IsPanEnabled = false,
                MajorStep = (max - min) / 10 ,
                StringFormat = "0.0",
                FontSize = 11,
                Minimum = min,
                Maximum = max,
                Key = key,
                IsZoomEnabled = false,
            };
            // Labels on a bottom axis are transparent whatever isAxisVisible says.
            if (axisPosition == AxisPosition.Bottom)
            {
                lineAxis.TextColor = OxyColors.Transparent;
            }
            if (axisPosition == AxisPosition.Left) //只有左边的轴显示网格线(虚线)
                lineAxis.MajorGridlineStyle = LineStyle.Dash;
            if (axisPosition == AxisPosition.Right)
                lineAxis.StringFormat = "0";
            plotModel.Axes.Add(lineAxis);
        }


        /// <summary>
        /// Same as the 10-step overload but with 8 intervals and font size 12, and with dashed
        /// gridlines on both left and right axes.
        /// </summary>
        public static void AddLineAxis1(this PlotModel plotModel, string key, double min, double max, bool isAxisVisible, AxisPosition axisPosition)
        {
            OxyColor axisGridColor = OxyColor.Parse("#FFDEDEDE");
            LinearAxis lineAxis = new LinearAxis
            {
                Position = axisPosition,
                TextColor = isAxisVisible ? OxyColors.Black : OxyColors.Transparent,
                IsAxisVisible = isAxisVisible,
                MajorGridlineColor = axisGridColor,
                MajorGridlineStyle = LineStyle.None,
                TickStyle = TickStyle.None,
                IsPanEnabled = false,
                MajorStep = (max - min) / 8,
                StringFormat = "0.0",
                FontSize = 12,
                Minimum = min,
                Maximum = max,
                Key = key,
                IsZoomEnabled = false,
            };
            if (axisPosition == AxisPosition.Bottom)
            {
                lineAxis.TextColor = OxyColors.Transparent;
            }
            if (axisPosition == AxisPosition.Left || axisPosition == AxisPosition.Right) //只有左/右边的轴显示网格线(虚线)
        {
                lineAxis.MajorGridlineStyle = LineStyle.Dash;
            }      
            if (axisPosition == AxisPosition.Right)
                lineAxis.StringFormat = "0";
            plotModel.Axes.Add(lineAxis);
        }

        /// <summary>
        /// Bottom time axis keyed "X", which the line series bind to. min and max are dates in the
        /// axis's double form. The flag sets two things at once: true gives transparent labels on a
        /// visible axis, false gives gray labels on an axis marked not visible.
        /// </summary>
        public static void AddDateTimeAxis(this PlotModel plotModel,bool isTranspanrent,double min, double max,string format  )
        {
            OxyColor axisGridColor = OxyColor.Parse("#FFDEDEDE");
            // Zero padding makes the first and last data points touch the plot edges instead of
            // leaving a margin.
            DateTimeAxis dateTimeAxis = new DateTimeAxis
            {
                Position = AxisPosition.Bottom,
                TextColor = isTranspanrent?OxyColors.Transparent: axisGridColor,
                TickStyle = TickStyle.None,
                IsPanEnabled = false,
                IsZoomEnabled = false,
                Maximum = max,
                Minimum = min,
                Font="Arial",
                FontSize=12,
                StringFormat = format,
                MaximumPadding=0,
                MinimumPadding=0,
                IsAxisVisible= isTranspanrent,
                Key ="X"
            };
            plotModel.Axes.Add(dateTimeAxis);

        }

        /// <summary>
        /// xField and yField name the properties read from each item in source to get the point
        /// coordinates. yAxisKey must match a key passed to an AddLineAxis method.
        /// </summary>
        public static void AddLineSeries(this PlotModel plotModel, string yAxisKey, OxyColor lineColor, OxyColor background, string xField,
      string yField, System.Collections.IEnumerable source,LineStyle lineStyle,double lineWeight)
        {
            var series = plotModel.Series;
            LineSeries lineSeries = new LineSeries
            {
                ItemsSource = source,
                DataFieldX = xField,
                DataFieldY = yField,
                Background = background,
                StrokeThickness = lineWeight,
                LineStyle = lineStyle,               
                Font="Arial",
                FontSize=12,
                Color = lineColor,
                YAxisKey = yAxisKey,
                XAxisKey = "X",
            };
            series.Add(lineSeries);

        }

        /// <summary>
        /// Full-width horizontal line at Y = value on the axis named by key. isTextOverLine selects
        /// Bottom alignment, which puts the text's bottom edge on the line, so the label sits above
        /// it. False hangs the label below the line.
        /// </summary>
        public static void AddHorizontalLine(this PlotModel plotModel, double value,string text,OxyColor lineColor,OxyColor textColor, double lineWeight,
          LineStyle lineStyle,bool isTextOverLine,string key)
        {
            
            var annotations = plotModel.Annotations;
            #region 水平参考线 HorizontalLine
            OxyPlot.Annotations.LineAnnotation horizontalLineOne = new LineAnnotation
            {
                Type = LineAnnotationType.Horizontal,
                Y = value,
                Color = lineColor,
                TextColor = textColor,
                StrokeThickness = lineWeight,
                LineStyle = lineStyle,                
                Font = "Arial",
                FontSize=12,
                Text = text,
                YAxisKey = key,
                TextVerticalAlignment = isTextOverLine ? OxyPlot.VerticalAlignment.Bottom : OxyPlot.VerticalAlignment.Top
            };
            annotations.Add(horizontalLineOne);
            #endregion
        }

        /// <summary>
        /// Places the label at (min, value), so min is an X position such as the left edge of the
        /// time range. The colour comes from the global profile's sensor 1 alarm line setting and
        /// is parsed on each call.
        /// </summary>
        public static void AddTextAnnotation(this PlotModel plotModel, double value,double min, string text,string key,
            bool isTextOverLine = true)
        {
            var annotations = plotModel.Annotations;
            #region 水平参考线 HorizontalLine
            OxyPlot.Annotations.TextAnnotation horizontalLineOne = new TextAnnotation
            {
                TextPosition =new DataPoint(min, value),
                Text = text,
                Font = "Arial",
                FontSize = 12,
                TextColor = OxyColor.Parse(GlobalCommon.GlobalProfile.Sensor1AlarmLineRGB),
                TextHorizontalAlignment = HorizontalAlignment.Left,
                TextVerticalAlignment = isTextOverLine ? OxyPlot.VerticalAlignment.Bottom : OxyPlot.VerticalAlignment.Top,
                StrokeThickness=0,
                YAxisKey = key,
            };
            annotations.Add(horizontalLineOne);
            #endregion
        }


        /// <summary>
        /// Overload with an explicit colour. isLeft false right-aligns the text, so it ends at the
        /// min point instead of starting there.
        /// </summary>
        public static void AddTextAnnotation(this PlotModel plotModel, double value,double min, string text,OxyColor textColor,string key,
         bool isLeft, bool isTextOverLine = true)
        {
            var annotations = plotModel.Annotations;
            #region 水平参考线 HorizontalLine
           OxyPlot.Annotations.TextAnnotation horizontalLineOne = new TextAnnotation
            {
                TextPosition = new DataPoint(min, value),
                Text = text,
               Font="Arial",
               FontSize=12,
                TextColor = textColor,
                TextHorizontalAlignment = isLeft ? HorizontalAlignment.Left : HorizontalAlignment.Right,
                TextVerticalAlignment = isTextOverLine ? OxyPlot.VerticalAlignment.Bottom : OxyPlot.VerticalAlignment.Top,
                StrokeThickness = 0,
                YAxisKey =key
            };
            annotations.Add(horizontalLineOne);
            #endregion
        }

        /// <summary>
        /// Vertical marker at X = value. No axis key is set, so value is read in units of the
        /// model's default X axis.
        /// </summary>
        public static void AddVerticalLine(this PlotModel plotModel, double value, string text, OxyColor lineColor,double lineWeight)
        {
            var annotations = plotModel.Annotations;
            #region 竖直参考线 VerticalLine
            OxyPlot.Annotations.LineAnnotation verticalLineOne = new LineAnnotation
            {
                Type = LineAnnotationType.Vertical,
                X = value,
                Text = text,
                Font = "Arial",
                FontSize=12,
                Color = lineColor,
                StrokeThickness = lineWeight,
                LineStyle = LineStyle.Solid,
                TextRotation = 30,
                TextHorizontalAlignment = HorizontalAlignment.Right,
                TextVerticalAlignment = OxyPlot.VerticalAlignment.Top,
                TextOrientation = AnnotationTextOrientation.Vertical,
            };
            annotations.Add(verticalLineOne);
            #endregion
        }

        /// <summary>
        /// Band between minY and maxY on the axis named by strkey. No X limits are set, so it spans
        /// the whole width. The "SelectedRange" tag lets code pick this annotation out of the
        /// Annotations collection.
        /// </summary>
        public static void AddRectangle(this PlotModel plotModel,  double minY, double maxY, OxyColor color,string strkey)
        {
            var annotations = plotModel.Annotations;
            var rectangleAnnotation = new RectangleAnnotation
            {
                Fill = color,
                MaximumY=maxY,
                Font="Arial",
                FontSize=12,
                MinimumY=minY,
                Tag= "SelectedRange",
                YAxisKey = strkey,
            };
            annotations.Add(rectangleAnnotation);
        }

        /// <summary>
        /// Small coloured box with white text holding lineIndex, placed at a data point, for
        /// example to number a line where it sits. Y is read on the axis "Y" unless another key is
        /// given.
        /// </summary>
        public static void AddLineSeriesTag(this PlotModel plotModel, double positionX,double positionY,
           OxyColor color, int lineIndex,string key = "Y")
        {
            var lineSeries = new TextAnnotation
            {
                Font="Arial",
                FontSize=12,
                TextColor = OxyColors.White,
                Background = color,
                Text = lineIndex.ToString(),
                StrokeThickness = 0,
                Padding = new OxyThickness(2, 0.1,2,0.1),
                TextPosition = new DataPoint(positionX,positionY),
                YAxisKey = key,
                TextVerticalAlignment = VerticalAlignment.Middle
            };
            plotModel.Annotations.Add(lineSeries);
        }

        /// <summary>
        /// All three collections are emptied, so keys and annotations from an earlier build cannot
        /// clash with a rebuild.
        /// </summary>
        public static void Clear(this PlotModel plotModel)
        {
            plotModel.Axes.Clear();
            plotModel.Series.Clear();
            plotModel.Annotations.Clear();
        }
        #region --------------Snapshot-------------
        /// <summary>
        /// Rounds half away from zero. Adding ±0.5 before the int cast, which truncates toward
        /// zero, does the rounding: for 1.25 with 1 decimal, 12.5 + 0.5 = 13, giving 1.3; for
        /// -1.25, -12.5 - 0.5 = -13, giving -1.3.
        /// </summary>
        public static  double RoundX(this double value, int decimals)
        {
            var mult = Math.Pow(10, decimals);
            return (int)(value * mult + Math.Sign(value) * 0.5) / mult;
        }
        /// <summary>
        /// Joins only the non-zero parts in d, h, m, s order, so 1 day 0 h 5 min 3 s becomes
        /// "1d5m3s". Milliseconds are dropped. A span under one second, or a negative span (all
        /// parts negative), gives "0s".
        /// </summary>
        public static string ToElapsed(this TimeSpan elapsed)
        {
            var sb = new StringBuilder();
            if (elapsed.Days > 0)
            {
                sb.Append(string.Format("{0}d", elapsed.Days));
            }
            if (elapsed.Hours > 0)
            {
                sb.Append(string.Format("{0}h", elapsed.Hours));
            }
            if (elapsed.Minutes > 0)
            {
                sb.Append(string.Format("{0}m", elapsed.Minutes));
            }
            if (elapsed.Seconds > 0)
            {
                sb.Append(string.Format("{0}s", elapsed.Seconds));
            }

            if (sb.Length == 0)
            {
                sb.Append("0s");
            }

            return sb.ToString();
        }
        /// <summary>
        /// Maps 1–26 to "A"–"Z" and 27–52 to "AA"–"AZ", like spreadsheet column letters. Numbers
        /// outside 1–52 give "ERROR".
        /// </summary>
        public static string ToABC(this int num)
        {
            if (num < 1 || num > 52) return "ERROR";
            // Adding 64 turns 1 into 65, the ASCII code of 'A'.
            num = num + 64;
            string a = "";
            // Codes past 90 ('Z') belong to the second block: 28 becomes 92, gets the "A" prefix
            // and drops to 66, giving "AB".
            if (num > 90)
            {
                a = "A";
                num = num - 26;
            }
            // The one code byte is decoded as ASCII to get the letter.
            byte[] bytes = new byte[1];
            bytes[0] = (byte)num;
            a += Convert.ToString(ASCIIEncoding.ASCII.GetString(bytes));
            return a;
        }
        #endregion

    }
}
