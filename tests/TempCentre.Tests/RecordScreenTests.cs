using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DordaRelCommon;
using DordarelLibHid;
using ElroTia;
using TempCentre.DeviceManage;
using TempCentre.DeviceManage.ReportService;
using Xunit;

namespace TempCentre.Tests
{
    using GlobalCommon = TempCentre.DeviceManage.GlobalCommon;

    /// <summary>
    /// The record screens' jobs on records read from the stand-in logger: save, find, reopen, rename, delete,
    /// save again over the stored trip, trim, marks, signatures and comparison. Their view models cannot run
    /// here (they hold WPF values such as Visibility, their commands take WPF controls, and
    /// RightdataViewModel and DatabaseLeftViewModel wait out of the build), so each test makes the BLL and
    /// logger-library calls their commands make, in the same order; the helpers below name the method they
    /// follow. The comparison summary's figures (ReportDataGeneratorCompare) are the program's own code and
    /// run as they are.
    /// </summary>
    public class RecordScreenTests : TestDatabase, IDisposable
    {
        private static readonly DateTime Start = SimulatedLogger.Start;
        private const string Account = "tester";
        private readonly SimulatedLogger logger = new SimulatedLogger();

        public RecordScreenTests()
        {
            GlobalCommon.User = new Model.UserInfo { Userid = "tester-id", Account = Account, FullName = "Tester" };
            GlobalCommon.GlobalProfile = null;
        }

        public new void Dispose()
        {
            GlobalCommon.GlobalProfile = null;
            logger.Dispose();
            base.Dispose();
        }

        #region The logger
        /// <summary>SimulatedLogger's Tempod 30 with the given serial and trip numbers.</summary>
        private static LoggerMemory Tempod30Logger(string serialNumber, string tripNumber, params double[] readings)
        {
            LoggerMemory memory = SimulatedLogger.Tempod30(readings);
            memory.SerialNumber = serialNumber;
            memory.TripNumber = tripNumber;
            return memory;
        }

        /// <summary>Plugs the logger in and reads it as MainWindowViewModel.AutoConnectDevice does.</summary>
        private ISuperDevice ReadLogger(LoggerMemory memory)
        {
            logger.Plug(memory);
            ObjectManage.DeviceNew = null;
            return logger.Read();
        }
        #endregion

        #region RightdataViewModel: saving a record
        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private static string TimeText(DateTime time)
        {
            return time.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
        }

        /// <summary>RightdataViewModel.GenerateDevice.</summary>
        private static Model.Device GenerateDevice(ISuperDevice Tag, bool isUpdata)
        {
            Model.Device model = new BLL.Device().GetModel(Tag.SerialNumber, Tag.TripNumber) ?? new Model.Device();
            model.AlarmMode = Tag.CH1AlarmMode;
            model.Battery = Convert.ToDecimal(Tag.Battery);
            model.CH2AlarmMode = Tag.CH2AlarmMode;
            model.DESCS = Tag.Description;
            model.DeviceID = Tag.DeviceID;
            model.FirmwareVersion = Tag.FirmwareVersion;
            if (string.IsNullOrEmpty(model.ID))
                model.ID = Guid.NewGuid().ToString("N");
            model.LoggerReader = Tag.LoggerRead;
            model.Memory = Tag.CH1DataPoints;
            model.Model = Tag.Model;
            model.MsgStatus = 0;
            model.ProductName = Tag.ProductName;
            if (string.IsNullOrEmpty(model.RecordName))
                model.RecordName = Tag.SerialNumber + "_" + Tag.TripNumber;
            if (isUpdata)
                model.RecordName = Tag.RecordName;
            model.Remark = TimeText(DateTime.Now);
            model.SerialNum = Tag.SerialNumber;
            model.StopReason = Tag.StopReason;
            model.TripNum = Tag.TripNumber;
            return model;
        }

        /// <summary>RightdataViewModel.GenerateAlarmConfig, for a high/low temperature alarm (CH1AlarmMode 1).</summary>
        private static List<Model.AlarmConfig> GenerateAlarmConfig(ISuperDevice Tag)
        {
            List<Model.AlarmConfig> alarm_config = new BLL.AlarmConfig().GetModelList(string.Format(" SN='{0}' and Tn='{1}'", Escape(Tag.SerialNumber), Escape(Tag.TripNumber)));
            int configCount = alarm_config.Count;
            Assert.Equal(1, Tag.CH1AlarmMode);
            var levels = new[]
            {
                new { Level = "A1", Limit = Tag.AlarmLowTemperatureLimit, Type = Tag.LowTemperatureAlarmType, Delay = Tag.AlarmLowTemperatureDelay, Status = Tag.AlarmLowTemperatureStatus, Total = Tag.LowTemperatureAlarmTotalTimeBelow, Events = Tag.LowTemperatureAlarmEvents, First = Tag.LowTemperatureAlarmFirstTrigged },
                new { Level = "A6", Limit = Tag.AlarmHighTemperatureLimit, Type = Tag.HighTemperatureAlarmType, Delay = Tag.AlarmHighTemperatureDelay, Status = Tag.AlarmHighTemperatureStatus, Total = Tag.HighTemperatureAlarmTotalTimeAbove, Events = Tag.HighTemperatureAlarmEvents, First = Tag.HighTemperatureAlarmFirstTrigged },
            };
            foreach (var level in levels)
            {
                if (string.IsNullOrEmpty(level.Limit))
                    continue;
                Model.AlarmConfig ent = new Model.AlarmConfig
                {
                    AlarmConfigID = Guid.NewGuid().ToString("N"), SN = Tag.SerialNumber, TN = Tag.TripNumber, ProductName = Tag.ProductName,
                    AlarmMode = level.Type, AlarmLevel = level.Level, AlarmTemp = level.Limit, AlarmType = level.Type, AlarmDelay = level.Delay,
                    IsAlarm = level.Status, AlarmTotalTime = level.Total, AlarmNumbers = level.Events, AlarmFirstTriggered = level.First,
                    AlarmEnable = true, Remark = TimeText(DateTime.UtcNow), MsgStatus = 0, Sensor = "CH1",
                };
                if (configCount == 0) alarm_config.Add(ent);
                else
                {
                    Model.AlarmConfig DBitem = alarm_config.Find(T => T.Sensor == "CH1" && T.AlarmLevel == level.Level);
                    ent.AlarmConfigID = DBitem.AlarmConfigID;
                    alarm_config.Remove(DBitem);
                    alarm_config.Add(ent);
                }
            }
            return alarm_config;
        }

