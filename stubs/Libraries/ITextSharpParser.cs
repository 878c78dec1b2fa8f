// Stand-in for iTextSharp 5's text extraction, namespace iTextSharp.text.pdf.parser (PdfTextExtractor and
// its strategies), which the served port iTextSharp.LGPLv2.Core lacks. MainWindowViewModel's PDF import
// reads each page's text with it; here the text comes from PdfPig, given the bytes of the file that the
// port's PdfReader was opened on.
using System.Runtime.CompilerServices;
using System.Text;
using iTextSharp.text.pdf;
using PigDocument = UglyToad.PdfPig.PdfDocument;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace iTextSharp.text.pdf.parser
{
    /// <summary>How a page's text is put together; it keeps the text it was given.</summary>
    public interface ITextExtractionStrategy
    {
        string GetResultantText();
    }

    /// <summary>The page's text in the order it is drawn, with line breaks between lines.</summary>
    public class SimpleTextExtractionStrategy : ITextExtractionStrategy
    {
        private readonly StringBuilder _text = new StringBuilder();

        internal void Append(string text) => _text.Append(text);

        public string GetResultantText() => _text.ToString();
    }

    public static class PdfTextExtractor
    {
        // One PdfPig document per reader, opened on first use and dropped with the reader.
        private static readonly ConditionalWeakTable<PdfReader, PigDocument> Documents = new ConditionalWeakTable<PdfReader, PigDocument>();

        /// <summary>The text of page pageNumber (1 = first), as the strategy puts it together.</summary>
        public static string GetTextFromPage(PdfReader reader, int pageNumber, ITextExtractionStrategy strategy)
        {
            PigDocument document = Documents.GetValue(reader, r => PigDocument.Open(ReadAllBytes(r)));
            string text = ContentOrderTextExtractor.GetText(document.GetPage(pageNumber));
            if (strategy is SimpleTextExtractionStrategy simple)
            {
                simple.Append(text);
                return simple.GetResultantText();
            }
            return text;
        }

        /// <summary>The bytes of the PDF the reader was opened on (from its %PDF header on).</summary>
        private static byte[] ReadAllBytes(PdfReader reader)
        {
            RandomAccessFileOrArray file = reader.SafeFile;
            bool wasOpen = file.IsOpen();
            if (!wasOpen) file.ReOpen();
            int position = file.FilePointer;
            try
            {
                var bytes = new byte[file.Length];
                file.Seek(0);
                file.ReadFully(bytes);
                return bytes;
            }
            finally
            {
                if (wasOpen) file.Seek(position);
                else file.Close();
            }
        }
    }
}
