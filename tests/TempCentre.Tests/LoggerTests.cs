/*
 * Checks that a logger's memory, written by SimulatedLogger and read back through ObjectManage and
 * the model's handler, yields the right device type, identity, readings, statistics and alarm
 * results. Each test takes SimulatedLogger.Tempod30's memory, changes only the fields its case
 * needs, plugs it in, then reads an ISuperDevice and asserts on it. Further tests cover Clone's
 * unit conversion, a firmware write with its MD5 check, and the case with no logger plugged in.
 * xUnit builds a new instance for each test, so each test gets its own SimulatedLogger, released
 * in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DordaRelCommon;
using DordarelLibHid;
using ElroTia;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// A logger plugged in (the simulated logger: a JSON file of its memory) read as the program reads it
    /// (MainWindowViewModel.AutoConnectDevice): ObjectManage finds it and names its model, the model's handler
    /// reads the record. Nothing here touches WPF, WinForms or GDI+.
    /// </summary>
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// Base time for every expected timestamp: the simulated readings are one minute apart from
        /// it, so reading i is at Start.AddMinutes(i).
        /// </summary>
        private static readonly DateTime Start = SimulatedLogger.Start;
        /// <summary>
        /// Per-test logger; Dispose releases it so the next test starts with nothing plugged in.
        /// </summary>
        private readonly SimulatedLogger logger = new SimulatedLogger();

        public void Dispose()
        {
            logger.Dispose();
        }

        private static string TimeText(DateTime time)
        {
            return time.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Turns a formatted duration back into whole seconds, so durations are compared as numbers
        /// rather than as text.
        /// </summary>
        private static int Seconds(string duration)
        {
            return Convert.ToInt32(DordaRelHelper.GetSecondsFromFormatString(duration));
        }

        [Fact]
        public void ConnectingATempodGivesTheRecordWithItsReadingsAndStatistics()
        {
            // Ten readings, so the trip runs from minute 0 to minute 9. The highest is 7.3 at
            // index 4 and the lowest 3.6 at index 9. They sum to 52.3, a mean of 5.23, which shows
            // as "5.2". All readings lie between the 2.0 and 8.0 limits.
            double[] readings = { 4.2, 4.5, 5.1, 6.0, 7.3, 6.4, 5.8, 5.0, 4.4, 3.6 };
            logger.Plug(SimulatedLogger.Tempod30(readings));

            ISuperDevice device = logger.Read();

            Assert.IsType<Tempod30>(device);
            Assert.Equal(215, device.DeviceID);
            Assert.Equal("Tempod 30", device.ProductName);
            Assert.Equal("T30A0012345", device.SerialNumber);
            Assert.Equal("TRIP-1", device.TripNumber);
            Assert.Equal("T30A0012345_TRIP-1", device.RecordName);
            Assert.Equal("cold chain", device.Description);
            Assert.Equal("85", device.Battery);
            Assert.Equal("60", device.LogInterval);
            Assert.Equal("Manual Start", device.StartModel);
            Assert.Equal("C", device.TempUnit);
            Assert.Equal(0, device.IsSave);
            Assert.True(device.IsNewDevice);
            // RunStatus 5 gives "Stopped"; the AlphaTH30 test sets 4 and gets "Recording".
            Assert.Equal(5, device.RunStatus);
            Assert.Equal("Stopped", device.CurrentStatus);
            Assert.Equal("Button", device.StopReasonString);

            // Readings, one a minute from the first
            Assert.Equal(readings.Length, device.CH1DataPoints);
            Assert.Equal(readings.Length, device.tempList.Count);
            for (int i = 0; i < readings.Length; i++)
            {
                Assert.Equal(readings[i], device.tempList[i].PointTemp, 6);
                Assert.Equal(Start.AddMinutes(i), device.tempList[i].PointTime);
                Assert.False(device.tempList[i].IsMark);
            }
            Assert.Equal(Start, device.LoggingStart);
            Assert.Equal(Start.AddMinutes(9), device.LoggingEnd);
            // Nine one-minute gaps between ten readings make 540 seconds.
            Assert.Equal(9 * 60, Seconds(device.TripLength));

            // Statistics
            Assert.Equal("7.3°C@" + TimeText(Start.AddMinutes(4)), device.HighestC);
            Assert.Equal("3.6°C@" + TimeText(Start.AddMinutes(9)), device.LowestC);
            Assert.Equal(Math.Round(readings.Average(), 1).ToString("#0.0"), device.AverageC);
            // The expected MKT is computed by the same Common.CalcMKT, fed each temperature scaled
            // to hundredths and cast to int.
            Assert.Equal(DordaRelCommon.Common.CalcMKT(device.tempList.Select(p => (int)(p.PointTemp * 100)).ToList()), device.MKT);
            Assert.False(string.IsNullOrEmpty(device.MKT));

            // Limits read, none in alarm
            Assert.Equal(1, device.CH1AlarmMode);
            Assert.Equal(8.0, double.Parse(device.AlarmHighTemperatureLimit), 6);
            Assert.Equal(2.0, double.Parse(device.AlarmLowTemperatureLimit), 6);
            Assert.Equal("Single", device.HighTemperatureAlarmType);
            Assert.Equal("OK", device.AlarmHighTemperatureStatus);
            Assert.Equal("OK", device.AlarmLowTemperatureStatus);
            Assert.Equal(0, device.HighTemperatureAlarmEvents);
            // With no reading above the high limit, the first-triggered field stays an empty
            // string.
            Assert.Equal("", device.HighTemperatureAlarmFirstTrigged);
            Assert.Equal("OK", device.AlarmStatus);

            // The raw readings the database stores, as the logger delivered them
            Assert.Equal(SimulatedDevice.EncodeReadings(readings), device.points.Ps);
            Assert.Equal(Start, device.points.StartTime);
            Assert.Equal(readings.Length, device.points.CH1DataPoints);
            Assert.Equal(device.HighestC, device.points.HighestC);
            Assert.Equal(device.TripLength, device.points.TripLength);
        }

        [Fact]
        public void ConnectingAnAlphaTH30GivesItsTemperaturesAndHumidities()
        {
            LoggerMemory memory = SimulatedLogger.Tempod30(20.5, 21.0, 22.4, 21.7);
            // Product ID 775 and model code "0307" make ObjectManage pick the AlphaTH30 handler,
            // whose DeviceID is 307.
            memory.PID = "775";
            memory.QModel = "0307";
            memory.SerialNumber = "ATH30-77";
            memory.RunStatus = 4;
            // CH1AlarmMode 0 with an empty Alarms list turns the temperature limits off, so the
            // overall Alarm status below comes only from humidity.
            memory.CH1AlarmMode = 0;
            memory.Alarms = new List<AlarmLevel>();
            memory.CH2AlarmMode = 1;
            memory.HumidityAlarms = new List<AlarmLevel>
            {
                new AlarmLevel { Level = "High", Limit = 60.0, Delay = 0, Type = 0 },
                new AlarmLevel { Level = "Low", Limit = 30.0, Delay = 0, Type = 0 },
            };
            memory.HumidityReadings = new List<double> { 45.5, 61.2, 58.0, 50.3 };
            logger.Plug(memory);

            ISuperDevice device = logger.Read();

            Assert.IsType<AlphaTH30>(device);
            Assert.Equal(307, device.DeviceID);
            Assert.Equal("Alpha TH30", device.ProductName);
            Assert.Equal("ATH30-77", device.SerialNumber);
            Assert.True(device.IsHumidity);
            Assert.Equal("Recording", device.CurrentStatus);

            Assert.Equal(new[] { 20.5, 21.0, 22.4, 21.7 }, device.tempList.Select(p => Math.Round(p.PointTemp, 1)));
            Assert.Equal("22.4°C@" + TimeText(Start.AddMinutes(2)), device.HighestC);
            Assert.Equal("20.5°C@" + TimeText(Start), device.LowestC);
            // 20.5 + 21.0 + 22.4 + 21.7 = 85.6, and 85.6 / 4 = 21.4.
            Assert.Equal("21.4", device.AverageC);

            Assert.Equal(4, device.CH2DataPoints);
            Assert.Equal(new[] { 45.5, 61.2, 58.0, 50.3 }, device.RHList.Select(p => p.PointRH));
            Assert.Equal(Start.AddMinutes(3), device.RHList[3].PointTime);
            Assert.Equal("61.2% @" + TimeText(Start.AddMinutes(1)), device.HighestH);
            Assert.Equal("45.5% @" + TimeText(Start), device.LowestH);
            // 45.5 + 61.2 + 58.0 + 50.3 = 215.0, and 215.0 / 4 = 53.75, shown as "53.8".
            Assert.Equal("53.8", device.AverageH);
            Assert.NotNull(device.points.Points);

            // One humidity reading above 60 %RH: in alarm at once (no delay)
            Assert.Equal("Alarm", device.AlarmHighHumidityStatus);
            Assert.Equal(1, device.HighHumidityAlarmEvents);
            // Only 61.2 is above 60, so there is one event, counted as one log interval of 60
            // seconds, first triggered at minute 1.
            Assert.Equal(60, Seconds(device.HighHumidityAlarmTotalTimeAbove));
            Assert.Equal(TimeText(Start.AddMinutes(1)), device.HighHumidityAlarmFirstTrigged);
            Assert.Equal("OK", device.AlarmLowHumidityStatus);
            Assert.Equal("Alarm", device.AlarmStatus);

            // read again on a computer whose decimal separator is a comma: the same humidities
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The reader must not depend on the thread's decimal separator. The culture is put
            // back in finally, so a failed assertion cannot leave the German culture on the thread
            // for later tests.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { Assert.Equal(new[] { 45.5, 61.2, 58.0, 50.3 }, logger.Read().RHList.Select(p => p.PointRH)); }
            finally { CultureInfo.CurrentCulture = culture; }
        }

        [Fact]
        public void CloneToCelsiusConvertsAFahrenheitRecord()
        {
            LoggerMemory memory = SimulatedLogger.Tempod30(32.0, 50.0, 68.0, 41.0);
            // With unit "F", the readings 32, 50, 68 and 41 convert to 0, 10, 20 and 5 °C. The
            // limits 59 and 35.6 °F convert to 15 and 2 °C.
            memory.TempUnit = "F";
            memory.Alarms = new List<AlarmLevel>
            {
                new AlarmLevel { Level = "High", Limit = 59.0, Delay = 0, Type = 0 },
                new AlarmLevel { Level = "Low", Limit = 35.6, Delay = 0, Type = 0 },
            };
            logger.Plug(memory);
            ISuperDevice device = logger.Read();
            Assert.Equal("F", device.TempUnit);
            // HighestC carries the record's own unit symbol, here °F, despite its name.
            Assert.Equal("68.0°F@" + TimeText(Start.AddMinutes(2)), device.HighestC);

            // Clone(true) returns a new Tempod30 converted to Celsius; the assertions after it
            // show the source device unchanged.
            ISuperDevice celsius = device.Clone(true);

            Assert.IsType<Tempod30>(celsius);
            Assert.NotSame(device, celsius);
            Assert.Equal("C", celsius.TempUnit);
            Assert.Equal(new[] { 0.0, 10.0, 20.0, 5.0 }, celsius.tempList.Select(p => Math.Round(p.PointTemp, 1)));
            Assert.Equal(15.0, double.Parse(celsius.AlarmHighTemperatureLimit), 6);
            Assert.Equal(2.0, double.Parse(celsius.AlarmLowTemperatureLimit), 6);
            Assert.Equal("20.0°C@" + TimeText(Start.AddMinutes(2)), celsius.HighestC);
            Assert.Equal("0.0°C@" + TimeText(Start), celsius.LowestC);
            // The mean of 0, 10, 20 and 5 is 8.75, compared to one decimal place.
            Assert.Equal(8.8, double.Parse(celsius.AverageC), 1);
            // MKT is a temperature in the record's unit (computed in °C for a °F record)
            double mkt = double.Parse(DordaRelCommon.Common.CalcMKT(new List<int> { 0, 1000, 2000, 500 }));
            // The Fahrenheit MKT is checked as the Celsius value times 9/5 plus 32. The ±0.11 band
            // allows for one-decimal rounding in either unit.
            Assert.InRange(double.Parse(device.MKT), mkt * 9 / 5 + 32 - 0.11, mkt * 9 / 5 + 32 + 0.11);
            Assert.InRange(double.Parse(celsius.MKT), mkt - 0.11, mkt + 0.11);
            Assert.Equal("C", celsius.points.TempUnit);
            Assert.Equal(SimulatedDevice.EncodeReadings(new[] { 0.0, 10.0, 20.0, 5.0 }), celsius.points.Ps);
            Assert.Equal(device.SerialNumber, celsius.SerialNumber);
            Assert.Equal(device.AlarmHighTemperatureStatus, celsius.AlarmHighTemperatureStatus);

            // The original is left as it was
            Assert.Equal("F", device.TempUnit);
            Assert.Equal(68.0, device.tempList[2].PointTemp, 6);
            Assert.Equal(59.0, double.Parse(device.AlarmHighTemperatureLimit), 6);

            // Without conversion: a copy with the same values and its own lists
            ISuperDevice copy = device.Clone(false);
            Assert.Equal("F", copy.TempUnit);
            // Clone(false) copies values into a separate list, so trimming or editing the copy's
            // readings leaves the source's list as it was.
            Assert.NotSame(device.tempList, copy.tempList);
            Assert.Equal(device.tempList.Select(p => p.PointTemp), copy.tempList.Select(p => p.PointTemp));
        }

        [Fact]
        public void ReadingsOverTheHighLimitForLongerThanTheDelayAreInAlarm()
        {
            // Above 8.0: two readings, then three, then one; the single-event delay is 2 minutes.
            LoggerMemory memory = SimulatedLogger.Tempod30(6.0, 8.5, 9.0, 7.0, 8.2, 9.4, 8.9, 7.5, 8.1, 6.5);
            // Alarms[0] is the high level, as the 120-second AlarmHighTemperatureDelay assertion
            // confirms. The first event's two minutes equal the delay and do not exceed it, so it
            // does not trigger.
            memory.Alarms[0].Delay = 120;
            logger.Plug(memory);

            ISuperDevice device = logger.Read();

            Assert.Equal("Alarm", device.AlarmHighTemperatureStatus);
            Assert.Equal(3, device.HighTemperatureAlarmEvents);
            Assert.Equal(6 * 60, Seconds(device.HighTemperatureAlarmTotalTimeAbove));
            // The second event is the first to last longer than 2 minutes, at its third reading.
            Assert.Equal(TimeText(Start.AddMinutes(6)), device.HighTemperatureAlarmFirstTrigged);
            Assert.Equal(120, Seconds(device.AlarmHighTemperatureDelay));
            Assert.Equal("OK", device.AlarmLowTemperatureStatus);
            Assert.Equal("Alarm", device.AlarmStatus);
        }

        [Fact]
        public void ReadingsOverTheLimitWithinTheDelayStayOK()
        {
            // Above 8.0 twice for 2 minutes: 4 minutes in all, each event shorter than the 3-minute single
            // delay; the cumulative low limit (below 2.0 for 3 minutes in all) has a 5-minute delay.
            LoggerMemory memory = SimulatedLogger.Tempod30(8.5, 9.0, 6.0, 1.5, 1.8, 6.2, 8.4, 8.8, 1.2, 5.0);
            memory.Alarms[0].Delay = 180;
            memory.Alarms[1].Delay = 300;
            // Type 1 makes the low limit cumulative: the events below 2.0 (indices 3–4 and 8) add
            // up to 180 seconds, still under the 300-second delay.
            memory.Alarms[1].Type = 1;
            logger.Plug(memory);

            ISuperDevice device = logger.Read();

            Assert.Equal("OK", device.AlarmHighTemperatureStatus);
            // Each high event (indices 0–1 and 6–7) lasts 120 seconds, under the 180-second single
            // delay, so the status stays OK despite two events.
            Assert.Equal(2, device.HighTemperatureAlarmEvents);
            Assert.Equal(4 * 60, Seconds(device.HighTemperatureAlarmTotalTimeAbove));
            Assert.Equal("", device.HighTemperatureAlarmFirstTrigged);

            Assert.Equal("Cumulative", device.LowTemperatureAlarmType);
            Assert.Equal("OK", device.AlarmLowTemperatureStatus);
            Assert.Equal(2, device.LowTemperatureAlarmEvents);
            Assert.Equal(3 * 60, Seconds(device.LowTemperatureAlarmTotalTimeBelow));
            Assert.Equal("", device.LowTemperatureAlarmFirstTrigged);
            Assert.Equal("OK", device.AlarmStatus);
        }

        [Fact]
        public void AVerifiedFirmwareFileIsWrittenToTheLogger()
        {
            logger.Plug(SimulatedLogger.Tempod30(5.0, 5.2));
            // The driver stays connected for the write.
            Assert.NotNull(ObjectManage.GetConnectedInfoFromDevice("1003", "517", false));

            byte[] bins = { 0x10, 0x20, 0x30, 0x40, 0x50 };
            // The expected checksum is chained: each part, in this order, is hashed together with
            // the lowercase hex digest so far. The final digest is stored in the package's version
            // info for MD5verify to check.
            string md5 = "";
            foreach (string part in new[] { "0205", "1.7", "2026-12-01", System.Text.Encoding.UTF8.GetString(bins), System.Text.Encoding.UTF8.GetString(new byte[16]) })
                md5 = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(md5 + part))).ToLowerInvariant();
            // Reading the file (GetFirmWareInfo) shows a WinForms message box on a bad file, so it can't run
            // here: the package's parts are set as it would set them.
            FrimwareObject firmware = new FrimwareObject
            {
                FirmwareBins = bins,
                firmwareVer = new FirmwareVersion { DeviceCode = "0205", Devices = "Tempod 20B", Firmware = "1.7", ReleaseDate = "2026-12-01", MD5 = md5 },
            };
            Assert.True(firmware.MD5verify());
            // XOR with 0xFF changes the first byte so verification fails, and the second XOR
            // restores it before the write.
            firmware.FirmwareBins[0] ^= 0xFF;
            Assert.False(firmware.MD5verify());
            firmware.FirmwareBins[0] ^= 0xFF;

            Assert.True(ObjectManage.DeviceUpdateWrite(firmware));
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // The update status may not be set yet when DeviceUpdateWrite returns, so it is polled
            // every 20 ms for up to 5 seconds before the final assertions.
            while (!ObjectManage.GetUpdateStatus() && watch.ElapsedMilliseconds < 5000)
                System.Threading.Thread.Sleep(20);
            Assert.True(ObjectManage.GetUpdateStatus());
            Assert.Equal(100, ObjectManage.GetProgress());
        }

        [Fact]
        public void WithoutALoggerNothingIsFound()
        {
            // LoggerMemory.FilePath points at a file that was never written.
            Assert.False(ObjectManage.ExistDevice());
            // A handler's Connect also fails when nothing is plugged in, and so does opening
            // calibration through IShowDevice.
            Assert.False(new Tempod30().Connect((int)DeviceType.Tempod30));
            Assert.False(((IShowDevice)new Tempod30()).OpenCalibration());
        }
    }
}
