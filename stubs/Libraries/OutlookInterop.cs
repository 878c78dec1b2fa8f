// Stand-in for Microsoft.Office.Interop.Outlook (Outlook's COM interop), as
// ReportService/ReportOutlookEmailer.cs uses it: new Application(), CreateItem(OlItemType.olMailItem),
// MailItem.Attachments.Add(path, ...), MailItem.Display(). Instead of opening Outlook's compose window,
// Display writes the mail as an unsent .eml file (RFC 822, multipart/mixed, attachments in base64) into
// the temp folder, where a mail program can open it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0 }

    public class Application
    {
        public MailItem CreateItem(OlItemType itemType)
        {
            if (itemType != OlItemType.olMailItem)
                throw new ArgumentOutOfRangeException(nameof(itemType), itemType, "Only mail items are supported.");
            return new MailItem();
        }
    }

    /// <summary>A file attached to a mail: its name and its contents as read when it was added.</summary>
    public class Attachment
    {
        internal Attachment(string fileName, byte[] content)
        {
            FileName = fileName;
            Content = content;
        }

        public string FileName { get; }
        internal byte[] Content { get; }
    }

    public class Attachments
    {
        private readonly List<Attachment> _items = new List<Attachment>();

        internal IReadOnlyList<Attachment> Items => _items;

        /// <summary>Attaches the file at the path Source; the other arguments are taken as Type.Missing.</summary>
        public Attachment Add(object Source, object Type, object Position, object DisplayName)
        {
            string path = (string)Source;
            var attachment = new Attachment(Path.GetFileName(path), File.ReadAllBytes(path));
            _items.Add(attachment);
            return attachment;
        }
    }

    public class MailItem
    {
        public Attachments Attachments { get; } = new Attachments();

        /// <summary>Writes the mail as an unsent .eml file into the temp folder.</summary>
        public void Display(object Modal = null)
        {
            string path = Path.Combine(Path.GetTempPath(), "mail-" + Guid.NewGuid().ToString("N") + ".eml");
            File.WriteAllText(path, ToEml(), Encoding.ASCII);
        }

        private string ToEml()
        {
            string boundary = "=_mail_" + Guid.NewGuid().ToString("N");
            var now = DateTimeOffset.Now;
            string offset = (now.Offset < TimeSpan.Zero ? "-" : "+") + now.Offset.ToString("hhmm", CultureInfo.InvariantCulture);
            var eml = new StringBuilder();
            eml.Append("X-Unsent: 1\r\n");
            eml.Append("Date: ").Append(now.ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture)).Append(offset).Append("\r\n");
            eml.Append("To: \r\n");
            eml.Append("Subject: \r\n");
            eml.Append("MIME-Version: 1.0\r\n");
            eml.Append("Content-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
            eml.Append("--").Append(boundary).Append("\r\n");
            eml.Append("Content-Type: text/plain; charset=utf-8\r\n\r\n\r\n");
            foreach (Attachment attachment in Attachments.Items)
            {
                string name = HeaderParameter(attachment.FileName);
                string type = attachment.FileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ? "application/pdf" : "application/octet-stream";
                eml.Append("--").Append(boundary).Append("\r\n");
                eml.Append("Content-Type: ").Append(type).Append("; name=").Append(name).Append("\r\n");
                eml.Append("Content-Transfer-Encoding: base64\r\n");
                eml.Append("Content-Disposition: attachment; filename=").Append(name).Append("\r\n\r\n");
                string base64 = Convert.ToBase64String(attachment.Content);
                for (int i = 0; i < base64.Length; i += 76)
                    eml.Append(base64, i, Math.Min(76, base64.Length - i)).Append("\r\n");
            }
            eml.Append("--").Append(boundary).Append("--\r\n");
            return eml.ToString();
        }

        /// <summary>A quoted file name; one that is not plain ASCII is written as a UTF-8 encoded word (RFC 2047).</summary>
        private static string HeaderParameter(string fileName)
        {
            foreach (char c in fileName)
            {
                if (c < 0x20 || c > 0x7e)
                    return "\"=?UTF-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(fileName)) + "?=\"";
            }
            return "\"" + fileName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