        /// <summary>RightdataViewModel.GenerateLogConfigObject.</summary>
        private static Model.LogConfig GenerateLogConfigObject(ISuperDevice Tag)
        {
            Model.LogConfig model = new BLL.LogConfig().GetModel(Tag.SerialNumber, Tag.TripNumber) ?? new Model.LogConfig();
            if (string.IsNullOrEmpty(model.LogConfigID))
                model.LogConfigID = Guid.NewGuid().ToString("N");
            model.LogInterval = Tag.LogInterval;
            model.SN = Tag.SerialNumber;
            model.TN = Tag.TripNumber;
            model.StartMode = Tag.StartModel;
            model.StartDelay = Tag.LogStartDelay ?? TimeText(Tag.StartConditionTime);
            model.LogCycle = Tag.LogCycle;
            model.CurrentState = Tag.RunStatus.ToString();
            model.Language = Convert.ToInt32(Tag.Language);
            model.LoggingMode = Tag.RunMode.ToString();
            model.MsgStatus = 0;
            model.OverTemperature = Tag.OverTemperature;
            model.PDFReportTitle = Tag.PDFReportTitle;
            model.ProductName = Tag.DeviceName;
            model.StartConditionTemp = Tag.StartConditionTemp == "Over" ? 0 : Tag.StartConditionTemp == "Under" ? 1 : Tag.StartConditionTemp == "Between" ? 2 : -1;
            model.UnderTemperature = Tag.UnderTemperature;
            model.StopButton = Tag.DisableButtonStop;
            model.RepeatStartFlag = Tag.RepeatStartFlag;
            model.AccessKeyOn = !string.IsNullOrWhiteSpace(Tag.Ciphertext) && !Tag.Ciphertext.Contains("FFFFFFFFFFFFFFFF") ? 1 : 0;
            model.Remark = TimeText(DateTime.UtcNow);
            return model;
        }

        /// <summary>RightdataViewModel.GeneratePointInfo.</summary>
        private static Model.PointInfo GeneratePointInfo(ISuperDevice Tag)
        {
            Model.PointInfo model = new BLL.PointInfo().GetModel(Tag.SerialNumber, Tag.TripNumber) ?? new Model.PointInfo();
            model.AVGH = Tag.AverageH;
            model.AVGTemp = Tag.AverageC;
            model.EndTime = Tag.LoggingEnd;
            model.ErrorCodes = Tag.ErrorCodes;
            model.FirstPoint = Tag.LoggingStart;
            model.HighestC = Tag.HighestC;
            model.HighestH = Tag.HighestH;
            model.LowestC = Tag.LowestC;
            model.LowestH = Tag.LowestH;
            model.MKT = Tag.MKT;
            model.LoopNume = Tag.Loop;
            model.CH2DataPoints = Tag.CH2DataPoints;
            model.ConfigTime = Tag.ConfigureTime;
            model.MsgStatus = 0;
            if (string.IsNullOrEmpty(model.PointInfoID))
                model.PointInfoID = Guid.NewGuid().ToString("N");
            model.Points = Tag.points.Points;
            model.ProductName = Tag.DeviceName;
            model.Ps = Tag.points.Ps;
            model.Remark = TimeText(DateTime.UtcNow);
            model.SN = Tag.SerialNumber;
            model.StartTime = Tag.LoggingStart;
            model.TempUnit = Tag.TempUnit;
            model.TN = Tag.TripNumber;
            model.TripLength = Tag.TripLength;
            return model;
        }

        /// <summary>
        /// Parts/Report.GetData(Device): the stored report editor row, or a new one, with the report's marks
        /// (none here), title and comments.
        /// </summary>
        private static Model.ReportEditor ReportEditorOf(ISuperDevice Device, string comments)
        {
            Model.ReportEditor model = new BLL.ReportEditor().GetModel(Device.SerialNumber, Device.TripNumber) ?? new Model.ReportEditor();
            model.Annot = AnnotationsMark.PeportmarksToBytes(new List<List<AnnotationsMark>>());
            model.IsContactInfoChecked = false;
            model.IsDeviceInfoChecked = false;
            model.IsLogoExist = true;
            model.IsSummaryChecked = true;
            model.MsgStatus = 0;
            model.Remark = DateTime.UtcNow.ToString();
            if (string.IsNullOrEmpty(model.ReportID))
                model.ReportID = Guid.NewGuid().ToString();
            model.SN = Device.SerialNumber;
            model.TN = Device.TripNumber;
            model.Comments = comments;
            model.ReportTitle = Device.RecordName;
            return model;
        }

