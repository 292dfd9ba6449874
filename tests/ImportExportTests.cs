/*
 * Checks the main window's import and export paths. Four round trips write the Friends group in
 * one format and read it back with the matching importer. Other tests feed small hand-written CSV
 * and vCard files to the importers. Dialogs are answered by TestApp.AnswerDialogs handlers set
 * before each call. Outcomes are read through IsContactFoundByName, TestApp.Scalar queries and the
 * texts collected in TestApp.Messages, and every started window is stopped in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class ImportExportTests
    {
        /// <summary>
        /// Saves three contacts into the given group before returning them. Between them they fill
        /// home and work phones, first and second emails, web pages, addresses, a birth date and
        /// notes, so each format has to carry a different mix of columns.
        /// </summary>
        static Contact[] Three(int group)
        {
            var list = new[]
            {
                new Contact { GroupID = group, FirstName = "Ann", LastName = "Lee", HomePhoneNo = "5551234", HomeEmail1 = "ann@home.example", HomeStreetAddress1 = "1 Main St", HomeCity = "Springfield", HomeStateProv = "IL", HomeZIPPostal = "62701", HomeCountry = "USA", BirthDateKnown = true, BirthDate = new DateTime(1980, 7, 4), Notes = "likes tea" },
                new Contact { GroupID = group, FirstName = "Bob", LastName = "Day", WorkCompany = "Acme", WorkTitle = "Boss", WorkPhoneNo = "5553333", WorkExt = "45", HomeEmail1 = "bob@home.example", HomeEmail2 = "bob2@home.example", WorkEmail = "bob@acme.example", WorkWebPage = "http://acme.example", WorkCity = "Shelbyville" },
                new Contact { GroupID = group, FirstName = "Cy", LastName = "Fox", HomeCellNo = "5559999", HomeEmail1 = "cy@home.example", HomeEmail2 = "cy@second.example", HomeWebPage = "http://cy.example" },
            };
            foreach (Contact c in list) c.Save();
            return list;
        }

        /// <summary>Exports the Friends group with the given handler into a temporary folder,
        /// empties the contacts, imports the file twice with the given importer, and checks the
        /// contacts came back the same and the second import ignored them.</summary>
        static void RoundTrip(string export, Action<frmMain, string> import)
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                Contact[] three = Three(friends);
                // Selecting the root and then Friends again makes Friends newly selected after its
                // contacts were saved.
                MainWindowTests.SelectGroup(main, null);
                MainWindowTests.SelectGroup(main, "Friends");
                // DialogForm is accepted with OK and every other prompt with Yes.
                TestApp.AnswerDialogs(f => f is DialogForm ? DialogResult.OK : DialogResult.Yes);
                // The save dialog starts in the test user folder, and its FileName after the
                // export is the file that was written.
                TestApp.Get<SaveFileDialog>(main, "saveFileDialog1").InitialDirectory = TestApp.UserFolder;
                TestApp.Call(main, export, null, EventArgs.Empty);
                string file = TestApp.Get<SaveFileDialog>(main, "saveFileDialog1").FileName;
                // Emptying the contacts table directly forces the import to recreate every
                // contact. Clearing the messages leaves only import messages for the failure text.
                TestApp.Scalar("DELETE FROM contacts");
                TestApp.Messages.Clear();
                import(main, file);
                foreach (Contact c in three)
                {
                    Contact back = (Contact)TestApp.Call(main, "IsContactFoundByName", c.FirstName, c.LastName);
                    // On a miss, the collected messages are joined with | into the assertion's
                    // failure text.
                    Assert.True(back != null, string.Join("|", TestApp.Messages));
                    Assert.Equal(friends, back.GroupID);
                    // The group is checked on its own above, and SameAsImported then compares the
                    // contact with the original that was exported.
                    Assert.True(back.SameAsImported(c), c.FirstName + " differs");
                }
                import(main, file);
                // The second import finds all three contacts unchanged, and its summary is the
                // last message recorded.
                Assert.Contains(" - Ignored 3 records (identical data)", TestApp.Messages.Last());
            }
            finally { TestApp.Stop(main); }
        }

        /// <summary>
        /// Each round trip names the main window action that exports and the importer method that
        /// is called with the exported file.
        /// </summary>
        [Fact]
        public void TextCsvRoundTrip() => TestApp.Run(() => RoundTrip("actExportToText_Execute", (main, file) => TestApp.Call(main, "ImportFromCSVFile", file)));

        [Fact]
        public void GoogleCsvRoundTrip() => TestApp.Run(() => RoundTrip("actExportToGoogleCSV_Execute", (main, file) => TestApp.Call(main, "ImportFromGoogleCSVFile", file)));

        [Fact]
        public void VCardRoundTrip() => TestApp.Run(() => RoundTrip("actExportToVCard_Execute", (main, file) => TestApp.Call(main, "ImportFromVCardFile", file)));

        [Fact]
        public void DatabaseBackupRoundTrip() => TestApp.Run(() => RoundTrip("actDatabaseBackup_Execute", (main, file) => TestApp.Call(main, "ImportFromDatabaseFile", file)));

        /// <summary>
        /// Runs without a main window: a work cell number written to a vCard must come back in
        /// HomeCellNo, and HomePhoneNo must stay empty.
        /// </summary>
        [Fact]
        public void VCardKeepsAWorkCellAsACellNumber()
        {
            var card = new Thought.vCards.vCard();
            new Contact { FirstName = "Di", LastName = "Lee", WorkCellNo = "5557777" }.CopyToVCardItem(card);
            Contact back = new Contact();
            back.CopyFromVCardItem(card);
            Assert.Equal(new[] { "", "5557777" }, new[] { back.HomePhoneNo, back.HomeCellNo });
        }

        [Fact]
        public void BackupReplacesAnExistingFile() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                MainWindowTests.AddContact(MainWindowTests.AddGroup(main, "Friends"), "Ann", "Lee");
                TestApp.AnswerDialogs(f => f is DialogForm ? DialogResult.OK : DialogResult.Yes);
                TestApp.Get<SaveFileDialog>(main, "saveFileDialog1").InitialDirectory = TestApp.UserFolder;
                TestApp.Call(main, "actDatabaseBackup_Execute", null, EventArgs.Empty);
                // The first backup's FileName tells which file to overwrite with the
                // three-character placeholder.
                string file = TestApp.Get<SaveFileDialog>(main, "saveFileDialog1").FileName;
                File.WriteAllText(file, "old");
                // Answered anew: Mono shows the same file dialog form again.
                TestApp.AnswerDialogs(f => f is DialogForm ? DialogResult.OK : DialogResult.Yes);
                TestApp.Call(main, "actDatabaseBackup_Execute", null, EventArgs.Empty);
                // Equal lengths show that the second backup wrote a copy of the database file over
                // the placeholder.
                Assert.Equal(new FileInfo(TestApp.Get<string>(main, "DatabaseName")).Length, new FileInfo(file).Length);
            }
            finally { TestApp.Stop(main); }
        });
    
        /// <summary>
        /// Writes each string as one line, header first, into the test user folder and returns the
        /// full path.
        /// </summary>
        static string Csv(string name, params string[] lines)
        {
            string file = Path.Combine(TestApp.UserFolder, name);
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void UnmatchedColumnsAreMappedAndNamesMustBeMapped() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                // The mapping dialog links fname to First Name and Town to City, with one source
                // item and one target item selected per Link call. Every other dialog is confirmed
                // with OK.
                TestApp.AnswerDialogs(f =>
                {
                    if (f is frmImportMapping)
                        foreach (string pair in new[] { "fname=First Name", "Town=City" })
                        {
                            TestApp.Get<ListBox>(f, "lbSource").SelectedItem = pair.Split('=')[0];
                            TestApp.Get<ListBox>(f, "lbTarget").SelectedItem = pair.Split('=')[1];
                            ((frmImportMapping)f).Link();
                        }
                    return DialogResult.OK;
                });
                // Last Name already matches a known header, so only the two unknown headers needed
                // linking.
                TestApp.Call(main, "ImportFromCSVFile", Csv("mapped.csv", "fname,Last Name,Town", "Ann,Lee,Springfield"));
                Contact ann = (Contact)TestApp.Call(main, "IsContactFoundByName", "Ann", "Lee");
                // The file has no Group column, yet the contact is expected in Friends, and Town's
                // value is expected in HomeCity.
                Assert.Equal(new object[] { friends, "Springfield" }, new object[] { ann.GroupID, ann.HomeCity });

                // Cancelling the mapping produces no message at all, while accepting it without
                // Last Name mapped gives the single message checked below.
                TestApp.AnswerDialogs(f => DialogResult.Cancel);
                TestApp.Messages.Clear();
                TestApp.Call(main, "ImportFromCSVFile", Csv("nolast.csv", "First Name,Phone No", "Bob,5551234"));
                TestApp.AnswerDialogs(f => DialogResult.OK);
                TestApp.Call(main, "ImportFromCSVFile", Csv("nolast2.csv", "First Name,Phone No", "Bob,5551234"));
                Assert.Equal(new[] { "Last Name is not mapped - cannot import" }, TestApp.Messages);
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void ShortRowsImportAndAHomeEMailAfterAWorkOneIsKept() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                MainWindowTests.AddGroup(main, "Friends");
                // Bob's row has one field fewer than the header and must still be imported.
                TestApp.Call(main, "ImportFromCSVFile", Csv("short.csv", "First Name,Last Name,Group", "Ann,Lee,Friends", "Bob,Day"));
                Assert.NotNull(TestApp.Call(main, "IsContactFoundByName", "Bob", "Day"));

                // In the Google format each email comes as a type column and a value column. Work
                // listed first and Home second must end up as WorkEmail and HomeEmail1.
                TestApp.Call(main, "ImportFromGoogleCSVFile", Csv("mails.csv", "Name,Given Name,Family Name,Group Membership,E-mail 1 - Type,E-mail 1 - Value,E-mail 2 - Type,E-mail 2 - Value",
                    ",Cy,Fox,* Friends,* Work,cy@acme.example,* Home,cy@home.example"));
                Contact cy = (Contact)TestApp.Call(main, "IsContactFoundByName", "Cy", "Fox");
                Assert.Equal(new[] { "cy@home.example", "cy@acme.example" }, new[] { cy.HomeEmail1, cy.WorkEmail });
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void DroppedFilesAreImportedByTheirExtension() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                MainWindowTests.AddGroup(main, "Friends");
                string csv = Csv("drop.csv", "Group,First Name,Last Name", "Friends,Ann,Lee");
                string txt = Csv("drop.txt", "Ann");
                TestApp.Messages.Clear();
                // The drop data is built by hand as a FileDrop of both paths, the CSV first.
                var data = new DataObject(DataFormats.FileDrop, new[] { csv, txt });
                TestApp.Call(main, "frmMain_DragDrop", null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.NotNull(TestApp.Call(main, "IsContactFoundByName", "Ann", "Lee"));
                // The .csv file is imported by its extension, and the .txt file is refused with
                // this message, the last one recorded.
                Assert.Equal("Can not import data from file '" + txt + "'", TestApp.Messages.Last());
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void GoogleCsvNeedsItsMandatoryColumns() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                // Only the file with all four headers is valid. Each of the other three lacks one
                // column and adds one message, in the order listed below.
                Assert.True((bool)TestApp.Call(main, "IsValidGoogleCSVFile", Csv("g.csv", "Name,Given Name,Family Name,Group Membership"), false));
                Assert.False((bool)TestApp.Call(main, "IsValidGoogleCSVFile", Csv("g1.csv", "Name,Given Name,Family Name"), false));
                Assert.False((bool)TestApp.Call(main, "IsValidGoogleCSVFile", Csv("g2.csv", "Name,Family Name,Group Membership"), false));
                Assert.False((bool)TestApp.Call(main, "IsValidGoogleCSVFile", Csv("g3.csv", "Name,Given Name,Group Membership"), false));
                Assert.Equal(new[] { "Column 'Group Membership' not found, import is not possible.\nPlease check if the file is really an export from GMail.", "Column 'Given Name' not found - cannot import", "Column 'Family Name' not found - cannot import" }, TestApp.Messages);
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void MergeEditorShowsTheNotesOfEitherSideAlone() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                // Runs twice: notes only on the database side, then notes only on the imported
                // side. The matching list box has to show them alone.
                foreach (bool inDatabase in new[] { true, false })
                    using (frmMergeEditor merge = new frmMergeEditor())
                    {
                        merge.CurrContact = new Contact { FirstName = "Ann", LastName = "Lee", Notes = inDatabase ? "likes tea" : null };
                        merge.ImportedContact = new Contact { FirstName = "Ann", LastName = "Lee", Notes = inDatabase ? null : "likes tea" };
                        // Both contacts are assigned before Initialize, which is called last.
                        merge.Initialize();
                        ListBox notes = TestApp.Get<ListBox>(merge, inDatabase ? "lbDatabaseNotes" : "lbImportNotes");
                        Assert.Equal(new object[] { "likes tea" }, notes.Items.Cast<object>());
                    }
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void MergeEditorChoicesDecideWhatTheImportDoes() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                // Three stored contacts named Lee have the city Old, and the CSV gives each of
                // them New, so every row conflicts with a stored contact.
                foreach (string name in new[] { "Ann", "Bob", "Cy" })
                    new Contact { GroupID = friends, FirstName = name, LastName = "Lee", HomeCity = "Old" }.Save();
                string file = Csv("changed.csv", "Group,First Name,Last Name,City", "Friends,Ann,Lee,New", "Friends,Bob,Lee,New", "Friends,Cy,Lee,New");
                // Each tuple holds the merge editor handler to click, the summary expected in the
                // last message, and Cy's city afterwards: skipping keeps Old, updating writes New.
                foreach (var choice in new[] { Tuple.Create("btnSkipRecord_Click", " - Skipped 3 records", "Old"), Tuple.Create("lblUpdateCurrent_Click", " - Updated 3 records", "New") })
                {
                    TestApp.AnswerDialogs(f =>
                    {
                        if (f is frmMergeEditor) TestApp.Call(f, choice.Item1, null, EventArgs.Empty);
                        // The clicked handler sets the form's DialogResult, which is passed
                        // through. A form still at None gets OK.
                        return f.DialogResult == DialogResult.None ? DialogResult.OK : f.DialogResult;
                    });
                    TestApp.Call(main, "ImportFromCSVFile", file);
                    Assert.Contains(choice.Item2, TestApp.Messages.Last());
                    Assert.Equal(choice.Item3, ((Contact)TestApp.Call(main, "IsContactFoundByName", "Cy", "Lee")).HomeCity);
                }
                // Resetting every city to Old makes all three rows conflict again for the cancel
                // case.
                TestApp.Scalar("UPDATE contacts SET h_city = 'Old'");
                TestApp.AnswerDialogs(f =>
                {
                    if (f is frmMergeEditor) TestApp.Call(f, "btnCancelImport_Click", null, EventArgs.Empty);
                    return f.DialogResult == DialogResult.None ? DialogResult.OK : f.DialogResult;
                });
                TestApp.Messages.Clear();
                TestApp.Call(main, "ImportFromCSVFile", file);
                // Cancelling at the first conflict leaves all three cities Old.
                Assert.Equal(3, TestApp.Scalar("SELECT COUNT(*) FROM contacts WHERE h_city = 'Old'"));

                // The vCard import reports what it did before the cancel.
                TestApp.Scalar("UPDATE contacts SET h_city = 'New' WHERE first_name = 'Ann'");
                // With Ann already New, only Bob and Cy differ. The file holds three cards joined
                // by CRLF, and each home ADR has New as its locality, the fourth field.
                File.WriteAllText(file = Path.Combine(TestApp.UserFolder, "changed.vcf"), string.Join("\r\n", new[] { "Ann", "Bob", "Cy" }.Select(n =>
                    "BEGIN:VCARD\r\nVERSION:3.0\r\nN:Lee;" + n + "\r\nADR;TYPE=HOME:;;;New;;;\r\nEND:VCARD")));
                TestApp.Call(main, "ImportFromVCardFile", file);
                Assert.Contains(" - Import canceled", TestApp.Messages.Last());
            }
            finally { TestApp.Stop(main); }
        });
    }
}
