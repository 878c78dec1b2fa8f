using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using DordaRelCommon;
using DordarelLibHid;
using ElroTia;
using TempCentre.DeviceManage;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.ReportService;
using UglyToad.PdfPig;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// The exports of a record read from the simulated logger, with what they read set up as the program
    /// sets it after a user signs in: the user (GlobalCommon.User), its stored profile (GlobalCommon.GlobalProfile,
    /// without a logo, so no export loads a picture), the Pro edition, and the record stamped with its reader
    /// as MainWindowViewModel.AutoConnectDevice stamps it. The text report's time zone (TxtTimeZone) is in
    /// the test project's App.config.
    ///
    /// What cannot run here (no WPF, WinForms or GDI+ on Linux):
    /// - TextOutput.GenerateReport, ExcelOutput.GenerateReport and PDFReportMutipleExport.GenerateReport do
    ///   not start: their catch blocks call Utils.ShowMessageBox, whose parameters are WinForms types, so
    ///   compiling the method loads System.Windows.Forms before its first line runs; their sections are private.
    /// - PDFReportSingleExporter.GenerateReport stops at GenerateDataGraph (Application.Current.Dispatcher,
    ///   PresentationFramework); its finally block closes the document, so the first page up to the alarm
    ///   table is written. The comments, events and data list come after the graph.
    /// - The title icon of a single PDF report for a record with alarm limits (the page footer's
    ///   Resources.Report_ok / Report_cross) is a GDI+ picture, null here: the footer then throws a
    ///   NullReferenceException at the page's end, so the PDF test's record has no alarm limits.
    /// </summary>
    public class ExportTests : TestDatabase
    {
        private static readonly DateTime Start = SimulatedLogger.Start;
        private readonly string folder;

        public ExportTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "TempCentreTests", "exports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);

            var users = new BLL.UserInfo();
            Assert.True(users.Add("ann", "Ann Lee", Utils.UserMd5("secret1"), "QA", 1, "C", new Model.UserInfo { Userid = "admin-id", Account = "admin", FullName = "Admin" }));
            DeviceManage.GlobalCommon.Versions = SoftwareVersions.Pro;
            DeviceManage.GlobalCommon.User = users.GetModelByAccount("ann");
            DeviceManage.GlobalCommon.GlobalProfile = new BLL.UserProfile().GetProfileByUserName(DeviceManage.GlobalCommon.User.Userid);
            Assert.Null(DeviceManage.GlobalCommon.GlobalProfile.Logo);
        }

        public override void Dispose()
        {
            DeviceManage.GlobalCommon.GlobalProfile = null;
            DeviceManage.GlobalCommon.User = new Model.UserInfo();
            DeviceManage.GlobalCommon.Versions = SoftwareVersions.S;
            try { Directory.Delete(folder, true); } catch (IOException) { }
            base.Dispose();
        }

        /// <summary>The record of a logger plugged in, stamped with the user who read it and when.</summary>
        private static ISuperDevice ReadLogger(LoggerMemory memory)
        {
            using (var logger = new SimulatedLogger())
            {
                logger.Plug(memory);
                ISuperDevice device = logger.Read();
                device.LoggerRead = DeviceManage.GlobalCommon.User.Account + "@" + DateTime.UtcNow.ToString(DordaRelHelper.GetDefaultDateTimeFormat(), CultureInfo.InvariantCulture);
                return device;
            }
        }

        /// <summary>A UTC time of the record as the PDF reports show it: local time, in the user's format.</summary>
        private static string Shown(DateTime utc)
        {
            return utc.ToLocalTime().ToString(DeviceManage.GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ATpsFileVerifiesUntilAByteOfItsDataChanges()
        {
            ISuperDevice device = ReadLogger(SimulatedLogger.Tempod30(4.2, 5.1, 8.6));
            string tps = Path.Combine(folder, "T30A0012345_TRIP-1.tps");

            // MainWindowViewModel.SaveToTps
            DataSignature saved = SignatureHelper.CreateSignature(Utils.SerializeToBinary<ISuperDevice>(device));
            saved.Editor = new Model.ReportEditor { SN = device.SerialNumber, TN = device.TripNumber, ReportTitle = "Shipment 42" };
            Utils.SaveTheFile(Utils.SerializeToBinary(saved), tps);

            // MainWindowViewModel.ReadFromTps
            DataSignature read = Utils.DeserializeFromBinary<DataSignature>(Utils.ReadFromFile(tps), typeof(DataSignature));
            Assert.True(SignatureHelper.VerifySignature(read));
            ISuperDevice record = Utils.DeserializeFromBinary<ISuperDevice>(read.Data, typeof(ISuperDevice));
            Assert.Equal("T30A0012345", record.SerialNumber);
            Assert.Equal(new[] { 4.2, 5.1, 8.6 }, record.tempList.Select(p => p.PointTemp));
            Assert.Equal("Shipment 42", read.Editor.ReportTitle);

            read.Data[read.Data.Length / 2] ^= 0x01;
            Assert.False(SignatureHelper.VerifySignature(read));
        }

        [Fact]
        public void TheSinglePdfReportShowsTheRecordUpToItsGraph()
        {
            LoggerMemory memory = SimulatedLogger.Tempod30(4.2, 4.5, 5.1, 6.0, 7.3, 6.4);
            memory.CH1AlarmMode = 0;
            memory.Alarms = new List<AlarmLevel>();
            ISuperDevice device = ReadLogger(memory);
            var editor = new Model.ReportEditor { SN = device.SerialNumber, TN = device.TripNumber, ReportTitle = "Shipment 42" };
            // The exporter makes the folder from the text before the last backslash of the path (a Windows
            // path): here the file "\report.pdf" in the test's folder.
            string pdf = folder + "/\\report.pdf";
            var exporter = new PDFReportSingleExporter(device, pdf, new List<Model.DigitalSignature>(), editor, new ObservableCollection<EventsModel>());

            FileNotFoundException wpf = Assert.Throws<FileNotFoundException>(() => exporter.GenerateReport());
            Assert.StartsWith("PresentationFramework,", wpf.FileName);

            using (PdfDocument document = PdfDocument.Open(pdf))
            {
                Assert.Equal(1, document.NumberOfPages);
                string page = string.Join(" ", document.GetPage(1).GetWords().Select(w => w.Text));
                Assert.Contains("Shipment 42", page);
                Assert.Contains("cold chain", page);
                Assert.Contains("Serial Number: T30A0012345", page);
                Assert.Contains("Start Time: " + Shown(Start), page);
                Assert.Contains("T Max: 7.3°C@" + Shown(Start.AddMinutes(4)), page);
                Assert.Contains("Data Points: 6", page);
            }
        }

        [Fact]
        public void TheJointPdfReportsOverallSummaryAddsUpItsRecords()
        {
            // PDFReportMutipleExport.GenerateReport cannot start here (see above); its overall summary
            // (DrawTripInformation, DrawLogginSummary) is made of these figures of all its records.
            ISuperDevice withinLimits = ReadLogger(SimulatedLogger.Tempod30(4.2, 4.5, 5.1, 6.0));
            LoggerMemory memory = SimulatedLogger.Tempod30(5.0, 8.6, 9.1, 6.0, 1.5, 4.0);
            memory.SerialNumber = "T30A0012346";
            memory.TripNumber = "TRIP-2";
            ISuperDevice inAlarm = ReadLogger(memory);
            var records = new List<ISuperDevice> { withinLimits, inAlarm };

            Assert.Equal("8m", ReportDataGeneratorCompare.GetTotalTime(records, 0));
            Assert.Equal("9.1°C@" + Shown(Start.AddMinutes(2)), ReportDataGeneratorCompare.MaxMinData(records, true, false));
            Assert.Equal("1", ReportDataGeneratorCompare.AlarmCount(records, 1));
            // Above 8.0 from the second reading for 2 minutes, below 2.0 at the fifth for 1 minute.
            Assert.Equal(Shown(Start.AddMinutes(1)), ReportDataGeneratorCompare.GetFirstTriggered(records, 0));
            Assert.Equal("3m", ReportDataGeneratorCompare.ViolationTime(records, 0));
            Assert.Equal("2", ReportDataGeneratorCompare.ViaolationEvents(records, 0));
        }
    }
}
