namespace TempCentre.DeviceManage.ReportService
{
    /// <summary>
    /// Lays out the on-screen report of a single record, the counterpart of
    /// ReportEditorExporterCompare. The exporter itself (its constructor takes the record screen's
    /// RightdataViewModel, and its one caller is Parts/Report.xaml.cs) joins with the record
    /// screens; until then only the FooterSection that ReportEditorExporterCompare shares is here.
    /// </summary>
    public partial class ReportEditorExporter
    {
        /// <summary>
        /// A page footer, created empty while the pages are built and tagged with the number of the
        /// page it sits on. Its rows are added once the total page count is known.
        /// </summary>
        public class FooterSection
        {
            public SectionControl FooterSectionControl { get; set; }
            public int PageNumber { get; set; }
        }
    }
}
