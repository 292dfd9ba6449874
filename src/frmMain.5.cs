/*
 * Handles several main-form menu actions: printing envelopes for the selected grid contacts,
 * copying the database file as a backup, importing contacts from another database file, a
 * Google-format CSV or a vCard file, and exporting the grid to CSV or vCard, plus grid right-click
 * and drag handling. The three importers share one pattern: each source record becomes a Contact
 * and is matched against existing contacts by first and last name. It is then added, ignored when
 * identical, or handed to the merge editor, whose choice drives saving and the counters. Choosing
 * "update all" sets a flag so later matches are overwritten without asking, and choosing cancel
 * stops the loop. After an import, a non-zero counter triggers a contact reload and a summary
 * message, and the database and CSV importers also rebuild the group list and tree when groups
 * were created. The merge editor's size is carried between dialogs in MergeFormWidth and
 * MergeFormHeight.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Resources;
using System.IO;
using System.Globalization;
using System.Collections;

using FirebirdSql.Data.FirebirdClient;
using Crad.Windows.Forms.Actions;
using VCLClasses;
using SKYPE4COMLib;
using Microsoft.Win32;
using LumenWorks.Framework.IO.Csv;
using Thought.vCards;
#endregion

namespace EZContactBook
{
 	public partial class frmMain : Form
	{
		
		/// <summary>
		/// Forwards a click on the Contacts top-level item to the form's OnClick, which raises the
		/// form's Click event; clicks on other items get no extra handling here.
		/// </summary>
		private void menuStripMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem == miContacts) {
				OnClick(e);
			}
		}

		/// <summary>
		/// Regenerates the move menu items on every click of the menu strip, so they are built from
		/// the data as it is at that moment.
		/// </summary>
		private void menuStripMain_Click(object sender, EventArgs e)
		{
			BuildMoveMenuItems();
		}
		
		/// <summary>
		/// Prints one envelope per selected grid row. It requires Envelope.rtf beside the
		/// executable and a contact whose custom_1 is 'Personal' or 'Business' to act as sender. A
		/// recipient is skipped, with a message, when it has no address, when its type cannot be
		/// settled, or when the user declines a weak address; the remaining rows are still
		/// processed.
		/// </summary>
		void actPrintEnvelope_Execute(object sender, EventArgs e)
		{
			// Without a current bound row there is nothing to print, so the action does nothing.
			if ((CurrentRow == null) || (CurrentRow.DataBoundItem == null)) return;
			
			const string TEMPLATE_FILE_NAME = "Envelope.rtf";

			string templateFileName;
			bool valid;
			DialogResult dlgRes;			
			TStringList envData;
			TStringList currContactPersonalAddress, currContactBusinessAddress;

			// check template
			templateFileName = Path.Combine(Application.StartupPath, TEMPLATE_FILE_NAME);
			// The template is only checked for presence here; failing early avoids querying and
			// prompting for addresses that could not be printed.
			if (! File.Exists(templateFileName)) {
				MessageBox.Show("Required template file '" + templateFileName + "' not found." + Environment.NewLine,
				                "Can not print envelope.", 
				                MessageBoxButtons.OK, 
				                MessageBoxIcon.Error);
				return;
			}
			
	    	// loading sender address data
			cmdQuery.CommandText = "SELECT * FROM CONTACT_LIST WHERE custom_1 = 'Personal' OR custom_1 = 'Business'";
			// tblTemp is a shared scratch table, and Fill adds rows to it, so it is cleared first
			// to keep rows from earlier queries out of the sender lookup.
			tblTemp.Clear();
			da.Fill(tblTemp);
			// not found? - suggest to create one
			if (tblTemp.Rows.Count == 0) {
				string msg;
				msg =  @"Sender address not specified, please setup one.";
				msg += Environment.NewLine + Environment.NewLine;
				msg += @"To do that, select desired Sender contact, open Contact editor, and check 'Use this address as a Sender address in envelopes' box.";
				MessageBox.Show(msg,
				                "Can not print envelope",
				                MessageBoxButtons.OK, 
				                MessageBoxIcon.Error);
				return;
			}
			
			// choose the first sender address card
			DataRow senderAddressRow = tblTemp.Rows[0];
			// The id is cast straight to int, so the column must hold a non-null integer. The
			// query has no ORDER BY, so when several contacts are flagged, which one is "first"
			// depends on the order the database returns.
			int senderID = (int) senderAddressRow["id"];

			Contact selectedContact = Contact.GetByID(senderID);

			// check sender address data
			if (selectedContact.IsPersonal) {
				valid = (selectedContact.HomeStreetAddress1.NotEmpty() || (selectedContact.HomeStreetAddress2.NotEmpty())) && 
						(selectedContact.HomeCity.NotEmpty());
				if (! valid) {
					string msg;
					msg =  @"Sender " + selectedContact.FullName + " address is insufficient - Street Address or City is blank.";
					msg += Environment.NewLine + Environment.NewLine;
					msg += @"Are you sure you want to print envelope?";
					dlgRes = MessageBox.Show(msg, 
					                         "Please confirm", 
					                         MessageBoxButtons.YesNo,
					                         MessageBoxIcon.Question);
					if (dlgRes != DialogResult.Yes)
						return;
				}
			} else {
				// Same rule as above, applied to the work fields when the sender is not personal.
				valid = (selectedContact.WorkStreetAddress1.NotEmpty() || (selectedContact.WorkStreetAddress2.NotEmpty())) && 
						(selectedContact.WorkCity.NotEmpty());
				if (! valid) {
					string msg;
					msg =  @"Sender " + selectedContact.FullName + " address is insufficient - Street Address or City is blank.";
					msg += Environment.NewLine + Environment.NewLine;
					msg += @"Are you sure you want to print envelope?";
					dlgRes = MessageBox.Show(msg, 
					                         "Please confirm", 
					                         MessageBoxButtons.YesNo,
					                         MessageBoxIcon.Question);
					if (dlgRes != DialogResult.Yes)
						return;
				}				
			}				
			
			// generate sender data for envelope printing
			envData = new TStringList();
			// Created once and reused for every recipient in the loop below.
			currContactPersonalAddress = new TStringList();
			currContactBusinessAddress = new TStringList();

			// prepare sender country for comparation to Recipient country
			string senderCountry;
			// Upper-casing lets the later comparison ignore case, so "usa" and "USA" count as the
			// same country.
			if (selectedContact.IsPersonal) {
				senderCountry = selectedContact.HomeCountry.ToUpper();
			} else {
				senderCountry = selectedContact.WorkCountry.ToUpper();
			}
			
			// selectedContact is reused for each recipient below, so the sender is kept in its own
			// variable first.
			Contact senderContact = selectedContact;
			foreach (DataGridViewRow row in dataGridView1.SelectedRows) {
				if (row.Selected) {

					// check recipient address						
					int currContactID = (int) row.Cells["id"].Value;
					// The recipient is reloaded from the database by the grid's id, so address
					// fields come from the stored contact rather than from grid cells.
					selectedContact = Contact.GetByID(currContactID);
					AddressType addressType;

					// because the contact can contain data for Personal and Business contact - choose the one mentioned in grid (Personal\Business)
					// and if the contact can contain only Personal or Business data - just choose it
					addressType = AddressType.Unknown;
					// A grid category of "Business" in any case selects the business address.
					// Anything else falls back to the contact's own AddressType, which may be
					// Unknown and is then settled further down.
					if (UUtils.GetStrValue(row.Cells["category"].Value).ToUpper() == AddressType.Business.ToString().ToUpper()) {
						addressType = AddressType.Business;
					} else {
						// choose just declared address card from the Contact data
						addressType = selectedContact.AddressType;
					}

					// Set only after both countries are known, below.
					bool needForeignAddress;
					
					// generate Recipient address data for envelope printing
					CollectAddressData(currContactPersonalAddress, selectedContact, true, AddressType.Personal, false);
					
					// Both addresses are gathered here with the foreign flag true and the last
					// argument false. They feed the emptiness test and the selection dialog, and
					// the chosen one is collected again below with the real foreign flag.
					CollectAddressData(currContactBusinessAddress, selectedContact, true, AddressType.Business, false);

					// A contact with neither address gets a notice and is skipped; the other
					// selected rows are still processed.
					if ((currContactPersonalAddress.Count == 0) && (currContactBusinessAddress.Count == 0)) {
						MessageBox.Show("Recipient " + selectedContact.FullName + " address is empty." 
						                + Environment.NewLine + "Envelope can not be printed.");
						continue;
					}
					
					// check country for the personal address
					int pCount, bCount;
					// These counts decide the type only when the contact declares none.
					pCount = currContactPersonalAddress.Count;
					bCount = currContactBusinessAddress.Count;
					
					// This runs whenever the contact's own type is Unknown, even if the grid
					// category already chose Business, and its choice replaces that one. For
					// example, a Business category with only a personal address ends up Personal.
					if (selectedContact.AddressType == AddressType.Unknown) {
						if ((pCount == 0) && (bCount > 0)) {
							// Business Address available only - choose Business
							addressType = AddressType.Business;
						} else if ((pCount > 0) && (bCount == 0)) {
							// Personal Address available only - choose Personal
							addressType = AddressType.Personal;
						} else {
							// two addresses available - choose visually
							using (frmSelectAddress frm = new frmSelectAddress()) {
								// The dialog shows both address lists and reports the choice
								// through IsPersonal.
								frm.listRecipientDataPersonal = currContactPersonalAddress;
								frm.listRecipientDataBusiness = currContactBusinessAddress;
								frm.Text = "Which address for " + selectedContact.FullName + " to print?";
								dlgRes = frm.ShowDialog(this);
								// Any result other than OK skips this recipient; the using block
								// disposes the dialog before the next row.
								if (dlgRes == DialogResult.OK) {
									if (frm.IsPersonal) {
										addressType = AddressType.Personal;
									} else {
										addressType = AddressType.Business;
									}
								} else {
									// Not selected the address - can't print
									continue;
								}
							}
						}
					}
					// A type still Unknown at this point is reported and the recipient is skipped.
					if (addressType == AddressType.Unknown) {
						MessageBox.Show("Recipient " + selectedContact.FullName + " address type (Personal/Business) undefined.");
						continue;
					}
					
					// recipient address found - check its validity					
					if (addressType == AddressType.Business) {
						valid = (selectedContact.WorkStreetAddress1.NotEmpty() || (selectedContact.WorkStreetAddress2.NotEmpty())) && 
								(selectedContact.WorkCity.NotEmpty());
					} else {
						valid = (selectedContact.HomeStreetAddress1.NotEmpty() || (selectedContact.HomeStreetAddress2.NotEmpty())) && 
								(selectedContact.HomeCity.NotEmpty());
					}
					if (! valid) {
						string msg;
						msg =  @"Recipient " + selectedContact.FullName + " address is insufficient - Street Address or City is blank.";
						msg += Environment.NewLine + Environment.NewLine;
						msg += @"Are you sure you want to print envelope?";
						dlgRes = MessageBox.Show(msg, 
						                         "Please confirm", 
						                         MessageBoxButtons.YesNo,
						                         MessageBoxIcon.Question);
						// Declining skips only this recipient, not the rest of the selection.
						if (dlgRes != DialogResult.Yes)
							continue; // next contact
					}

					// check country
					string recipientCountry;
					if (addressType == AddressType.Business) {
						recipientCountry = selectedContact.WorkCountry.ToUpper();
					} else {
						recipientCountry = selectedContact.HomeCountry.ToUpper();
					}
					// Foreign-address mode is on only when both countries are filled and differ.
					// For example, sender "USA" and recipient "CANADA" gives true, while a blank
					// recipient country gives false.
					needForeignAddress = senderCountry.NotEmpty() && recipientCountry.NotEmpty() && (senderCountry != recipientCountry);
					
					// collect sender and recipient data and print the envelope
					CollectAddressData(envData, senderContact, needForeignAddress, senderContact.AddressType, true);
					// The chosen recipient list is collected again with the real foreign flag and
					// the last argument true, then printed together with the sender data.
					if (addressType == AddressType.Business) {
						CollectAddressData(currContactBusinessAddress, selectedContact, needForeignAddress, addressType, true);
						PrintEnvelope(envData, currContactBusinessAddress);
					} else {
						CollectAddressData(currContactPersonalAddress, selectedContact, needForeignAddress, addressType, true);
						PrintEnvelope(envData, currContactPersonalAddress);
					}
				}
			}
		}
				
		/// <summary>
		/// Copies the live database file to a path the user picks. The default name is CONTACTS_
		/// followed by today's year and the zero-padded month and day.
		/// </summary>
		void actDatabaseBackup_Execute(object sender, EventArgs e)
		{
			// The "00" format pads to two digits, so month 3 becomes "03" and the name sorts by
			// date.
			const string ZERO = "00";

			// save file dialog box
			saveFileDialog1.DefaultExt = "FDB";
			saveFileDialog1.Title = "Save Data to E-Z Contact Book Database File...";
			saveFileDialog1.FileName	= @"CONTACTS_" + DateTime.Today.Year + DateTime.Today.Month.ToString(ZERO) +
				DateTime.Today.Day.ToString(ZERO) + @".FDB";
			// Cancelling the dialog leaves everything untouched.
			DialogResult saveRes = saveFileDialog1.ShowDialog();
			if (saveRes == DialogResult.OK) {
				// The save dialog has asked before an existing file is replaced.
				File.Copy(DatabaseName, saveFileDialog1.FileName, true);
			}
		}

		/// <summary>
		/// Lets the user pick an .FDB file and merges its contacts into the current database;
		/// cancelling does nothing.
		/// </summary>
		void actImportFromDatabase_Execute(object sender, EventArgs e)
		{
			// open file dialog box
			openFileDialog1.Title = "Open E-Z Contact Book Database file";
			openFileDialog1.Filter = @"E-Z Contact Book Database (*.FDB)|*.FDB";
			// Cleared so the previous selection is not offered again.
			openFileDialog1.FileName = "";
			DialogResult dialogRes = openFileDialog1.ShowDialog();
			
			if (dialogRes == DialogResult.OK) {
				ImportFromDatabaseFile(openFileDialog1.FileName);
			}
		}
		
		/// <summary>
		/// Loads every contact from another database file through its own connection, closes that
		/// connection, then works only from the in-memory table. New contacts get a group id
		/// resolved by group name, and matches go through the ignore/update/merge logic. The
		/// summary appears only when some counter is non-zero.
		/// </summary>
		private void ImportFromDatabaseFile(string AFileName)
		{
			int countAdded = 0, countUpdated = 0, countSkipped = 0, countIgnored = 0, countNewGroup = 0;
			bool doUpdateAll = false, cancel = false;
			string msg = "";
			int srcGroupID = -1;
			
			// The check is an exact string comparison of the chosen path with DatabaseName.
			if (AFileName == DatabaseName) {
				MessageBox.Show("Selected file is active database - import data from program's own database is not allowed." + MsgLF
				                + "Please select another backup file", 
				                "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			FbConnection connection = GetDatabaseConnection(AFileName);
			// Not pooled, so closing it below lets go of the backup file.
			connection.ConnectionString += ";Pooling=false";
			// open the connection
			try {
				if (connection.State == ConnectionState.Closed)
					connection.Open();
			} catch (Exception ex) {
				MessageBox.Show("Error connecting to database, details : " + ex.Message,
				                "Error",
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return;
			}
			// This command and adapter are bound to the backup connection and kept apart from the
			// form's cmdQuery and da, so the main connection is not touched.
			FbCommand FbCmdLocal = new FbCommand();
			FbCmdLocal.Connection = connection;
			FbDataAdapter FbDABackup = new FbDataAdapter(FbCmdLocal);
			DataTable tblContactsBackup = new DataTable("temp");
			// The invariant culture keeps the table's string comparison and sorting independent of
			// the user's locale.
			tblContactsBackup.Locale = CultureInfo.InvariantCulture;
			// Runs against the backup before the contact query, so the query sees the schema as
			// UpdateSchemaIfNeeded leaves it.
			UpdateSchemaIfNeeded(FbCmdLocal);
			Cursor.Current = Cursors.WaitCursor;
			try {
				FbCmdLocal.CommandText = GetContactsSQL(-1);
				tblContactsBackup.Clear();
				FbDABackup.Fill(tblContactsBackup);
			} catch (Exception ex) {
				MessageBox.Show(ex.ToString());
				return;
			} finally {
				Cursor.Current = Cursors.Default;
				FbCmdLocal.Dispose();
				connection.Close();
			}
			DataRowCollection rowsBackup = tblContactsBackup.Rows;
			try {
				// The bar is sized to the row count; each processed row steps it once.
				ProgressBarStart(rowsBackup.Count);
				foreach (DataRow row in rowsBackup) {
					// Returning here still runs the outer finally, so the summary is shown with
					// the cancel note.
					if (cancel)
						return;
					// load Source contact from imported file
					Contact srcContact;
					srcContact = Contact.GetFromDataRow(row);
					// search in the Target
					Contact tgtContact;
					// Matching uses first and last name only; no other field plays a part in
					// finding the target.
					tgtContact = IsContactFoundByName(srcContact.FirstName, srcContact.LastName);
					if (tgtContact != null) {
						// same contact found : update ?, ask to merge ?						
						tgtContact.IsNew = false;
						bool doIt = false;
						
						// Identical data is counted as ignored and nothing is saved.
						if (tgtContact.SameAsImported(srcContact)) { 
							countIgnored++;
						} else {
							// ask to overwrite the existing contact
							srcContact.GroupID = tgtContact.GroupID;
							// Once "update all" was chosen, every later differing match is
							// overwritten without showing the dialog.
							if (doUpdateAll) {
								tgtContact.CopyFromImported(srcContact);
								tgtContact.Save();
								countUpdated++;
							} else {
								// run the Merge Assistant
								using (frmMergeEditor frm = new frmMergeEditor()) {
									frm.CurrContact = tgtContact;
									frm.ImportedContact = srcContact;
									frm.Initialize();
									// The last size is restored when one is known, and the size is
									// stored again after the dialog closes.
									if (MergeFormWidth > 0)
										frm.Width = MergeFormWidth;
									if (MergeFormHeight > 0)
										frm.Height = MergeFormHeight;
									frm.ShowDialog(this);
									MergeFormWidth = frm.Width;
									MergeFormHeight = frm.Height;
									// Cancel stops the loop at the next row and Skip only counts.
									// PartialUpdate saves tgtContact without CopyFromImported.
									// Update copies and saves, and UpdateAll does the same and
									// sets the flag for later rows.
									switch (frm.mergeResult) {
										case MergeResult.Cancel : cancel = true; doIt = false; break;
										case MergeResult.Skip   : countSkipped++;  doIt = false; break;
										case MergeResult.PartialUpdate : tgtContact.Save(); countUpdated++; doIt = false;break;
										case MergeResult.Update : doIt = true; break;
										case MergeResult.UpdateAll : doUpdateAll = true; doIt = true; break;
									}
									if (doIt) {
										tgtContact.CopyFromImported(srcContact);
										tgtContact.Save();
										countUpdated++;
									}
								}
							}
						}
					} else { // no contact found - insert new one
						// When the ref flag comes back true, the group is counted as a new one for
						// the summary and the tree rebuild.
						bool isNewGroup = false;
						srcGroupID = GetGroupIDByName(srcContact.GroupName, ref isNewGroup);
						if (isNewGroup)
							countNewGroup++;
						srcContact.GroupID = srcGroupID;
						srcContact.Save();
						countAdded++;
					}
					// Update repaints the form during this long loop, so progress stays visible.
					progressBar1.PerformStep();
					Update();
				}
			}
			finally {
				// Runs even on cancel or an exception, so the bar is always hidden and reset.
				progressBar1.Visible = false;
				progressBar1.Value = progressBar1.Minimum;
				// No summary is shown when nothing was processed, for example when the backup
				// holds no contacts.
				if (countAdded > 0 || countSkipped > 0 || countUpdated > 0 || countIgnored > 0 || countNewGroup > 0)	{
					ReopenContacts();
					msg = "Import result:" + MsgLF + MsgLF;
					msg += " - Imported " + countAdded.ToString() + " new records" + MsgLF;
					msg += " - Updated " + countUpdated.ToString() + " records" + MsgLF;
					msg += " - Skipped " + countSkipped.ToString() + " records" + MsgLF;
					if (countIgnored > 0)
						msg += " - Ignored " + countIgnored.ToString() + " records (identical data)" + MsgLF;
					if (countNewGroup > 0) {
						// New groups need the group list and tree reloaded to appear.
						GetGroupList();
						BuildTreeView("");
						msg += " - Added new groups: " + countNewGroup.ToString() + MsgLF;
					}
					if (cancel) {
						msg += " - Import canceled";
					}
					MessageBox.Show(msg);
				}
			}
		}

		/// <summary>
		/// Writes a header line, then one line per grid row in grid order, to the chosen CSV. The
		/// header comes from GetGoogleColumnTitles followed by GetGoogleCsvString on the same
		/// exporter, and each row gets a fresh exporter filled by CopyFrom.
		/// </summary>
		void actExportToGoogleCSV_Execute(object sender, EventArgs e)
		{
			TStringList lines;
			lines = new TStringList();

		    // save file dialog box
			saveFileDialog1.DefaultExt = "csv";
			saveFileDialog1.Title = "Save Exported Data to a Google CSV (Comma-delimited Text) File...";
			saveFileDialog1.FileName	= "Export from " + this.Text + "_Google.csv";
			DialogResult saveFileDialogResult = saveFileDialog1.ShowDialog();
			if (saveFileDialogResult == DialogResult.OK) {
				string line;

				// Add the line of column headings to the list.
				ContactExport contactExporter = new ContactExport();
				contactExporter.GetGoogleColumnTitles();
				line = contactExporter.GetGoogleCsvString();
				lines.Add(line);

				// Loop through all rows in the DataGridView and add them to the list.
				int personCount = 1;
				foreach (DataGridViewRow row in dataGridView1.Rows)
				{
					// Each row's data is taken from its bound DataRow, so the file holds what the
					// grid currently lists.
					DataRow dRow = (row.DataBoundItem as DataRowView).Row;
					Contact sourceContact = Contact.GetFromDataRow(dRow);
					contactExporter = new ContactExport();
					contactExporter.CopyFrom(sourceContact);
					line = contactExporter.GetGoogleCsvString();
					lines.Add(line);
					personCount++;
				}
				// Nothing is written until every row has been converted.
				lines.SaveToFile(saveFileDialog1.FileName);
			}			
		}

		/// <summary>
		/// The file is validated with messages on before any import begins, so only a file with the
		/// required columns is read.
		/// </summary>
		void actImportFromGoogleCSV_Execute(object sender, EventArgs e)
		{
			// open file dialog box
			openFileDialog1.Title = "Open Google CSV file";
			openFileDialog1.Filter = @"Comma-separated file (*.csv)|*.csv";
			openFileDialog1.FileName = "";
			DialogResult dialogRes = openFileDialog1.ShowDialog();
			
			if (dialogRes == DialogResult.OK && IsValidGoogleCSVFile(openFileDialog1.FileName, false)) {
				ImportFromGoogleCSVFile(openFileDialog1.FileName);
			}
		}

		/// <summary>
		/// Reads only the header row and accepts the file when it has "Group Membership", "Given
		/// Name" and "Family Name" columns. ASilentCheck suppresses all messages, and any read
		/// error returns false.
		/// </summary>
		bool IsValidGoogleCSVFile(string AFileName, bool ASilentCheck)
		{
			CsvReader csv = null;
			Dictionary<int, string> tgtFields = new Dictionary<int, string>();
			string[] fieldHeaderList = null;
			
			// open CSV file, fill tgtFields
			try {
				// The true flag lets a byte-order mark pick the encoding, with Encoding.Default
				// when there is none, and the reader's second true treats the first record as
				// headers.
				csv = new CsvReader(new StreamReader(AFileName, Encoding.Default, true), true);
				// Short records yield null for missing fields instead of throwing.
				csv.MissingFieldAction = MissingFieldAction.ReplaceByNull;
				fieldHeaderList = csv.GetFieldHeaders();
			} catch (Exception e) {
				if (! ASilentCheck)
					MessageBox.Show(e.Message);
				return false;
			} finally {
				// The reader is released right after the headers are read; only the header array
				// is used below.
				if (csv != null)
					csv.Dispose();
			}
			for (int j = 0; j < fieldHeaderList.Length; j++) {
				// tgtFields maps column index to header text, and ContainsValue below matches
				// names exactly and case-sensitively.
				tgtFields.Add(j, fieldHeaderList[j]);
			}
			
			// if CSV headers not configured - nothing to import
			if (tgtFields.Count == 0) {
				// An empty header row leaves nothing to map.
				if (! ASilentCheck)
					MessageBox.Show("Source was not mapped to Target - import is not possible", 
					                "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			
			// check if CSV export file contains mandatory fields
			
			// Group Membership
			if (! tgtFields.ContainsValue("Group Membership")) {
				if (! ASilentCheck)
					MessageBox.Show("Column 'Group Membership' not found, import is not possible." + Environment.NewLine +
					                "Please check if the file is really an export from GMail.",
					                "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false; // cannot import anyway, because Group are mandatory in our database logic
			}
			
			// Names
			if (! tgtFields.ContainsValue("Given Name")) {
				if (! ASilentCheck)
					MessageBox.Show("Column 'Given Name' not found - cannot import", 
					                "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			if (! tgtFields.ContainsValue("Family Name")) {
				if (! ASilentCheck)
					MessageBox.Show("Column 'Family Name' not found - cannot import", 
					                "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Reopens the file, maps column index to header, reads each record into an array of
		/// fieldCount strings, skips all-empty rows, and builds a Contact through
		/// GetContactFromGoogleCSVArray. Each contact then goes through the same name matching.
		/// Unlike the database import, the group id is copied inside each branch that copies
		/// imported data.
		/// </summary>
		private void ImportFromGoogleCSVFile(string AFileName)
		{
			string msg = string.Empty;
			int countAdded, countIgnored, countUpdated, countSkipped, countNewGroup;
			bool doUpdateAll, cancel;
			int fieldCount;
			string[] fieldHeaders = null;
			string s = string.Empty;
			
			// open CSV file, fill tgtFields
			CsvReader csv = null;
			Dictionary<int, string> tgtFields = new Dictionary<int, string>();
			csv = new CsvReader(new StreamReader(AFileName, Encoding.Default, true), true);
			csv.MissingFieldAction = MissingFieldAction.ReplaceByNull;
			// Every record is read for the header's column count; missing fields become null.
			fieldCount = csv.FieldCount;
			fieldHeaders = csv.GetFieldHeaders();
			for (int j = 0; j < fieldHeaders.Length; j++) {
				// slSourceFields is form-level and is not cleared here, so each import appends the
				// headers again.
				slSourceFields.Add(fieldHeaders[j]);
			}
			for (int j = 0; j < fieldHeaders.Length; j++) {
				tgtFields.Add(j, fieldHeaders[j]);
			}

			// true import code - move contacts from csv file to the DataGridView
			cancel = false; // the User not canceled import yet
			countAdded = 0;
			countUpdated = 0; countSkipped = 0; countIgnored = 0;
			countNewGroup = 0;
			doUpdateAll = false;
			try {
				// The grid is hidden so it does not redraw for each saved contact; the finally
				// block shows it again.
				dataGridView1.Visible = false;
				Cursor.Current = Cursors.WaitCursor;
				// Cancel is checked at the top of each record, so the loop ends before the next
				// record once the user cancels.
				while (csv.ReadNextRecord()) {
					if (cancel)
						break;
					string[] rowValues = new string[fieldCount];
					for (int j = 0; j < fieldCount; j++)
						rowValues[j] = csv[j];
					// Blank rows are neither counted nor stepped on the progress bar.
					if (! UUtils.IsArrayEmpty(rowValues)) {
					   	Contact srcContact; 
					   	srcContact = GetContactFromGoogleCSVArray(tgtFields, rowValues);
						// search in our database
						Contact tgtContact;
						tgtContact = IsContactFoundByName(srcContact.FirstName, srcContact.LastName);
						if (tgtContact != null) {
							// same contact found : update ?						
							tgtContact.IsNew = false;

							if (tgtContact.SameAsImported(srcContact)) {
								countIgnored++;
							} else if (doUpdateAll) { // update all existing by imported file
								srcContact.GroupID = tgtContact.GroupID;
								tgtContact.CopyFromImported(srcContact);
								tgtContact.Save();
								countUpdated++;
							} else {
								// run the Merge Assistant to decide what to do with this particular contact
								using (frmMergeEditor frm = new frmMergeEditor()) {
									frm.CurrContact = tgtContact;
									frm.ImportedContact = srcContact;
									frm.Initialize();
									if (MergeFormWidth > 0)
										frm.Width = MergeFormWidth;
									if (MergeFormHeight > 0)
										frm.Height = MergeFormHeight;
									frm.ShowDialog(this);
									MergeFormWidth = frm.Width;
									MergeFormHeight = frm.Height;
									switch (frm.mergeResult) {
										case MergeResult.Cancel :
											cancel = true; 
											break;
										case MergeResult.Skip :
											// ignore this particular row to be imported into Target.
											countSkipped++;
											break;
										case MergeResult.Update :
											srcContact.GroupID = tgtContact.GroupID;
											tgtContact.CopyFromImported(srcContact);
											tgtContact.Save(); 
											countUpdated++;
											break;
										case MergeResult.PartialUpdate :
											// PartialUpdate saves the target without copying
											// imported fields or group id.
											tgtContact.Save(); 
											countUpdated++;
											break;
										case MergeResult.UpdateAll :
											// merge all imported contacts to existing with the same name
											doUpdateAll = true;
											srcContact.GroupID = tgtContact.GroupID;
											tgtContact.CopyFromImported(srcContact);
											tgtContact.Save();
											countUpdated++;
											break;
									}
								}
							}
						} else { 
							// new contact - add to the Target
							bool newGroup = false;
							// When the ref flag comes back true, a new group is counted for the
							// summary and the tree rebuild.
							srcContact.GroupID = GetGroupIDByName(srcContact.GroupName, ref newGroup);
							if (newGroup)
								countNewGroup++;
							srcContact.Save();
							countAdded++;
						}
						progressBar1.PerformStep();
						Update();
					}						
				}
			}
			finally {
				// This runs even if reading throws. The exception then propagates past the summary
				// below, so no result message is shown.
				csv.Dispose();
				ProgressBarStop();
				dataGridView1.Visible = true;
				Cursor.Current = Cursors.Default;
			}
			if (countAdded > 0 || countSkipped > 0 || countUpdated > 0 || countIgnored > 0 || countNewGroup > 0)
			{
				ReopenContacts();
				msg = "Import result:" + MsgLF + MsgLF;
				msg += " - Imported " + countAdded.ToString() + " new records" + MsgLF;
				msg += " - Updated " + countUpdated.ToString() + " records" + MsgLF;
				msg += " - Skipped " + countSkipped.ToString() + " records" + MsgLF;
				if (countIgnored > 0)
					msg += " - Ignored " + countIgnored.ToString() + " records (identical data)" + MsgLF;
				if (countNewGroup > 0) {
					GetGroupList();
					BuildTreeView("");
					msg += " - Added new groups: " + countNewGroup.ToString() + MsgLF;
				}
				if (cancel) {
					msg += " - Import canceled";
				}
				MessageBox.Show(msg);
			}
		}

		/// <summary>
		/// Lets the user pick a .vcf file and imports its cards; cancelling does nothing.
		/// </summary>
		void actImportFromVCard_Execute(object sender, EventArgs e)
		{
			// open file dialog box
			openFileDialog1.Title = "Open vCard file";
			openFileDialog1.Filter = @"vCard file (*.vcf)|*.vcf";
			openFileDialog1.FileName = "";
			DialogResult dialogRes = openFileDialog1.ShowDialog();
			
			if (dialogRes == DialogResult.OK) {
				ImportFromVCardFile(openFileDialog1.FileName);
			}
		}

		/// <summary>
		/// Asks for the target group, splits the file into card records, parses each one into a new
		/// Contact in that group, then matches by name. Any exception shows its message and
		/// abandons the remaining records, while contacts already saved stay saved.
		/// </summary>
		private void ImportFromVCardFile(string AFileName)
		{
			string msg = "";
			int countAdded, countIgnored, countUpdated = 0, countSkipped = 0;
			bool doUpdateAll;
			bool cancel;

			try {

				countAdded = 0;
				countIgnored = 0;
				doUpdateAll = false;
				cancel = false; // the User not canceled import yet

				// ask for the target group
				int GroupID = PromptEnterGroup();
				// -1 means no group was chosen, so the file is never read.
				if (GroupID == -1)
					return;
				
				// read vCard source
				string sRecord = "";
				bool bRecordIsComplete = false;
				bool first = true;
				string[] lines =  System.IO.File.ReadAllLines(AFileName);
				List<string> records = new List<string>();
				// Lines accumulate until one starts with END:VCARD, which closes the record, and
				// the next line begins a new one. For example, six lines forming two BEGIN..END
				// blocks give two records of three lines each. Lines after the last END:VCARD
				// never form a record.
				foreach (string l in lines) {
					if (first) {
						// first line - start with the new record
						sRecord = l;
						first = false;
					} else {
						sRecord = sRecord + Environment.NewLine + l;
					}
					bRecordIsComplete =  l.StartsWith("END:VCARD");
					// add record if complete
					if (bRecordIsComplete) {
						records.Add(sRecord);
						first = true;
					}
				}
				// import each record as the new contact
				foreach (string s in records) {
					if (cancel) {
						break;
					}
					// Each record is re-encoded as UTF-8 in memory so the vCard parser can read it
					// through a StreamReader, whose default UTF-8 decoding matches.
					System.IO.Stream stream = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(s));
			        System.IO.StreamReader sr = new System.IO.StreamReader(stream);
					vCard card = new vCard(sr);
					Contact newContact = new Contact();
				   	newContact.CopyFromVCardItem(card);
					// The prompted group applies only to new contacts; a match takes the existing
					// contact's group below.
					newContact.GroupID = GroupID;
					// load the new contact card
					Contact oldContact;
					oldContact = IsContactFoundByName(newContact.FirstName, newContact.LastName);
					if (oldContact != null) {
						oldContact.IsNew = false;
						// Matched contacts keep their existing group, whatever the merge result.
						newContact.GroupID = oldContact.GroupID;
						if (oldContact.SameAsImported(newContact)) {
							countIgnored++;
						} else {
							if (doUpdateAll) {
								oldContact.CopyFromImported(newContact);
								oldContact.Save();
								countUpdated++;
							} else {
								// run the Merge Assistant
								using (frmMergeEditor frm = new frmMergeEditor()) {
									frm.CurrContact = oldContact;
									frm.ImportedContact = newContact;
									frm.Initialize();
									if (MergeFormWidth > 0)
										frm.Width = MergeFormWidth;
									if (MergeFormHeight > 0)
										frm.Height = MergeFormHeight;
									frm.ShowDialog(this);
									MergeFormWidth = frm.Width;
									MergeFormHeight = frm.Height;
									switch (frm.mergeResult) {
										case MergeResult.Cancel :
											cancel = true; 
											break;
										case MergeResult.Skip :
											// ignore this particular row to be imported into Target.
											countSkipped++;
											break;
										case MergeResult.PartialUpdate :
											oldContact.Save(); 
											countUpdated++;
											break;
										case MergeResult.Update :
											oldContact.CopyFromImported(newContact);
											oldContact.Save(); 
											countUpdated++;
											break;
										case MergeResult.UpdateAll :
											// merge all imported contacts to existing with the same name
											doUpdateAll = true;
											oldContact.CopyFromImported(newContact);
											oldContact.Save();
											countUpdated++;
											break;
									}
								}
							}
						}
					} else {
						// contact with same name not found - add it
						newContact.Save();
						countAdded++;
					}
					// display progress bar while operating with large files
					progressBar1.PerformStep();
					Update();

				}

				// There is no new-group counter here, because every new card goes into the
				// prompted group.
				if (countAdded > 0 || countSkipped > 0 || countUpdated > 0 || countIgnored > 0) {
					ReopenContacts();
					msg = "Import result:" + MsgLF + MsgLF;
					msg += " - Imported " + countAdded.ToString() + " new records" + MsgLF;
					msg += " - Updated " + countUpdated.ToString() + " records" + MsgLF;
					msg += " - Skipped " + countSkipped.ToString() + " records" + MsgLF;
					if (countIgnored > 0)
						msg += " - Ignored " + countIgnored.ToString() + " records (identical data)" + MsgLF;
					if (cancel) {
						msg += " - Import canceled";
					}
					MessageBox.Show(msg);
				}

			} catch (System.Exception ex) {
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Writes every grid row as a vCard into one file, one card after another, overwriting any
		/// existing file, with internet and local images not embedded.
		/// </summary>
		void actExportToVCard_Execute(object sender, EventArgs e)
		{
			// save file dialog box
			saveFileDialog1.DefaultExt = "vcf";
			saveFileDialog1.Title = "Save Exported Data to a vCard File...";
			saveFileDialog1.FileName	= "Export from " + this.Text + ".vcf";
			DialogResult saveFileDialogResult = saveFileDialog1.ShowDialog();
			if (saveFileDialogResult == DialogResult.OK) {
				StreamWriter w;
				w = new StreamWriter(saveFileDialog1.FileName, false);
				// Loop through all rows in the DataGridView and add them to the list.
				foreach (DataGridViewRow row in dataGridView1.Rows)
				{
					DataRow dRow = (row.DataBoundItem as DataRowView).Row;
					Contact contact = Contact.GetFromDataRow(dRow);
					vCard vc = new vCard();
					contact.CopyToVCardItem(vc);
					// A new writer is made per contact with the same settings, and all of them
					// write to the shared StreamWriter.
					vCardStandardWriter vcw = new vCardStandardWriter();
					vcw.EmbedInternetImages = false;
					vcw.EmbedLocalImages = false;
					vcw.Write(vc, w);
				}
				// Everything is flushed and closed only after the loop finishes.
				w.Flush();
				w.Close();
			}					
		}

		/// <summary>
		/// A mouse-down on a data cell attaches the grid context menu and, on a right-click, shows
		/// it at the cursor. Header clicks (row or column index -1) detach the menu, so headers get
		/// no context menu.
		/// </summary>
		private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			if ((e.RowIndex != -1) && (e.ColumnIndex != -1)) {
				dataGridView1.ContextMenuStrip = cmGrid;
				if (e.Button == MouseButtons.Right) {
					DataGridViewCell c = (sender as DataGridView).Rows[e.RowIndex].Cells[e.ColumnIndex];
					// An already-selected cell keeps the current selection, so a multi-row
					// selection survives the right-click; otherwise the clicked cell becomes
					// current.
					if (!c.Selected) {
						dataGridView1.CurrentCell = c;
					}
					
					// Cursor.Position is in screen coordinates, so it is converted to the grid's
					// client coordinates for Show.
					Point p = dataGridView1.PointToClient(Cursor.Position);
					cmGrid.Show(dataGridView1, p);
				}
			} else {
				dataGridView1.ContextMenuStrip = null;
			}
		}		

		/// <summary>
		/// Only file-drop data is accepted; any other drag shows the no-drop effect.
		/// </summary>
		private void frmMain_DragEnter(object sender, DragEventArgs e)
		{
			// if smth not FileDrop - nothing to do
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false)) {
				e.Effect = DragDropEffects.All;
			} else {
				e.Effect = DragDropEffects.None;
				return;
			}
		}
	}
}
