using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// The audit trail: rows written by the BLL insert methods and found again by the two searches.
    /// </summary>
    public class AuditTrailTests : TestDatabase
    {
        [Fact]
        public void InsertedRowsAreFoundBySearchAndSearchAuditTrial()
        {
            var log = new BLL.OperationLog();
            log.InsertLogonLog("alice", true);
            log.InsertLogonLog("bob", false);
            log.InsertSaveRecordLog("alice", "SN1_TN1");
            log.InsertChangePasswordLog("alice", "bob");

            var response = log.Search(new Model.SearchPagedListRequest
            {
                StartDate = DateTime.Now.AddHours(-1), EndDate = DateTime.Now.AddHours(1), UserName = "alice", PageIndex = 1, PageSize = 2,
            });
            Assert.True(response.IsSuccess(), response.ErrorMessage);
            Assert.Equal(3, response.TotalItemCount);
            Assert.Equal(2, response.PagedList.Count());

            var logons = log.Search(new Model.SearchPagedListRequest
            {
                StartDate = DateTime.Now.AddHours(-1), EndDate = DateTime.Now.AddHours(1), Action = "Logon", LogTypeList = new List<int> { 0 }, PageSize = 10,
            });
            Assert.Equal(2, logons.TotalItemCount);
            Assert.Contains(logons.PagedList, l => l.UserName == "bob" && l.Detail == "Failed");

            int count;
            var records = log.SearchAuditTrial(1, DateTime.Today.AddDays(-1), DateTime.Today, "-1", "-1", "SN1", 1, out count);
            Assert.Equal(1, count);
            Assert.Equal("SaveRecord", records.Single().Action);
            Assert.Equal("alice", records.Single().UserName);
            Assert.True(Math.Abs((records.Single().OperateTime - DateTime.Now).TotalMinutes) < 5);

            log.SearchAuditTrial(2, DateTime.Today.AddDays(-1), DateTime.Today, "-1", "-1", null, 1, out count);
            Assert.Equal(4, count);
        }

        [Fact]
        public void AnEntryWithoutAnAccountIsNotWritten()
        {
            var log = new BLL.OperationLog();
            log.InsertLogoffLog("");
            Assert.Equal(0, log.GetRecordCount(""));
        }
    }
}