        /// <summary>RightdataViewModel.GenerateMarkList: the stored marks of the trip, and one for each new mark reading.</summary>
        private static List<Model.MarkList> GenerateMarkList(ISuperDevice Tag, string TN)
        {
            List<Model.MarkList> _list = new List<Model.MarkList>();
            if (Tag.tempList.Count == 0) return _list;
            var varmarks = Tag.tempList.Where(T => T.IsMark).OrderBy(T => T.PointTime).ToList();
            var _msList = new BLL.MarkList().GetModelList(string.Format("SN='{0}' and TN='{1}' ", Escape(Tag.SerialNumber), Escape(TN))).OrderBy(g => g.MarkTime).ToList();
            if (varmarks.Count == _msList.Count)
                return _msList;
            foreach (var varmark in _msList)
                if (varmarks.Any(T => T.PointTime == Convert.ToDateTime(varmark.MarkTime)))
                    _list.Add(varmark);
            if (_msList.Count < varmarks.Count)
            {
                foreach (var markList in varmarks)
                {
                    if (_list.Any(T => Convert.ToDateTime(T.MarkTime) == markList.PointTime)) continue;
                    _list.Add(new Model.MarkList
                    {
                        MarkID = Guid.NewGuid().ToString("N"), MarkName = (string)DordaRelCommon.Localization.ThemResExt.GetThemeRes("DataTrim", "Mark") + (_list.Count + 1), MarkNume = (_list.Count + 1).ToString(),
                        MarkTime = markList.PointTime.ToString(DordaRelHelper.GetDefaultDateTimeFormat()), MsgStatus = 0,
                        SN = Tag.SerialNumber, TN = Tag.TripNumber, Sensor1MarkTemp = "", Sensor2MarkTemp = "", MarkUnit = "",
                    });
                }
            }
            return _list;
        }

        /// <summary>
        /// RightdataViewModel.SaveNewData for a trip the database does not hold yet: the record goes in under
        /// its own trip number; the log row is TrimData for trimmed data (DataType 1), SaveRecord otherwise.
        /// </summary>
        private static void SaveNew(ISuperDevice Tag, int DataType = 0, string comments = "")
        {
            var bll = new BLL.Device();
            string oldTripNumber = Tag.TripNumber;
            Assert.False(bll.Exists(Tag.SerialNumber, Tag.TripNumber));
            List<Model.MarkList> Marklist = GenerateMarkList(Tag, oldTripNumber);
            Tag.RecordName = bll.GetDeviceRecordName(Tag.SerialNumber, Tag.TripNumber, Tag.RecordName);
            Assert.True(bll.SaveAddRecord(GenerateDevice(Tag, true), GenerateAlarmConfig(Tag), null, GenerateLogConfigObject(Tag), ReportEditorOf(Tag, comments), GeneratePointInfo(Tag), Marklist));
            var log = new BLL.OperationLog();
            if (DataType == 1)
                log.InsertTrimDataLog(Account, Tag.SerialNumber + "_" + Tag.OldTripNumber, Tag.SerialNumber + "_" + Tag.TripNumber);
            else
                log.InsertSaveRecordLog(Account, Tag.SerialNumber + "_" + Tag.TripNumber);
            Tag.IsSave = -1;
        }
        #endregion

        #region DatabaseLeftViewModel: the record list and opening a record
        /// <summary>
        /// DatabaseLeftViewModel.ChangData and GetData: the stored records whose name, ID or description holds
        /// the search text (all alarm states ticked), created in the stored date range.
        /// </summary>
        private static List<Model.HistoryRecordData> FindInList(string query)
        {
            var records = new BLL.HistoryRecordData();
            List<DateTime> lastTime = records.GetStartEndDate();
            string q = query.Replace("'", "''");
            string strQuerySQL = " RecordName like '%" + q + "%' " + "or RecordNameID like '%" + q + "%' " + "or DESCS like '%" + q + "%' ";
            var condition = new Model.HistoryRecordDataCondition { Start = lastTime[1], End = lastTime[0], RecordName = query };
            return records.GetModelListByPage(strQuerySQL, condition);
        }

