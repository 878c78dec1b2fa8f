/*
 * Builds an OxyPlot chart of a device's temperature readings, plus humidity in one alarm mode,
 * optionally trimmed to a time window, and produces ten time labels for the same span. Device must
 * be set before GetModel is called. GetModel passes the readings through ConvertToTempCentreData,
 * which filters them by the MinValue/MaxValue millisecond offsets and writes the full span into
 * MaxValue when no trim is set. The axes always cover the full untrimmed range, while the series
 * may hold only the trimmed points.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Linq;
using TempCentre.DeviceManage.GraphHelper;
using TordeVex.DeviceManage.GraphHelper;
using TempCentre.DeviceManage.Models;
using System.Windows;

namespace TempCentre.DeviceManage.GraphHelper
{
    public class DataTrimGraph
    {
        public ElroTia.ISuperDevice Device
        {
            get;
            set;
        }

        /// <summary>
        /// Upper bound of the trim window, in milliseconds after the earliest reading. It is
        /// overwritten with the full span whenever MinValue holds the int.MinValue sentinel.
        /// </summary>
        public double MaxValue
        {
            get;
            set;
        }

        /// <summary>
        /// Lower bound of the trim window, in milliseconds after the earliest reading. The value
        /// int.MinValue means no trim.
        /// </summary>
        public double MinValue
        {
            get;
            set;
        }

        public PlotModel GetModel()
        {
            if (Device == null) return null;
            PlotModel model = new PlotModel();
            List<TempCentreData> TempData = ConvertToTempCentreData(Device);
            // tempList must hold at least one reading, because Min and Max throw on an empty
            // sequence.
            double BeginTimeDouble = DateTimeAxis.ToDouble(Device.tempList.Min(T => T.PointTime));
            double EndTimeDouble = DateTimeAxis.ToDouble(Device.tempList.Max(T => T.PointTime));
            model.AddDateTimeAxis(false, BeginTimeDouble, EndTimeDouble, "");
            double MinTempDouble = Convert.ToDouble(Device.tempList.Min(T => T.PointTemp));
            double MaxTempDouble = Convert.ToDouble(Device.tempList.Max(T => T.PointTemp));
            model.AddLineAxis("Y", MinTempDouble, MaxTempDouble, false, AxisPosition.Left);
            model.AddLineAxis("Y1", 0, 100, false, AxisPosition.Right);
            // One setting picks both line style and thickness: values below 3 draw solid and the
            // rest dashed, and the thickness is value % 3 + 1. For example, 4 gives a dashed line
            // of thickness 2.
            model.AddLineSeries("Y", OxyColor.Parse(GlobalCommon.GlobalProfile.Sensor1CurveRGB), OxyColor.Parse("#FFEEEEEE"), "PointTime", "PointTemp",
                TempData, Convert.ToInt32(GlobalCommon.GlobalProfile.Sensor1CurveLinear) < 3 ? LineStyle.Solid : LineStyle.Dash, Convert.ToInt32(GlobalCommon.GlobalProfile.Sensor1CurveLinear) % 3 + 1);
            // Humidity is plotted against the right-hand 0–100 axis, and only in HighLow alarm
            // mode.
            if (Device.CH2AlarmMode == ElroTia.Enums.AlarmMode.HighLow)
            {
                model.AddLineSeries("Y1", OxyColor.Parse(GlobalCommon.GlobalProfile.Sensor2AlarmLineRGB), OxyColors.White, "PointTime", "PointRH",
                    TempData, Convert.ToInt32(GlobalCommon.GlobalProfile.Sensor2CurveLinear) < 3 ? LineStyle.Solid : LineStyle.Dash, Convert.ToInt32(GlobalCommon.GlobalProfile.Sensor2CurveLinear) % 3 + 1);
            }
            return model;

        }

        private List<TempCentreData> ConvertToTempCentreData(ElroTia.ISuperDevice device)
        {
            DateTime minTime = Device.tempList.Min(T => T.PointTime);
            DateTime maxTime = Device.tempList.Max(T => T.PointTime);

            List<ElroTia.PointKeyValue> TrimData = null;
            if (MinValue == int.MinValue)
            {
                TrimData = device.tempList;
            }
            else
            {
                // Keeps points inside the inclusive window. For example, MinValue 60000 and
                // MaxValue 120000 keep the readings taken one to two minutes after the first.
                TrimData = device.tempList.FindAll(D => D.PointTime >= minTime.AddMilliseconds(MinValue)
                    && D.PointTime <= minTime.AddMilliseconds(MaxValue));
            }
            List<TempCentreData> list = new List<TempCentreData>();
            for (int i = 0; i < TrimData.Count; i++)
            {
                // DataNamu is the position within the trimmed list, so it restarts at 0 after
                // trimming.
                TempCentreData data = new TempCentreData()
                {
                    DataNamu = (int?)i,
                    PointTime = TrimData[i].PointTime,
                    PointTemp = TrimData[i].PointTemp,
                    SerialNumber = device.SerialNumber,
                    TripNumber = device.TripNumber,
                    IsMark = TrimData[i].IsMark
                };
                // RHList is indexed by the point's position in the full tempList, so the two lists
                // must stay parallel.
                if (device.IsHumidity) data.PointRH = (double?)device.RHList[device.tempList.IndexOf(TrimData[i])].PointRH;
                list.Add(data);
            }
            if (MinValue == int.MinValue)
            {
                this.MaxValue = (maxTime - minTime).TotalMilliseconds;
            }
            return list;
        }

        public List<string> GetXAxis()
        {
            List<string> XaxisStr = new List<string>();
            DateTime minTime = Device.tempList.Min(T => T.PointTime);
            DateTime maxTime = Device.tempList.Max(T => T.PointTime);

            // The span is split into ten equal steps starting at minTime, so the labels run from
            // 0% to 90% of the span. For a 100-minute log they fall every 10 minutes, and the last
            // one is at 90 minutes.
            double SplitSpan = (maxTime - minTime).TotalMilliseconds / 10;
            for (int i = 0; i < 10; i++)
            {
                // Spaces in the configured format become line breaks, so date and time stack on
                // two lines.
                XaxisStr.Add(minTime.AddMilliseconds(SplitSpan * i).ToString(GlobalCommon.GlobalProfile.DateTimeFormator.Replace(" ", "\n ")));
            }
            return XaxisStr;
        }

    }
}
