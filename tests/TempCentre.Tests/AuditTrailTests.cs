using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// The audit trail: rows written by the BLL insert methods.
    /// </summary>
    public class AuditTrailTests : TestDatabase
    {
        [Fact]
        public void AnEntryWithoutAnAccountIsNotWritten()
        {
            var log = new BLL.OperationLog();
            log.InsertLogoffLog("");
            Assert.Equal(0, log.GetRecordCount(""));
        }
    }
}
