/*
 * Saves whole records through BLL.Device.SaveAddRecord and checks that a save is all or nothing,
 * that deleting everything empties the related tables, and which copy and rename numbers are
 * handed out for a trip. NewDevice and SaveRecord build one set of rows for every record table,
 * all keyed by the same SN and TN. HistoryRecordDataTests saves its records through SaveRecord as
 * well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// A logger record set stored, numbered and deleted through BLL.Device as the program saves records.
    /// </summary>
    public class DeviceRecordTests : TestDatabase
    {
        /// <summary>
        /// The record name defaults to SN and TN joined by "_", e.g. "SN1_TN1"; the ID is a fresh
        /// GUID, so two saves of the same SN and TN give two device rows.
        /// </summary>
        internal static Model.Device NewDevice(string sn, string tn, string name = null)
        {
            return new Model.Device
            {
                ID = Guid.NewGuid().ToString("N"), SerialNum = sn, TripNum = tn, RecordName = name ?? sn + "_" + tn,
                DESCS = "desc", DeviceID = 215, FirmwareVersion = "1.0", LoggerReader = "tester", Model = "Tempod 30",
                ProductName = "Tempod 30", AlarmMode = 1, CH2AlarmMode = 0, Battery = 80, Memory = 3, StopReason = 1, MsgStatus = 0,
                Remark = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
            };
        }

        /// <summary>
        /// Every row gets a fresh GUID key except the alarm row when alarmId is given, which lets a
        /// caller force a duplicate key.
        /// </summary>
        internal static bool SaveRecord(string sn, string tn, string name = null, string alarmId = null)
        {
            // One CH1 alarm at level A1.
            var alarms = new List<Model.AlarmConfig>
            {
                new Model.AlarmConfig { AlarmConfigID = alarmId ?? Guid.NewGuid().ToString("N"), SN = sn, TN = tn, AlarmLevel = "A1", AlarmTemp = "8.0", Sensor = "CH1", IsAlarm = "1", AlarmEnable = true, AlarmNumbers = 2 },
            };
            // One signature, so a saved record shows a signature count of 1.
            var signatures = new List<Model.DigitalSignature>
            {
                new Model.DigitalSignature { SignatureID = Guid.NewGuid().ToString("N"), SN = sn, TN = tn, UserID = "u1", UserName = "alice", FullName = "Alice", MeaningDesc = "Approved", SignTime = new DateTime(2026, 1, 2, 3, 4, 5), MsgStatus = 0 },
            };
            var log = new Model.LogConfig { LogConfigID = Guid.NewGuid().ToString("N"), SN = sn, TN = tn, LogInterval = "60", StartMode = "1", RepeatStartFlag = 0 };
            var report = new Model.ReportEditor { ReportID = Guid.NewGuid().ToString("N"), SN = sn, TN = tn, ReportTitle = "Title", Comments = "none", IsSummaryChecked = true, Annot = new byte[] { 1, 2 } };
            // The start time here is what the record list reports as the log start time.
            var points = new Model.PointInfo
            {
                PointInfoID = Guid.NewGuid().ToString("N"), SN = sn, TN = tn, TempUnit = "°C", HighestC = "9.0", LowestC = "2.0", AVGTemp = "5.0", MKT = "5.1",
                LoopNume = 0, CH2DataPoints = 0, StartTime = new DateTime(2026, 1, 1, 8, 0, 0), EndTime = new DateTime(2026, 1, 1, 9, 0, 0), FirstPoint = new DateTime(2026, 1, 1, 8, 0, 0),
                Points = new byte[] { 0x01, 0x02, 0x03, 0x04 },
            };
            var marks = new List<Model.MarkList>
            {
                new Model.MarkList { MarkID = Guid.NewGuid().ToString("N"), SN = sn, TN = tn, MarkNume = "1", MarkName = "door open", Sensor1MarkTemp = "6.5", MarkTime = "2026-01-01 08:30:00" },
            };
            return new BLL.Device().SaveAddRecord(NewDevice(sn, tn, name), alarms, signatures, log, report, points, marks);
        }

        [Fact]
        public void FailingWriteInsideSaveAddRecordLeavesNoRow()
        {
            string alarmId = Guid.NewGuid().ToString("N");
            Assert.True(SaveRecord("SN1", "TN1", alarmId: alarmId));
            // The second record reuses the alarm row's key: its alarm insert fails after its device row went in.
            Assert.False(SaveRecord("SN2", "TN2", alarmId: alarmId));
            // The failed save leaves neither the SN2 device row written before the failure nor its
            // signature row, and only SN1 is counted.
            Assert.Null(new BLL.Device().GetModel("SN2", "TN2"));
            Assert.Empty(new BLL.DigitalSignature().GetModelList("SN='SN2'"));
            Assert.Equal(1, new BLL.Device().GetRecordCount(""));
        }

        [Fact]
        public void DeleteAllEmptiesEveryRecordTable()
        {
            Assert.True(SaveRecord("SN1", "TN1"));
            Assert.True(SaveRecord("SN2", "TN2"));
            // Two full records are stored before everything is deleted; the alarm and point tables
            // are checked as well as the device table.
            Assert.True(new BLL.Device().DeleleAllRecord());
            Assert.Equal(0, new BLL.Device().GetRecordCount(""));
            Assert.Empty(new BLL.AlarmConfig().GetModelList(""));
            Assert.Empty(new BLL.PointInfo().GetModelList(""));
        }

        [Fact]
        public void CopiesOfATripAreNumberedFromTheStoredOnes()
        {
            var bll = new BLL.Device();
            // With nothing stored for the trip, the number is 0.
            Assert.Equal(0, bll.GetDeviceInfoNumber("SN1", "T5"));
            Assert.True(SaveRecord("SN1", "T5"));
            Assert.True(SaveRecord("SN1", "T5_X2"));
            // With T5 and T5_X2 stored, the next copy number asked from T5_X2 is 3, and the next
            // rename number for T5 is 1.
            Assert.Equal(3, bll.GetDeviceInfoNumber("SN1", "T5_X2"));
            Assert.Equal(1, bll.GetDeviceRenameNumber("SN1", "T5"));
            Assert.True(SaveRecord("SN1", "T5(3)"));
            // Storing T5(3) raises T5's next rename number to 4.
            Assert.Equal(4, bll.GetDeviceRenameNumber("SN1", "T5"));
        }
    }
}
