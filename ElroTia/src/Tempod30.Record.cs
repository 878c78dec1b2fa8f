using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DordaRelCommon;

namespace ElroTia
{
    /// <summary>
    /// Tempod30: the record's statistics and alarm results, computed from its raw readings and limits, and
    /// the deep copy (Clone) with the unit conversion.
    /// Alarm rules: a reading is beyond an upper limit (High, A1 to A3) when it is above it, beyond a lower
    /// limit (Low, A4, A5, L3) when it is below it, and stands for one log interval. An event is a run of
    /// consecutive readings beyond the limit. A "Single" limit alarms when one event lasts longer than the
    /// delay, a "Cumulative" limit when all events together do; the first trigger is the reading at which
    /// that happened.
    /// </summary>
    public partial class Tempod30
    {
        /// <summary>
        /// Decodes the raw readings (points.Ps, points.Points) into tempList and RHList and computes from them
        /// and from the limits: first and last reading, data points, highest, lowest, average, MKT, trip
        /// length and, for every limit set, its status, events, total time beyond and first trigger. The
        /// results are copied into points, as the database keeps them.
        /// </summary>
        private void ComputeRecord()
        {
            int interval = ToInt(LogInterval);
            PointInfo p = points ?? new PointInfo();
            p.PIMemory = PIMemory;
            p.LoopNume = Loop;

            tempList = p.Ps == null ? new List<PointKeyValue>() : PointKeyValue.DeserializePointKeyValue(p, interval);
            RHList = IsHumidity && p.Points != null ? PointRHKeyValue.DeserializePointKeyValue(p, interval) : new List<PointRHKeyValue>();
            Loop = p.LoopNume;

            // Marks (cut points) are kept in the lists but take no part in the statistics.
            List<KeyValuePair<DateTime, double>> temps = tempList.Where(t => !t.IsMark)
                .Select(t => new KeyValuePair<DateTime, double>(t.PointTime, t.PointTemp)).ToList();
            List<KeyValuePair<DateTime, double>> humidities = RHList.Where(t => !t.IsMark)
                .Select(t => new KeyValuePair<DateTime, double>(t.PointTime, t.PointRH)).ToList();

            CH1DataPoints = temps.Count;
            CH2DataPoints = humidities.Count;
            LoggingStart = temps.Count > 0 ? temps[0].Key : p.StartTime;
            LoggingEnd = temps.Count > 0 ? temps[temps.Count - 1].Key : LoggingStart;
            TripLength = Duration((long)(LoggingEnd - LoggingStart).TotalSeconds);

            if (temps.Count > 0)
            {
                HighestC = TemperatureAt(Extreme(temps, true));
                LowestC = TemperatureAt(Extreme(temps, false));
                AverageC = Math.Round(temps.Average(t => t.Value), 1).ToString("#0.0");
                // CalcMKT works on °C (hundredths); a °F record's MKT is computed in °C and given in °F.
                bool fahrenheit = TempUnit == "F";
                MKT = Common.CalcMKT(temps.Select(t => (int)((fahrenheit ? (t.Value - 32) * 5 / 9 : t.Value) * 100)).ToList());
                if (fahrenheit)
                    MKT = ConvertText(MKT, "C", "#0.0");
            }
            else
            {
                HighestC = LowestC = AverageC = MKT = "";
            }
            if (humidities.Count > 0)
            {
                HighestH = HumidityAt(Extreme(humidities, true));
                LowestH = HumidityAt(Extreme(humidities, false));
                AverageH = Math.Round(humidities.Average(t => t.Value), 1).ToString();
            }
            else
            {
                HighestH = LowestH = AverageH = "";
            }

            ComputeAlarms(temps, humidities, interval);

            p.FirstPoint = LoggingStart;
            p.EndTime = LoggingEnd;
            p.CH1DataPoints = CH1DataPoints;
            p.CH2DataPoints = CH2DataPoints;
            p.AVGTemp = AverageC;
            p.AverageH = AverageH;
            p.HighestC = HighestC;
            p.LowestC = LowestC;
            p.HighestH = HighestH;
            p.LowestH = LowestH;
            p.MKT = MKT;
            p.TripLength = TripLength;
            p.ProductName = DeviceName;
            p.SN = SerialNumber;
            p.TN = TripNumber;
            p.TempUnit = TempUnit;
            points = p;
        }

