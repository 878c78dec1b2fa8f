/*
 * Each test starts with GlobalCommon cleared and the admin user signed in, makes the BLL or
 * view-model calls the screens make, and checks what the database, a written XLS file or a copied
 * version file holds afterwards. GlobalCommon, Updater.VersionFilePath and
 * UpdateServerClient.FilePath are static and so shared with other test classes. Dispose puts each
 * back to its starting value and deletes every path TempFile handed out, so one test's user,
 * edition or files are not seen by the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using TempCentre.AutoUpdate;
using TempCentre.DeviceManage;
using TempCentre.DeviceManage.Models;
using TempCentre.DeviceManage.ViewModels;
using TempCentre.UpdateServer;
using TempSenCommon;
using Xunit;

namespace TempCentre.Tests
{
    using GlobalCommon = TempCentre.DeviceManage.GlobalCommon;

    /// <summary>
    /// The administration, audit-trail and update screens (TempCentre.DeviceManage): through their view models where those touch
    /// no WPF type, else through the BLL calls the view models make, made as they make them.
    /// </summary>
    public class AdministrationScreensTests : TestDatabase, IDisposable
    {
        /// <summary>
        /// The constructor signs this user in, so every row a test writes before switching users
        /// names "admin" as the acting account; the export test finds that name on the "Add user"
        /// row.
        /// </summary>
        private static readonly Model.UserInfo Admin = new Model.UserInfo { Userid = "admin-id", Account = "admin", FullName = "Admin", RoleId = 0, Locked = 1 };

        /// <summary>
        /// Every path TempFile has handed out in this test, deleted in Dispose.
        /// </summary>
        private readonly List<string> files = new List<string>();

        public AdministrationScreensTests()
        {
            ResetGlobals();
            GlobalCommon.User = Admin;
        }

        /// <summary>
        /// The class lists IDisposable again, so the interface call xUnit makes maps to this method
        /// rather than the base one; it restores the statics and deletes the files first, then lets
        /// the base class dispose last.
        /// </summary>
        public new void Dispose()
        {
            ResetGlobals();
            // Undoes VersionFile's redirect of the updater to a temp copy.
            Updater.VersionFilePath = null;
            UpdateServerClient.FilePath = Path.Combine(AppContext.BaseDirectory, "update-server.xml");
            foreach (string file in files) File.Delete(file);
            base.Dispose();
        }

        /// <summary>
        /// Empty user, no policy or profile and the S edition, so a Pro edition or signed-in user
        /// set by one test does not carry into the next.
        /// </summary>
        private static void ResetGlobals()
        {
            GlobalCommon.User = new Model.UserInfo();
            GlobalCommon.Policy = null;
            GlobalCommon.GlobalProfile = null;
            GlobalCommon.Versions = SoftwareVersions.S;
        }

        private string TempFile(string extension)
        {
            // A 32-hex-digit GUID name keeps files of tests running side by side apart; only the
            // path is made here, not the file.
            string file = Path.Combine(Path.GetTempPath(), "TempCentreTests", Guid.NewGuid().ToString("N") + extension);
            files.Add(file);
            return file;
        }

        private static string[] Details(string action)
        {
            // Rows are matched by Action through a where-clause string and their details sorted,
            // so a comparison does not depend on insert order.
            return new BLL.OperationLog().GetModelList(string.Format("Action='{0}'", action)).Select(l => l.Detail).OrderBy(d => d).ToArray();
        }

        [Fact]
        public void SavedRightsAreWhatGetUserRightReadsBack()
        {
            // Adding the user writes an audit row under the signed-in admin.
            Assert.True(new BLL.UserInfo().Add("carol", "Carol", Utils.UserMd5("secret1"), "QA", 1, "C", GlobalCommon.User));
            Model.UserInfo _URSelectedUser = new BLL.UserInfo().GetModelByAccount("carol");

            // AdministrationViewModel: URSelectionChanged reads the chosen user's rights, the DoubleSelector
            // moves "Sign records" (1) and "View audit trail" (5) to the granted side, SaveAllCommand saves them.
            Model.UserRight userRight = new BLL.UserRight().GetModel(_URSelectedUser.Userid);
            // IDs 1 and 5 joined give Right "1,5"; the update is expected to write one
            // ChangeRights row per right added, and none for rights already held.
            List<ComboBoxSource> SelectedRights = new List<ComboBoxSource>() { new ComboBoxSource() { ID = 1 }, new ComboBoxSource() { ID = 5 } };
            userRight.Right = string.Join(",", SelectedRights.Select(q => q.ID).ToArray());
            userRight.UserName = _URSelectedUser.Userid;
            Assert.True(new BLL.UserRight().Update(userRight, GlobalCommon.User.Account, _URSelectedUser.Account));
            Assert.Equal(new[] { "carol: Added “Sign records”", "carol: Added “View audit trail”" }, Details("ChangeRights"));

            // With carol as the current user, the rights read back are exactly the two saved: 1
            // and 5 are granted, 0 and 3 are not.
            GlobalCommon.Versions = SoftwareVersions.Pro;
            GlobalCommon.User = _URSelectedUser;
            Assert.True(GlobalCommon.GetUserRight("1"));
            Assert.True(GlobalCommon.GetUserRight("5"));
            Assert.False(GlobalCommon.GetUserRight("0"));
            Assert.False(GlobalCommon.GetUserRight("3"));
        }

        [Fact]
        public void TheAuditTrailIsSearchedByUserActionAndDatesAndPaged()
        {
            var users = new BLL.UserInfo();
            Assert.True(users.Add("alice", "Alice", Utils.UserMd5("secret1"), "QA", 1, "C", GlobalCommon.User));
            Assert.True(users.Add("bob", "Bob", Utils.UserMd5("secret1"), "QA", 1, "C", GlobalCommon.User));
            var log = new BLL.OperationLog();
            // Three logons by alice fall in the search; bob's logon and alice's save-record row
            // differ in user or action.
            for (int i = 0; i < 3; i++) log.InsertLogonLog("alice", true);
            log.InsertLogonLog("bob", true);
            log.InsertSaveRecordLog("alice", "SN1_TN1");
            // This fourth alice logon is dated ten days back, outside the seven-day window, so the
            // match count stays 3.
            Assert.True(log.Add(new Model.OperationLog { OperationLogID = "old", Action = "Logon", UserName = "alice", Detail = "Successful", FullName = "", LogType = 0, OperateTime = DateTime.Now.AddDays(-10) }));

            var vm = new AuditTrialViewModels();
            vm.SelectedUserSource = vm.UserSource.Single(u => u.ID == "alice");
            vm.SelectedActionSource = vm.ActionSource.Single(a => a.ID == "Logon");
            vm.StartDate = DateTime.Today.AddDays(-7);
            vm.EndDate = DateTime.Today;
            vm.PageSize = 2;
            vm.PageIndex = 1;
            vm.SearchCommand.Execute(null);
            Assert.Equal(3, vm.RecordCount);
            Assert.Equal(2, vm.OperationLogs.Count());
            // The stored action "Logon" is shown as "Log on".
            Assert.All(vm.OperationLogs, l => Assert.Equal(("alice", "Log on"), (l.UserName, l.Action)));

            // With 3 matches and 2 per page, page 2 holds the one left over; the count is
            // unchanged by paging.
            vm.PageIndex = 2;
            vm.PageingCommand.Execute(null);
            Assert.Single(vm.OperationLogs);
            Assert.Equal(3, vm.RecordCount);
        }

        [Fact]
        public void TheAuditTrailIsExportedToAnXlsWorkbook()
        {
            var users = new BLL.UserInfo();
            Assert.True(users.Add("alice", "Alice", Utils.UserMd5("secret1"), "QA", 0, "C", GlobalCommon.User));
            GlobalCommon.User = users.GetModelByAccount("alice");
            var profile = new BLL.UserProfile().GetProfileByUserName(GlobalCommon.User.Userid);
            // The export writes its Date/Time column in the current user's format, checked below
            // against this pattern.
            profile.DateTimeFormator = "dd/MM/yyyy HH:mm";
            Assert.True(new BLL.UserProfile().Update(profile));
            new BLL.OperationLog().InsertSaveRecordLog("alice", "SN1_TN1");

            // AuditTrialViewModels.ExportCommand runs a SaveFileDialog (WinForms), so its search is made here with the
            // request it builds on the screen as it opens: every log (PageSize 0) from a month back to the end of
            // today, both log type boxes ticked (LogTypeList 0 and 1), no action, user or search text.
            var response = new BLL.OperationLog().Search(new Model.SearchPagedListRequest
            {
                PageSize = 0, StartDate = DateTime.Today.AddMonths(-1), EndDate = DateTime.Today.AddDays(1), LogTypeList = new List<int> { 0, 1 },
            });
            Assert.True(response.IsSuccess(), response.ErrorMessage);
            string file = TempFile(".xls");
            new AuditTrialViewModels().ExportToXls(response.PagedList.ToList(), file);

            ISheet sheet;
            using (FileStream stream = File.OpenRead(file)) sheet = new HSSFWorkbook(stream).GetSheetAt(0);
            Assert.Equal(new[] { "Type", "Action", "User", "Detail", "Date/Time" }, sheet.GetRow(0).Cells.Select(c => c.StringCellValue).ToArray());
            var rows = Enumerable.Range(1, sheet.LastRowNum).Select(i => sheet.GetRow(i).Cells.Select(c => c.StringCellValue).ToArray()).ToList();
            // Two rows: alice's save and the "Add user" row written by admin when alice was added.
            Assert.Equal(2, rows.Count);
            string[] saved = rows.Single(r => r[1] == "Save record");
            Assert.Equal("Analysis Audit Trail", saved[0]);
            Assert.Equal(new[] { "alice", "SN1_TN1" }, saved.Skip(2).Take(2).ToArray());
            Assert.True(DateTime.TryParseExact(saved[4], "dd/MM/yyyy HH:mm", null, System.Globalization.DateTimeStyles.None, out _));
            Assert.Contains(rows, r => r[1] == "Add user" && r[2] == "admin");
        }

        private string VersionFile()
        {
            string file = TempFile(".xml");
            // The updater is pointed at a temp copy of CurrentVersion.xml, so flipping flags
            // leaves the copy beside the tests as it was.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "CurrentVersion.xml"), file);
            Updater.VersionFilePath = file;
            return file;
        }

        [Fact]
        public void TheAutoUpdateFlagIsFlippedAndReadBack()
        {
            string file = VersionFile();
            // About.BtnCheckUpdate_Click.
            var info = Updater.GetCentreInfo();
            Assert.True(info.IsAutoUpdater);
            // The flag starts true, so this writes false.
            Updater.UpdateStat(!info.IsAutoUpdater);

            Assert.False(Updater.GetCentreInfo().IsAutoUpdater);
            Assert.Equal(info.CurrentVersion, Updater.GetCentreInfo().CurrentVersion);
            // The report code's flag, read from the same file, is kept.
            Assert.False(Convert.ToBoolean(XDocument.Load(file).Element("TempCentreInfo").Element("IsMutipleTabular").Value));
        }

        [Fact]
        public void AnUpdateIsOfferedOnlyWhenTheServerNamesANewerVersion()
        {
            VersionFile();
            // The copied version file names 2.1.1 as the current version.
            Assert.Equal(new Version(2, 1, 1), Updater.GetCentreInfo().CurrentVersion);
            UpdateServerClient.FilePath = TempFile(".xml");
            Func<string, UpdateVersionInfo> check = newest =>
            {
                // Each check writes a server answer naming the given version, then runs the
                // start-up check, whose callback records what is offered and declines it; the
                // returned flag and the callback must agree.
                new XDocument(new XElement("UpdateServer", new XElement("NewestVersion", newest), new XElement("DownloadUrl", "https://example.com/setup.exe"))).Save(UpdateServerClient.FilePath);
                UpdateVersionInfo offered = null;
                // MainWindowViewModel at start: the user declines.
                bool newer = Updater.CheckUpdateStatus(false, v => { offered = v; return false; });
                Assert.Equal(newer, offered != null);
                return offered;
            };

            // 2.2.0 is newer than 2.1.1 and is offered; a server naming 2.1.1 itself offers
            // nothing.
            UpdateVersionInfo update = check("2.2.0");
            Assert.Equal(new Version(2, 2, 0), update.NewVersion);
            Assert.Equal(new Version(2, 1, 1), update.CurrentVersion);
            Assert.Null(check("2.1.1"));
        }
    }
}
