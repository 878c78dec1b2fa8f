/*
 * Saves five records, three named "cold chain", and reads them back through
 * HistoryRecordData.GetModelListByPage, which returns one page of rows and passes the count of all
 * matching rows out through its out parameter.
 */
using System;
using System.Linq;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// The record list of the database screen: paged and filtered.
    /// </summary>
    public class HistoryRecordDataTests : TestDatabase
    {
        [Fact]
        public void RecordListIsPagedAndFiltered()
        {
            for (int i = 1; i <= 5; i++)
                Assert.True(DeviceRecordTests.SaveRecord("SN" + i, "TN" + i, i <= 3 ? "cold chain " + i : "other " + i));

            var bll = new BLL.HistoryRecordData();
            // A window from a day before now to a day after, which takes in all five records just
            // saved.
            var condition = new Model.HistoryRecordDataCondition { Start = DateTime.Now.AddDays(-1), End = DateTime.Now.AddDays(1) };
            int total;
            // Pages of 2 over 5 rows give 2, 2 and 1 rows.
            var page1 = bll.GetModelListByPage("", condition, 1, 2, out total);
            Assert.Equal(5, total);
            Assert.Equal(2, page1.Count);
            var page3 = bll.GetModelListByPage("", condition, 3, 2, out total);
            Assert.Single(page3);

            // The where-clause string narrows the rows to the three "cold chain" records, and the
            // total counts only those.
            var filtered = bll.GetModelListByPage("RecordName like '%cold%'", condition.Copy(), 1, 10, out total);
            Assert.Equal(3, total);
            Assert.All(filtered, r => Assert.StartsWith("cold chain", r.RecordName));
            var record = filtered.Single(r => r.SerialNum == "SN2");
            Assert.Equal("TN2", record.TripNum);
            // One signature stored by SaveRecord, and the log start time of its point row.
            Assert.Equal(1, record.SignatureTimes);
            Assert.Equal(new DateTime(2026, 1, 1, 8, 0, 0), record.LogStartTime);

            // A window ten to nine days back matches no record.
            var outside = new Model.HistoryRecordDataCondition { Start = DateTime.Now.AddDays(-10), End = DateTime.Now.AddDays(-9) };
            bll.GetModelListByPage("", outside, 1, 10, out total);
            Assert.Equal(0, total);
        }
    }
}