        /// <summary>Results of every limit of the enabled alarm modes.</summary>
        private void ComputeAlarms(List<KeyValuePair<DateTime, double>> temps, List<KeyValuePair<DateTime, double>> humidities, int interval)
        {
            LimitResult r;
            if (CH1AlarmMode == Enums.AlarmMode.HighLow)
            {
                if (EvaluateLimit(temps, AlarmHighTemperatureLimit, true, Seconds(AlarmHighTemperatureDelay), HighTemperatureAlarmType, interval, out r))
                {
                    AlarmHighTemperatureStatus = r.Status;
                    HighTemperatureAlarmEvents = r.Events;
                    HighTemperatureAlarmTotalTimeAbove = r.TotalTime;
                    HighTemperatureAlarmFirstTrigged = r.First;
                }
                if (EvaluateLimit(temps, AlarmLowTemperatureLimit, false, Seconds(AlarmLowTemperatureDelay), LowTemperatureAlarmType, interval, out r))
                {
                    AlarmLowTemperatureStatus = r.Status;
                    LowTemperatureAlarmEvents = r.Events;
                    LowTemperatureAlarmTotalTimeBelow = r.TotalTime;
                    LowTemperatureAlarmFirstTrigged = r.First;
                }
            }
            else if (CH1AlarmMode == Enums.AlarmMode.Multiple)
            {
                if (EvaluateLimit(temps, A1, true, AlarmDelayA1, AlarmTypeA1, interval, out r))
                {
                    AlarmA1Status = r.Status; AlarmNumA1 = r.Events; AlarmTotalTimeA1 = r.TotalTime; AlarmA1First = r.First;
                }
                if (EvaluateLimit(temps, A2, true, AlarmDelayA2, AlarmTypeA2, interval, out r))
                {
                    AlarmA2Status = r.Status; AlarmNumA2 = r.Events; AlarmTotalTimeA2 = r.TotalTime; AlarmA2First = r.First;
                }
                if (EvaluateLimit(temps, A3, true, AlarmDelayA3, AlarmTypeA3, interval, out r))
                {
                    AlarmA3Status = r.Status; AlarmNumA3 = r.Events; AlarmTotalTimeA3 = r.TotalTime; AlarmA3First = r.First;
                }
                if (EvaluateLimit(temps, A4, false, AlarmDelayA4, AlarmTypeA4, interval, out r))
                {
                    AlarmA4Status = r.Status; AlarmNumA4 = r.Events; AlarmTotalTimeA4 = r.TotalTime; AlarmA4First = r.First;
                }
                if (EvaluateLimit(temps, A5, false, AlarmDelayA5, AlarmTypeA5, interval, out r))
                {
                    AlarmA5Status = r.Status; AlarmNumA5 = r.Events; AlarmTotalTimeA5 = r.TotalTime; AlarmA5First = r.First;
                }
                if (EvaluateLimit(temps, L3, false, AlarmDelayL3, AlarmTypeL3, interval, out r))
                {
                    AlarmL3Status = r.Status; AlarmNumL3 = r.Events; AlarmTotalTimeL3 = r.TotalTime; AlarmL3First = r.First;
                }
            }

            if (IsHumidity && CH2AlarmMode == Enums.AlarmMode.HighLow)
            {
                if (EvaluateLimit(humidities, AlarmHighHumidityLimit, true, Seconds(AlarmHighHumidityDelay), HighHumidityAlarmType, interval, out r))
                {
                    AlarmHighHumidityStatus = r.Status;
                    HighHumidityAlarmEvents = r.Events;
                    HighHumidityAlarmTotalTimeAbove = r.TotalTime;
                    HighHumidityAlarmFirstTrigged = r.First;
                }
                if (EvaluateLimit(humidities, AlarmLowHumidityLimit, false, Seconds(AlarmLowHumidityDelay), LowHumidityAlarmType, interval, out r))
                {
                    AlarmLowHumidityStatus = r.Status;
                    LowHumidityAlarmEvents = r.Events;
                    LowHumidityAlarmTotalTimeBelow = r.TotalTime;
                    LowHumidityAlarmFirstTrigged = r.First;
                }
            }
        }

