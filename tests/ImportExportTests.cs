using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace EZContactBook.Tests
{
    public class ImportExportTests
    {
        static Contact[] Three(int group)
        {
            var list = new[]
            {
                new Contact { GroupID = group, FirstName = "Ann", LastName = "Lee", HomePhoneNo = "5551234", HomeEmail1 = "ann@home.example", HomeStreetAddress1 = "1 Main St", HomeCity = "Springfield", HomeStateProv = "IL", HomeZIPPostal = "62701", HomeCountry = "USA", BirthDateKnown = true, BirthDate = new DateTime(1980, 7, 4), Notes = "likes tea" },
                new Contact { GroupID = group, FirstName = "Bob", LastName = "Day", WorkCompany = "Acme", WorkTitle = "Boss", WorkPhoneNo = "5552222", HomeEmail1 = "bob@home.example", HomeEmail2 = "bob2@home.example", WorkEmail = "bob@acme.example", WorkWebPage = "http://acme.example", WorkCity = "Shelbyville" },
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
                EZContactBook.Properties.Settings.Default.phone_auto_formatting = true;
                int friends = MainWindowTests.AddGroup(main, "Friends");
                Contact[] three = Three(friends);
                MainWindowTests.SelectGroup(main, null);
                MainWindowTests.SelectGroup(main, "Friends");
                TestApp.AnswerDialogs(f => f is DialogForm ? DialogResult.OK : DialogResult.Yes);
                TestApp.Get<SaveFileDialog>(main, "saveFileDialog1").InitialDirectory = TestApp.UserFolder;
                TestApp.Call(main, export, null, EventArgs.Empty);
                string file = TestApp.Get<SaveFileDialog>(main, "saveFileDialog1").FileName;
                TestApp.Scalar("DELETE FROM contacts");
                TestApp.Messages.Clear();
                import(main, file);
                foreach (Contact c in three)
                {
                    Contact back = (Contact)TestApp.Call(main, "IsContactFoundByName", c.FirstName, c.LastName);
                    Assert.True(back != null, string.Join("|", TestApp.Messages));
                    Assert.Equal(friends, back.GroupID);
                    Assert.True(back.SameAsImported(c), c.FirstName + " differs");
                }
                import(main, file);
                Assert.Contains(" - Ignored 3 records (identical data)", TestApp.Messages.Last());
            }
            finally { TestApp.Stop(main); }
        }

        [Fact]
        public void TextCsvRoundTrip() => TestApp.Run(() => RoundTrip("actExportToText_Execute", (main, file) => TestApp.Call(main, "ImportFromCSVFile", file)));

        [Fact]
        public void GoogleCsvRoundTrip() => TestApp.Run(() => RoundTrip("actExportToGoogleCSV_Execute", (main, file) => TestApp.Call(main, "ImportFromGoogleCSVFile", file)));

        [Fact]
        public void VCardRoundTrip() => TestApp.Run(() => RoundTrip("actExportToVCard_Execute", (main, file) => TestApp.Call(main, "ImportFromVCardFile", file)));

        [Fact]
        public void DatabaseBackupRoundTrip() => TestApp.Run(() => RoundTrip("actDatabaseBackup_Execute", (main, file) => TestApp.Call(main, "ImportFromDatabaseFile", file)));
    }
}
