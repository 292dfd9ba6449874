/*
 * Checks a round trip through Outlook export and import, the number handed to Skype, the pickers
 * for phone numbers and web pages, and the address choice for Google Maps. Full saves one contact
 * with almost every home and work field filled, and several tests use it as their reference
 * record. The import test runs three times against the same exported data and reads each summary
 * from the last answered message box. The first run creates the record, the second ignores it, and
 * the third updates it through the merge editor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class OutlookSkypeMapsTests
    {
        /// <summary>
        /// Fills home and work addresses, two phones plus a cell, two web pages, multi-line notes
        /// and a known birth date, so that many fields take part in comparisons. The contact is
        /// saved so it gets an ID.
        /// </summary>
        static Contact Full(int group)
        {
            Contact c = new Contact
            {
                GroupID = group, FirstName = "Ann", LastName = "Lee", HomePhoneNo = "5551234", HomeCellNo = "5559999",
                HomeEmail1 = "ann@home.example", HomeEmail2 = "ann2@home.example", HomeWebPage = "http://ann.example",
                HomeStreetAddress1 = "1 Main St", HomeStreetAddress2 = "Apt 4", HomeCity = "Springfield", HomeStateProv = "IL",
                HomeZIPPostal = "62701", HomeCountry = "USA", WorkCompany = "Acme", WorkDepartment = "Sales", WorkTitle = "Boss",
                WorkPhoneNo = "5552222", WorkExt = "12", WorkEmail = "ann@acme.example", WorkWebPage = "http://acme.example",
                WorkStreetAddress1 = "9 Mill Rd", WorkCity = "Shelbyville", WorkCountry = "USA", Notes = "line one\nline two",
                BirthDateKnown = true, BirthDate = new DateTime(1980, 7, 4)
            };
            c.Save();
            return c;
        }

        [Fact]
        public void ExportToOutlookAndImportBackIntoAnotherGroup() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                int work = MainWindowTests.AddGroup(main, "Work");
                Contact ann = Full(friends);
                MainWindowTests.SelectGroup(main, "Friends");
                TestApp.Call(main, "actExportToOutlook_Execute", null, EventArgs.Empty);
                // Emptying the table makes the next import create a new record instead of matching
                // the one just exported.
                TestApp.Scalar("DELETE FROM contacts");

                // The import asks for a target group, and the answerer picks Work, different from
                // the exported group.
                TestApp.AnswerDialogs(f =>
                {
                    if (f is frmSelectGroup) TestApp.Get<ListBox>(f, "lbGroups").SelectedItem = "Work";
                    return DialogResult.OK;
                });
                // Cleared so that Messages.Last is the import summary and not an earlier box.
                TestApp.Messages.Clear();
                TestApp.Call(main, "actImportFromOutlook_Execute", null, EventArgs.Empty);
                Assert.Contains(" - Imported 1 new records", TestApp.Messages.Last());
                Contact back = Contact.GetByID(TestApp.Scalar("SELECT id FROM contacts"));
                Assert.Equal(work, back.GroupID);
                // The record was imported into Work, so its group is set back to Friends to take
                // that known difference out before SameAsImported compares it with the original.
                back.GroupID = friends;
                Assert.True(back.SameAsImported(ann));

                // Importing the same data again finds a matching, identical record and skips it.
                TestApp.Call(main, "actImportFromOutlook_Execute", null, EventArgs.Empty);
                Assert.Contains(" - Ignored 1 records (identical data)", TestApp.Messages.Last());

                // Changing the stored city makes the next import see a differing record, which
                // opens the merge editor.
                TestApp.Scalar("UPDATE contacts SET h_city = 'Capital City'");
                TestApp.AnswerDialogs(f =>
                {
                    // Clicking lblUpdateCurrent sets the merge editor's own result, and the
                    // answerer hands that result back instead of OK.
                    if (f is frmMergeEditor) TestApp.Call(f, "lblUpdateCurrent_Click", null, EventArgs.Empty);
                    else if (f is frmSelectGroup) TestApp.Get<ListBox>(f, "lbGroups").SelectedItem = "Work";
                    return f.DialogResult == DialogResult.None ? DialogResult.OK : f.DialogResult;
                });
                TestApp.Call(main, "actImportFromOutlook_Execute", null, EventArgs.Empty);
                Assert.Contains(" - Updated 1 records", TestApp.Messages.Last());
                // The update restores the city from the exported data.
                Assert.Equal("Springfield", Contact.GetByID(back.ID).HomeCity);
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void CallGivesSkypeTheInternationalNumber() => TestApp.Run(() =>
        {
            TestApp.AnswerDialogs(f => DialogResult.OK);
            TestApp.Messages.Clear();
            // "555-1234" has 7 digits, so the default country code 1 is put in front, giving
            // +15551234. The 10-digit number only gets a "+", giving +5551234567.
            UUtils.CallSkype("555-1234");
            UUtils.CallSkype("(555) 123-4567");
            Assert.Equal(new[] { "Calling +15551234", "Calling +5551234567" }, TestApp.Messages);
        });

        [Fact]
        public void SeveralNumbersOrPagesOpenTheirPicker() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                Full(friends);
                MainWindowTests.SelectGroup(main, null);
                // Row 0 is the only contact, Full's Ann, who has three phone numbers.
                MainWindowTests.SelectRows(main, 0);
                TestApp.AnswerDialogs(f =>
                {
                    // Index 1 of the picker's choices is the cell number, which follows the order
                    // of slPhones checked below.
                    if (f is frmSelectPhone) TestApp.Get<System.Collections.Generic.List<RadioButton>>(f, "choices")[1].Checked = true;
                    return DialogResult.OK;
                });
                TestApp.Call(main, "actCallPhone_Execute", null, EventArgs.Empty);
                // slPhones holds name=value pairs for the non-empty numbers only, in the order
                // home phone, home cell, work phone.
                Assert.Equal(new[] { "h_phone_no=5551234", "h_cell_no=5559999", "w_phone_no=5552222" }, Enumerable.Range(0, frmMain.slPhones.Count).Select(i => frmMain.slPhones[i]));
                // The chosen 7-digit cell number gets country code 1 in front.
                Assert.Equal(new[] { "Calling +15559999" }, TestApp.Messages);

                string[] pages = null;
                TestApp.AnswerDialogs(f =>
                {
                    // Each choice's text and Tag are captured, and the picker is then cancelled,
                    // so no page is opened.
                    if (f is frmSelectHyperlink) pages = TestApp.Get<System.Collections.Generic.List<RadioButton>>(f, "choices").Select(c => c.Text + " opens " + c.Tag).ToArray();
                    return DialogResult.Cancel;
                });
                TestApp.Call(main, "actOpenURL_Execute", null, EventArgs.Empty);
                // The label shows a Personal or Business prefix, while the Tag holds the bare
                // address that would be opened.
                Assert.Equal(new[] { "Personal: http://ann.example opens http://ann.example", "Business: http://acme.example opens http://acme.example" }, pages);
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void MapsAsksWhichAddressOrSaysThereIsNone() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                Full(friends);
                // Bob is added with no address at all.
                MainWindowTests.AddContact(friends, "Bob", "Day");
                MainWindowTests.SelectGroup(main, null);
                string picker = null;
                TestApp.AnswerDialogs(f =>
                {
                    if (f is frmSelectAddress) picker = f.Text;
                    return DialogResult.Cancel;
                });
                // Ann has both a home and a work address, so the address picker opens. It is
                // cancelled after its title is read.
                MainWindowTests.SelectRows(main, 0);
                TestApp.Call(main, "actGoogleMaps_Execute", null, EventArgs.Empty);
                Assert.Equal("Which address to show in the Map?", picker);
                MainWindowTests.SelectRows(main, 1);
                TestApp.Call(main, "actGoogleMaps_Execute", null, EventArgs.Empty);
                // For Bob no picker opens, and the only answered message box is the one saying the
                // address is insufficient.
                Assert.Equal(new[] { "Insufficient Address - can not show location in Google Maps" }, TestApp.Messages);
            }
            finally { TestApp.Stop(main); }
        });
    }
}
