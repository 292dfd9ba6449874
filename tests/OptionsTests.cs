/*
 * Checks the options dialogs through the main window: phone auto-formatting and the local country
 * code, the autostart entry in the registry, and the column setup dialog. Each test first installs
 * a dialog answerer and then invokes the private menu handler by reflection. The answerer decides
 * what the modal dialog does, and the test then checks Settings.Default, the stored contacts or
 * the grid. TestApp.Start resets the settings, so each test begins from the default values.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EZContactBook.Properties;
using Microsoft.Win32;
using Xunit;

namespace EZContactBook.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void TurningFormattingOnStripsStoredNumbersAndCancelKeepsNothing() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                new Contact { GroupID = friends, FirstName = "Ann", LastName = "Lee", HomePhoneNo = "555-1234", WorkPhoneNo = "(555) 123-4567", HomeCellNo = "5551111" }.Save();
                // Any dialog other than the options form gets OK. The options form has formatting
                // and country code "44" set, but is then cancelled, so the asserts below show that
                // a cancelled dialog saves nothing.
                TestApp.AnswerDialogs(f =>
                {
                    if (!(f is frmOptions)) return DialogResult.OK;
                    TestApp.Get<CheckBox>(f, "cbAutoFormat").Checked = true;
                    TestApp.Get<TextBox>(f, "edtCountryCode").Text = "44";
                    return DialogResult.Cancel;
                });
                TestApp.Call(main, "miOtherOptions_Click", null, EventArgs.Empty);
                Assert.False(Settings.Default.phone_auto_formatting);
                Assert.Equal("1", Settings.Default.local_country_code);

                // This time the options form is accepted with formatting on, and OK also answers
                // the message box that reports the stripped numbers.
                TestApp.AnswerDialogs(f =>
                {
                    if (f is frmOptions) TestApp.Get<CheckBox>(f, "cbAutoFormat").Checked = true;
                    return DialogResult.OK;
                });
                TestApp.Call(main, "miOtherOptions_Click", null, EventArgs.Empty);
                Assert.True(Settings.Default.phone_auto_formatting);
                // Only two numbers carried formatting, "555-1234" and "(555) 123-4567". The cell
                // number "5551111" is already digits only and is not counted.
                Assert.Equal(new[] { "Formatting has been removed in 2 phone numbers." }, TestApp.Messages);
                Contact ann = Contact.GetByID(TestApp.Scalar("SELECT id FROM contacts"));
                // After stripping, the stored numbers keep only their digits.
                Assert.Equal(new[] { "5551234", "5551234567" }, new[] { ann.HomePhoneNo, ann.WorkPhoneNo });
                // A 7-digit number is formatted for display as "555-1234", and an already
                // formatted 10-digit number comes back unchanged.
                Assert.Equal("555-1234", UUtils.FormatPhoneNo(ann.HomePhoneNo));
                Assert.Equal("(555) 123-4567", UUtils.FormatPhoneNo("(555) 123-4567"));
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void AutostartEntryIsWrittenAndRemoved() => TestApp.Run(() =>
        {
            // This is the per-user Run key, read under HKEY_CURRENT_USER.
            string run = @"Software\Microsoft\Windows\CurrentVersion\Run";
            // The first pass writes the entry and the second removes it, so the removal is checked
            // against an entry that really existed.
            foreach (bool on in new[] { true, false })
            {
                TestApp.AnswerDialogs(f => DialogResult.OK);
                using (frmOptions options = new frmOptions())
                {
                    TestApp.Get<CheckBox>(options, "cbAutoStart").Checked = on;
                    options.ShowDialog();
                }
                // When autostart is on, the value named "E-Z Contact Book" holds the executable
                // path. When it is off, the value is absent, so GetValue returns null.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(run))
                    Assert.Equal(on ? Application.ExecutablePath : null, key.GetValue("E-Z Contact Book"));
            }
        });

        [Fact]
        public void ColumnSetupHidesMovesAndRenamesAndTheGridApplies() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                MainWindowTests.AddContact(friends, "Ann", "Lee");
                MainWindowTests.SelectGroup(main, null);
                // The column setup dialog hides Cell, moves Phone No up one place through its
                // private Move, and switches names to last-first before it is accepted.
                TestApp.AnswerDialogs(f =>
                {
                    if (!(f is frmColumnSetup)) return DialogResult.OK;
                    CheckedListBox columns = TestApp.Get<CheckedListBox>(f, "lbColumns");
                    columns.SetItemChecked(columns.Items.IndexOf("Cell"), false);
                    columns.SelectedIndex = columns.Items.IndexOf("Phone No");
                    TestApp.Call(f, "Move", -1);
                    TestApp.Get<RadioButton>(f, "rbLastFirst").Checked = true;
                    return DialogResult.OK;
                });
                TestApp.Call(main, "miSetColumns_Click", null, EventArgs.Empty);
                DataGridView grid = MainWindowTests.Grid(main);
                Assert.False(grid.Columns["h_cell_no"].Visible);
                Assert.True(grid.Columns["h_phone_no"].Visible);
                // In the first three stored entries the one starting "01" now comes before "00"
                // after the move. The "02" entry carries False, which matches the hidden cell
                // column.
                Assert.Equal(new[] { "01,100,True,0", "00,100,True,1", "02,100,False,2" }, Settings.Default.grid_columns.Cast<string>().Take(3));
                // Because the last-first option was chosen, the full name column reads "Lee, Ann".
                Assert.Equal("Lee, Ann", grid.Rows[0].Cells["fullname"].Value);
            }
            finally { TestApp.Stop(main); }
        });
    }
}
