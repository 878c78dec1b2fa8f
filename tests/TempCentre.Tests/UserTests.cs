/*
 * Tests of user administration run the business-layer classes against the fresh database file that
 * each test gets from its base class. Each test makes changes with Admin as the acting user, reads
 * the stored models back and checks the operation log through Actions. Log entries build up within
 * a test, so each Actions check counts everything logged under that action name so far.
 */
using System.Linq;
using TempSenCommon;
using Xunit;

namespace TempCentre.Tests
{
    /// <summary>
    /// Users, rights, profiles and meanings as the administration screens change them.
    /// </summary>
    public class UserTests : TestDatabase
    {
        /// <summary>
        /// Acting user for every change; it is never stored, which is why GetAll later returns only
        /// one user.
        /// </summary>
        private static readonly Model.UserInfo Admin = new Model.UserInfo { Userid = "admin-id", Account = "admin", FullName = "Admin" };

        private static string[] Actions(string action)
        {
            // Sorting the details makes the checks independent of the order in which rows come
            // back.
            return new BLL.OperationLog().GetModelList(string.Format("Action='{0}'", action)).Select(l => l.Detail).OrderBy(d => d).ToArray();
        }

        [Fact]
        public void UserIsAddedEditedLockedAndUnlocked()
        {
            var bll = new BLL.UserInfo();
            Assert.Null(bll.GetModelByAccount("bob"));
            // Role 1 is logged as "User" and 0 as "Admin"; Add also creates the profile, column
            // configuration and rights rows checked below.
            Assert.True(bll.Add("bob", "Bob Smith", Utils.UserMd5("secret1"), "QA", 1, "F", Admin));
            var bob = bll.GetModelByAccount("bob");
            Assert.Equal("Bob Smith", bob.FullName);
            Assert.Equal(Utils.UserMd5("secret1"), bob.Pwd);
            Assert.Equal(1, bob.Locked);
            Assert.True(bll.Exists(bob.Userid));
            Assert.Equal("F", new BLL.UserProfile().GetProfileByUserName(bob.Userid).TempUnit);
            Assert.Equal("0,1,2,3,4,5,6", new BLL.ColumnConfiguration().GetModel(bob.Userid).ColumnName);
            Assert.NotNull(new BLL.UserRight().GetModel(bob.Userid));
            Assert.Equal(new[] { "bob: User, “Bob Smith”" }, Actions("AddUser"));

            // An empty password keeps the old one.
            Assert.True(bll.Edit(bob.Userid, "Robert Smith", string.Empty, "QA", 0, Admin));
            bob = bll.GetModelByAccount("bob");
            Assert.Equal("Robert Smith", bob.FullName);
            Assert.Equal(0, bob.RoleId);
            Assert.Equal(Utils.UserMd5("secret1"), bob.Pwd);
            // The empty password left Pwd unchanged, so no ChangePassword entry is written.
            Assert.Empty(Actions("ChangePassword"));
            Assert.Equal(new[] { "bob: old “User”, new “Admin”" }, Actions("ChangeGroup"));
            // Only the changed full name is listed; the unchanged "QA" value does not appear.
            Assert.Equal(new[] { "bob: FullName “Robert Smith”" }, Actions("EditUser"));

            Assert.True(bll.Edit(bob.Userid, "Robert Smith", Utils.UserMd5("secret2"), "Lead", 0, Admin));
            Assert.Equal(Utils.UserMd5("secret2"), bll.GetModelByAccount("bob").Pwd);
            Assert.Equal(new[] { "bob" }, Actions("ChangePassword"));

            // Locked goes 1 to 0 here and is logged as LockUser, so 1 is the unlocked state Add
            // created.
            Assert.True(bll.LockUser(bob.Userid, 0, Admin));
            Assert.Equal(0, bll.GetModelByAccount("bob").Locked);
            Assert.Equal(new[] { "bob" }, Actions("LockUser"));
            Assert.True(bll.LockUser(bob.Userid, 1, Admin));
            Assert.Equal(1, bll.GetModelByAccount("bob").Locked);
            Assert.Equal(new[] { "bob" }, Actions("UnlockUser"));
            Assert.Single(bll.GetAll());
        }

        [Fact]
        public void MeaningIsAssignedToAUserAndRemoved()
        {
            var users = new BLL.UserInfo();
            Assert.True(users.Add("erin", "Erin", Utils.UserMd5("secret1"), "QA", 1, "C", Admin));
            var erin = users.GetModelByAccount("erin");
            var meaning = new Model.Meanings { MeaningsID = "m1", Desc = "Approved" };
            Assert.True(new BLL.Meanings().Add(meaning, Admin));

            var bll = new BLL.UserMeanRelation();
            Assert.True(bll.Add(Admin, erin, meaning));
            Assert.Equal("m1", bll.GetListByUserId(erin.Userid).Single().MeaningId);
            Assert.Equal("Approved", new BLL.Meanings().GetListByUserId(erin.Userid).Single().Desc);
            Assert.True(bll.Delete(Admin, erin, meaning));
            Assert.Empty(bll.GetListByUserId(erin.Userid));
            // Both details start with a space; sorting puts "Added" before "Removed".
            Assert.Equal(new[] { " erin: Added “Approved”", " erin: Removed “Approved”" }, Actions("AssignMeaning"));
        }
    }
}
