namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Fixed texts of the report pages. They are read from the display texts each time, so they
    /// follow the current language, and fall back to the English text when the pair is missing.
    /// </summary>
    public static class ReportConstString
    {
        /// <summary>
        /// What the report-title box holds while the user has not typed a title. The comparison
        /// report compares the box against it, so a title equal to it counts as no title.
        /// </summary>
        public static string TitleDefaultString
        {
            get { return ReportDataGenerator.ThemeText("ExcelReport", "strReportTitle", "Report Title"); }
        }

        /// <summary>
        /// First footer line of a report page. The vendor's web address is written on the line
        /// below it, as in the Excel report.
        /// </summary>
        public static string PoweredBy
        {
            get { return ReportDataGenerator.ThemeText("ExcelReport", "strPowered", "Powered by"); }
        }
    }
}