        /// <summary>DatabaseLeftViewModel.GetDevice (GetDeviceType for a Tempod 30, the high/low temperature alarm).</summary>
        private static ISuperDevice GetDevice(Model.HistoryRecordData DataMode)
        {
            Model.Device device = new BLL.Device().GetModel(DataMode.SerialNum, DataMode.TripNum);
            Assert.Equal(215, device.DeviceID);
            ISuperDevice Device = new Tempod30();
            Device.CH1AlarmMode = (int)device.AlarmMode;
            Device.Battery = device.Battery.Value.ToString();
            Device.CH2AlarmMode = (int)device.CH2AlarmMode;
            Device.Description = device.DESCS;
            Device.DeviceID = device.DeviceID.Value;
            Device.ProductName = device.ProductName;
            Device.DeviceName = device.ProductName;
            Device.FirmwareVersion = device.FirmwareVersion;
            Device.LoggerRead = device.LoggerReader;
            Device.CH1DataPoints = (int)Convert.ToInt16(device.Memory.Value);
            Device.Model = device.Model;
            Device.RecordName = device.RecordName;
            Device.SerialNumber = device.SerialNum;
            Device.TripNumber = device.TripNum;
            Device.StopReason = (int)device.StopReason;

            Device.IsSave = -1;
            Model.LogConfig logConfig = new BLL.LogConfig().GetModel(DataMode.SerialNum, DataMode.TripNum);
            Device.LogInterval = logConfig.LogInterval;
            Device.StartModel = logConfig.StartMode;
            if (Device.StartModel == "Manual Start")
                Device.LogStartDelay = logConfig.StartDelay;
            Device.LogCycle = logConfig.LogCycle;
            Device.RunStatus = Convert.ToInt32(logConfig.CurrentState);
            if (logConfig.Language != null)
                Device.Language = ((int)logConfig.Language).ToString("00");
            Device.RunMode = Convert.ToInt32(logConfig.LoggingMode);
            if (logConfig.RepeatStartFlag != null)
            {
                Device.RepeatStart = (int)logConfig.RepeatStartFlag;
                Device.RepeatStartFlag = (int)logConfig.RepeatStartFlag;
            }
            Device.OverTemperature = logConfig.OverTemperature;
            Device.PDFReportTitle = logConfig.PDFReportTitle;
            Device.UnderTemperature = logConfig.UnderTemperature;
            if (logConfig.AccessKeyOn != null && logConfig.AccessKeyOn == 1)
                Device.Ciphertext = logConfig.AccessKeyOn.ToString();
            int startConditionTemp = (int)logConfig.StartConditionTemp;
            Device.StartConditionTemp = startConditionTemp == 0 ? "Over" : startConditionTemp == 1 ? "Under" : startConditionTemp == 2 ? "Between" : "";
            Device.DisableButtonStop = logConfig.StopButton == null ? 1 : (int)logConfig.StopButton;

            List<Model.AlarmConfig> list = new BLL.AlarmConfig().GetModelList(string.Format(" SN='{0}' and Tn='{1}'", Escape(DataMode.SerialNum), Escape(DataMode.TripNum)));
            Model.AlarmConfig low = list.Find(T => T.Sensor == CH1AlarmSetting.CH1.ToString() && T.AlarmLevel == CH1AlarmSetting.A1.ToString());
            Device.LowTemperatureAlarmType = low.AlarmMode;
            Device.AlarmLowTemperatureLimit = low.AlarmTemp;
            Device.AlarmLowTemperatureDelay = low.AlarmDelay;
            Device.AlarmLowTemperatureStatus = low.IsAlarm;
            Device.LowTemperatureAlarmTotalTimeBelow = low.AlarmTotalTime;
            Device.LowTemperatureAlarmEvents = (int)low.AlarmNumbers;
            Device.LowTemperatureAlarmFirstTrigged = low.AlarmFirstTriggered;
            Model.AlarmConfig high = list.Find(T => T.Sensor == CH1AlarmSetting.CH1.ToString() && T.AlarmLevel == CH1AlarmSetting.A6.ToString());
            Device.HighTemperatureAlarmType = high.AlarmMode;
            Device.AlarmHighTemperatureLimit = high.AlarmTemp;
            Device.AlarmHighTemperatureDelay = high.AlarmDelay;
            Device.AlarmHighTemperatureStatus = high.IsAlarm;
            Device.HighTemperatureAlarmTotalTimeAbove = high.AlarmTotalTime;
            Device.HighTemperatureAlarmEvents = (int)high.AlarmNumbers;
            Device.HighTemperatureAlarmFirstTrigged = high.AlarmFirstTriggered;

            Model.PointInfo pointInfo = new BLL.PointInfo().GetModel(DataMode.SerialNum, DataMode.TripNum);
            Device.AverageH = pointInfo.AVGH;
            Device.CH2DataPoints = pointInfo.CH2DataPoints;
            if (pointInfo.ConfigTime.HasValue)
                Device.ConfigureTime = pointInfo.ConfigTime.Value;
            Device.Loop = pointInfo.LoopNume;
            Device.AverageC = pointInfo.AVGTemp;
            Device.LoggingEnd = pointInfo.EndTime.Value;
            Device.ErrorCodes = pointInfo.ErrorCodes;
            Device.LoggingStart = pointInfo.FirstPoint.Value;
            Device.HighestC = pointInfo.HighestC;
            Device.HighestH = pointInfo.HighestH;
            Device.LowestC = pointInfo.LowestC;
            Device.LowestH = pointInfo.LowestH;
            Device.MKT = pointInfo.MKT;
            Device.TempUnit = pointInfo.TempUnit;
            Device.TripLength = pointInfo.TripLength;

            ElroTia.PointInfo po = new ElroTia.PointInfo
            {
                AverageH = Device.AverageH, AVGTemp = Device.AverageC, EndTime = Device.LoggingEnd, FirstPoint = Device.LoggingStart,
                HighestC = Device.HighestC, HighestH = Device.HighestH, LowestC = Device.LowestC, PIMemory = Device.PIMemory,
                LoopNume = Device.Loop, CH2DataPoints = Device.CH2DataPoints, CH1DataPoints = Device.CH1DataPoints, LowestH = Device.LowestH,
                MKT = Device.MKT, Points = pointInfo.Points, ProductName = pointInfo.ProductName, Ps = pointInfo.Ps, SN = pointInfo.SN,
                StartTime = pointInfo.StartTime.Value, TempUnit = pointInfo.TempUnit, TN = pointInfo.TN, TripLength = pointInfo.TripLength,
            };
            Device.points = po;
            Device.tempList = PointKeyValue.DeserializePointKeyValue(po, int.Parse(Device.LogInterval));
            return Device;
        }
        #endregion

