using System;
using System.Collections.Generic;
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
    /// save again over the stored trip, trim, marks, signatures and comparison. Their view models
    /// (RightdataViewModel, DatabaseLeftViewModel, DataTrimViewModels, SignatureDataViewModel) hold WPF types,
    /// which don't load here, so each test runs what their commands call (the BLL, ElroTia's record, readings
    /// and copies, the comparison report's figures) on plainly made input; a comment says which view-model step
    /// each input stands for.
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

        #region What the view models hand the BLL
        /// <summary>
        /// The rows RightdataViewModel.SaveNewData hands BLL.Device for a record read from the logger, made plainly:
        /// the device row (GenerateDevice), the high (A6) and low (A1) limit rows with the logger's alarm results
        /// (GenerateAlarmConfig), the log interval (GenerateLogConfigObject), the report row with its comments
        /// (Report.GetData), the readings as the logger library wrote them with their statistics
        /// (GeneratePointInfo) and the marks (GenerateMarkList).
        /// </summary>
        private static bool SaveNew(ISuperDevice tag, string comments = "", params Model.MarkList[] marks)
        {
            string sn = tag.SerialNumber, tn = tag.TripNumber;
            Func<string, string, string, Model.AlarmConfig> alarm = (level, limit, status) => new Model.AlarmConfig
            {
                AlarmConfigID = Guid.NewGuid().ToString("N"), SN = sn, TN = tn, Sensor = "CH1", AlarmLevel = level, AlarmTemp = limit, IsAlarm = status,
            };
            var device = new Model.Device
            {
                ID = Guid.NewGuid().ToString("N"), SerialNum = sn, TripNum = tn, RecordName = sn + "_" + tn, DeviceID = 215, ProductName = "Tempod 30",
                Remark = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            };
            var points = new Model.PointInfo
            {
                PointInfoID = Guid.NewGuid().ToString("N"), SN = sn, TN = tn, TempUnit = tag.TempUnit, StartTime = tag.points.StartTime, EndTime = tag.LoggingEnd,
                Ps = tag.points.Ps, HighestC = tag.HighestC, MKT = tag.MKT,
            };
            return new BLL.Device().SaveAddRecord(device,
                new List<Model.AlarmConfig> { alarm("A6", tag.AlarmHighTemperatureLimit, tag.AlarmHighTemperatureStatus), alarm("A1", tag.AlarmLowTemperatureLimit, tag.AlarmLowTemperatureStatus) },
                null, new Model.LogConfig { LogConfigID = Guid.NewGuid().ToString("N"), SN = sn, TN = tn, LogInterval = tag.LogInterval },
                new Model.ReportEditor { ReportID = Guid.NewGuid().ToString("N"), SN = sn, TN = tn, Comments = comments },
                points, marks.ToList());
        }

        /// <summary>
        /// DatabaseLeftViewModel's record list (GetChangData, GetData): the where text it makes of the search text,
        /// and the stored records' date range (GetStartEndDate) as the condition.
        /// </summary>
        private static List<Model.HistoryRecordData> Find(string text)
        {
            var records = new BLL.HistoryRecordData();
            List<DateTime> range = records.GetStartEndDate();
            return records.GetModelListByPage(" RecordName like '%" + text + "%' ", new Model.HistoryRecordDataCondition { Start = range[1], End = range[0] });
        }

        /// <summary>
        /// The readings of a stored record as DatabaseLeftViewModel.GetDevice decodes them when the record is
        /// opened: ElroTia's PointKeyValue from the stored readings, their start and the stored log interval.
        /// </summary>
        private static List<PointKeyValue> StoredReadings(string sn, string tn)
        {
            Model.PointInfo stored = new BLL.PointInfo().GetModel(sn, tn);
            var points = new ElroTia.PointInfo { Ps = stored.Ps, StartTime = stored.StartTime.Value };
            return PointKeyValue.DeserializePointKeyValue(points, int.Parse(new BLL.LogConfig().GetModel(sn, tn).LogInterval));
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

            // Save (the Save button: SavaData, a new record)
            Assert.False(new BLL.Device().Exists("T30A0012345", "TRIP-1"));
            Assert.True(SaveNew(read, "checked at arrival"));
            new BLL.OperationLog().InsertSaveRecordLog(Account, "T30A0012345_TRIP-1");
            Assert.Equal(new[] { "T30A0012345_TRIP-1" }, Logs(LogAction.SaveRecord));

            // Found in the list by (part of) its name, with the logger's alarm result
            Model.HistoryRecordData row = Find("A0012345_TRIP").Single();
            Assert.Equal("T30A0012345_TRIP-1", row.RecordName);
            Assert.Equal("T30A0012345", row.SerialNum);
            Assert.Equal("TRIP-1", row.TripNum);
            Assert.Equal("Alarm", row.AlarmStatus);
            Assert.Empty(Find("no such record"));

            // Reopened (double click): the same readings at the same times, statistics and alarm results
            List<PointKeyValue> opened = StoredReadings(row.SerialNum, row.TripNum);
            Assert.Equal(Enumerable.Range(0, readings.Length).Select(m => Start.AddMinutes(m)), opened.Select(p => p.PointTime));
            Assert.Equal(readings, opened.Select(p => Math.Round(p.PointTemp, 1)));
            Model.PointInfo statistics = new BLL.PointInfo().GetModel(row.SerialNum, row.TripNum);
            Assert.Equal(read.HighestC, statistics.HighestC);
            Assert.Equal(read.MKT, statistics.MKT);
            Assert.Equal(read.LoggingEnd, statistics.EndTime);
            Model.AlarmConfig high = new BLL.AlarmConfig().GetModelList("SN='T30A0012345' and TN='TRIP-1'").Single(a => a.Sensor == "CH1" && a.AlarmLevel == "A6");
            Assert.Equal("Alarm", high.IsAlarm);
            Assert.Equal("checked at arrival", new BLL.ReportEditor().GetModel("T30A0012345", "TRIP-1").Comments);

            // Renamed (EditRecordNameClickCommand with WEditRecordName)
            row.RecordName = "Truck 7 cold chain";
            Assert.True(new BLL.Device().UpdateRecordName(row));
            new BLL.OperationLog().InsertEditRecordNameLog(Account, row.RecordNameID, row.RecordName);
            Assert.Equal("Truck 7 cold chain", Find("Truck 7").Single().RecordName);
            Assert.Equal(readings.Length, StoredReadings(row.SerialNum, row.TripNum).Count);
            Assert.Single(Logs(LogAction.EditRecordName));

            // Deleted (DeleDataClickCommand): logged first, then every row of the record goes
            new BLL.OperationLog().InsertDeleteRecordLog(Account, row.SerialNum + "_" + row.TripNum);
            Assert.True(new BLL.Device().DelRecord(row.SerialNum, row.TripNum));
            Assert.Empty(Find("Truck 7"));
            Assert.Null(new BLL.PointInfo().GetModel("T30A0012345", "TRIP-1"));
            Assert.Empty(new BLL.AlarmConfig().GetModelList("SN='T30A0012345'"));
            Assert.Null(new BLL.ReportEditor().GetModel("T30A0012345", "TRIP-1"));
            Assert.Equal(new[] { "T30A0012345_TRIP-1" }, Logs(LogAction.DeleteRecord));
        }

        [Fact]
        public void SavingTheSameTripAgainOverwritesOrUpdatesTheStoredRecordAndKeepsItsSignatures()
        {
            Assert.True(SaveNew(ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", 4.2, 4.5, 5.1, 6.0))));
            Assert.True(new BLL.DigitalSignature().Add(new Model.DigitalSignature
            {
                SignatureID = Guid.NewGuid().ToString("N"), SN = "T30A0012345", TN = "TRIP-1", UserID = "u1", UserName = "alice", FullName = "Alice",
                MeaningDesc = "Reviewed", SignTime = DateTime.Now, MsgStatus = 0,
            }));

            // The logger recorded on: the same trip is read again, now with eight readings
            ISuperDevice again = ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", 4.2, 4.5, 5.1, 6.0, 6.3, 5.9, 5.2, 4.8));

            // SaveNewData: the trip is stored already, so TempCentreMessageBox asks; Overwrite is chosen. GenerateDevice,
            // GenerateAlarmConfig, GenerateLogConfigObject and GeneratePointInfo take the stored rows of the trip
            // (here as they are, with the new readings and statistics), GenerateDigitalSignature its signatures.
            var bll = new BLL.Device();
            Assert.True(bll.Exists("T30A0012345", "TRIP-1"));
            Model.PointInfo points = new BLL.PointInfo().GetModel("T30A0012345", "TRIP-1");
            points.Ps = again.points.Ps;
            points.EndTime = again.LoggingEnd;
            points.HighestC = again.HighestC;
            Assert.True(bll.SavaOverlapRecord(bll.GetModel("T30A0012345", "TRIP-1"), new BLL.AlarmConfig().GetModelList("SN='T30A0012345' and TN='TRIP-1'"),
                new BLL.DigitalSignature().GetModelList("SN='T30A0012345' and TN='TRIP-1'"), new BLL.LogConfig().GetModel("T30A0012345", "TRIP-1"), null, points, new List<Model.MarkList>()));

            // Still one record of the trip, now with the eight readings, and the signature is kept
            Model.HistoryRecordData row = Find("T30A0012345").Single();
            Assert.Equal(again.tempList.Select(p => p.PointTemp), StoredReadings(row.SerialNum, row.TripNum).Select(p => p.PointTemp));
            Assert.Equal(again.HighestC, new BLL.PointInfo().GetModel("T30A0012345", "TRIP-1").HighestC);
            Assert.Single(new BLL.AlarmConfig().GetModelList("SN='T30A0012345' and Sensor='CH1' and AlarmLevel='A6'"));
            Assert.Equal(1, row.SignatureTimes);
            Assert.Equal("Reviewed", new BLL.DigitalSignature().GetModelList("SN='T30A0012345' and TN='TRIP-1'").Single().MeaningDesc);

            // Update is chosen the next time: SaveUpdateRecord gets no signature list and changes the stored rows in
            // place (GenerateDevice and GenerateAlarmConfig stand here for a renamed record with a new high limit).
            Model.Device stored = bll.GetModel("T30A0012345", "TRIP-1");
            stored.RecordName = "renamed";
            List<Model.AlarmConfig> limits = new BLL.AlarmConfig().GetModelList("SN='T30A0012345' and TN='TRIP-1'");
            limits.Single(a => a.AlarmLevel == "A6").AlarmTemp = "9.0";
            Assert.True(bll.SaveUpdateRecord(stored, limits, null, new BLL.LogConfig().GetModel("T30A0012345", "TRIP-1"), null,
                new BLL.PointInfo().GetModel("T30A0012345", "TRIP-1"), new List<Model.MarkList>()));
            row = Find("renamed").Single();
            Assert.Equal(1, row.SignatureTimes);
            Assert.Equal("9.0", new BLL.AlarmConfig().GetModelList("SN='T30A0012345' and TN='TRIP-1' and AlarmLevel='A6'").Single().AlarmTemp);
        }

        [Fact]
        public void TrimmingByTimeKeepsOnlyTheReadingsInsideTheRangeAndLogsTrimData()
        {
            ISuperDevice read = ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", 4.2, 4.5, 5.1, 6.0, 7.3, 6.4, 5.8, 5.0, 4.4, 3.6));
            Assert.True(SaveNew(read));

            // TrimDataCommand hands DataTrim a copy of the record; DataTrimViewModels.TrimCommand, by date/time from
            // the third to the seventh reading, keeps those readings (picked here) with their first and last
            // time, and the copy takes the trip's next "_X" number
            ISuperDevice trimmed = read.Clone(false);
            trimmed.tempList = trimmed.tempList.Skip(2).Take(5).ToList();
            trimmed.points.Ps = PointKeyValue.SerializePointKeyValue(trimmed.tempList);
            trimmed.points.StartTime = trimmed.LoggingStart = trimmed.tempList.First().PointTime;
            trimmed.LoggingEnd = trimmed.tempList.Last().PointTime;
            trimmed.OldTripNumber = trimmed.TripNumber;
            trimmed.TripNumber = trimmed.TripNumber + "_X" + new BLL.Device().GetDeviceInfoNumber(trimmed.SerialNumber, trimmed.TripNumber);

            // Back in the record view (DataType 1), the trimmed record is saved as a new record and logged as TrimData
            Assert.True(SaveNew(trimmed));
            new BLL.OperationLog().InsertTrimDataLog(Account, trimmed.SerialNumber + "_" + trimmed.OldTripNumber, trimmed.SerialNumber + "_" + trimmed.TripNumber);

            Assert.Equal("TRIP-1_X1", trimmed.TripNumber);
            Model.HistoryRecordData row = Find("TRIP-1_X1").Single();
            List<PointKeyValue> kept = StoredReadings(row.SerialNum, row.TripNum);
            Assert.Equal(new[] { 5.1, 6.0, 7.3, 6.4, 5.8 }, kept.Select(p => Math.Round(p.PointTemp, 1)));
            Assert.Equal(Enumerable.Range(2, 5).Select(m => Start.AddMinutes(m)), kept.Select(p => p.PointTime));
            // The original record is left whole
            Assert.Equal(10, StoredReadings("T30A0012345", "TRIP-1").Count);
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

            // Saving stores the mark: GenerateMarkList's row for the new mark reading
            Assert.True(SaveNew(read, "", new Model.MarkList
            {
                MarkID = "mark-1", SN = "T30A0012345", TN = "TRIP-1", MarkNume = "1", MarkName = "Mark1", MarkTime = markTime.ToString("yyyy-MM-dd HH:mm:ss"), MsgStatus = 0,
            }));

            // Reopened, the mark reading is back at its time, where RightdataViewModel.GetMarkList finds the stored mark
            List<PointKeyValue> opened = StoredReadings("T30A0012345", "TRIP-1");
            PointKeyValue mark = opened.Single(p => p.IsMark);
            Model.MarkList stored = new BLL.MarkList().GetModelList("SN='T30A0012345' and TN='TRIP-1' ").Single();
            Assert.Equal(markTime, mark.PointTime);
            Assert.Equal(Convert.ToDateTime(stored.MarkTime), mark.PointTime);
            // the mark is drawn and reported at the temperature between its neighbours, not at its stored seconds
            Assert.InRange(mark.PointTemp, 5.1, 6.0);
            Assert.Equal(6, opened.Count(p => !p.IsMark));

            // EditMakerCommand: MarkDataList, the mark renamed, OK
            stored.MarkName = "door open";
            Assert.True(new BLL.MarkList().UpdateList(GlobalCommon.User, "T30A0012345_TRIP-1", new List<Model.MarkList> { stored }));
            Assert.Equal("door open", new BLL.MarkList().GetModel("mark-1").MarkName);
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
            Assert.True(SaveNew(ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", 4.2, 4.5, 5.1))));

            // SignatureDataViewModel.VerificationUser: the signer's stored password is the right one's, not a wrong
            // one's; her meanings are those of her UserMeanRelation rows (the where text VerificationUser hands
            // BLL.Meanings)
            Model.UserInfo signer = users.GetModelByAccount("carol");
            Assert.NotEqual(Utils.UserMd5("wrong-pass"), signer.Pwd);
            Assert.Equal(Utils.UserMd5("right-pass"), signer.Pwd);
            List<Model.Meanings> meanings = new BLL.Meanings().GetModelList("MeaningsID in\r\n(select meaningID from UserMeanRelation where userName='" + signer.Userid + "')");
            Assert.Equal(new[] { "Approved" }, meanings.Select(m => m.Desc));

            // RightdataViewModel.SignDataCommand with "Approved" ticked: its signature row, stored and logged
            var signatures = new BLL.DigitalSignature();
            var signature = new Model.DigitalSignature
            {
                SignatureID = Guid.NewGuid().ToString("N"), SN = "T30A0012345", TN = "TRIP-1", UserID = signer.Userid, UserName = "carol", FullName = "Carol Jones",
                MeaningDesc = "Approved", SignTime = DateTime.Now, MsgStatus = 0,
            };
            Assert.True(signatures.Add(signature));
            new BLL.OperationLog().InsertSignDataLog("carol", "T30A0012345_TRIP-1", "Approved");

            Assert.Equal("Approved", signatures.GetModelList("SN='T30A0012345' and TN='TRIP-1'").Single().MeaningDesc);
            Assert.Equal("carol", signatures.GetModelViewList(new List<Model.DigitalSignature> { signature }).Single().UserName);
            Assert.Equal(1, Find("TRIP-1").Single().SignatureTimes);
            Assert.Equal(new[] { "T30A0012345_TRIP-1: “Approved“" }, Logs(LogAction.SignData));
        }

        [Fact]
        public void TwoComparedRecordsAreBothInTheComparisonSummary()
        {
            var admin = new Model.UserInfo { Userid = "admin-id", Account = "admin", FullName = "Admin" };
            Assert.True(new BLL.UserInfo().Add("dave", "Dave", Utils.UserMd5("secret1"), "QA", 1, "C", admin));
            GlobalCommon.User = new BLL.UserInfo().GetModelByAccount("dave");

            // A °F logger whose third reading (48.2 °F, 9 °C) is above its high limit
            LoggerMemory fahrenheit = Tempod30Logger("T30B0099999", "TRIP-9", 39.2, 44.6, 48.2);
            fahrenheit.TempUnit = "F";
            fahrenheit.Alarms = new List<AlarmLevel>
            {
                new AlarmLevel { Level = "High", Limit = 46.4, Delay = 0, Type = 0 },
                new AlarmLevel { Level = "Low", Limit = 35.6, Delay = 0, Type = 0 },
            };
            // ComparisonDataClickCommand's list: the two records as DatabaseLeftViewModel.GetDevice opens them
            // (here as read from the logger), the °F one taken to °C with Clone(true)
            List<ISuperDevice> Devicelist = new List<ISuperDevice>
            {
                ReadLogger(Tempod30Logger("T30A0012345", "TRIP-1", 3.5, 4.5, 5.1, 6.0)),
                ReadLogger(fahrenheit).Clone(true),
            };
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
