/*
 * Checks that a first start against an empty user folder copies the template database and builds
 * the group tree, and that the schema update adds the is_business column to a template copy.
 */
using System.IO;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace EZContactBook.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartCopiesTheTemplateAndLoadsTheGroups() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                // The template database is copied into an "E-Z Contact Book" folder inside the
                // test's user folder.
                Assert.True(File.Exists(Path.Combine(TestApp.UserFolder, "E-Z Contact Book", "CONTACTS.FDB")));
                TreeView tree = TestApp.Get<TreeView>(main, "tvCategories");
                Assert.Equal("All Contacts", tree.Nodes[0].Text);
                // With no groups yet, the root node's tooltip tells the user to create one.
                Assert.Equal("To add contacts, create at least one new group", tree.Nodes[0].ToolTipText);

                // The group is inserted directly with SQL, bypassing the UI, so the group list and
                // the tree are reloaded by hand below.
                int friends = TestApp.Scalar("INSERT INTO category (category, is_business) VALUES ('Friends', FALSE) RETURNING id");
                MainWindowTests.AddContact(friends, "Ann", "Lee");
                frmMain.GetGroupList();
                Assert.Equal(1, frmMain.slGroups.Count);
                Assert.Equal("Friends", ((Group)frmMain.slGroups.Objects(0)).Name);
                TestApp.Call(main, "BuildTreeView", "");
                MainWindowTests.SelectGroup(main, null);
                Assert.Equal("Ann Lee", MainWindowTests.Grid(main).Rows[0].Cells["fullname"].Value);
                // The whole start and reload opened no message box.
                Assert.Empty(TestApp.Messages);
            }
            finally
            {
                TestApp.Stop(main);
            }
        });

        [Fact]
        public void UpdateSchemaIfNeededAddsIsBusiness() => TestApp.Run(() =>
        {
            // The upgrade runs on a temporary copy so that the template next to the executable
            // stays unchanged for other tests.
            string file = Path.GetTempFileName();
            File.Copy(Path.Combine(Application.StartupPath, "CONTACTS.FDB"), file, true);
            using (frmMain main = new frmMain())
            using (var conn = (FbConnection)TestApp.Call(main, "GetDatabaseConnection", file))
            {
                conn.Open();
                var cmd = new FbCommand("", conn);
                // The template lacks the column before UpdateSchemaIfNeeded runs and has it
                // afterwards.
                Assert.False((bool)TestApp.Call(main, "IsBusinessColumnExist", cmd));
                TestApp.Call(main, "UpdateSchemaIfNeeded", cmd);
                Assert.True((bool)TestApp.Call(main, "IsBusinessColumnExist", cmd));
            }
        });
    }
}
