using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using DordaRelCommon;
using ElroTia;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.Page;
using TempCentre.DeviceManage.ReportService;
using Xunit;
using AppState = TempCentre.DeviceManage.GlobalCommon;

namespace TempCentre.Tests
{
    /// <summary>
    /// The main window's own jobs, through the code it calls where that code touches no WPF type.
    /// MainWindowViewModel itself can't be loaded here (its fields of WPF's Visibility need PresentationCore), so
    /// what its steps call is run here, named after the step:
    /// - the .tps save and open (SaveToTps, ReadFromTps) are instance methods of it: ExportTests already runs their
    ///   signature steps, so they are not repeated here;
    /// - opening or importing a logger's PDF (ReadFromPDFGenerate): the device's own SetModeVale runs on a record
    ///   made as ConvertToList gives it; the refusal of a PDF whose checksum no longer matches lives only in the
    ///   view model and is not tested.
    /// </summary>
    public class MainWindowTests : TestDatabase
    {
        /// <summary>The logger's encryption entries, which ReadFromPDFGenerate looks for first.</summary>
        private const string LoggerMark = "/O <4307C48397E95A39F05F3CF757040680264F8C0566EB49B82C67E39F0BD65CEC> /U <C89272D7EE2798E560BDDC94391AD39D00000000000000000000000000000000>";

        private readonly string folder;

        public MainWindowTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "TempCentreTests", "main-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        public override void Dispose()
        {
            AppState.GlobalProfile = null;
            AppState.User = new Model.UserInfo();
            AppState.Versions = DeviceManage.SoftwareVersions.S;
            try { Directory.Delete(folder, true); } catch (IOException) { }
            base.Dispose();
        }

        [Fact]
        public void SigningOutWritesTheLogoffRowOfTheSignedInAccount()
        {
            Assert.True(new BLL.UserInfo().Add("bob", "Bob", Utils.UserMd5("secret1"), "QA", 1, "C", new Model.UserInfo { Account = "admin" }));
            Assert.Null(LoginCheck.SignIn("bob", "secret1"));

            // MainWindowViewModel.LoginOutCommand
            LoginCheck.SignOut();

            Model.OperationLog logoff = new BLL.OperationLog().GetModelList("Action='Logoff'").Single();
            Assert.Equal("bob", logoff.UserName);
            Assert.Equal("Successful", logoff.Detail);
        }

        [Fact]
        public void TheProgramsOwnPdfReportIsNotTakenForALoggersPdf()
        {
            // The signed-in user and the record as in ExportTests; no alarm limits (the title icon is a GDI+ picture).
            Assert.True(new BLL.UserInfo().Add("ann", "Ann Lee", Utils.UserMd5("secret1"), "QA", 1, "C", new Model.UserInfo { Account = "admin" }));
            AppState.Versions = DeviceManage.SoftwareVersions.Pro;
            AppState.User = new BLL.UserInfo().GetModelByAccount("ann");
            AppState.GlobalProfile = new BLL.UserProfile().GetProfileByUserName(AppState.User.Userid);
            DordarelLibHid.LoggerMemory memory = SimulatedLogger.Tempod30(4.2, 4.5, 5.1);
            memory.CH1AlarmMode = 0;
            memory.Alarms = new List<DordarelLibHid.AlarmLevel>();
            ISuperDevice device;
            using (var logger = new SimulatedLogger())
            {
                logger.Plug(memory);
                device = logger.Read();
            }
            // MainWindowViewModel.SaveToPDF (written up to its graph here, see ExportTests)
            string pdf = folder + "/\\" + device.RecordName + ".pdf";
            var exporter = new PDFReportSingleExporter(device, pdf, new List<Model.DigitalSignature>(), new Model.ReportEditor(), new ObservableCollection<EventsModel>());
            Assert.Throws<FileNotFoundException>(() => exporter.GenerateReport());
            Assert.True(File.Exists(pdf));

            // MainWindowViewModel.ReadFromPDFGenerate: only a logger's PDF carries its encryption entries, so the
            // report is refused at once (DordaRelPDFError).
            Assert.Equal(-1, File.ReadAllText(pdf).IndexOf(LoggerMark));
        }

        [Fact]
        public void ALoggersPdfRecordIsReadIntoTheDevice()
        {
            DateTime start = SimulatedLogger.Start;
            // What MainWindowViewModel.ConvertToList hands on from a logger's PDF: each field the hex text of the
            // bytes between its tags (readings: integer part little-endian, tenths digit, mark flag).
            var mode = new PDFDataMode
            {
                DvsMdl = "0205",
                SN = Convert.ToHexString(Encoding.UTF8.GetBytes("T30A0012345")),
                TrpNo = Convert.ToHexString(Encoding.UTF8.GetBytes("TRIP-7")),
                Desc = Convert.ToHexString(Encoding.UTF8.GetBytes("cold chain")),
                LogInt = "0000003C",
                StrTm = new DateTimeOffset(start).ToUnixTimeSeconds().ToString("X8"),
                C1Data = "04000200" + "08000600" + "05000100",
            };
            // The "0205" branch of ReadFromPDFGenerate's switch on the model code, then its SetModeVale step.
            ISuperDevice device = new Tempod30();
            device.SetModeVale(mode);

            Assert.Equal("T30A0012345", device.SerialNumber);
            Assert.Equal("TRIP-7", device.TripNumber);
            Assert.Equal("cold chain", device.Description);
            Assert.Equal(new[] { 4.2, 8.6, 5.1 }, device.tempList.Select(p => p.PointTemp));
            Assert.Equal(new[] { start, start.AddMinutes(1), start.AddMinutes(2) }, device.tempList.Select(p => p.PointTime));
        }
    }
}