        /// <summary>The result of one limit, as the record shows it.</summary>
        private struct LimitResult
        {
            public string Status;
            public int Events;
            public string TotalTime;
            public string First;
        }

        /// <summary>
        /// Evaluates one limit over the readings (see the class summary for the rules); false, and nothing
        /// computed, when the limit is not set (empty or not a number).
        /// </summary>
        private static bool EvaluateLimit(List<KeyValuePair<DateTime, double>> readings, string limitText, bool upper,
            int delay, string alarmType, int interval, out LimitResult result)
        {
            result = new LimitResult();
            double limit;
            if (string.IsNullOrWhiteSpace(limitText) || !double.TryParse(limitText, NumberStyles.Float, CultureInfo.CurrentCulture, out limit))
                return false;

            bool cumulative = alarmType == CumulativeAlarm;
            long total = 0, run = 0;
            int events = 0;
            bool inEvent = false;
            DateTime? first = null;
            foreach (KeyValuePair<DateTime, double> reading in readings)
            {
                bool beyond = upper ? reading.Value > limit : reading.Value < limit;
                if (!beyond)
                {
                    inEvent = false;
                    continue;
                }
                if (!inEvent)
                {
                    inEvent = true;
                    events++;
                    run = 0;
                }
                run += interval;
                total += interval;
                if (!first.HasValue && (cumulative ? total : run) > delay)
                    first = reading.Key;
            }

            result.Status = first.HasValue ? StatusAlarm : StatusOK;
            result.Events = events;
            result.TotalTime = Duration(total);
            result.First = first.HasValue ? TimeText(first.Value) : "";
            return true;
        }

        /// <summary>The earliest reading with the highest (or lowest) value.</summary>
        private static KeyValuePair<DateTime, double> Extreme(List<KeyValuePair<DateTime, double>> readings, bool highest)
        {
            KeyValuePair<DateTime, double> best = readings[0];
            foreach (KeyValuePair<DateTime, double> r in readings)
                if (highest ? r.Value > best.Value : r.Value < best.Value)
                    best = r;
            return best;
        }

        /// <summary>"12.3°C@time".</summary>
        private string TemperatureAt(KeyValuePair<DateTime, double> reading)
        {
            return reading.Value.ToString("#0.0") + "°" + TempUnit + "@" + TimeText(reading.Key);
        }

        /// <summary>"45.6% @time".</summary>
        private static string HumidityAt(KeyValuePair<DateTime, double> reading)
        {
            return reading.Value.ToString("0.0") + "%" + " @" + TimeText(reading.Key);
        }

        private static string TimeText(DateTime time)
        {
            return time.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
        }

