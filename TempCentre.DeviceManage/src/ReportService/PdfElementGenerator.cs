using System;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Builds the iText pieces the PDF reports are made of: phrases in the report's fonts, tables
    /// whose first row is already there to be filled, the frame around a data-list page, and images.
    /// All sizes are in points.
    /// </summary>
    public static class PdfElementGenerator
    {
        #region Fonts
        /// <summary>
        /// Scale applied to every font size this class hands out, and that the page footer applies
        /// to its own measuring font; 1 keeps the sizes as written here.
        /// </summary>
        public static readonly float FontAdjustParameter = 1f;

        /// <summary>
        /// Font families tried, in this order, for a font that can show any text (a device
        /// description or a comment may be in any language): the first one installed is used, and
        /// Helvetica when none is.
        /// </summary>
        private static readonly string[] UnicodeFontNames = { "Arial Unicode MS", "Arial" };

        private static readonly Lazy<BaseFont> unicodeBaseFont = new Lazy<BaseFont>(LoadUnicodeBaseFont);
        private static readonly Lazy<BaseFont> helvetica = new Lazy<BaseFont>(
            () => BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED));
        private static readonly Lazy<BaseFont> helveticaBold = new Lazy<BaseFont>(
            () => BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.CP1252, BaseFont.NOT_EMBEDDED));

        /// <summary>
        /// Size in points and style of each font type createPhrase takes: 0 body text, 1 bold body
        /// text, 2 small text, 3 section title, 4 sub-title, 5 report title. Any other type gives
        /// body text.
        /// </summary>
        private static readonly float[] FontTypeSizes = { 8f, 8f, 6f, 9f, 10f, 12f };
        private static readonly int[] FontTypeStyles = { Font.NORMAL, Font.BOLD, Font.NORMAL, Font.BOLD, Font.BOLD, Font.BOLD };

        private const float HeaderFontSize = 8f;
        private const float FooterFontSize = 7f;
        /// <summary>
        /// Data-list rows are 7.8 points high: a cell's line is as high as its type, and the
        /// callers give the row no top padding and 1.2 points at the bottom, so 90 rows a column
        /// fit on one A4 page.
        /// </summary>
        private const float DataListFontSize = 6.6f;

        /// <summary>
        /// Text colours of createPhrase's colour index, the same series as the comparison report's
        /// record colours: index n is record n + 1. A negative index gives black, and the series
        /// repeats past its end. Internal so the graph can draw each record's curve in its colour.
        /// </summary>
        internal static readonly string[] RecordColours =
        {
            "#FF0000", "#FFD700", "#0000FF", "#EEC591", "#EE1289",
            "#E066FF", "#D2691E", "#CDCD00", "#CAFF70", "#C5C1AA",
            "#C0FF3E", "#BF3EFF", "#B23AEE", "#AAAAAA", "#8B1A1A",
            "#87CEEB", "#525252", "#4EEE94", "#0A0A0A", "#00FF00",
            "#00CDCD", "#008B8B", "#6959CD", "#7CFC00", "#E066FF",
            "#EE6A50", "#FF00FF", "#FF7F24", "#FFD700"
        };

        /// <summary>
        /// The font plain report text is set in: the first installed font of UnicodeFontNames
        /// (embedded, so any character it has shows), or Helvetica with the Windows Latin-1
        /// characters when none is installed (as on a machine without Windows fonts).
        /// </summary>
        public static BaseFont GetNormalBaseFont()
        {
            return unicodeBaseFont.Value ?? helvetica.Value;
        }

        private static BaseFont LoadUnicodeBaseFont()
        {
            // FontNameFile looks in %windir%\fonts and throws when that folder is missing.
            string windir = Environment.GetEnvironmentVariable("windir");
            if (string.IsNullOrEmpty(windir) || !Directory.Exists(Path.Combine(windir, "fonts")))
                return null;
            foreach (string name in UnicodeFontNames)
            {
                try
                {
                    string file = FontNameFile.getFontFileName(name);
                    if (string.IsNullOrEmpty(file)) continue;
                    // A font collection (.ttc) is opened at its first font.
                    if (file.EndsWith(".ttc", StringComparison.OrdinalIgnoreCase)) file += ",0";
                    return BaseFont.CreateFont(file, BaseFont.IDENTITY_H, BaseFont.EMBEDDED);
                }
                catch (Exception)
                {
                    // A font that cannot be read is skipped for the next one.
                }
            }
            return null;
        }

        /// <summary>
        /// A font of the given size (before FontAdjustParameter), style and colour. Helvetica
        /// has a real bold face; the other fonts are made bold by iText.
        /// </summary>
        private static Font CreateFont(float size, int style, BaseColor colour)
        {
            BaseFont unicode = unicodeBaseFont.Value;
            size *= FontAdjustParameter;
            if (unicode != null)
                return new Font(unicode, size, style, colour);
            bool bold = (style & Font.BOLD) != 0;
            return new Font(bold ? helveticaBold.Value : helvetica.Value, size, style & ~Font.BOLD, colour);
        }
        #endregion

        #region Phrases
        /// <summary>
        /// Text in the font of fontType (0 body, 1 bold, 2 small, 3 section title, 4 sub-title,
        /// 5 report title), in black. Null text gives an empty phrase.
        /// </summary>
        public static Phrase createPhrase(string content, int fontType)
        {
            return createPhrase(content, fontType, -1);
        }

        /// <summary>
        /// As createPhrase(content, fontType), in the colour of record colourIndex (0 for the
        /// first record, the comparison report's series); a negative index gives black.
        /// </summary>
        public static Phrase createPhrase(string content, int fontType, int colourIndex)
        {
            if (fontType < 0 || fontType >= FontTypeSizes.Length) fontType = 0;
            Font font = CreateFont(FontTypeSizes[fontType], FontTypeStyles[fontType], RecordColour(colourIndex));
            return new Phrase(content ?? "", font);
        }

        /// <summary>A column heading: bold body text.</summary>
        public static Phrase createTableHeaderPhrase(string content)
        {
            return new Phrase(content ?? "", CreateFont(HeaderFontSize, Font.BOLD, BaseColor.Black));
        }

        /// <summary>
        /// One value of the data list, in the list's small type, which keeps a row at 7.8 points.
        /// highlight sets it in bold red, for a value the reader must not miss.
        /// </summary>
        public static Phrase createDataListContentPhrase(string content, bool highlight)
        {
            Font font = highlight
                ? CreateFont(DataListFontSize, Font.BOLD, BaseColor.Red)
                : CreateFont(DataListFontSize, Font.NORMAL, BaseColor.Black);
            return new Phrase(content ?? "", font);
        }

        /// <summary>
        /// Footer text: GetNormalBaseFont at 7 × FontAdjustParameter points, the font and size the
        /// footer measures its page number with.
        /// </summary>
        public static Phrase createFooterPhrase(string content)
        {
            return new Phrase(content ?? "", CreateFont(FooterFontSize, Font.NORMAL, BaseColor.Black));
        }

        /// <summary>The logger's error codes, in bold red body text.</summary>
        public static Phrase createErroPhrase(string errorCodes)
        {
            return new Phrase(errorCodes ?? "", CreateFont(HeaderFontSize, Font.BOLD, BaseColor.Red));
        }

        private static BaseColor RecordColour(int index)
        {
            if (index < 0) return BaseColor.Black;
            string hex = RecordColours[index % RecordColours.Length];
            return new BaseColor(Convert.ToInt32(hex.Substring(1, 2), 16),
                Convert.ToInt32(hex.Substring(3, 2), 16),
                Convert.ToInt32(hex.Substring(5, 2), 16));
        }
        #endregion

        #region Tables
        /// <summary>
        /// A table with one column per width (relative widths) whose first row is already added
        /// with empty cells, so callers fill table.Rows[0].GetCells() or add their rows below it.
        /// hasBorder draws a 0.5-point box round each of those cells. padded gives them iText's
        /// 2-point padding for text; unpadded, an unused first row takes no height.
        /// iText fixes a row's height when TotalWidth is set: a caller that sets TotalWidth and
        /// then fills the first row must call CalculateHeights(true) before WriteSelectedRows.
        /// </summary>
        public static PdfPTable createTable(float[] widths, bool hasBorder, bool padded = false)
        {
            PdfPTable table = new PdfPTable(widths);
            AddEmptyRowToTable(table, hasBorder, padded);
            return table;
        }

        /// <summary>
        /// Adds a row of empty cells to table and returns that row's own cell array: setting a
        /// cell's phrase, or putting a new cell into the array, changes the table. hasBorder and
        /// padded as for createTable.
        /// </summary>
        public static PdfPCell[] AddEmptyRowToTable(PdfPTable table, bool hasBorder, bool padded = true)
        {
            for (int i = 0; i < table.NumberOfColumns; i++)
            {
                PdfPCell cell = new PdfPCell(new Phrase(""));
                SetBorder(cell, hasBorder);
                if (!padded) cell.Padding = 0;
                table.AddCell(cell);
            }
            return table.Rows[table.Rows.Count - 1].GetCells();
        }

        /// <summary>
        /// Puts content, a whole data-list page, into a one-cell table to add to the document: as
        /// wide as content's TotalWidth and centred (the width of the report's other sections), or
        /// the full width when content has none. hasBorder draws a box round it.
        /// </summary>
        public static PdfPTable createSectionFrameTable(PdfPTable content, bool hasBorder)
        {
            PdfPTable frame = new PdfPTable(1);
            if (content.TotalWidth > 0)
            {
                // iText fixes a row's height when TotalWidth is set or the row is added to a table
                // that has one. The data list sets TotalWidth first and then puts its columns into
                // the rows, so the heights are worked out again from what the cells hold now.
                content.CalculateHeights(true);
                frame.TotalWidth = content.TotalWidth;
                frame.LockedWidth = true;
            }
            else
            {
                frame.WidthPercentage = 100;
            }
            frame.HorizontalAlignment = Element.ALIGN_CENTER;
            PdfPCell cell = new PdfPCell(content);
            cell.Padding = 0;
            SetBorder(cell, hasBorder);
            frame.AddCell(cell);
            return frame;
        }

        private static void SetBorder(PdfPCell cell, bool hasBorder)
        {
            cell.Border = hasBorder ? Rectangle.BOX : Rectangle.NO_BORDER;
            cell.BorderWidth = 0.5f;
            cell.BorderColor = BaseColor.Black;
        }
        #endregion

        #region Images
        /// <summary>
        /// The picture in bytes (PNG, JPEG, GIF, BMP, ...) as an iText image; null when there are
        /// no bytes, as for a picture GDI+ could not provide.
        /// </summary>
        public static Image getImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) return null;
            return Image.GetInstance(bytes);
        }
        #endregion

        #region Texts
        /// <summary>The display text of key in the "Report" group; null when it has none.</summary>
        public static string Translate(string key)
        {
            return ReportDataGenerator.Translate(key);
        }

        /// <summary>The computer's offset from UTC, as ReportDataGenerator gives it.</summary>
        public static string GetLocalTimeZoneString()
        {
            return ReportDataGenerator.GetLocalTimeZoneString();
        }
        #endregion
    }
}
