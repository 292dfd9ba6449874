/*
 * Drives the contact editor end to end, both as a dialog the main window opens and as a form the
 * tests create themselves. Each test starts the main window with TestApp.Start and stops it in
 * finally, so a failed assertion still closes it down. AnswerEditor fills the editor's text boxes,
 * chosen by field name, and saves before the main window's action returns. Tests that build
 * frmEditContact directly must call Initialize before touching its controls. Results are checked
 * in the grid and by reloading contacts through Contact.GetByID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class EditContactTests
    {
        /// <summary>Answers the contact editor by filling the given fields and saving, or by
        /// cancelling when fill is null.</summary>
        static void AnswerEditor(Action<frmEditContact, Dictionary<string, TextBox>> fill)
        {
            // The handler sees every form shown while the action runs, and any form that is not
            // the editor is confirmed with OK.
            TestApp.AnswerDialogs(f =>
            {
                frmEditContact editor = f as frmEditContact;
                if (editor == null) return DialogResult.OK;
                // A null fill closes the editor with Cancel before any field is touched, which the
                // cancel step relies on to show that nothing was stored.
                if (fill == null) return DialogResult.Cancel;
                fill(editor, TestApp.Get<Dictionary<string, TextBox>>(editor, "edits"));
                // The editor's own SaveContact stores the filled fields before the dialog is
                // reported as OK.
                editor.SaveContact();
                return DialogResult.OK;
            });
        }

        [Fact]
        public void NewEditAndCancelThroughTheEditor() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                int work = MainWindowTests.AddGroup(main, "Work");
                // Friends is selected so the new contact goes into that group, and the later move
                // to Work then shows up as a change of the selected tree node.
                MainWindowTests.SelectGroup(main, "Friends");
                AnswerEditor((e, f) => { f["FirstName"].Text = "Ann"; f["LastName"].Text = "Lee"; f["HomePhoneNo"].Text = "555-1234"; });
                // The action runs as a menu click would, with a null sender. AnswerEditor has to
                // be set before this call because the editor opens inside it.
                TestApp.Call(main, "actNew_Execute", null, EventArgs.Empty);
                DataGridView grid = MainWindowTests.Grid(main);
                Assert.Equal("Ann Lee", grid.SelectedRows[0].Cells["fullname"].Value);
                Assert.Equal("555-1234", grid.SelectedRows[0].Cells["h_phone_no"].Value);

                AnswerEditor((e, f) =>
                {
                    f["HomeCity"].Text = "Springfield";
                    // The group combo is set by the position of Work in slGroups, so the two are
                    // expected to list groups in the same order.
                    TestApp.Get<ComboBox>(e, "cbGroup").SelectedIndex = frmMain.slGroups.IndexOf("Work");
                    TestApp.Get<CheckBox>(e, "cbBirthDateKnown").Checked = true;
                    TestApp.Get<DateTimePicker>(e, "dtBirthDate").Value = new DateTime(1980, 7, 4);
                });
                TestApp.Call(main, "EditContact");
                Contact ann = Contact.GetByID((int)grid.SelectedRows[0].Cells["id"].Value);
                // Comparing arrays checks the city, the group id returned for Work, the birth date
                // and its known flag in one assertion.
                Assert.Equal(new object[] { "Springfield", work, new DateTime(1980, 7, 4), true }, new object[] { ann.HomeCity, ann.GroupID, ann.BirthDate, ann.BirthDateKnown });
                // Saving the contact into another group moves the tree selection to that group's
                // node.
                Assert.Equal("Work", TestApp.Get<TreeView>(main, "tvCategories").SelectedNode.Text);

                AnswerEditor(null);
                TestApp.Call(main, "EditContact");
                // SameAs compares the copy loaded before the cancel with a fresh load from the
                // database.
                Assert.True(ann.SameAs(Contact.GetByID(ann.ID)));

                // A second contact of the same name is selected by its own id once saved.
                AnswerEditor((e, f) => { f["FirstName"].Text = "Ann"; f["LastName"].Text = "Lee"; f["HomePhoneNo"].Text = "555-9999"; });
                TestApp.Call(main, "actNew_Execute", null, EventArgs.Empty);
                // The phone number tells the two Ann Lee rows apart, since their name cells are
                // equal.
                Assert.Equal("555-9999", grid.SelectedRows[0].Cells["h_phone_no"].Value);
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void FieldsFitTheirPageAndEnterInNotesStartsANewLine() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                using (frmEditContact editor = new frmEditContact())
                {
                    editor.Initialize(EditorMode.New, -1, friends);
                    // Show followed by DoEvents lets the form lay out before the control bounds
                    // are read.
                    editor.Show();
                    Application.DoEvents();
                    // Each control on the first container of every tab page has to end inside the
                    // page's client width, and a failure reports the page name and the control's
                    // bounds.
                    foreach (TabPage page in TestApp.Get<TabControl>(editor, "tabs").TabPages)
                        foreach (Control c in page.Controls[0].Controls)
                            Assert.True(c.Right <= page.ClientSize.Width, page.Text + ": " + c.Bounds);
                    TestApp.Get<Dictionary<string, TextBox>>(editor, "edits")["FirstName"].Text = "Ann";
                    TextBox notes = TestApp.Get<TextBox>(editor, "edtNotes");
                    // The \r stands for Enter pressed between the two lines of notes.
                    TestApp.Type(notes, "met in Rome\rlikes jazz");
                    // Typing alone stores nothing, and ContactSaved stays false until SaveContact
                    // runs.
                    Assert.False(editor.ContactSaved);
                    editor.SaveContact();
                    // Removing \r before splitting on \n lets the check pass whether the line
                    // break is stored as CRLF or LF.
                    Assert.Equal(new[] { "met in Rome", "likes jazz" }, Contact.GetByID(editor.currContact.ID).Notes.Replace("\r", "").Split('\n'));
                }
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void EnvelopeSenderClearsTheFlagOfEveryOtherContact() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                Contact ann = MainWindowTests.AddContact(friends, "Ann", "Lee");
                Contact bob = MainWindowTests.AddContact(friends, "Bob", "Day");
                // Ann is saved first as the home sender and Bob after her as the business sender.
                // Bob's save has to clear Ann's flag.
                foreach (var change in new[] { Tuple.Create(ann, false), Tuple.Create(bob, true) })
                    using (frmEditContact editor = new frmEditContact())
                    {
                        editor.Initialize(EditorMode.Edit, change.Item1.ID, friends);
                        TestApp.Get<CheckBox>(editor, "cbEnvelopeSender").Checked = true;
                        TestApp.Get<RadioButton>(editor, "rbSenderBusiness").Checked = change.Item2;
                        editor.SaveContact();
                    }
                Assert.Equal("", Contact.GetByID(ann.ID).EnvelopeSender);
                Assert.Equal("Business", Contact.GetByID(bob.ID).EnvelopeSender);
            }
            finally { TestApp.Stop(main); }
        });
    }
}
