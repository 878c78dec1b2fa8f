/*
 * Writes a multi-device comparison report as an A4 PDF with iTextSharp, laid out in a
 * 910-pixel-wide coordinate space that is scaled down to points. GenerateReport opens the document
 * and attaches a footer page event, then calls the drawing steps in a fixed order: header, first
 * device's error codes, title, trip summary, alarm summary and graphs on the first page, then
 * per-device blocks on later pages. The drawing helpers share the document and writer fields and
 * place their content at absolute positions through the writer's direct content. Any exception
 * while building the file is turned into a message box and a false result.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using TempSenCommon;
using TempCentre.Model;
using TempCentre.DeviceManage.GraphHelper;
using TempSenCommon.Localization;
using ElroTia;

namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// The helpers measure x from the left edge and y from the top edge in layout pixels. PixToPang
    /// turns a pixel length into points, and each y is subtracted from the page height because PDF
    /// measures up from the bottom edge.
    /// </summary>
    public class PDFReportMutipleExport : IReportExportService
    {
        /// <summary>
        /// Total page count passed to the footer: one summary page plus one page for every started
        /// group of seven devices.
        /// </summary>
        private int PageCount = 0;
        public System.Drawing.Image reportCrossSmall = Properties.Resources.Report_cross;
        public System.Drawing.Image reportOkSmall = Properties.Resources.Report_ok;
        /// <summary>
        /// Full output path, expected to use backslash separators; it supplies both the target
        /// directory and the report number shown in the footer.
        /// </summary>
        private string _savePath;
        /// <summary>
        /// Created and opened by GenerateReport; every drawing helper writes into it, so none of
        /// them may run before that call.
        /// </summary>
        private iTextSharp.text.Document document;
        private PdfWriter _writer;
        private ReportEditor _editor;
        private List<ISuperDevice> _devices;
        /// <summary>
        /// 910 / 595 ≈ 1.5294, the same ratio PixToPang uses, so a 910-pixel layout width matches
        /// A4's 595-point width.
        /// </summary>
        private double PixTime = Convert.ToDouble(910) / Convert.ToDouble(595);
        private double PoundTime = Convert.ToDouble(595) / Convert.ToDouble(910);

        public PDFReportMutipleExport(List<ISuperDevice> devcies, string savePath, ReportEditor editor)
        {
            this._savePath = savePath;
            this._editor = editor;
            this._devices = devcies;
        }

        public string Title { get; set; }

        public string CurrentComment { get; set; }

        public bool IsDatalist { get; set; }

        /// <summary>
        /// Divides by 910/595. Example: 40 px / 1.5294 ≈ 26.15 pt, and 910 px becomes 595 pt, the
        /// full page width.
        /// </summary>
        private float PixToPang(float pix)
        {
            float ratio = 1.5294118F;
            return pix / ratio;
        }

        /// <summary>
        /// 生成报告
        /// </summary>
        /// <returns>是否成功</returns>
        public bool GenerateReport()
        {
            try
            {
                bool success = true;
                PdfWriter pdfWriter = null;
                // Ceiling of Count / 7. Example: 10 devices gives 10 % 7 = 3 > 0, so 10 / 7 + 1 =
                // 2 detail pages, and the increment below makes 3 with the summary page.
                PageCount = _devices.Count % 7 > 0 ? (_devices.Count / 7 + 1) : _devices.Count / 7;
                PageCount++;
                // Takes the last backslash segment and drops its last four characters. Example:
                // "C:\out\AB12.pdf" gives "AB12". A file name shorter than four characters makes
                // Substring throw, which ends in the general catch and a false result.
                var seriles = _savePath.Split('\\');
                var serilesNum = seriles[seriles.Length - 1];
                serilesNum = serilesNum.Substring(0, serilesNum.Length - 4);
                var serialNumbers = string.Format("{0}:{1}", Translate("ReportNumber"), serilesNum);
                PdfPageEventHelperForFooter pageEHandlerForFooter = new PdfPageEventHelperForFooter( "", serialNumbers, null, PageCount, ReportTitleIconStatus.None);
                // A4 with no side margins; only the top and bottom margins matter, and drawing
                // uses absolute positions that ignore margins anyway.
                document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 0, 0, 30f - PixToPang(10F), 19F);
                // The directory part keeps its trailing backslash; the directory is created first
                // because the FileStream below fails when the folder is missing.
                DirectoryInfo dir = new System.IO.DirectoryInfo(_savePath.Substring(0, _savePath.LastIndexOf("\\") + 1));
                if (!dir.Exists)
                {
                    dir.Create();
                }
                // FileMode.Create overwrites an existing file at the same path.
                pdfWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(document, new System.IO.FileStream(_savePath, System.IO.FileMode.Create));
                pdfWriter.UserProperties = true;
                // The footer event has to be attached before Open so that it also fires for the
                // first page.
                pdfWriter.PageEvent = pageEHandlerForFooter;
                _writer = pdfWriter;
                document.Open();
                document.AddAuthor("TempCentre2.0." + GlobalCommon.User.UserName);
                document.AddCreator("TempCentre2.0." + GlobalCommon.User.UserName);
                // Order matters: everything up to DrawGraph goes on page one, and
                // DrawIndiviualData starts new pages itself. An empty device list throws at the
                // first _devices[0] access, which ends in the catch block.
                DrawHeader(document);
                GenerationReportStopError();
                GenerationPDFTitle();
                DrawTripInformation(document);
                DrawLogginSummary(document);
                DrawGraph(document);
                DrawIndiviualData(document);
                // Closing the document finishes the file content; an exception before this line
                // skips it.
                document.Close();
                return success;
            }
            catch (IOException)
            {
                // Both handlers show the same export error text, so an I/O failure and any other
                // failure look the same to the user.
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "ExportError").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro);
                return false;
            }
            catch (Exception)
            {
                Utils.ShowMessageBox(ThemResExt.GetThemeRes("MainWindow", "ExportError").ToString(), System.Windows.Forms.MessageBoxIcon.Exclamation, GlobalCommon.isPro);
                return false;
            }

        }

        /// <summary>
        /// 绘制头部信息
        /// </summary>
        private void DrawHeader(Document document)
        {
            int page = document.PageNumber;
            // A single-column table that holds the local time zone text, written at an absolute
            // position instead of being added to the document flow.
            PdfPTable table = PdfElementGenerator.createTable(new float[] { 1F, }, true);
            table.TotalWidth = PixToPang(270F);
            PdfPCell[] cells = table.Rows[0].GetCells();
            cells[0].Phrase = PdfElementGenerator.createPhrase(PdfElementGenerator.GetLocalTimeZoneString(),0);
            foreach (PdfPCell cell in cells)
            {
                cell.FixedHeight = (PixToPang(20F));
                if (cell.Phrase != null)
                {
                    cell.VerticalAlignment = PdfPCell.ALIGN_LEFT;
                    cell.HorizontalAlignment = PdfPCell.ALIGN_CENTER;
                }
                // The negative left padding moves the text left by about 7.8 pt inside the
                // 270-pixel-wide cell.
                cell.PaddingLeft = (PixToPang(-12F));
            }
            // Heights are calculated before writing so that WriteSelectedRows can place the rows
            // at the fixed position 40 px from the left and 50 px from the top.
            table.CalculateHeights(true);
            table.WriteSelectedRows(0, -1, (PixToPang(40F)), document.PageSize.Height - PixToPang(50F), _writer.DirectContent);
        }

        /// <summary>
        /// Bitmap转换为BitmapImage。
        /// </summary>
        /// <param name="bitmap">输入的Bitmap。</param>
        /// <returns>转换后的BitmapImage。</returns>
        public BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            //将Bitmap的每个像素点的颜色值放入到一个新建的位图中，因为对方认为   每个像素点都有透明度，而flexgrid中没有透明度，系统会自动加上，所以要保   存为bmp或者png才会有原来的颜色；而不能保存为jpg格式的。
            System.Drawing.Bitmap bm = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height);
            // Each pixel is read and written one at a time, so the cost grows with width times
            // height.
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    System.Drawing.Color temp = bitmap.GetPixel(x, y);
                    // The three-argument FromArgb sets alpha to 255, so every transparent pixel
                    // becomes opaque in its stored RGB colour.
                    System.Drawing.Color newColor = System.Drawing.Color.FromArgb(temp.R, temp.G, temp.B);
                    bm.SetPixel(x, y, newColor);
                }
            }
            MemoryStream stream = new MemoryStream();
            bm.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // The BitmapImage is given its own copy of the bytes, so it does not share the stream
            // that Save wrote to.
            bitmapImage.StreamSource = new MemoryStream(stream.ToArray());
            bitmapImage.EndInit();
            return bitmapImage;
        }

        /// <summary>
        /// 绘制错误代码
        /// </summary>
        private void GenerationReportStopError()
        {
            // Only the first device's error codes are printed. A null value is not equal to "" and
            // would also pass this test.
            if (_devices[0].ErrorCodes != "")
            {
                if (_devices[0].ErrorCodes != "")
                {
                    PdfContentByte cb = _writer.DirectContent;
                    // Unlike the other helpers, the y position is measured from document.Top,
                    // which is the page height minus the top margin, less 23.4 points.
                    ColumnText.ShowTextAligned(cb, PdfContentByte.ALIGN_LEFT, PdfElementGenerator.createErroPhrase(_devices[0].ErrorCodes), PixToPang(360F), document.Top - System.Convert.ToSingle("23.4"), 0);
                }
            }
        }

        /// <summary>
        /// ITextWriteLine
        /// </summary>
        /// <param name="content">文本内容</param>
        private void ITextWriteLine(string content, int fType, float xi, float yi)
        {
            PdfContentByte cb = _writer.DirectContent;
            Phrase p = PdfElementGenerator.createPhrase(content, fType);
            ColumnText.ShowTextAligned(cb, PdfContentByte.ALIGN_LEFT, p, PixToPang(xi), document.PageSize.Height - PixToPang(yi), 0);
        }

        /// <summary>
        /// ITextWriteLine
        /// </summary>
        /// <param name="content">文本内容</param>
        private void ITextWriteLine(string content, int fType, int xi, int yi)
        {
            ITextWriteLine(content, fType, (float)xi, (float)yi);
        }

        /// <summary>
        /// ITextWriteLine
        /// </summary>
        /// <param name="content">文本内容</param>
        private void ITextWriteLine(string content, int fType, float xi, float yi, int color)
        {
            PdfContentByte cb = _writer.DirectContent;
            Phrase p = PdfElementGenerator.createPhrase(content, fType, color);
            ColumnText.ShowTextAligned(cb, PdfContentByte.ALIGN_LEFT, p, PixToPang(xi), document.PageSize.Height - PixToPang(yi), 0);
        }

        /// <summary>
        /// 创建title
        /// </summary>
        private void GenerationPDFTitle()
        {
            // The fixed report heading sits 110 px from the top; the editor's title goes 40 px
            // lower, and only when an editor is present and its title is not empty.
            ITextWriteLine(Translate("JOINTREPORT"), 5, 40F, 110F);
            if (_editor != null && _editor.ReportTitle != null && _editor.ReportTitle != "")
            {
                ITextWriteLine(_editor.ReportTitle, 5, 40F, 150F);
            }

        }

        /// <summary>
        /// ITextDrawLine
        /// </summary>
        /// <param name="document">document</param>
        /// <param name="xStart">x start</param>
        /// <param name="yStart">y start</param>
        /// <param name="xEnd">x end</param>
        /// <param name="yEnd">y end</param>
        private void ITextDrawLine(Document document, int xStart, float yStart, int xEnd, float yEnd)
        {
            PdfContentByte cb = _writer.DirectContent;
            // Under the PDF standard, a line width of 0 means the thinnest line the output device
            // can render.
            cb.SetLineWidth(0F);
            cb.SetColorStroke(BaseColor.Black);
            cb.MoveTo(PixToPang(xStart), document.PageSize.Height - PixToPang(yStart));
            cb.LineTo(PixToPang(xEnd), document.PageSize.Height - PixToPang(yEnd));
            cb.Stroke();
        }

        /// <summary>
        /// ITextDrawLine
        /// </summary>
        /// <param name="document">document</param>
        /// <param name="xStart">x start</param>
        /// <param name="yStart">y start</param>
        /// <param name="xEnd">x end</param>
        /// <param name="yEnd">y end</param>
        private void ITextDrawLine(Document document, int xStart, int yStart, int xEnd, int yEnd)
        {
            ITextDrawLine(document, xStart, (float)yStart, xEnd, (float)yEnd);
        }

        /// <summary>
        /// 绘制行程信息
        /// </summary>
        /// <param name="document">document</param>
        private void DrawTripInformation(Document document)
        {
            const int firtColum = 40;
            const int titleHeight = 190;
            const int secondColum = 317;
            const int thridColum = 594;
            const int firtLineWidth = 205;
            ITextWriteLine(Translate("OverallSummary"), 3, firtColum, titleHeight);

            // The temperature heading counts every device, while the humidity heading counts only
            // devices with IsHumidity set.
            String tempStr = string.Format("{0}({1})", Translate("TemperatureRecord"), _devices.Count());
            ITextWriteLine(tempStr, 3, secondColum, titleHeight);
            String humidityStr = string.Format("{0}({1})", Translate("RelativeHumidityRecord"), _devices.FindAll(D => D.IsHumidity).Count);
            ITextWriteLine(humidityStr, 3, thridColum, titleHeight);
            // A one-column table, so each AddOneColumnDateTable call adds one row.
            PdfPTable firstLine = PdfElementGenerator.createTable(new float[] { 0.3333F }, true);
            firstLine.TotalWidth = PixToPang(firtLineWidth);
            AddOneColumnDateTable(firstLine, GenerateKeyValuePair("NumberofRecords", _devices.Count().ToString()));
            // Min and Max run over all devices, so the range runs from the earliest start to the
            // latest end; both are converted to local time before formatting.
            AddOneColumnDateTable(firstLine, GenerateKeyValuePair("StartFrom", (_devices.Min(p => p.LoggingStart)).ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator)));
            AddOneColumnDateTable(firstLine, GenerateKeyValuePair("Endat", (_devices.Max(p => p.LoggingEnd)).ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator)));
            AddOneColumnDateTable(firstLine, GenerateKeyValuePair("TotalTime", ReportDataGeneratorCompare.GetTotalTime(_devices, 0)));
            AddOneColumnDateTable(firstLine, GenerateKeyValuePair("TotalDataPoints", _devices.Sum(P => P.CH1DataPoints).ToString()));
            firstLine.WriteSelectedRows(0, -1, PixToPang(40F), document.PageSize.Height - PixToPang(205), _writer.DirectContent);
            // Two equal columns across 553 px starting at x = 317: the second column begins near
            // 317 + 276.5 ≈ 594 px, lined up with the humidity heading. Each AddTwoColumnDateTable
            // call fills exactly one row.
            PdfPTable otherLine = PdfElementGenerator.createTable(new float[] { 0.3333F, 0.3333F }, true);
            otherLine.TotalWidth = PixToPang(553F);
            AddTwoColumnDateTable(otherLine, GenerateKeyValuePair("DurationTime", ReportDataGeneratorCompare.GetTotalTime(_devices, 0)), GenerateKeyValuePair("DurationTime", ReportDataGeneratorCompare.GetTotalTime(_devices, 1)));
            AddTwoColumnDateTable(otherLine, GenerateKeyValuePair("DataPoints", _devices.Sum(P => P.CH1DataPoints).ToString()), GenerateKeyValuePair("DataPoints", ReportDataGeneratorCompare.GetHumidityDataPoints(_devices)));
            AddTwoColumnDateTable(otherLine, GenerateKeyValuePair("Highest", ReportDataGeneratorCompare.MaxMinData(_devices, true, false)), GenerateKeyValuePair("Highest", ReportDataGeneratorCompare.MaxMinData(_devices, true, true)));
            AddTwoColumnDateTable(otherLine, GenerateKeyValuePair("Lowest", ReportDataGeneratorCompare.MaxMinData(_devices, false, false)), GenerateKeyValuePair("Lowest", ReportDataGeneratorCompare.MaxMinData(_devices, false, true)));
            // The temperature average is the decimal mean of the per-device averages, formatted to
            // one decimal, with the profile's decimal symbol, and with the first device's unit.
            // The humidity average is left empty when no device has humidity, because Average over
            // an empty sequence would throw.
            AddTwoColumnDateTable(otherLine, GenerateKeyValuePair("Average", _devices.Average(P => Convert.ToDecimal(P.AverageC)).ToString("0.0").Replace(".", GlobalCommon.GlobalProfile.symbol) + "°" + _devices[ 0].TempUnit), GenerateKeyValuePair("Average", _devices.Count(P => P.IsHumidity) == 0 ? string.Empty : _devices.Where(P => P.IsHumidity).ToList().Average(P => Convert.ToDecimal(P.AverageH)).ToString("0.0").Replace(".", GlobalCommon.GlobalProfile.symbol) + "%"));
            otherLine.WriteSelectedRows(0, -1, PixToPang(317F), document.PageSize.Height - PixToPang(205), _writer.DirectContent);
        }

        /// <summary>
        /// 创建table的单元格
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private PdfPCell GetCell(string content, int fontType)
        {
            // A borderless text cell; null content becomes an empty string, so the cell is still
            // created and the table's row keeps its shape.
            PdfPCell cell = null;
            if (content == null) content = "";
            cell = new PdfPCell(PdfElementGenerator.createPhrase(content, fontType));
            cell.Border = 0;

            return cell;
        }

        /// <summary>
        /// 创建一列数据报警的表格
        /// </summary>
        /// <param name="ArlamTable"></param>
        /// <param name="content"></param>
        private void AddOneColumnDateTable(PdfPTable ArlamTable, string content)
        {
            PdfPCell[] cells = new PdfPCell[1] { GetCell(content, 0) };
            foreach (PdfPCell cell in cells)
            {
                // Alignment 0 is left alignment. Each cell is 20 px high (≈ 13.1 pt), and its text
                // sits at the bottom.
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = PixToPang(20F);
                cell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;
                ArlamTable.AddCell(cell);
            }
        }

        /// <summary>
        /// 创建报警表格
        /// </summary>
        /// <param name="pdfTable"></param>
        /// <param name="cell1"></param>
        /// <param name="cell2"></param>
        private void AddTwoColumnDateTable(PdfPTable pdfTable, string cell1, string cell2)
        {
            PdfPCell[] cells = new PdfPCell[2] { GetCell(cell1, 0), GetCell(cell2, 0) };
            foreach (PdfPCell cell in cells)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = PixToPang(20F);
                cell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;
                pdfTable.AddCell(cell);
            }
        }

        /// <summary>
        /// 创建报警表格
        /// </summary>
        private void AddThreeColumnDateTable(PdfPTable pdfTable, string cell1, string cell2, string cell3)
        {
            PdfPCell[] cells = new PdfPCell[3] { GetCell(cell1, 0), GetCell(cell2, 0), GetCell(cell3, 0) };
            foreach (PdfPCell cell in cells)
            {
                cell.HorizontalAlignment = 0;
                cell.FixedHeight = PixToPang(20F);
                cell.VerticalAlignment = PdfPCell.ALIGN_BOTTOM;
                pdfTable.AddCell(cell);
            }
        }

        /// <summary>
        /// 创建报警表格
        /// </summary>
        private void DrawLogginSummary(Document document)
        {
            const int firtColum = 40;
            const int titleHeight = 405;
            const int secondColum = 317;
            const int thridColum = 594;
            const int firtLineWidth = 205;
            const int firtLineLess = 25;
            ITextWriteLine(Translate("OverallAlarms"), 3, firtColum, titleHeight);
            ITextWriteLine(Translate("TemperatureAlarms"), 3, secondColum, titleHeight);
            ITextWriteLine(Translate("RelativeHumidityAlarms"), 3, thridColum, titleHeight);
            PdfPTable firstLine = PdfElementGenerator.createTable(new float[] { 0.3333F }, true);
            firstLine.TotalWidth = PixToPang(firtLineWidth);
            // Counts devices whose AlarmStatus is exactly "Alarm", a case-sensitive match, out of
            // all devices. Example: 2 of 9 gives "2/9".
            AddOneColumnDateTable(firstLine, GenerateKeyValuePair("Alarm", string.Format("{0}/{1}",_devices.Count((P) => P.AlarmStatus == "Alarm"), _devices.Count)));
            AddOneColumnDateTable(firstLine, GenerateKeyValuePair("FirstTriggered", ReportDataGeneratorCompare.GetFirstTriggered(_devices, 0)));
            AddOneColumnDateTable(firstLine, GenerateKeyValuePair("ViolationTime", ReportDataGeneratorCompare.ViolationTime(_devices, 0)));
            AddOneColumnDateTable(firstLine, GenerateKeyValuePair("ViaolationEvents", ReportDataGeneratorCompare.ViaolationEvents(_devices, 0)));
            // Both tables start 405 + 25 − 9 = 421 px from the top, which is about 275.3 pt below
            // the page edge.
            firstLine.WriteSelectedRows(0, -1, PixToPang(40F), document.PageSize.Height - PixToPang(titleHeight + firtLineLess - 9), _writer.DirectContent);
            PdfPTable otherLine = PdfElementGenerator.createTable(new float[] { 0.3333F, 0.3333F }, true);
            otherLine.TotalWidth = PixToPang(553F);
            // The humidity alarm ratio divides by the number of humidity devices rather than by
            // all devices.
            AddTwoColumnDateTable(otherLine, GenerateKeyValuePair("Alarm", string.Format("{0}/{1}", ReportDataGeneratorCompare.AlarmCount(_devices, 1), _devices.Count)), GenerateKeyValuePair("Alarm", string.Format("{0}/{1}", ReportDataGeneratorCompare.AlarmCount(_devices, 2), _devices.Count(P => P.IsHumidity))));
            AddTwoColumnDateTable(otherLine, GenerateKeyValuePair("FirstTriggered", ReportDataGeneratorCompare.GetFirstTriggered(_devices, 1)), GenerateKeyValuePair("FirstTriggered", ReportDataGeneratorCompare.GetFirstTriggered(_devices, 2)));
            AddTwoColumnDateTable(otherLine, GenerateKeyValuePair("ViolationTime", ReportDataGeneratorCompare.ViolationTime(_devices, 1)), GenerateKeyValuePair("ViolationTime", ReportDataGeneratorCompare.ViolationTime(_devices, 2)));
            AddTwoColumnDateTable(otherLine, GenerateKeyValuePair("ViaolationEvents", ReportDataGeneratorCompare.ViaolationEvents(_devices, 1)), GenerateKeyValuePair("ViaolationEvents", ReportDataGeneratorCompare.ViaolationEvents(_devices, 2)));
            otherLine.WriteSelectedRows(0, -1, PixToPang(317F), document.PageSize.Height - PixToPang(titleHeight + firtLineLess - 9), _writer.DirectContent);
        }

        /// <summary>
        /// Draws a temperature graph covering all devices, and draws a humidity graph under it only
        /// when at least one device records humidity. Both images are 960 × 300 pixels and sit in
        /// 310-point cells.
        /// </summary>
        private void DrawGraph(Document document)
        {
            const int Space = 310;
            PdfPTable Tachograph = PdfElementGenerator.createTable(new float[] { 1F }, false);
            PdfPCell cell = Tachograph.Rows[0].GetCells()[0];

            cell.Padding = 0;
            // This height is used in points, because Space is not passed through PixToPang.
            cell.FixedHeight = Space;
            Graph Graph = new Graph();
            Graph.XAxisType = XAxis.XAxisType.Date;
            Graph.IsShowElpasedTime = true;
            Graph.IsShowHumidity = false;
            Graph.IsShowIdealRange = false;
            Graph.IsShowLimitLine = true;
            Graph.IsShowLimitLineLabel = true;
            Graph.IsShowMarkers = true;
            Graph.IsShowTemperature = true;
            byte[] graphByte = Graph.NewGenerateImage(960, 300, null, _devices.ToArray());
            // The image is set on the application's dispatcher thread. Invoke waits for the
            // delegate to finish, so the cell has its image before the table is written below.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                cell.Image = PdfElementGenerator.getImage(graphByte);
            }));
            Tachograph.SetTotalWidth(new float[] { 541.83F });
            // The left edge is 26.14 px ≈ 17.1 pt and the width is 541.83 pt, so the graph ends
            // near 558.9 pt. The top is given directly as 360 pt below the top of the page.
            Tachograph.WriteSelectedRows(0, -1, PixToPang(26.14F), document.PageSize.Height - 360, _writer.DirectContent);
            if (_devices.ToArray().Any(q => q.IsHumidity))
            {
                PdfPTable TachographH = PdfElementGenerator.createTable(new float[] { 1F }, false);
                PdfPCell cellHumidity = TachographH.Rows[0].GetCells()[0];
                cellHumidity.Padding = 0;
                cellHumidity.FixedHeight = Space;
                Graph GraphH = new Graph();
                GraphH.XAxisType = XAxis.XAxisType.Date;
                GraphH.IsShowElpasedTime = true;
                GraphH.IsShowLimitLine = true;
                GraphH.IsShowLimitLineLabel = true;
                GraphH.IsShowHumidity = true;
                GraphH.IsShowTemperature = false;
                byte[] graphByte1 = GraphH.NewGenerateImage(960, 300, null, _devices.ToArray());
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    cellHumidity.Image = PdfElementGenerator.getImage(graphByte1);
                }));
                TachographH.SetTotalWidth(new float[] { 541.83F });
                // The humidity graph's top sits 600 pt below the top of the page, so it is 240 pt
                // lower than the temperature graph.
                TachographH.WriteSelectedRows(0, -1, PixToPang(26.14F), document.PageSize.Height - 600, _writer.DirectContent);
            }
        }

        /// <summary>
        /// 绘制详细数据
        /// </summary>
        /// <param name="document">document</param>
        private void DrawIndiviualData(Document document)
        {
            // Device blocks always begin on a fresh page after the summary page, and the section
            // heading appears only on this first detail page.
            this.document.NewPage();
            const int titleHeight = 90;
            ITextWriteLine(Translate("IndiviualDataRecord"), 3, 40, titleHeight);
            int page = 0;
            //每个个体记录的高度
            int Hieght = 20;
            int firtColum = 168;
            int secondColum = 317;
            int thirdColum = 594;
            for (int i = 0; i < _devices.Count; i++)
            {
                // After every seven devices, the slot counter resets and a new page begins.
                // Example: device index 9 is in slot 2 of the second detail page.
                if (i % 7 == 0 && i != 0)
                {
                    //需要换页
                    page = 0;
                    this.document.NewPage();
                }
                //个体
                ISuperDevice device = _devices[i];
                //Y轴的整体移位
                float yMove = 150 * page;
                page++;
                string text = string.Format("{0}/{1}", i + 1, _devices.Count);
                ITextWriteLine(text, 0, 40F, 126F + yMove, i);

                string serial = string.Format("{0}_{1}", device.SerialNumber, device.TripNumber);
                ITextWriteLine(serial, 0, 100F, 124F + yMove, i);

                string devicename = device.DeviceName;
                ITextWriteLine(devicename, 0, 100f, 144f + yMove, -1);
                // A vertical divider at x = 85 px separates the "n/total" counter from the serial
                // and name text.
                ITextDrawLine(document, 85, 111F + yMove, 85, 153F + yMove);
                PdfPTable pdfTable = PdfElementGenerator.createTable(new float[] { 1F }, true);
                pdfTable.TotalWidth = PixToPang(60F);
                PdfPCell[] cells = pdfTable.Rows[0].GetCells();
                foreach (PdfPCell cell in cells)
                {
                    cell.FixedHeight = PixToPang(60);
                }
                pdfTable.CalculateHeights(true);
                // A one-cell 60 × 60 px table placed at x = 810 px, 81 px below the slot top, that
                // serves as the frame for the status icon.
                pdfTable.WriteSelectedRows(0, -1, PixToPang(810F), document.PageSize.Height - PixToPang(81 + yMove), _writer.DirectContent);
                // Any status other than "Alarm" or "OK" (compared without case) leaves submit as
                // null, and then no icon is drawn.
                if (!string.IsNullOrEmpty(device.AlarmStatus))
                {
                    iTextSharp.text.Image submit = null;
                    // "Alarm" must match exactly, while "OK" is compared after ToUpper on both
                    // sides, so "ok" is accepted but "alarm" is not.
                    if (device.AlarmStatus == "Alarm")
                    {
                        submit = PdfElementGenerator.getImage(Utils.CopyToBinary(reportCrossSmall));
                    }
                    else if (device.AlarmStatus.ToUpper() == "OK".ToUpper())
                    {
                        submit = PdfElementGenerator.getImage(Utils.CopyToBinary(reportOkSmall));
                    }
                    if (submit != null)
                    {
                        submit.ScaleAbsoluteWidth(PixToPang(30F));
                        submit.ScaleAbsoluteHeight(PixToPang(30F));
                        // SetAbsolutePosition sets the lower-left corner, so the 30-pixel icon
                        // covers 95 to 125 px below the slot top.
                        submit.SetAbsolutePosition(PixToPang(826F), document.PageSize.Height - PixToPang(101F + yMove + 24F));
                        document.Add(submit);
                    }
                }
                PdfPTable insidePdfTable = PdfElementGenerator.createTable(new float[] { 0.3333F, 0.3333F }, true);
                insidePdfTable.TotalWidth = PixToPang(553F);

                // Start and stop times are formatted with the invariant culture here, unlike the
                // trip summary on the first page.
                AddTwoColumnDateTable(insidePdfTable, GenerateKeyValuePair("StartTime", device.LoggingStart.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture)), GenerateKeyValuePair("Highest", string.Format("{0}", device.HighestC.SetTempTimeFormat(GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol))));
                AddTwoColumnDateTable(insidePdfTable, GenerateKeyValuePair("StopTime", device.LoggingEnd.ToLocalTime().ToString(GlobalCommon.GlobalProfile.DateTimeFormator, CultureInfo.InvariantCulture)), GenerateKeyValuePair("Lowest", string.Format("{0}", device.LowestC.SetTempTimeFormat(GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol))));
                AddTwoColumnDateTable(insidePdfTable, GenerateKeyValuePair("DataPoints", device.CH1DataPoints.ToString()), GenerateKeyValuePair("Average", (string.Format("{0}°{1}", device.AverageC.SetSymbol(false,GlobalCommon.GlobalProfile.symbol), device.TempUnit))));
                string mktmc = string.Empty;
                // MKT is shown only when RunMode is 1; otherwise an empty string still fills the
                // right-hand cell, so the table keeps four full rows.
                if (device.RunMode == 1)
                    mktmc = GenerateKeyValuePair("MKT", (string.Format("{0}°{1}", device.MKT.SetSymbol(false,GlobalCommon.GlobalProfile.symbol), device.TempUnit)));
                AddTwoColumnDateTable(insidePdfTable, GenerateKeyValuePair("TripLength", device.TripLength), mktmc);
                // The left table (start/stop/points/length) and the right table
                // (highest/lowest/average/MKT) share their top edge at 168 + yMove − 15 px.
                insidePdfTable.WriteSelectedRows(0, -1, PixToPang(40F), document.PageSize.Height - PixToPang(firtColum + yMove - 15), _writer.DirectContent);
                PdfPTable thirdPdfTable = PdfElementGenerator.createTable(new float[] { 0.3333F }, true);
                thirdPdfTable.TotalWidth = PixToPang(276);
                string humidityH = string.Empty; string humidityStrL = string.Empty; string humidityStrA = string.Empty;
                if (device.IsHumidity)
                {
                    humidityH = GenerateKeyValuePair("Highest", (string.Format("{0}", device.HighestH.SetTempTimeFormat(GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol))));
                    humidityStrL = GenerateKeyValuePair("Lowest", (string.Format("{0}", device.LowestH.SetTempTimeFormat(GlobalCommon.GlobalProfile.DateTimeFormator, GlobalCommon.GlobalProfile.symbol))));
                    humidityStrA = GenerateKeyValuePair("Average", (string.Format("{0} %", device.AverageH.SetSymbol(true, GlobalCommon.GlobalProfile.symbol))));
                }
                // The three humidity rows are added even when they are empty strings, so every
                // block has the same shape whether or not the device records humidity.
                AddOneColumnDateTable(thirdPdfTable, humidityH);
                AddOneColumnDateTable(thirdPdfTable, humidityStrL);
                AddOneColumnDateTable(thirdPdfTable, humidityStrA);
                thirdPdfTable.WriteSelectedRows(0, -1, PixToPang(593F), document.PageSize.Height - PixToPang(firtColum + yMove - 15), _writer.DirectContent);
            }
        }

        /// <summary>
        /// Looks up the label text in the "Comparison" section of the theme resources.
        /// </summary>
        private string Translate(string key)
        {
            return TempSenCommon.Localization.ThemResExt.GetThemeRes("Comparison", key).ToString();
        }

        /// <summary>
        /// Builds "label : value" from a translated key, with a null value shown as empty text.
        /// </summary>
        private string GenerateKeyValuePair(string key, string value)
        {
            value = value == null ? "" : value;
            return Translate(key) + " : " +value;
        }

    }
}
