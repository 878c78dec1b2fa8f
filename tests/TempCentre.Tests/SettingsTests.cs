/*
 * Checks that edits made through the settings BLL classes (meanings, mark lists, report titles)
 * change the stored rows and leave matching audit rows under the admin account. Each test calls
 * the BLL method as a screen would, then reads back the stored value and the sorted list of logged
 * actions.
 */
using System.Linq;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// Meanings, the security policy, marks and report settings, as the administration and record screens change them.
    /// </summary>
    public class SettingsTests : TestDatabase
    {
        private static readonly Model.UserInfo Admin = new Model.UserInfo { Userid = "u1", Account = "admin", FullName = "Admin" };

        /// <summary>
        /// The actions are sorted alphabetically, so the expected arrays do not depend on the order
        /// in which rows were written or read.
        /// </summary>
        private static string[] Actions()
        {
            return new BLL.OperationLog().GetModelList("UserName='admin'").Select(l => l.Action).OrderBy(a => a).ToArray();
        }

        [Fact]
        public void MeaningsAreAddedEditedAndDeletedWithTheirLogRows()
        {
            var bll = new BLL.Meanings();
            var meaning = new Model.Meanings { MeaningsID = "m1", Desc = "Reviewed" };
            Assert.True(bll.Add(meaning, Admin));
            Assert.True(bll.IfExists("Reviewed"));

            meaning.Desc = "Approved";
            Assert.True(bll.Update(meaning, Admin));
            Assert.Equal("Approved", bll.GetModel("m1").Desc);
            // IfExists looks up by description, so after the rename the old text is no longer
            // found.
            Assert.False(bll.IfExists("Reviewed"));

            Assert.True(bll.Delete("m1", "Approved", Admin));
            Assert.Null(bll.GetModel("m1"));
            // Three successful calls give exactly three rows, listed here in sorted order rather
            // than call order.
            Assert.Equal(new[] { "AddMeaning", "DeleteMeaning", "EditMeaning" }, Actions());
        }

        [Fact]
        public void MarksAndReportSettingsAreUpdatedWithTheirLogRows()
        {
            Assert.True(DeviceRecordTests.SaveRecord("SN1", "TN1"));
            var marks = new BLL.MarkList().GetModelList("SN='SN1'");
            marks[0].MarkName = "lid closed";
            // The key passed with the list is SN and TN joined by an underscore, matching the
            // record saved above.
            Assert.True(new BLL.MarkList().UpdateList(Admin, "SN1_TN1", marks));
            Assert.Equal("lid closed", new BLL.MarkList().GetModel(marks[0].MarkID).MarkName);

            var report = new BLL.ReportEditor().GetModel("SN1", "TN1");
            report.ReportTitle = "Shipment 7";
            Assert.True(new BLL.ReportEditor().Update(Admin, "SN1_TN1", report, false));
            Assert.Equal("Shipment 7", new BLL.ReportEditor().GetModel("SN1", "TN1").ReportTitle);
            // An unchanged title writes no second row.
            Assert.True(new BLL.ReportEditor().Update(Admin, "SN1_TN1", report, true));

            // There are two updates but only one EditReportTitle row, because the second update
            // keeps the same title.
            Assert.Equal(new[] { "EditMark", "EditReportTitle" }, Actions());
        }

        [Fact]
        public void AMarkListWithAnUnknownMarkChangesNothing()
        {
            Assert.True(DeviceRecordTests.SaveRecord("SN1", "TN1"));
            var marks = new BLL.MarkList().GetModelList("SN='SN1'");
            marks[0].MarkName = "changed";
            marks.Add(new Model.MarkList { MarkID = "unknown", SN = "SN1", TN = "TN1", MarkName = "x" });
            // One unknown MarkID makes the whole list fail, so the valid edit in the same list is
            // not stored either.
            Assert.False(new BLL.MarkList().UpdateList(Admin, "SN1_TN1", marks));
            Assert.Equal("door open", new BLL.MarkList().GetModel(marks[0].MarkID).MarkName);
            // An empty condition counts every log row, so the refused update wrote none at all.
            Assert.Equal(0, new BLL.OperationLog().GetRecordCount(""));
        }
    }
}