        private static string[] Logs(string action)
        {
            return new BLL.OperationLog().GetModelList(string.Format("Action='{0}'", action)).Select(l => l.Detail).OrderBy(d => d).ToArray();
        }

        [Fact]
        public void ARecordReadFromTheLoggerIsSavedFoundReopenedRenamedAndDeleted()
        {
            double[] readings = { 4.2, 4.5, 5.1, 6.0, 8.7, 6.4, 5.8, 5.0, 4.4, 3.6 };
            ISuperDevice read = ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", readings));
            Assert.Equal(0, read.IsSave);

            // Save (the Save button: SavaData, a new record)
            SaveNew(read, comments: "checked at arrival");
            Assert.Equal(new[] { "T30A0012345_TRIP-1" }, Logs(LogAction.SaveRecord));

            // Found in the list by (part of) its name
            Model.HistoryRecordData row = FindInList("A0012345_TRIP").Single();
            Assert.Equal("T30A0012345_TRIP-1", row.RecordName);
            Assert.Equal("T30A0012345", row.SerialNum);
            Assert.Equal("TRIP-1", row.TripNum);
            Assert.Equal("Alarm", row.AlarmStatus);
            Assert.Empty(FindInList("no such record"));

            // Reopened (double click): the same readings, statistics and alarm results
            ISuperDevice opened = GetDevice(row);
            Assert.Equal(-1, opened.IsSave);
            Assert.Equal(read.tempList.Select(p => p.PointTime), opened.tempList.Select(p => p.PointTime));
            Assert.Equal(read.tempList.Select(p => Math.Round(p.PointTemp, 1)), opened.tempList.Select(p => Math.Round(p.PointTemp, 1)));
            Assert.Equal(read.HighestC, opened.HighestC);
            Assert.Equal(read.LowestC, opened.LowestC);
            Assert.Equal(read.AverageC, opened.AverageC);
            Assert.Equal(read.MKT, opened.MKT);
            Assert.Equal(read.TripLength, opened.TripLength);
            Assert.Equal(read.LoggingStart, opened.LoggingStart);
            Assert.Equal(read.LoggingEnd, opened.LoggingEnd);
            Assert.Equal(readings.Length, opened.CH1DataPoints);
            Assert.Equal("Alarm", opened.AlarmHighTemperatureStatus);
            Assert.Equal(1, opened.HighTemperatureAlarmEvents);
            Assert.Equal(read.HighTemperatureAlarmFirstTrigged, opened.HighTemperatureAlarmFirstTrigged);
            Assert.Equal("OK", opened.AlarmLowTemperatureStatus);
            Assert.Equal("checked at arrival", new BLL.ReportEditor().GetModel("T30A0012345", "TRIP-1").Comments);

            // Renamed (EditRecordNameClickCommand with WEditRecordName)
            row.RecordName = "Truck 7 cold chain";
            Assert.True(new BLL.Device().UpdateRecordName(row));
            new BLL.OperationLog().InsertEditRecordNameLog(Account, row.RecordNameID, row.RecordName);
            Assert.Equal("Truck 7 cold chain", FindInList("Truck 7").Single().RecordName);
            Assert.Equal("Truck 7 cold chain", GetDevice(row).RecordName);
            Assert.Single(Logs(LogAction.EditRecordName));

            // Deleted (DeleDataClickCommand): logged first, then every row of the record goes
            new BLL.OperationLog().InsertDeleteRecordLog(Account, row.SerialNum + "_" + row.TripNum);
            Assert.True(new BLL.Device().DelRecord(row.SerialNum, row.TripNum));
            Assert.Empty(FindInList("Truck 7"));
            Assert.Null(new BLL.PointInfo().GetModel("T30A0012345", "TRIP-1"));
            Assert.Empty(new BLL.AlarmConfig().GetModelList("SN='T30A0012345'"));
            Assert.Equal(new[] { "T30A0012345_TRIP-1" }, Logs(LogAction.DeleteRecord));
        }

