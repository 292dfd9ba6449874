/*
 * Checks envelope filling and printing, the HTML card saved to a file, and the print preview of
 * the whole book. The template test builds address lines with the private CollectAddressData and
 * feeds them to frmRichView to read the resulting RTF. The printing test reads back what the PDF
 * printer produced through PrintedText, which polls ~/PDF and converts the file with pdftotext.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VCLClasses;
using Xunit;

namespace EZContactBook.Tests
{
    public class PrintingTests
    {
        [Fact]
        public void EnvelopeTemplateGetsTheSenderAndTheForeignRecipient() => TestApp.Run(() =>
        {
            // The window is created but never shown or started, only to call its private
            // CollectAddressData.
            using (frmMain main = new frmMain())
            {
                Contact sender = new Contact { FirstName = "Ann", LastName = "Lee", HomeStreetAddress1 = "1 Main St", HomeCity = "Springfield", HomeStateProv = "IL", HomeZIPPostal = "62701", HomeCountry = "USA" };
                // Braces in the company name check RTF escaping, and a French business address
                // checks foreign-country handling.
                Contact recipient = new Contact { FirstName = "Jean", LastName = "Roy", WorkCompany = "Acme {FR}", WorkStreetAddress1 = "2 Rue Haute", WorkCity = "Paris", WorkZIPPostal = "75001", WorkCountry = "France" };
                TStringList senderLines = new TStringList(), recipientLines = new TStringList();
                TestApp.Call(main, "CollectAddressData", senderLines, sender, true, AddressType.Personal, true);
                TestApp.Call(main, "CollectAddressData", recipientLines, recipient, true, AddressType.Business, true);
                using (frmRichView view = new frmRichView { listSenderData = senderLines, listRecipientData = recipientLines })
                {
                    string rtf = view.GetEnvelopeRtf();
                    // The sender block holds the name, the street, then city, state and ZIP joined
                    // by spaces, then the country, followed by an empty paragraph.
                    Assert.Contains("Ann Lee\\par\n1 Main St\\par\nSpringfield IL 62701\\par\nUSA\\par\n\\par", rtf);
                    Assert.Contains("Jean Roy\\par", rtf);
                    Assert.Contains("Acme \\{FR\\}\\par", rtf);
                    // The recipient has no state, so joining city, empty state and ZIP leaves two
                    // spaces between "Paris" and "75001".
                    Assert.Contains("Paris  75001\\par", rtf);
                    // The recipient's country is written in capitals.
                    Assert.Contains("FRANCE\\par", rtf);
                    // No recipient placeholder of the template is left unfilled.
                    Assert.DoesNotContain("[RECIPIENT", rtf);
                }
            }
        });

        /// <summary>The text of the first PDF that the PDF printer (.ci/run sets it up as the
        /// default printer) has written into ~/PDF since start.</summary>
        static string PrintedText(DateTime start)
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // The loop polls up to 300 times, 100 ms apart, so it waits about 30 seconds before
            // giving up.
            for (int i = 0; i < 300; i++, System.Threading.Thread.Sleep(100))
            {
                // Only a PDF written after start counts, so files from earlier runs are ignored.
                string pdf = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf").FirstOrDefault(f => File.GetLastWriteTime(f) > start) : null;
                if (pdf == null) continue;
                // This pause gives the printer time to finish writing the file before it is read.
                System.Threading.Thread.Sleep(500);
                // The "-" argument makes pdftotext write the text to standard output, which is
                // read to the end.
                using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false }))
                    return p.StandardOutput.ReadToEnd();
            }
            throw new TimeoutException("No envelope was printed into " + folder);
        }

        [Fact]
        public void EnvelopeToTheChosenForeignBusinessAddressGetsItsCountry() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                // Ann is marked as the personal envelope sender.
                new Contact { GroupID = friends, FirstName = "Ann", LastName = "Lee", HomeStreetAddress1 = "1 Main St", HomeCity = "Springfield", HomeCountry = "USA", EnvelopeSender = "Personal" }.Save();
                // Jean has a US home address and a Canadian work address, so the address picker
                // decides which one is printed.
                new Contact { GroupID = friends, FirstName = "Jean", LastName = "Roy", HomeStreetAddress1 = "5 Elm St", HomeCity = "Boston", HomeCountry = "USA", WorkStreetAddress1 = "2 Bay St", WorkCity = "Toronto", WorkCountry = "Canada" }.Save();
                MainWindowTests.SelectGroup(main, null);
                // Row 1 is Jean, and the answerer picks the business address in the picker.
                MainWindowTests.SelectRows(main, 1);
                TestApp.AnswerDialogs(f =>
                {
                    if (f is frmSelectAddress) TestApp.Get<RadioButton>(f, "rbBusiness").Checked = true;
                    return DialogResult.OK;
                });
                // Start is set one second back so that a PDF timestamp landing right around the
                // call still counts as new.
                DateTime start = DateTime.Now.AddSeconds(-1);
                TestApp.Call(main, "actPrintEnvelope_Execute", null, EventArgs.Empty);
                // The printed recipient block ends with the Toronto work address and the country
                // in capitals. The Boston home address is not used.
                Assert.EndsWith("Jean Roy\n2 Bay St\nToronto\nCANADA", PrintedText(start).TrimEnd());
            }
            finally { TestApp.Stop(main); }
        });

        [Fact]
        public void CardSavedToFileAndBookPrintPreviewHoldTheContacts() => TestApp.Run(() =>
        {
            frmMain main = TestApp.Start();
            try
            {
                int friends = MainWindowTests.AddGroup(main, "Friends");
                MainWindowTests.AddContact(friends, "Ann", "Lee", "ann@example.com");
                MainWindowTests.AddContact(friends, "Bob", "Day");
                MainWindowTests.SelectGroup(main, null);
                MainWindowTests.SelectRows(main, 0);
                // The save dialog is pointed at the test's user folder, and TestApp's answerer
                // presses its Save button.
                TestApp.Get<SaveFileDialog>(main, "saveFileDialog1").InitialDirectory = TestApp.UserFolder;
                TestApp.Call(main, "actCardSaveToFile_Execute", null, EventArgs.Empty);
                // The file name is read back from the dialog after it closes.
                string card = File.ReadAllText(TestApp.Get<SaveFileDialog>(main, "saveFileDialog1").FileName);
                Assert.Contains(">Ann Lee</div>", card);
                Assert.Contains("<a href='mailto:ann@example.com'>", card);
                // Only the selected row's contact goes into the card.
                Assert.DoesNotContain("Bob Day", card);

                TestApp.Call(main, "actPrintPreview_Execute", null, EventArgs.Empty);
                // Print preview writes the book to TempPrint.html in the temp folder, holding
                // every listed contact.
                string book = File.ReadAllText(Path.Combine(Path.GetTempPath(), "TempPrint.html"));
                Assert.Contains(">Ann Lee</div>", book);
                Assert.Contains(">Bob Day</div>", book);
            }
            finally { TestApp.Stop(main); }
        });
    }
}