        /// <summary>A duration in seconds as the program shows it.</summary>
        private static string Duration(long seconds)
        {
            return DordaRelHelper.ConvertSencondToFormmatedTime(seconds.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Seconds of a duration text; 0 when there is none.</summary>
        private static int Seconds(string duration)
        {
            if (string.IsNullOrWhiteSpace(duration))
                return 0;
            return Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(duration));
        }

        private static int ToInt(string text)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        #region 报警设置
        /// <summary>Clears every alarm limit and result of both channels.</summary>
        private void ClearAlarms()
        {
            AlarmHighTemperatureLimit = AlarmLowTemperatureLimit = null;
            AlarmHighTemperatureDelay = AlarmLowTemperatureDelay = null;
            HighTemperatureAlarmType = LowTemperatureAlarmType = null;
            AlarmHighTemperatureStatus = AlarmLowTemperatureStatus = null;
            HighTemperatureAlarmEvents = LowTemperatureAlarmEvents = 0;
            HighTemperatureAlarmTotalTimeAbove = LowTemperatureAlarmTotalTimeBelow = null;
            HighTemperatureAlarmFirstTrigged = LowTemperatureAlarmFirstTrigged = "";

            A1 = A2 = A3 = A4 = A5 = L3 = null;
            AlarmTypeA1 = AlarmTypeA2 = AlarmTypeA3 = AlarmTypeA4 = AlarmTypeA5 = AlarmTypeL3 = null;
            AlarmDelayA1 = AlarmDelayA2 = AlarmDelayA3 = AlarmDelayA4 = AlarmDelayA5 = AlarmDelayL3 = 0;
            AlarmA1Status = AlarmA2Status = AlarmA3Status = AlarmA4Status = AlarmA5Status = AlarmL3Status = null;
            AlarmNumA1 = AlarmNumA2 = AlarmNumA3 = AlarmNumA4 = AlarmNumA5 = AlarmNumL3 = 0;
            AlarmTotalTimeA1 = AlarmTotalTimeA2 = AlarmTotalTimeA3 = AlarmTotalTimeA4 = AlarmTotalTimeA5 = AlarmTotalTimeL3 = null;
            AlarmA1First = AlarmA2First = AlarmA3First = AlarmA4First = AlarmA5First = AlarmL3First = "";

            AlarmHighHumidityLimit = AlarmLowHumidityLimit = null;
            AlarmHighHumidityDelay = AlarmLowHumidityDelay = null;
            HighHumidityAlarmType = LowHumidityAlarmType = null;
            AlarmHighHumidityStatus = AlarmLowHumidityStatus = null;
            HighHumidityAlarmEvents = LowHumidityAlarmEvents = 0;
            HighHumidityAlarmTotalTimeAbove = LowHumidityAlarmTotalTimeBelow = null;
            HighHumidityAlarmFirstTrigged = LowHumidityAlarmFirstTrigged = "";
        }

        /// <summary>
        /// Sets one limit of the channel's current mode: level High or Low (high/low mode, and humidity), or
        /// A1 to A5 or L3 (multiple mode); delay in seconds; type 0 single, 1 cumulative. A level the mode
        /// does not use is ignored.
        /// </summary>
        private void SetAlarmLevel(string level, double limit, int delay, int type, bool humidity)
        {
            string text = limit.ToString("0.0");
            string alarmType = type == 1 ? CumulativeAlarm : SingleAlarm;
            string name = (level ?? "").Trim().ToUpperInvariant();
            if (humidity)
            {
                if (CH2AlarmMode != Enums.AlarmMode.HighLow) return;
                if (name == "HIGH")
                {
                    AlarmHighHumidityLimit = text; AlarmHighHumidityDelay = Duration(delay); HighHumidityAlarmType = alarmType;
                }
                else if (name == "LOW")
                {
                    AlarmLowHumidityLimit = text; AlarmLowHumidityDelay = Duration(delay); LowHumidityAlarmType = alarmType;
                }
                return;
            }
            if (CH1AlarmMode == Enums.AlarmMode.HighLow)
            {
                if (name == "HIGH")
                {
                    AlarmHighTemperatureLimit = text; AlarmHighTemperatureDelay = Duration(delay); HighTemperatureAlarmType = alarmType;
                }
                else if (name == "LOW")
                {
                    AlarmLowTemperatureLimit = text; AlarmLowTemperatureDelay = Duration(delay); LowTemperatureAlarmType = alarmType;
                }
            }
            else if (CH1AlarmMode == Enums.AlarmMode.Multiple)
            {
                switch (name)
                {
                    case "A1": A1 = text; AlarmDelayA1 = delay; AlarmTypeA1 = alarmType; break;
                    case "A2": A2 = text; AlarmDelayA2 = delay; AlarmTypeA2 = alarmType; break;
                    case "A3": A3 = text; AlarmDelayA3 = delay; AlarmTypeA3 = alarmType; break;
                    case "A4": A4 = text; AlarmDelayA4 = delay; AlarmTypeA4 = alarmType; break;
                    case "A5": A5 = text; AlarmDelayA5 = delay; AlarmTypeA5 = alarmType; break;
                    case "L3": L3 = text; AlarmDelayL3 = delay; AlarmTypeL3 = alarmType; break;
                }
            }
        }
        #endregion

        #region 复制
        /// <summary>
        /// A new record of the same class with every field copied; its reading lists and points are copies
        /// too, so changing the copy leaves this record alone. With convertUnit true the temperatures —
        /// readings, limits, start condition and statistics — are converted to the other unit (°F to °C,
        /// °C to °F) and TempUnit changes with them; humidity is left as it is.
        /// </summary>
        public ISuperDevice Clone(bool convertUnit)
        {
            Tempod30 copy = (Tempod30)MemberwiseClone();
            copy.tempList = tempList == null ? null
                : tempList.Select(t => new PointKeyValue { PointTime = t.PointTime, PointTemp = t.PointTemp, IsMark = t.IsMark }).ToList();
            copy.RHList = RHList == null ? null
                : RHList.Select(t => new PointRHKeyValue { PointTime = t.PointTime, PointRH = t.PointRH, IsMark = t.IsMark }).ToList();
            copy.points = points == null ? null : points.Copy();
            if (convertUnit)
                copy.ConvertUnit();
            return copy;
        }

        /// <summary>Converts every temperature of this record to the other unit.</summary>
        private void ConvertUnit()
        {
            string from = TempUnit == "F" ? "F" : "C";
            string to = from == "F" ? "C" : "F";

            if (tempList != null)
                foreach (PointKeyValue t in tempList)
                    if (!t.IsMark)
                        t.PointTemp = ConvertTemperature(t.PointTemp, from);

            AlarmHighTemperatureLimit = ConvertText(AlarmHighTemperatureLimit, from, "0.0");
            AlarmLowTemperatureLimit = ConvertText(AlarmLowTemperatureLimit, from, "0.0");
            A1 = ConvertText(A1, from, "0.0");
            A2 = ConvertText(A2, from, "0.0");
            A3 = ConvertText(A3, from, "0.0");
            A4 = ConvertText(A4, from, "0.0");
            A5 = ConvertText(A5, from, "0.0");
            L3 = ConvertText(L3, from, "0.0");
            OverTemperature = ConvertText(OverTemperature, from, "0.0");
            UnderTemperature = ConvertText(UnderTemperature, from, "0.0");

            HighestC = ConvertTemperatureAt(HighestC, from, to);
            LowestC = ConvertTemperatureAt(LowestC, from, to);
            AverageC = ConvertText(AverageC, from, "#0.0");
            MKT = ConvertText(MKT, from, "#0.0");
            TempUnit = to;

            if (points != null)
            {
                if (tempList != null && points.Ps != null)
                    points.Ps = PointKeyValue.SerializePointKeyValue(tempList);
                points.AVGTemp = AverageC;
                points.HighestC = HighestC;
                points.LowestC = LowestC;
                points.MKT = MKT;
                points.TempUnit = TempUnit;
            }
        }

        /// <summary>A temperature in the other unit, to one decimal.</summary>
        private static double ConvertTemperature(double value, string fromUnit)
        {
            return Math.Round(Convert.ToDouble(DordaRelHelper.TransferTemp(fromUnit, value.ToString())), 1);
        }

        /// <summary>A temperature text in the other unit; text that is not a number is left as it is.</summary>
        private static string ConvertText(string text, string fromUnit, string format)
        {
            double value;
            if (string.IsNullOrWhiteSpace(text) || !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                return text;
            return ConvertTemperature(value, fromUnit).ToString(format);
        }

        /// <summary>"46.4°F@time" as "8.0°C@time"; text of another form is left as it is.</summary>
        private static string ConvertTemperatureAt(string text, string fromUnit, string toUnit)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            int degree = text.IndexOf('°');
            int at = text.IndexOf('@');
            double value;
            if (degree < 0 || at < degree || !double.TryParse(text.Substring(0, degree), NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                return text;
            return ConvertTemperature(value, fromUnit).ToString("#0.0") + "°" + toUnit + text.Substring(at);
        }
        #endregion
    }
}