        [Fact]
        public void SavingTheSameTripAgainOverwritesTheStoredRecordAndKeepsItsSignatures()
        {
            ISuperDevice first = ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", 4.2, 4.5, 5.1, 6.0));
            SaveNew(first);
            Assert.True(new BLL.DigitalSignature().Add(new Model.DigitalSignature
            {
                SignatureID = Guid.NewGuid().ToString("N"), SN = "T30A0012345", TN = "TRIP-1", UserID = "u1", UserName = "alice", FullName = "Alice",
                MeaningDesc = "Reviewed", SignTime = DateTime.Now, MsgStatus = 0,
            }));

            // The logger recorded on: the same trip is read again, now with eight readings
            ISuperDevice again = ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", 4.2, 4.5, 5.1, 6.0, 6.3, 5.9, 5.2, 4.8));
            var bll = new BLL.Device();
            string oldTripNumber = again.TripNumber;

            // SaveNewData: the trip is stored already, so TempCentreMessageBox asks; Overwrite is chosen
            Assert.True(bll.Exists(again.SerialNumber, again.TripNumber));
            List<Model.MarkList> Marklist = GenerateMarkList(again, oldTripNumber);
            List<Model.DigitalSignature> Signaturelist = new BLL.DigitalSignature().GetModelList(string.Format("SN='{0}' and TN='{1}' ", Escape(again.SerialNumber), Escape(oldTripNumber)));
            Assert.True(bll.SavaOverlapRecord(GenerateDevice(again, true), GenerateAlarmConfig(again), Signaturelist, GenerateLogConfigObject(again), ReportEditorOf(again, ""), GeneratePointInfo(again), Marklist));
            new BLL.OperationLog().InsertSaveRecordLog(Account, again.SerialNumber + "_" + again.TripNumber);

            // Still one record of the trip, now with the eight readings, and the signature is kept
            Model.HistoryRecordData row = FindInList("T30A0012345").Single();
            ISuperDevice opened = GetDevice(row);
            Assert.Equal(8, opened.CH1DataPoints);
            Assert.Equal(8, opened.tempList.Count);
            Assert.Equal(again.HighestC, opened.HighestC);
            Assert.Equal(again.TripLength, opened.TripLength);
            Assert.Single(new BLL.AlarmConfig().GetModelList("SN='T30A0012345' and Sensor='CH1' and AlarmLevel='A6'"));
            Assert.Equal("Reviewed", new BLL.DigitalSignature().GetModelList("SN='T30A0012345' and TN='TRIP-1'").Single().MeaningDesc);
            Assert.Equal(new[] { "T30A0012345_TRIP-1", "T30A0012345_TRIP-1" }, Logs(LogAction.SaveRecord));
        }

        [Fact]
        public void TrimmingByTimeKeepsOnlyTheReadingsInsideTheRangeAndLogsTrimData()
        {
            double[] readings = { 4.2, 4.5, 5.1, 6.0, 7.3, 6.4, 5.8, 5.0, 4.4, 3.6 };
            ISuperDevice read = ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", readings));
            SaveNew(read);
            ISuperDevice opened = GetDevice(FindInList("TRIP-1").Single());

            // TrimDataCommand hands DataTrim a clone; DataTrimViewModels.TrimCommand, trimming by date/time
            // from the third to the seventh reading
            ISuperDevice DataTrimDevice = opened.Clone(false);
            DateTime MinDate = DataTrimDevice.tempList.Min(p => p.PointTime).ToLocalTime();
            DateTime StartDatetime = Start.AddMinutes(2).ToLocalTime();
            DateTime EndDatetime = Start.AddMinutes(6).ToLocalTime();
            ISuperDevice TrimDevice = DataTrimDevice.Clone(false);
            int IntLogInterVal = Convert.ToInt32(DataTrimDevice.LogInterval);
            TimeSpan TimeLeft = StartDatetime - MinDate;
            int num1Int = Convert.ToInt32(TimeLeft.TotalSeconds % IntLogInterVal);
            int TotalSecond = Convert.ToInt32(TimeLeft.TotalSeconds / IntLogInterVal) + num1Int / IntLogInterVal;
            TimeSpan TimeRITE = EndDatetime - MinDate;
            int temp2 = Convert.ToInt32(TimeRITE.TotalSeconds / IntLogInterVal) + num1Int / IntLogInterVal;
            List<int> TrimPoint = new List<int> { TotalSecond + 1, temp2 + 1 };
            var DicOriginalPoint = DataTrimDevice.tempList.OrderBy(p => p.PointTime).Select((p, i) => new { Key = i + 1, Value = p });
            List<PointKeyValue> TrimPointKeyValueList = DicOriginalPoint.Where(k => k.Key >= TrimPoint[0] && k.Key <= TrimPoint[1]).Select(k => k.Value).ToList();
            TrimDevice.LoggingStart = TrimPointKeyValueList.Min(p => p.PointTime);
            TrimDevice.LoggingEnd = TrimPointKeyValueList.Max(p => p.PointTime);
            TrimDevice.CH1DataPoints = TrimPointKeyValueList.Count(p => !p.IsMark);
            TrimDevice.AverageC = Math.Round(TrimPointKeyValueList.Select(p => p.PointTemp).Average(), 1).ToString("#0.0");
            TrimDevice.MKT = DordaRelCommon.Common.CalcMKT(TrimPointKeyValueList.Select(p => (int)(p.PointTemp * 100)).ToList());
            TrimDevice.tempList = TrimPointKeyValueList;
            int count = new BLL.Device().GetDeviceInfoNumber(TrimDevice.SerialNumber, TrimDevice.TripNumber);
            TrimDevice.OldTripNumber = TrimDevice.TripNumber;
            TrimDevice.TripNumber = TrimDevice.TripNumber + "_X" + count;
            TrimDevice.RecordName = TrimDevice.RecordName + TrimDevice.TripNumber.Substring(TrimDevice.TripNumber.IndexOf("_X"));
            var p1 = TrimDevice.points;
            p1.AVGTemp = TrimDevice.AverageC;
            p1.TN = TrimDevice.TripNumber;
            p1.StartTime = TrimDevice.LoggingStart;
            p1.EndTime = TrimDevice.LoggingEnd;
            p1.FirstPoint = TrimDevice.LoggingStart;
            p1.MKT = TrimDevice.MKT;
            p1.Ps = PointKeyValue.SerializePointKeyValue(TrimPointKeyValueList);
            TrimDevice.points = p1;
            TrimDevice.IsSave = 0;

            // Back in the record view (DataType 1), the trimmed record is saved as a new record
            SaveNew(TrimDevice, DataType: 1);

            Assert.Equal("TRIP-1_X1", TrimDevice.TripNumber);
            Model.HistoryRecordData row = FindInList("TRIP-1_X1").Single();
            Assert.Equal("T30A0012345_TRIP-1_X1", row.RecordName);
            ISuperDevice trimmed = GetDevice(row);
            Assert.Equal(new[] { 5.1, 6.0, 7.3, 6.4, 5.8 }, trimmed.tempList.Select(p => Math.Round(p.PointTemp, 1)));
            Assert.Equal(Enumerable.Range(2, 5).Select(m => Start.AddMinutes(m)), trimmed.tempList.Select(p => p.PointTime));
            Assert.Equal(5, trimmed.CH1DataPoints);
            Assert.Equal(Start.AddMinutes(2), trimmed.LoggingStart);
            Assert.Equal(Start.AddMinutes(6), trimmed.LoggingEnd);
            Assert.Equal("6.1", trimmed.AverageC);
            // The original record is left whole
            Assert.Equal(10, GetDevice(FindInList("T30A0012345_TRIP-1").Single(r => r.TripNum == "TRIP-1")).tempList.Count);
            Assert.Equal(new[] { "T30A0012345_TRIP-1: T30A0012345_TRIP-1_X1" }, Logs(LogAction.TrimData));
        }

