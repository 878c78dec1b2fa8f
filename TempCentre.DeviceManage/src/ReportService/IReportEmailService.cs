namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Hands a report file to the e-mail program as the attachment of a new message.
    /// </summary>
    public interface IReportEmailService
    {
        void CreateEmailAndAddAttachments(string tpsFilePath);
    }
}
