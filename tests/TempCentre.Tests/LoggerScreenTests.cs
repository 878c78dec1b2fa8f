using System;
using System.Collections.Generic;
using System.Linq;
using DordaRelCommon;
using DordarelLibHid;
using ElroTia;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// The logger screens' jobs (configure, change alarms, calibration), each through the logger-library and BLL
    /// calls its view model makes (ConfigViewModel, ChangeAlarmsViewModels with RightdataViewModel's save,
    /// CalibrationViewModel), on a stand-in logger file and a database of their own. The view models themselves
    /// hold WPF types, which don't load here. The firmware job (LoadFirmware, ConnectedModel.UpdateDeviceMethod)
    /// has no test here: reading a firmware file (FrimwareObject.GetFirmWareInfo) needs WinForms, and the write
    /// with its progress is LoggerTests.AVerifiedFirmwareFileIsWrittenToTheLogger.
    /// </summary>
    public class LoggerScreenTests : TestDatabase, IDisposable
    {
        private const string Account = "tester";
        private readonly SimulatedLogger logger = new SimulatedLogger();

        public LoggerScreenTests()
        {
            logger.Plug(SimulatedLogger.Tempod30(4.2, 5.1, 7.3, 8.6, 9.1, 6.4, 3.6));
        }

        void IDisposable.Dispose()
        {
            logger.Dispose();
            Dispose();
        }

        private LoggerMemory LoggerFile()
        {
            return logger.Memory();
        }

        /// <summary>The record of the logger plugged in, read as MainWindowViewModel.AutoConnectDevice reads it.</summary>
        private ISuperDevice Connect()
        {
            return logger.Read();
        }

        private static List<Model.OperationLog> LogRows(string action)
        {
            return new BLL.OperationLog().GetModelList(string.Format("Action='{0}'", action));
        }

        [Fact]
        public void AConfigurationWrittenByTheConfigureJobIsWhatTheLoggerHoldsAndReadsBack()
        {
            ISuperDevice connected = Connect();

            // ConfigViewModel.ConfigDeviceCommand: a copy of the record with the settings and limits chosen
            ISuperDevice device = connected.Clone(false);
            device.TempUnit = "C";
            device.Description = "vaccines";
            device.LogInterval = "300";
            device.StartModel = "Manual Start";
            device.LogStartDelay = DordaRelHelper.ConvertSencondToFormmatedTime("3600");
            device.DisableButtonStop = 1;
            device.CH1AlarmMode = 1;
            device.AlarmHighTemperatureLimit = "8.5";
            device.HighTemperatureAlarmType = "Cumulative";
            device.AlarmHighTemperatureDelay = DordaRelHelper.ConvertSencondToFormmatedTime("600");
            device.AlarmLowTemperatureLimit = "2.5";
            device.LowTemperatureAlarmType = "Single";
            device.AlarmLowTemperatureDelay = DordaRelHelper.ConvertSencondToFormmatedTime("0");
            Assert.True(device.SendSetting());
            new BLL.OperationLog().InsertConfigureDeviceLog(Account, device.ProductName, device.SerialNumber);

            LoggerMemory logger = LoggerFile();
            Assert.Equal("vaccines", logger.Description);
            Assert.Equal(300, logger.LogInterval);
            Assert.Equal(0, logger.StartMode);
            Assert.Equal(3600, logger.StartDelay);
            Assert.Equal(1, logger.DisableButtonStop);
            Assert.Equal(1, logger.CH1AlarmMode);
            AlarmLevel high = logger.Alarms.Single(a => a.Level == "High");
            Assert.Equal(8.5, high.Limit, 6);
            Assert.Equal(600, high.Delay);
            Assert.Equal(1, high.Type);
            Assert.Equal(2.5, logger.Alarms.Single(a => a.Level == "Low").Limit, 6);
            Assert.Equal(2, logger.RunStatus);
            Assert.Empty(logger.Readings);

            ISuperDevice reread = Connect();
            Assert.Equal("vaccines", reread.Description);
            Assert.Equal("300", reread.LogInterval);
            Assert.Equal(3600, DordaRelHelper.GetSecondsFromFormatString(reread.LogStartDelay));
            Assert.Equal(1, reread.DisableButtonStop);
            Assert.Equal("Configured", reread.CurrentStatus);
            Assert.Equal(8.5, double.Parse(reread.AlarmHighTemperatureLimit), 6);
            Assert.Equal("Cumulative", reread.HighTemperatureAlarmType);
            Assert.Equal(600, DordaRelHelper.GetSecondsFromFormatString(reread.AlarmHighTemperatureDelay));
            Assert.Equal(2.5, double.Parse(reread.AlarmLowTemperatureLimit), 6);
            Assert.Equal(0, reread.CH1DataPoints);

            Model.OperationLog row = LogRows("ConfigureDevice").Single();
            Assert.Equal("Tempod 30, T30A0012345", row.Detail);
            Assert.Equal(Account, row.UserName);
        }

        [Fact]
        public void AnAlarmLimitOutsideTheMeasuringRangeIsRefused()
        {
            ISuperDevice device = Connect().Clone(false);
            // Tempod 30 measures -30 °C to +70 °C (ConfigAlarmsModels.IsRange: a °F limit is taken to °C first).
            device.AlarmHighTemperatureLimit = "80.0";
            Assert.False(device.SendSetting());
            LoggerMemory logger = LoggerFile();
            Assert.Equal(8.0, logger.Alarms.Single(a => a.Level == "High").Limit, 6);
            Assert.Equal(5, logger.RunStatus);
            Assert.Equal(7, logger.Readings.Count);

            device.TempUnit = "F";
            device.AlarmHighTemperatureLimit = "160.0";
            device.AlarmLowTemperatureLimit = "35.6";
            Assert.False(device.SendSetting());
            device.AlarmHighTemperatureLimit = "150.0";
            Assert.True(device.SendSetting());
            Assert.Equal(150.0, LoggerFile().Alarms.Single(a => a.Level == "High").Limit, 6);
        }

        [Fact]
        public void AnAccessKeySetByTheConfigureJobIsAskedForAndAClearedOneIsNot()
        {
            // ConfigViewModel.SetDeviceSettings with the access-key box ticked and 123456 typed into its six boxes
            // (ConfigAdvancedSettingViewModels, which holds WPF types and doesn't load here): the record's Ciphertext
            ISuperDevice device = Connect().Clone(false);
            device.Ciphertext = "123456";
            Assert.True(device.SendSetting());

            // Connected again (MainWindowViewModel.AutoConnectDevice), the key is asked for (CheckDevicePassword) and
            // each attempt goes to the logger with a fresh challenge (WInputPassword's confirm)
            ISuperDevice reread = Connect();
            Assert.Equal("123456", reread.Ciphertext);
            Assert.False(reread.RequestCheckKey("654321", reread.RequestRandomNum()));
            Assert.True(reread.RequestCheckKey("123456", reread.RequestRandomNum()));

            // The box cleared: SetDeviceSettings writes the "no key" value, and CheckDevicePassword asks for none
            device.Ciphertext = "FFFFFFFFFFFFFFFF";
            Assert.True(device.SendSetting());
            Assert.Contains("FFFFFFFFFFFFFFFF", Connect().Ciphertext);
        }

        [Fact]
        public void AChangeOfAlarmLimitsOnAStoredRecordIsSavedAsANewRecordAndLogged()
        {
            ISuperDevice record = Connect();
            Assert.True(SaveRecord(record));

            // ChangeAlarmsViewModels.ResetChangeAlarms: the next "_X" number for the trip
            Assert.Equal(1, new BLL.Device().GetDeviceInfoNumber(record.SerialNumber, record.TripNumber));
            // and the copy it makes under trip number "TRIP-1" + "_X" + that number with the new limits, written out here
            ISuperDevice changed = record.Clone(false);
            changed.OldTripNumber = "TRIP-1";
            changed.TripNumber = "TRIP-1_X1";
            changed.RecordName = "T30A0012345_TRIP-1_X1";
            changed.CH1AlarmMode = 1;
            changed.AlarmHighTemperatureLimit = "9.0";
            changed.HighTemperatureAlarmType = "Single";
            changed.AlarmHighTemperatureDelay = TempSenCommon.TempSenHelper.ConvertSencondToFormmatedTime("0");
            // RightdataViewModel.SavaData with DataType 4: the record saved, then its ResetAlarmSettings row
            Assert.True(SaveRecord(changed));
            new BLL.OperationLog().InsertResetAlarmSettingsLog(Account, changed.SerialNumber + "_" + changed.OldTripNumber, changed.SerialNumber + "_" + changed.TripNumber);

            Assert.Equal("T30A0012345_TRIP-1_X1", new BLL.Device().GetModel("T30A0012345", "TRIP-1_X1").RecordName);
            Func<string, string> highLimit = tn => new BLL.AlarmConfig()
                .GetModelList(string.Format("SN='T30A0012345' and TN='{0}'", tn)).Single(a => a.Sensor == "CH1" && a.AlarmLevel == "A6").AlarmTemp;
            Assert.Equal("9.0", highLimit("TRIP-1_X1"));
            Assert.Equal("8.0", highLimit("TRIP-1"));
            Assert.Equal("T30A0012345_TRIP-1: T30A0012345_TRIP-1_X1", LogRows("ResetAlarmSettings").Single().Detail);
        }

        /// <summary>A record saved as RightdataViewModel saves one (GenerateDevice, GenerateAlarmConfig: high A6, low A1 on CH1).</summary>
        private static bool SaveRecord(ISuperDevice tag)
        {
            Func<string, string, string, Model.AlarmConfig> alarm = (level, limit, type) => new Model.AlarmConfig
            {
                AlarmConfigID = Guid.NewGuid().ToString("N"), SN = tag.SerialNumber, TN = tag.TripNumber, ProductName = tag.ProductName,
                AlarmLevel = level, AlarmTemp = limit, AlarmType = type, AlarmMode = type, Sensor = "CH1", AlarmEnable = true, MsgStatus = 0,
            };
            var alarms = new List<Model.AlarmConfig>
            {
                alarm("A6", tag.AlarmHighTemperatureLimit, tag.HighTemperatureAlarmType),
                alarm("A1", tag.AlarmLowTemperatureLimit, tag.LowTemperatureAlarmType),
            };
            var device = new Model.Device
            {
                ID = Guid.NewGuid().ToString("N"), SerialNum = tag.SerialNumber, TripNum = tag.TripNumber, RecordName = tag.RecordName,
                DESCS = tag.Description, DeviceID = tag.DeviceID, FirmwareVersion = tag.FirmwareVersion, Model = tag.Model,
                ProductName = tag.ProductName, AlarmMode = tag.CH1AlarmMode, CH2AlarmMode = tag.CH2AlarmMode, MsgStatus = 0,
            };
            var log = new Model.LogConfig { LogConfigID = Guid.NewGuid().ToString("N"), SN = tag.SerialNumber, TN = tag.TripNumber, LogInterval = tag.LogInterval, StartMode = tag.StartModel };
            var points = new Model.PointInfo
            {
                PointInfoID = Guid.NewGuid().ToString("N"), SN = tag.SerialNumber, TN = tag.TripNumber, TempUnit = tag.TempUnit,
                StartTime = tag.points.StartTime, FirstPoint = tag.points.FirstPoint, EndTime = tag.points.EndTime, Ps = tag.points.Ps,
            };
            return new BLL.Device().SaveAddRecord(device, alarms, null, log, null, points, new List<Model.MarkList>());
        }

        [Fact]
        public void ACalibrationRenewalReachesTheLogger()
        {
            ISuperDevice device = Connect();
            ConnectedInfo info = ObjectManage.GetConnectedInfoFromDevice(false);

            // CalibrationViewModel.RenewCommand with one year chosen
            DateTime calibrationDate = new DateTime(2027, 3, 1);
            Assert.True((device.Clone(false) as IShowDevice).CalibrationReminder(calibrationDate, 365));
            new BLL.OperationLog().InsertRenewCalibrationLog(Account, info.SerialNumber, null);

            LoggerMemory logger = LoggerFile();
            Assert.Equal(calibrationDate, logger.CalibrationDate);
            Assert.Equal(365, logger.CalibrationValidPeriod);
            ConnectedInfo again = ObjectManage.GetConnectedInfoFromDevice(true);
            Assert.Equal(new DateTime(2028, 2, 29), again.CalibrationDate.AddDays(again.CalibrationValidPeriod));
            Assert.Equal("T30A0012345", LogRows("RenewCalibration").Single().Detail);

            // ApplyCommand with the box ticked, then cleared: SetConnectedInfo shows IsOpenCalibration
            Assert.True((device.Clone(false) as IShowDevice).OpenCalibration());
            Assert.True(ObjectManage.GetConnectedInfoFromDevice(true).IsOpenCalibration);
            Assert.True((device.Clone(false) as IShowDevice).CloseCalibration());
            Assert.False(LoggerFile().IsOpenCalibration);
        }
    }
}