        [Fact]
        public void AMarkOfTheRecordIsStoredWithItAndRenamedWithItsLogRow()
        {
            ISuperDevice read = ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", 4.2, 4.5, 5.1, 6.0, 6.3, 5.9));
            // The logger's mark button was pressed 30 s after the third reading
            DateTime markTime = Start.AddMinutes(2).AddSeconds(30);
            read.tempList.Insert(3, new PointKeyValue { PointTime = markTime, PointTemp = 30, IsMark = true });
            read.points.Ps = PointKeyValue.SerializePointKeyValue(read.tempList);

            // Saving stores the mark (GenerateMarkList names the new mark)
            SaveNew(read);
            Model.MarkList stored = new BLL.MarkList().GetModelList("SN='T30A0012345' and TN='TRIP-1'").Single();
            Assert.Equal("Mark1", stored.MarkName);
            Assert.Equal("1", stored.MarkNume);
            Assert.Equal(markTime, Convert.ToDateTime(stored.MarkTime));

            // Reopened, the mark reading is back at its time, and GetMarkList finds the stored mark for it
            ISuperDevice opened = GetDevice(FindInList("TRIP-1").Single());
            PointKeyValue mark = opened.tempList.Single(p => p.IsMark);
            Assert.Equal(markTime, mark.PointTime);
            Assert.Equal(6, opened.tempList.Count(p => !p.IsMark));
            List<Model.MarkList> MarkListCollection = new BLL.MarkList().GetModelList(string.Format("SN='{0}' and TN='{1}' ", Escape(opened.SerialNumber), Escape(opened.TripNumber))).OrderBy(T => T.MarkTime).ToList();
            Assert.Equal(opened.tempList.Count(T => T.IsMark), MarkListCollection.Count);

            // EditMakerCommand: MarkDataList, the mark renamed, OK
            MarkListCollection[0].MarkName = "door open";
            Assert.True(new BLL.MarkList().UpdateList(GlobalCommon.User, opened.SerialNumber + "_" + opened.TripNumber, MarkListCollection));
            Assert.Equal("door open", new BLL.MarkList().GetModel(stored.MarkID).MarkName);
            Assert.Equal(new[] { "T30A0012345_TRIP-1: Mark 1 “door open”" }, Logs(LogAction.EditMark));
        }

