using System;

namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Opens an Outlook compose window with a report file attached; the user sends it, nothing is
    /// sent from here.
    /// </summary>
    public class ReportOutlookEmailer : IReportEmailService
    {
        /// <summary>
        /// Opens a new Outlook mail with the given file attached.
        /// </summary>
        /// <param name="tpsFilePath">file to attach</param>
        public void CreateEmailAndAddAttachments(string tpsFilePath)
        {
            // Any failure, including Outlook not being installed or the attachment path not
            // existing, is swallowed, so the caller gets no signal.
            try
            {
                var outlookApp = new Microsoft.Office.Interop.Outlook.Application();
                Microsoft.Office.Interop.Outlook.MailItem mailItem = outlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
                mailItem.Attachments.Add(tpsFilePath, Type.Missing, Type.Missing, Type.Missing);
                mailItem.Display();
            }
            catch (Exception)
            {
            }
        }
    }
}
