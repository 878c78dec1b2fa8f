// Stand-in for PDFView (the maker's PDF viewer library): PDFReportPrinter, which MainWindowViewModel and
// AuditTrialViewModels use to print a PDF report through a print preview dialog. Printing hands the
// file to the system's print command (Windows: the shell's "print" verb; elsewhere: lp); the preview
// shows each page's text at its place on the page, read with PdfPig.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace PDFView
{
    public class PDFReportPrinter
    {
        public PDFReportPrinter(string path)
        {
            PrintDocument = new PdfPrintDocument(path);
        }

        /// <summary>The document to give a PrintPreviewDialog or PrintDialog.</summary>
        public PrintDocument PrintDocument { get; }

        private sealed class PdfPrintDocument : PrintDocument
        {
            private readonly string _path;
            private PdfDocument _pdf;
            private int _page;

            public PdfPrintDocument(string path)
            {
                _path = path;
                DocumentName = System.IO.Path.GetFileName(path);
            }

            protected override void OnBeginPrint(PrintEventArgs e)
            {
                base.OnBeginPrint(e);
                if (e.PrintAction == PrintAction.PrintToPrinter)
                {
                    // The system prints the file itself, so no page is drawn here.
                    SendToSystemPrinter(_path);
                    e.Cancel = true;
                    return;
                }
                _pdf = PdfDocument.Open(_path);
                _page = 1;
            }

            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                base.OnPrintPage(e);
                Page page = _pdf.GetPage(_page);
                // PDF units are 1/72 inch up from the bottom left; the Graphics works in 1/100 inch down from the top left.
                const float scale = 100f / 72f;
                var fonts = new Dictionary<float, Font>();
                foreach (Word word in page.GetWords())
                {
                    float size = (float)Math.Round(Math.Max(1, word.Letters[0].PointSize));
                    if (!fonts.TryGetValue(size, out Font font))
                        fonts[size] = font = new Font(FontFamily.GenericSansSerif, size, GraphicsUnit.Point);
                    float x = (float)word.BoundingBox.Left * scale;
                    float y = (float)(page.Height - word.BoundingBox.Top) * scale;
                    e.Graphics.DrawString(word.Text, font, Brushes.Black, x, y);
                }
                foreach (Font font in fonts.Values) font.Dispose();
                e.HasMorePages = ++_page <= _pdf.NumberOfPages;
            }

            protected override void OnEndPrint(PrintEventArgs e)
            {
                _pdf?.Dispose();
                _pdf = null;
                base.OnEndPrint(e);
            }
        }

        /// <summary>Hands the file to the system's print command, which prints it on the default printer.</summary>
        private static void SendToSystemPrinter(string path)
        {
            ProcessStartInfo start;
            if (OperatingSystem.IsWindows())
            {
                start = new ProcessStartInfo(path) { Verb = "print", UseShellExecute = true, CreateNoWindow = true };
            }
            else
            {
                start = new ProcessStartInfo("lp") { UseShellExecute = false };
                start.ArgumentList.Add("--");
                start.ArgumentList.Add(path);
            }
            Process.Start(start)?.Dispose();
        }
    }
}
