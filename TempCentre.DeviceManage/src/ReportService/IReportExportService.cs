namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// A report writer (PDF, Excel, text, or the on-screen report): GenerateReport writes the report and
    /// tells whether it succeeded.
    /// </summary>
    public interface IReportExportService
    {
        string Title { get; set; }
        string CurrentComment { get; set; }
        /// <summary>Whether the report includes the list of readings.</summary>
        bool IsDatalist { get; set; }
        bool GenerateReport();
    }
}
