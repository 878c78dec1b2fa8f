using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using DordaRelCommon;
using ElroTia;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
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
    /// its own steps are followed in the test and named after it:
    /// - the .tps save and open (SaveToTps, ReadFromTps) are instance methods of it: ExportTests already runs their
    ///   signature steps, so they are not repeated here;
    /// - opening or importing a logger's PDF (ReadFromPDFGenerate) is followed step by step, with its
    ///   ConvertToList (a static method of that class) followed too; the device's own SetModeVale runs.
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
        public void ALoggersPdfIsReadBackIntoItsRecordAndAChangedOneIsRefused()
        {
            DateTime start = SimulatedLogger.Start;
            byte[] data = Field("DvsMdl", 0x02, 0x05)
                .Concat(Field("SN", Encoding.UTF8.GetBytes("T30A0012345")))
                .Concat(Field("TrpNo", Encoding.UTF8.GetBytes("TRIP-7")))
                .Concat(Field("Desc", Encoding.UTF8.GetBytes("cold chain")))
                .Concat(Field("LogInt", 0, 0, 0, 60))
                .Concat(Field("TempUnit", (byte)'C'))
                .Concat(Field("C1AlmMod", 1))
                .Concat(Field("C1AlmLmt", 0, 80, 0, 20))
                .Concat(Field("C1AlmDly", 0, 0, 0, 0, 0, 0, 0, 0))
                .Concat(Field("StrTm", BitConverter.GetBytes((int)new DateTimeOffset(start).ToUnixTimeSeconds()).Reverse().ToArray()))
                .Concat(Field("C1Data", new[] { 4.2, 8.6, 5.1 }.SelectMany(t => new PointKeyValue { PointTemp = t }.ToBinary()).ToArray()))
                .ToArray();
            string pdf = Path.Combine(folder, "T30A0012345_TRIP-7.pdf");
            WriteLoggerPdf(pdf, data, Md5(data));

            ISuperDevice device = ReadFromPDFGenerate(pdf);

            Assert.IsType<Tempod30>(device);
            Assert.Equal("T30A0012345", device.SerialNumber);
            Assert.Equal("TRIP-7", device.TripNumber);
            Assert.Equal("cold chain", device.Description);
            Assert.Equal(new[] { 4.2, 8.6, 5.1 }, device.tempList.Select(p => p.PointTemp));
            Assert.Equal(start.AddMinutes(1), device.tempList[1].PointTime);

            // The page's checksum no longer matches the data (DordaRelPDFModify).
            WriteLoggerPdf(pdf, data, Md5(new byte[] { 1 }));
            Assert.Null(ReadFromPDFGenerate(pdf));
        }

        /// <summary>A field of the logger's record: its bytes between &lt;name&gt; and &lt;/name&gt;.</summary>
        private static IEnumerable<byte> Field(string name, params byte[] value)
        {
            return Encoding.UTF8.GetBytes("<" + name + ">").Concat(value).Concat(Encoding.UTF8.GetBytes("</" + name + ">"));
        }

        private static string Md5(byte[] bytes)
        {
            return Convert.ToHexString(MD5.HashData(bytes));
        }

        /// <summary>
        /// A PDF in the form ReadFromPDFGenerate reads a logger's: the logger's encryption entries, object 1 naming
        /// the record's stream (/Private ... /Data n 0 R), the stream ended by CR LF, and the page showing the
        /// stream's MD5. (This file is not encrypted.)
        /// </summary>
        private static void WriteLoggerPdf(string path, byte[] data, string md5)
        {
            string page = "BT /F1 10 Tf 40 800 Td (" + md5 + ") Tj ET";
            var pdf = new MemoryStream();
            var offsets = new List<long>();
            Action<string> text = s => { byte[] b = Encoding.ASCII.GetBytes(s); pdf.Write(b, 0, b.Length); };
            Action<string> obj = s => { offsets.Add(pdf.Length); text(s); };
            text("%PDF-1.4\n");
            obj("1 0 obj\n<< /Type /Catalog /Pages 2 0 R /Private << /Type 1  /Version 1 /Data 5 0 R >> >>\nendobj\n");
            obj("2 0 obj\n<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n");
            obj("3 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 6 0 R >>\nendobj\n");
            obj("4 0 obj\n<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>\nendobj\n");
            obj("5 0 obj\n<< /Length " + data.Length + " >>\nstream\n");
            pdf.Write(data, 0, data.Length);
            text("\r\nendstream\nendobj\n");
            obj("6 0 obj\n<< /Length " + page.Length + " >>\nstream\n" + page + "\nendstream\nendobj\n");
            obj("7 0 obj\n<< /Filter /Standard /V 2 /R 3 /Length 128 /P -1340 " + LoggerMark + " >>\nendobj\n");
            long xref = pdf.Length;
            text("xref\n0 8\n0000000000 65535 f \n");
            foreach (long offset in offsets)
                text(offset.ToString("0000000000") + " 00000 n \n");
            text("trailer\n<< /Size 8 /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            File.WriteAllBytes(path, pdf.ToArray());
        }

        /// <summary>
        /// The steps of MainWindowViewModel.ReadFromPDFGenerate; null where it shows a message and gives null.
        /// </summary>
        private static ISuperDevice ReadFromPDFGenerate(string path)
        {
            byte[] buffer = File.ReadAllBytes(path);
            string pdfHex = Utils.ToHexString(buffer);
            string pdfString = File.ReadAllText(path);

            if (pdfString.IndexOf(LoggerMark) == -1) return null;
            int index = pdfString.IndexOf("1 0 obj");
            if (index == -1) return null;
            string temstring = pdfString.Substring(index + "1 0 obj".Length);
            index = temstring.IndexOf("endobj");
            if (index == -1) return null;
            temstring = temstring.Substring(0, index);
            string objPrivateDataStart = "/Private << /Type 1  /Version 1 /Data ";
            index = temstring.IndexOf(objPrivateDataStart);
            if (index == -1) return null;
            temstring = temstring.Substring(index + objPrivateDataStart.Length);
            index = temstring.IndexOf(" 0 R >> >>");
            if (index == -1) return null;
            temstring = temstring.Substring(0, index);
            temstring = Utils.ValueStringToHex(temstring.Trim() + " 0 obj");

            index = pdfHex.IndexOf(temstring);
            string strTempObjPdf = pdfHex.Substring(index + 16);
            index = strTempObjPdf.IndexOf("73747265616D"); //stream
            strTempObjPdf = strTempObjPdf.Substring(index + 12);
            index = strTempObjPdf.IndexOf("0A");
            strTempObjPdf = strTempObjPdf.Substring(index + 2);
            index = strTempObjPdf.IndexOf("656E6473747265616D"); //endstream
            strTempObjPdf = strTempObjPdf.Substring(0, index - 4);

            byte[] pdfBytearr = new byte[strTempObjPdf.Length / 2];
            for (int i = 0; i < pdfBytearr.Length; i++)
                pdfBytearr[i] = Convert.ToByte(strTempObjPdf.Substring(i * 2, 2), 16);
            string md5pdftring = Md5(pdfBytearr);

            StringBuilder pdfContent = new StringBuilder();
            PdfReader pdfReader = new PdfReader(path);
            for (int page = 1; page <= pdfReader.NumberOfPages; page++)
                pdfContent.Append(PdfTextExtractor.GetTextFromPage(pdfReader, page, new SimpleTextExtractionStrategy()));
            pdfReader.Close();
            if (pdfContent.ToString().IndexOf(md5pdftring) == -1) return null;

            PDFDataMode pdfmode = ConvertToList(strTempObjPdf);
            // The model codes of the switch that this library has a class for.
            ISuperDevice device = pdfmode.DvsMdl == "0205" ? new Tempod30() : null;
            if (device == null) return null;
            device.SetModeVale(pdfmode);
            return device;
        }

        /// <summary>MainWindowViewModel.ConvertToList: each field's hex between the hex of its tags.</summary>
        private static PDFDataMode ConvertToList(string str)
        {
            PDFDataMode model = new PDFDataMode();
            foreach (PropertyInfo property in typeof(PDFDataMode).GetProperties())
            {
                string starttag = Utils.ValueStringToHex("<" + property.Name + ">");
                string endtag = Utils.ValueStringToHex("</" + property.Name + ">");
                int startindex = str.IndexOf(starttag);
                int endindex = str.IndexOf(endtag);
                if (!(startindex >= 0 && endindex >= 0) || endindex < startindex)
                    property.SetValue(model, null, null);
                else
                    property.SetValue(model, str.Substring(startindex + starttag.Length, endindex - startindex - starttag.Length), null);
            }
            return model;
        }
    }
}