        [Fact]
        public void ASignatureNeedsTheSignersPasswordAndIsStoredWithItsMeaningAndLogged()
        {
            var admin = new Model.UserInfo { Userid = "admin-id", Account = "admin", FullName = "Admin" };
            var users = new BLL.UserInfo();
            Assert.True(users.Add("carol", "Carol Jones", Utils.UserMd5("right-pass"), "QA", 1, "C", admin));
            var carol = users.GetModelByAccount("carol");
            var meaning = new Model.Meanings { MeaningsID = "m-approved", Desc = "Approved" };
            Assert.True(new BLL.Meanings().Add(meaning, admin));
            Assert.True(new BLL.UserMeanRelation().Add(admin, carol, meaning));
            GlobalCommon.User = carol;

            ISuperDevice Device = ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", 4.2, 4.5, 5.1));
            SaveNew(Device);

            // SignatureData: SignatureDataViewModel.VerificationUser with a wrong password refuses
            var _userinfo = users.GetModelByAccount(GlobalCommon.User.Account);
            Assert.NotEqual(Utils.UserMd5("wrong-pass"), _userinfo.Pwd);

            // ... and with the right one shows the user's meanings
            Assert.Equal(Utils.UserMd5("right-pass"), _userinfo.Pwd);
            List<Model.Meanings> MeaningsList = new BLL.Meanings().GetModelList(string.Format("MeaningsID in\r\n(select meaningID from UserMeanRelation where userName='{0}')", Convert.ToString(_userinfo.Userid).Replace("'", "''")));
            Assert.Equal(new[] { "Approved" }, MeaningsList.Select(m => m.Desc));
            MeaningsList[0].Checked = true;

            // RightdataViewModel.SignDataCommand: one signature for each ticked meaning, stored and logged
            var BllDigitalSignature = new BLL.DigitalSignature();
            var signatureList = new List<Model.DigitalSignature>();
            foreach (Model.Meanings Mean in MeaningsList.Where(P => P.Checked))
            {
                var signature = new Model.DigitalSignature
                {
                    MeaningDesc = Mean.Desc, MsgStatus = 0, Remark = DateTime.Now.ToString(), SignatureID = Guid.NewGuid().ToString("N"), SignTime = DateTime.Now,
                    SN = Device.SerialNumber, TN = Device.TripNumber, FullName = _userinfo.FullName, UserID = _userinfo.Userid, UserName = _userinfo.Account,
                };
                Assert.True(BllDigitalSignature.Add(signature));
                new BLL.OperationLog().InsertSignDataLog(_userinfo.Account, signature.SN + "_" + signature.TN, Mean.Desc);
                signatureList.Add(signature);
            }
            var viewList = BllDigitalSignature.GetModelViewList(signatureList);

            Model.DigitalSignature stored = BllDigitalSignature.GetModelList("SN='T30A0012345' and TN='TRIP-1'").Single();
            Assert.Equal("carol", stored.UserName);
            Assert.Equal("Carol Jones", stored.FullName);
            Assert.Equal("Approved", stored.MeaningDesc);
            Assert.Equal("carol", viewList.Single().UserName);
            Assert.Equal(1, FindInList("TRIP-1").Single().SignatureTimes);
            Assert.Equal(new[] { "T30A0012345_TRIP-1: “Approved“" }, Logs(LogAction.SignData));
        }

        [Fact]
        public void TwoComparedRecordsAreBothInTheComparisonSummary()
        {
            var admin = new Model.UserInfo { Userid = "admin-id", Account = "admin", FullName = "Admin" };
            Assert.True(new BLL.UserInfo().Add("dave", "Dave", Utils.UserMd5("secret1"), "QA", 1, "C", admin));
            GlobalCommon.User = new BLL.UserInfo().GetModelByAccount("dave");

            SaveNew(ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", 3.5, 4.5, 5.1, 6.0)));
            // A °F logger whose third reading (48.2 °F, 9 °C) is above its high limit
            LoggerMemory fahrenheit = Tempod30Logger("T30B0099999", "TRIP-9", 39.2, 44.6, 48.2);
            fahrenheit.TempUnit = "F";
            fahrenheit.Alarms = new List<AlarmLevel>
            {
                new AlarmLevel { Level = "High", Limit = 46.4, Delay = 0, Type = 0 },
                new AlarmLevel { Level = "Low", Limit = 35.6, Delay = 0, Type = 0 },
            };
            SaveNew(ReadLogger(fahrenheit));

            // ComparisonDataClickCommand on both rows: each record opened, a °F one converted to °C
            List<ISuperDevice> Devicelist = new List<ISuperDevice>();
            foreach (Model.HistoryRecordData DataMode in FindInList("TRIP").OrderBy(r => r.SerialNum))
            {
                if (Devicelist.Exists(P => P.SerialNumber == DataMode.SerialNum && P.TripNumber == DataMode.TripNum))
                    continue;
                ISuperDevice SuperDevice = GetDevice(DataMode);
                if (SuperDevice.TempUnit != "C")
                    SuperDevice = SuperDevice.Clone(true);
                Devicelist.Add(SuperDevice);
            }
            Assert.Equal(new[] { "T30A0012345_TRIP-1", "T30B0099999_TRIP-9" }, Devicelist.Select(d => d.SerialNumber + "_" + d.TripNumber));
            Assert.All(Devicelist, d => Assert.Equal("C", d.TempUnit));

            // The overall summary of the comparison (its report's GenerateOverallSummary and
            // GenerateOverallAlarms): each figure is taken over both records
            Assert.Equal(7, Devicelist.Sum(P => P.CH1DataPoints));
            Assert.Equal(Start, Devicelist.Min(p => p.LoggingStart));
            Assert.Equal(Start.AddMinutes(3), Devicelist.Max(p => p.LoggingEnd));
            Assert.Equal(DordaRelHelper.ConvertSencondToFormmatedTime((3 * 60 + 2 * 60).ToString()), ReportDataGeneratorCompare.GetTotalTime(Devicelist, 0));
            string format = GlobalCommon.GlobalProfile.DateTimeFormator;
            string symbol = GlobalCommon.GlobalProfile.symbol;
            Assert.Equal(DordaRelHelper.SetTempTimeFormat(Devicelist[1].HighestC, format, symbol), ReportDataGeneratorCompare.MaxMinData(Devicelist, true, false));
            Assert.StartsWith("9", Devicelist[1].HighestC);
            Assert.Equal(DordaRelHelper.SetTempTimeFormat(Devicelist[0].LowestC, format, symbol), ReportDataGeneratorCompare.MaxMinData(Devicelist, false, false));
            Assert.StartsWith("3.5", Devicelist[0].LowestC);
            Assert.Equal("1", ReportDataGeneratorCompare.AlarmCount(Devicelist, 0));
            Assert.Equal("OK", Devicelist[0].AlarmStatus);
            Assert.Equal("Alarm", Devicelist[1].AlarmStatus);
        }
    }
}
