/*
 * Exercises the main window's groups, contact grid, search and tray behaviour, and supplies the
 * helpers the other test classes call. AddGroup goes through the program's own AddNewGroup with
 * its input dialog answered, while AddContact saves straight to the database. SelectGroup and
 * SelectRows set the tree and grid selection that the main window's actions then work on. Each
 * test checks messages, grid rows, SQL counts and settings, and stops its window in finally.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EZContactBook.Properties;
using Xunit;

namespace EZContactBook.Tests
{
    public class MainWindowTests
    {
        /// <summary>Adds a group through the program's own dialog, answered with the name.</summary>
        internal static int AddGroup(frmMain main, string name, bool business = false)
        {
            TestApp.AnswerDialogs(f =>
            {
                InputBoxDialog input = f as InputBoxDialog;
                // Any other form is answered OK without changes.
                if (input != null) { input.DefaultValue = name; input.IsBusiness = business; }
                return DialogResult.OK;
            });
            return (int)TestApp.Call(main, "AddNewGroup");
        }

        /// <summary>
        /// Saves through Contact.Save without the editor or any dialog. The email goes to
        /// HomeEmail1 and defaults to empty.
        /// </summary>
        internal static Contact AddContact(int group, string first, string last, string email = "")
        {
            Contact c = new Contact { GroupID = group, FirstName = first, LastName = last, HomeEmail1 = email };
            c.Save();
            return c;
        }

        internal static DataGridView Grid(frmMain main) { return TestApp.Get<DataGridView>(main, "dataGridView1"); }

        internal static void SelectGroup(frmMain main, string name)
        {
            TreeView tree = TestApp.Get<TreeView>(main, "tvCategories");
            // A null name selects the root node. Otherwise First picks the root's first child with
            // that text and throws if none matches.
            tree.SelectedNode = name == null ? tree.Nodes[0] : tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == name);
        }

        internal static void SelectRows(frmMain main, params int[] rows)
        {
            DataGridView grid = Grid(main);
            // Clearing the selection first leaves exactly the listed row indexes selected.
            grid.ClearSelection();
            foreach (int r in rows) grid.Rows[r].Selected = true;
        }

        [Fact]
        public void AddGroupRefusesBlankAndDuplicateNames() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int id = AddGroup(main, "Friends", true);
                Assert.True(id > 0);
                Assert.Equal("Friends", TestApp.Get<TreeView>(main, "tvCategories").SelectedNode.Text);
                // The new group is the first entry of slGroups, and its object carries the
                // business flag.
                Assert.True(((Group)frmMain.slGroups.Objects(0)).IsBusiness);

                // A name that is only spaces and a name that differs only in case are both refused
                // with -1, and only the first group is stored.
                Assert.Equal(-1, AddGroup(main, "  "));
                Assert.Equal(-1, AddGroup(main, "FRIENDS"));
                Assert.Equal(new[] { "Group Name cannot be blank", "Group FRIENDS already exists - duplicates not allowed" }, TestApp.Messages);
                Assert.Equal(1, TestApp.Scalar("SELECT COUNT(*) FROM category"));
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void GroupNameIsTypedNoLongerThanTheColumnHoldsIt() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                // Both names are typed into the dialog's text box, and the message below shows
                // each cut to the 20 characters of "Colleagues from Acme", so the second is a
                // duplicate.
                foreach (string name in new[] { "Colleagues from Acme 2019", "Colleagues from Acme 2020" })
                {
                    TestApp.AnswerDialogs(f =>
                    {
                        if (f is InputBoxDialog) TestApp.Type(TestApp.Get<TextBox>(f, "edtName"), name);
                        return DialogResult.OK;
                    });
                    TestApp.Call(main, "AddNewGroup");
                }
                Assert.Equal(new[] { "Group Colleagues from Acme already exists - duplicates not allowed" }, TestApp.Messages);
                Assert.Equal(new[] { "Colleagues from Acme" }, frmMain.groups.Keys.ToArray());
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void RenameByDoubleClickAndRemoveGroupWithItsContacts() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int id = AddGroup(main, "Friends");
                AddGroup(main, "Work");
                AddContact(id, "Ann", "Lee");
                SelectGroup(main, "Friends");
                // WORK, added while Friends is selected, is refused as a duplicate of Work and
                // stores nothing.
                AddGroup(main, "WORK");
                SelectGroup(main, "Friends");
                TestApp.AnswerDialogs(f => { var i = f as InputBoxDialog; if (i != null) i.DefaultValue = "Family"; return DialogResult.OK; });
                // The handler is called with null arguments, and the rename applies to Friends,
                // the node selected just before.
                TestApp.Call(main, "tvCategories_NodeMouseDoubleClick", null, null);
                Assert.Equal(1, TestApp.Scalar("SELECT COUNT(*) FROM category WHERE category = 'Family'"));

                SelectGroup(main, "Family");
                // A search that matches nothing is active, yet the prompt still counts the group's
                // one record.
                TestApp.Get<TextBox>(main, "edtSearch").Text = "zzz";
                // Answering No keeps the group and its contact.
                TestApp.AnswerDialogs(f => DialogResult.No);
                TestApp.Call(main, "actRemoveGroup_Execute", null, EventArgs.Empty);
                Assert.Equal("There is one record in this group. Are you sure to delete group Family with all the records?", TestApp.Messages.Last());
                Assert.Equal(1, TestApp.Scalar("SELECT COUNT(*) FROM contacts"));
                TestApp.AnswerDialogs(f => DialogResult.Yes);
                TestApp.Call(main, "actRemoveGroup_Execute", null, EventArgs.Empty);
                Assert.Equal(0, TestApp.Scalar("SELECT COUNT(*) FROM contacts"));
                Assert.Equal(new[] { "Work" }, frmMain.groups.Keys.ToArray());
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void DeleteAndMoveTheSelectedContacts() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = AddGroup(main, "Friends");
                int work = AddGroup(main, "Work");
                AddContact(friends, "Ann", "Lee");
                AddContact(friends, "Bob", "Day");
                AddContact(friends, "Cy", "Fox");
                SelectGroup(main, "Friends");
                // Rows 0 and 2 are Ann and Cy, as the SQL count below confirms.
                SelectRows(main, 0, 2);
                TestApp.Call(main, "BuildMoveMenuItems");
                // Single expects exactly one move target, Work, with Friends selected and two
                // groups present.
                ToolStripItem toWork = TestApp.Get<ToolStripMenuItem>(main, "miMoveContacts").DropDownItems.Cast<ToolStripItem>().Single();
                Assert.Equal("Work", toWork.Text);
                toWork.PerformClick();
                Assert.Equal(2, TestApp.Scalar("SELECT COUNT(*) FROM contacts WHERE category_id = " + work + " AND first_name IN ('Ann', 'Cy')"));
                // The moved rows leave the Friends view, so only Bob remains there.
                Assert.Equal(1, Grid(main).RowCount);

                SelectGroup(main, "Work");
                SelectRows(main, 0, 1);
                TestApp.AnswerDialogs(f => DialogResult.Yes);
                TestApp.Call(main, "actDelete_Execute", null, EventArgs.Empty);
                Assert.Equal(new[] { "Are you sure you want to delete 2 contacts ?" }, TestApp.Messages);
                Assert.Equal(0, Grid(main).RowCount);
                Assert.Equal(1, TestApp.Scalar("SELECT COUNT(*) FROM contacts"));
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void SearchFiltersTheGridAndHighlightsTheCard() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = AddGroup(main, "Friends");
                AddContact(friends, "Ann", "Lee", "ann@example.com");
                AddContact(friends, "Bob", "O'Day", "bob@example.com");
                SelectGroup(main, null);
                TextBox search = TestApp.Get<TextBox>(main, "edtSearch");
                // The apostrophe in the search still matches O'Day regardless of letter case.
                search.Text = "o'd";
                Assert.Equal(1, Grid(main).RowCount);
                SelectRows(main, 0);
                string card = TestApp.Get<VCLClasses.TStringList>(main, "slDetailData").Text;
                // The card shows the matched text in its stored case, with the apostrophe encoded
                // as &#39; inside the highlight span.
                Assert.Contains("<span style='background-color: #FFFF00'>O&#39;D</span>ay", card);
                Assert.Contains("<a href='mailto:bob@example.com'>", card);

                search.Text = "50%";
                Assert.Equal(0, Grid(main).RowCount);
                Message msg = new Message();
                // Escape passed to ProcessCmdKey empties the search box and brings both rows back.
                TestApp.Call(main, "ProcessCmdKey", msg, Keys.Escape);
                Assert.Equal("", search.Text);
                Assert.Equal(2, Grid(main).RowCount);
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void ClosingHidesToTheTrayAndQuitSavesTheSettings() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                // Closing only hides the window, and the tray icon has an Icon set.
                main.Close();
                Assert.False(main.Visible);
                Assert.NotNull(TestApp.Get<NotifyIcon>(main, "notifyIcon1").Icon);
                ContextMenuStrip tray = TestApp.Get<ContextMenuStrip>(main, "cmNotifyIcon");
                // The tray menu is shown at a fixed point so that its Open item can be clicked.
                tray.Show(new System.Drawing.Point(600, 500));
                TestApp.Get<ToolStripMenuItem>(main, "miOpenProgram").PerformClick();
                Assert.True(main.Visible);
                // Each double click on the tray icon toggles visibility: the first hides the
                // window, the second shows it.
                TestApp.Call(main, "notifyIcon1_MouseDoubleClick", null, null);
                Assert.False(main.Visible);
                TestApp.Call(main, "notifyIcon1_MouseDoubleClick", null, null);
                Assert.True(main.Visible);

                main.Location = new System.Drawing.Point(30, 40);
                main.Size = new System.Drawing.Size(820, 610);
                // A FormClosing with ApplicationExitCall stores the window's position and size in
                // Settings.
                TestApp.Call(main, "frmMain_FormClosing", null, new FormClosingEventArgs(CloseReason.ApplicationExitCall, false));
                Assert.Equal(new[] { 30, 40, 820, 610 }, new[] { Settings.Default.form_left, Settings.Default.form_top, Settings.Default.form_width, Settings.Default.form_height });
                // After Reload the saved settings are read back, and a new frmMain opens at the
                // saved size.
                Settings.Default.Reload();
                Assert.Equal("first_name,last_name", Settings.Default.name_format);
                using (frmMain next = new frmMain())
                    Assert.Equal(new System.Drawing.Size(820, 610), next.Size);
            }
            finally { TestApp.Stop(main); }
        });
    }
}
