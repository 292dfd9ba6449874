/*
 * Moves contacts between the main form and outside formats, and keeps the window in the system
 * tray. Outlook export walks the grid rows, turns each bound row into a Contact, and saves it as a
 * new item in the default Outlook Contacts folder. CSV import opens the file and normalizes its
 * headers. It then matches the headers against the FieldMap keys, fixes the group or reads it from
 * a Group column, and passes each non-blank record to ImportSpreadsheetRow. Running counters
 * report the outcome. The Google conversion reads one row column by column; type columns set state
 * that the following value columns use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;

using Crad.Windows.Forms.Actions;

using Thought.vCards;
using SKYPE4COMLib;

using System.Data.SqlTypes;
using FirebirdSql.Data.FirebirdClient;

using LumenWorks.Framework.IO.Csv;

namespace EZContactBook
{
    public partial class frmMain : Form
	{

		/// <summary>
		/// The grid rows define what is exported, so the current contents of dataGridView1 are
		/// sent, not the whole database.
		/// </summary>
		private void actExportToOutlook_Execute(object sender, System.EventArgs e)
		{
			// If Outlook is not detected the user must confirm; the default button is No, so
			// pressing Enter cancels.
			if (!u.IsOutlookInstalled())
			{
				DialogResult d = MessageBox.Show("MS Outlook doesn't seem to be installed on this computer." +
					Environment.NewLine + "Are you sure you want to try export data to MS Outlook?", "Confirm",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (d != DialogResult.Yes)
					return;
			}

			Cursor.Current = Cursors.WaitCursor;
			ProgressBarStart(dataGridView1.RowCount);
			int ExportedCount = 0;
			// Declared outside the try so the finally block can run even if creating the COM
			// application throws.
			Outlook._Application OLApp = null;
			Outlook.MAPIFolder OLFolder = null;
			try
			{
				// Creates the Outlook application through COM interop; a failure here skips the
				// loop and still reaches the finally summary.
				OLApp = new Outlook.ApplicationClass();
				OLFolder = OLApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts) as Outlook.MAPIFolder;

				foreach (DataGridViewRow dr in dataGridView1.Rows)
				{
					DataRow row = (dr.DataBoundItem as DataRowView).Row;
					Contact c = Contact.GetFromDataRow(row);

					// Items.Add creates the item in the Contacts folder, but nothing is stored
					// until Save further down.
					Outlook.ContactItem contact = OLFolder.Items.Add(Outlook.OlItemType.olContactItem) as Outlook.ContactItem;
					contact.FirstName = c.FirstName;
					contact.LastName = c.LastName;

					contact.HomeTelephoneNumber = UUtils.FormatPhoneNo(c.HomePhoneNo);
					// The home cell number goes to Outlook's mobile field, while the work cell
					// number later goes to the car phone field.
					contact.MobileTelephoneNumber = UUtils.FormatPhoneNo(c.HomeCellNo);
					contact.Email1Address = c.HomeEmail1;
					contact.Email2Address = c.HomeEmail2;
					contact.PersonalHomePage = c.HomeWebPage;

					// The second street line is appended after frmMain.MsgLF, so Outlook gets a
					// two-line street when both lines are present.
					contact.HomeAddressStreet += c.HomeStreetAddress1;
					if (UUtils.NotEmpty(c.HomeStreetAddress2))
						contact.HomeAddressStreet += frmMain.MsgLF + c.HomeStreetAddress2;

					contact.HomeAddressCity = c.HomeCity;
					contact.HomeAddressState = c.HomeStateProv;
					contact.HomeAddressPostalCode = c.HomeZIPPostal;
					contact.HomeAddressCountry = c.HomeCountry;


					// DateTime.MinValue means no birthday, and the field is then left unset.
					if (c.BirthDate != DateTime.MinValue)
					{
						DateTime dBirthDate = c.BirthDate;
						// A date in year 1 other than MinValue keeps its month and day but moves
						// to 1899; for example 0001-03-14 is written as 1899-03-14.
						if (dBirthDate.Year == 1)
						{
							dBirthDate = new DateTime(1899, dBirthDate.Month, dBirthDate.Day);
						}

						contact.Birthday = dBirthDate;
					}

					// The extension is added as text, so a work number with extension 22 becomes
					// "<formatted number> x22".
					string str = UUtils.FormatPhoneNo(c.WorkPhoneNo);
					if (UUtils.NotEmpty(c.WorkExt))
					{
						str = str + " x" + c.WorkExt;
					}
					contact.BusinessTelephoneNumber = str;

					// Toll-free goes to Outlook's second business phone, and the work e-mail goes
					// to Email3 because Email1 and Email2 hold the home addresses.
					contact.Business2TelephoneNumber = UUtils.FormatPhoneNo(c.WorkTollFree);
					contact.BusinessFaxNumber = UUtils.FormatPhoneNo(c.WorkFax);
					contact.CarTelephoneNumber = UUtils.FormatPhoneNo(c.WorkCellNo);
					contact.WebPage = c.WorkWebPage;
					contact.Email3Address = c.WorkEmail;
					contact.JobTitle = c.WorkTitle;
					contact.CompanyName = c.WorkCompany;
					contact.Department = c.WorkDepartment;

					contact.BusinessAddressStreet = c.WorkStreetAddress1;
					if (UUtils.NotEmpty(c.WorkStreetAddress2))
						contact.BusinessAddressStreet = contact.BusinessAddressStreet + frmMain.MsgLF + c.WorkStreetAddress2;

					contact.BusinessAddressCity = c.WorkCity;
					contact.BusinessAddressState = c.WorkStateProv;
					contact.BusinessAddressPostalCode = c.WorkZIPPostal;
					contact.BusinessAddressCountry = c.WorkCountry;

					contact.Body = c.Notes;

					// A failed save stops the whole export after a message. Earlier contacts stay
					// saved, and the finally block still reports how many were exported.
					try
					{
						contact.Save();
					}
					catch (Exception excep)
					{
						str = excep.Message;
						// A message containing "WAB DLL" gets a pointer to the help page.
						if (str.IndexOf("WAB DLL") > -1)
						{
							str = "Compatibility error exporting to Outlook - see help page for solution. Error details : " +
								str;
						}
						else
						{
							str = "Error exporting to Outlook, details : " + str;
						}
						MessageBox.Show(str, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}

					ExportedCount++;

					// Update repaints the form on each row so the progress bar moves while the
					// loop holds the UI thread.
					progressBar1.PerformStep();
					this.Update();
				}
			}
			finally
			{
				// Runs on success, on a save error and on any exception, so the cursor and
				// progress bar are always reset and a count is always shown.
				Cursor.Current = Cursors.Default;
				ProgressBarStop();

				string MsgResult = ExportedCount + " contacts have been exported in " +
						ProgressBarStop();
				MessageBox.Show(MsgResult);
			} //end

		}

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a user close is turned into hiding to the tray. Other reasons, such as Windows
			// shutdown or an application exit, save settings and let the form close.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				// The user wants to close the form, instead just minimize it
				e.Cancel = true;
				// SaveSettings is not called on this path, because the program keeps running.
				this.Hide();
				ShowBaloonText();
			}
			else
			{
				SaveSettings();
			}
		}

		private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// The toggle handler does not read its EventArgs, so passing null is enough here.
			actToggleWindowState_Execute(this, null);
		}

		private void actToggleWindowState_Execute(object sender, EventArgs e)
		{
			// If this is visible and not minimized then minimize the window to the tray.
			if ((this.Visible == true) && (WindowState != FormWindowState.Minimized))
			{
				this.Hide();
				ShowBaloonText();
			}
			else
			{
				// Show the form on the task bar.
				Show();

				// Set the form's window state.
				if (WindowState == FormWindowState.Minimized)
				{
					WindowState = FormWindowState.Normal;
				}

				// Show the app on the task bar if it is not shown.
				if (ShowInTaskbar == false)
				{
					ShowInTaskbar = true;
				}

				// Focus goes to the search box so the user can type straight after restoring.
				edtSearch.Focus();
			}
		}

		private void ShowBaloonText()
		{
			this.notifyIcon1.BalloonTipText = "Program is still running, it has just been minimized." + Environment.NewLine + "Double click to bring it back to normal size";
			// The balloon is requested for 1000 ms; Windows may keep it shown for a different
			// time.
			this.notifyIcon1.ShowBalloonTip(1000);
		}

		private void cmNotifyIcon_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// If this is minimized, set the first menuitem to appear
			// when the context menu is displayed.
			bool bRestored = (WindowState == FormWindowState.Minimized || !this.Visible);
			miOpenProgram.Visible = bRestored;
			separator1.Visible = bRestored;

		}

		private void actExportToExcel_Execute(object sender, EventArgs e)
		{
		}


		/// <summary> Displays a group selection dialog and asks the user to select a group.
        /// If there are no groups defined it will be added a new group and this group will be used for import.
        /// </summary>
        /// <returns> Returns -1 if cancelled, otherwise it returns group id</returns>
		private int PromptEnterGroup()
		{
			// -1 is the cancel result; callers treat it as the signal to stop the import.
			int Result = -1;

			// With no groups at all, no selection dialog is shown. The ID of the group created by
			// AddNewGroup is returned directly.
			if (groups.Count == 0)
			{
				Result = AddNewGroup();
				return Result;
			}
			using (frmSelectGroup frm = new frmSelectGroup())
			{
				DialogResult dr = frm.ShowDialog(this);
				if (dr == DialogResult.OK)
				{
					// groups is keyed by group name, so the dialog's chosen name is turned into
					// its position and then into the stored ID.
					Result = groups.Values[groups.IndexOfKey(frm.GroupName)];
				}
			}
			return Result;

		}

		/// <summary> Opens an OpenFileDialog and imports contacts from the selected CSV file.
        /// Import may ask to assign missing columns from CSV file to ECB columns.
        /// </summary>
		private void ImportFromCSV()
		{
			openFileDialog1.Title = "Open CSV file";
			openFileDialog1.Filter = "Comma-separated file (*.csv)|*.csv";
			// Clearing FileName stops the dialog from offering the previously chosen file.
			openFileDialog1.FileName = "";

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				ImportFromCSVFile(openFileDialog1.FileName);
			}
		}

		/// <summary> Opens CSV file and actually imports data into ECB database </summary>
		/// <param name="AFileName"> CSV file name </param>
		private void ImportFromCSVFile(string AFileName)
		{
			// GroupID stays fixed for the whole file when there is no Group column; otherwise it
			// is replaced per record.
			int GroupID = -1;
			string sTragetFieldName = string.Empty;
			int iTragetFieldIdx;
			int tmpIntValue;

			int iANotchange = 0;
			int iInserted = 0;
			int iUpdated = 0;
			int iSimilar = 0;
			int iGroupsCreateCount = 0;
			bool iSimquestRecord = false;
			bool Cancelled = false;

			string[] headerArray = null;
			CsvReader csv = null;

			// FieldCount from the header row sets the width of every record array read later.
			int CSVHeaderColumnCount = 1;

			string s;

			// Clear all stringlists
			slDetailData.Clear();
			slSourceFields.Clear(); // spreadsheet fields
			slTargetFields.Clear();
			slNotLinkedTargetFields.Clear();
			slImportMap.Clear();
			slNotLinkedSourceFields.Clear(); //spreadsheet fields

			#region sheet open and Headers preparation
			// columns like firstname or first name should be replaced as well
			try
			{
				csv = new CsvReader(new StreamReader(AFileName, Encoding.Default, true), true); /* encoding detection (for utf-8 and utf-16) is done
                                                                                                 * in constructor (third parameter is true)
                                                                                                 * without it - all non-english characters are missing afterwards
                                                                                                 *  */

				// specifics for cases where the last data column is empty or has missing delimiter
				csv.MissingFieldAction = MissingFieldAction.ReplaceByNull;
				// header column count
				CSVHeaderColumnCount = csv.FieldCount;
				headerArray = csv.GetFieldHeaders();

				for (int i = 0; i < headerArray.Length; i++)
				{
					s = headerArray[i];
					// Matching is done on lowercase text, so "FIRSTNAME" or "First name" are also
					// changed to "First Name" and can match the target field name.
					if (s.ToLower() == "firstname" || s.ToLower() == "first name")
						headerArray[i] = "First Name";

					if (s.ToLower() == "lastname" || s.ToLower() == "last name")
						headerArray[i] = "Last Name";
				}

			}
			catch (Exception e)
			{
				// The open step has its own error handling because the later finally block assumes
				// csv and headerArray exist.
				if (csv != null)
					csv.Dispose();
				MessageBox.Show(e.Message);
				return;
			}
			#endregion sheet open and Headers preparation

			try
			{
				/* Reading Firstrow - fields names */
				for (int i = 0; i < headerArray.Length; i++)
				{
					slSourceFields.Add(headerArray[i]);
				}

				/* GROUP worksheet field support */
				tmpIntValue = slSourceFields.IndexOf("Group");

				if (tmpIntValue == -1)
				{
					GroupID = PromptEnterGroup();
					// Returning here still runs the finally block, which disposes the reader.
					if (GroupID == -1)
					{
						Cancelled = true;
						// We don't show a message - perhaps it was only a mistake that he selected "Yes"
						return;
					}
				}

				// The target list is built from FieldMap keys, so a CSV header maps automatically
				// only when it equals one of those keys.
				foreach (KeyValuePair<string, string> kvp in frmMain.FieldMap)
				{
					slTargetFields.Add(kvp.Key);
				}


				// prepare import "table" - mapping import columns to ECB fields
				for (int i = 0; i < slSourceFields.Count; i++)
				{
					// Group requires special treatment - we skip it
					if (tmpIntValue > -1 && slSourceFields[i].ToUpper() == "GROUP")
						continue;

					// A header that matches a target adds a "source=target" line; for example the
					// header "Last Name" adds "Last Name=Last Name".
					iTragetFieldIdx = slTargetFields.IndexOf(slSourceFields[i]);
					if (iTragetFieldIdx > -1)
						slImportMap.Add(slSourceFields[i] + "=" + slTargetFields[iTragetFieldIdx]);
					else
						slNotLinkedSourceFields.Add(slSourceFields[i]);
				}

				for (int i = 0; i < slTargetFields.Count; i++)
				{
					sTragetFieldName = slTargetFields[i];
					// A target with no entry in the map is listed as unlinked, except "NAME",
					// which is never offered for manual mapping.
					if ((slImportMap.IndexOfName(sTragetFieldName) == -1) && (sTragetFieldName.ToUpper() != "NAME"))
					{
						slNotLinkedTargetFields.Add(sTragetFieldName);
					}
				}

				// The mapping dialog opens only when there is something to pair on both sides.
				// Cancelling it ends the import with nothing written.
				if ((slNotLinkedSourceFields.Count > 0) && (slNotLinkedTargetFields.Count > 0))
				{
					using (frmImportMapping frmMap = new frmImportMapping())
					{
						DialogResult dr = frmMap.ShowDialog(this);
						if (dr != DialogResult.OK)
						{
							return;
						}
					}
				}

				Cancelled = false;
				iInserted = 0;
				iUpdated = 0;
				iANotchange = 0;
				iGroupsCreateCount = 0;
				iSimilar = 0;
				iSimquestRecord = false;


				// Without at least one mapped column no field could be filled, so the import stops
				// before reading any data.
				if (slImportMap.Count == 0)
				{
					MessageBox.Show("Source was not mapped to Target - import is not possible", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// First and last name columns must both be mapped; rows are matched on them, so
				// the import stops without them.
				// slImportMap holds "source=target" lines, so the source column is looked up by
				// its target field.
				string SourceOf(string ATarget)
				{
					// Example: the line "Given=First Name" matches the target "First Name" and
					// returns "Given".
					for (int m = 0; m < slImportMap.Count; m++)
						if (slImportMap.ValueFromIndex(m) == ATarget)
							return slImportMap[m].Substring(0, slImportMap[m].IndexOf('='));
					// An empty result normally finds no source column below, which triggers the
					// "not mapped" message.
					return "";
				}
				// The positions are taken from slSourceFields, which follows the header order, so
				// they index the record arrays directly.
				int iFirstNameColumn = slSourceFields.IndexOf(SourceOf("First Name"));
				int iLastNameColumn = slSourceFields.IndexOf(SourceOf("Last Name"));

				if (iFirstNameColumn == -1)
				{
					MessageBox.Show("First Name is not mapped - cannot import", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				if (iLastNameColumn == -1)
				{
					MessageBox.Show("Last Name is not mapped - cannot import", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				// The grid is hidden while rows are written; the finally block shows it again on
				// every exit path.
				dataGridView1.Visible = false;
				Cursor.Current = Cursors.WaitCursor;

				/* Import data lines */
				while (csv.ReadNextRecord())
				{
					// Cancelled is set through a ref parameter by ImportSpreadsheetRow, so a
					// cancel there stops the loop before the next record.
					if (Cancelled == true)
					{
						break;
					}
					// A new array per record; with ReplaceByNull, fields missing at the end of a
					// short line arrive as null.
					string[] dnaArray = new string[CSVHeaderColumnCount];
					for (int i = 0; i < CSVHeaderColumnCount; i++)
					{
						dnaArray[i] = csv[i];
					}

					// Rows with no values are skipped and appear in none of the counters.
					if (UUtils.IsArrayEmpty(dnaArray))
					{
						continue;
					}

					if (tmpIntValue > -1)
					{
						// LastAdd starts false for each record, so iGroupsCreateCount rises once
						// for each group that is actually inserted.
						bool LastAdd = false;
						GroupID = GetGroupIDByName(UUtils.GetStrValue(dnaArray[tmpIntValue]), ref LastAdd);
						if (LastAdd)
							iGroupsCreateCount++;

					}

					// Insert / update database
					ImportSpreadsheetRow(dnaArray, GroupID, ref iUpdated, ref iANotchange, ref iInserted, ref iSimilar, ref iSimquestRecord, ref Cancelled, iFirstNameColumn, iLastNameColumn);
				}
			}
			finally
			{
				// Runs after early returns too, such as a cancelled mapping or a missing name
				// column.
				csv.Dispose();
				ProgressBarStop();
				dataGridView1.Visible = true;
				Cursor.Current = Cursors.Default;
			}

			// The summary, the contact reload and the group refresh happen only if some record was
			// counted. A file of blank rows ends with no message.
			if ((iInserted > 0) || (iUpdated > 0) || (iSimilar > 0) || (iANotchange > 0) || (iGroupsCreateCount > 0))
			{
				ReopenContacts();
				s = "Import result:" + frmMain.MsgLF + frmMain.MsgLF;
				s += " - Imported " + iInserted + " new records" + frmMain.MsgLF;
				s += " - Updated " + iUpdated + " records" + frmMain.MsgLF;
				s += " - Skipped " + iANotchange + " records" + frmMain.MsgLF;
				if (iSimilar > 0)
					s += " - Ignored " + iSimilar + " records (identical data)" + frmMain.MsgLF;
				if (iGroupsCreateCount > 0)
				{
					// New groups were inserted while reading, so the group list and tree are
					// rebuilt to show them.
					GetGroupList();
					BuildTreeView("");
					s += " - Added new groups: " + iGroupsCreateCount + frmMain.MsgLF;
				}
				if (Cancelled == true)
				{
					s += " - Import canceled";
				}
				MessageBox.Show(s);
			}
		}

		/// <summary> Returns group ID from groups list.
        /// </summary>
        /// <param name="AGroupName"> Group name </param>
        /// <param name="ANewAdded"> Out boolean - if new group is added </param>
        /// <returns> Group id </returns>
		private int GetGroupIDByName(string AGroupName, ref bool ANewAdded)
		{
			int tmporal;

			// Group name is passed - needs ID
			tmporal = groupsUpper.IndexOfKey(AGroupName.ToUpper());

			if (tmporal > -1)
				return groupsUpper.Values[tmporal];
			// Group wasn't found - this group is new, need to insert into database and add to groups

			Group g = new Group();
			g.Name = AGroupName;
			// ANewAdded is only ever set to true here, so the caller must reset it before each
			// call.
			ANewAdded = true;
			int result = InsertNewGroup((g));
			// The list is refreshed right away so later records with the same name find this group
			// instead of inserting it again.
			GetGroupList(); // refresh groups list

			return result;

		}

		/// <summary>
		/// AFieldMapping maps a column index to a Google header name. Columns are handled in index
		/// order, so a "type" column affects only value columns after it.
		/// </summary>
		private Contact GetContactFromGoogleCSVArray(Dictionary<int, string> AFieldMapping, string[] AGoogleCSVArray)
		{
			Contact result = new Contact();
			String sSource, sTarget;

			/* the e-mail type variables map the e-mail columns to fields
             * ECB allows two home and one work email per contact
             * */
			var EMail1Type = EmailType.Unknown;

			var pt = EmailType.Unknown;
			var pe = EmailType.Unknown;
			string e1 = "";
			string e2 = "";


			Phone ph = null;
			// Addresses without a type column count as home, because both flags start true.
			bool hom = true;
			bool hom2 = true;
			List<Phone> phones = null;
			WebSite ws = null;

			for (int i = 0; i < AGoogleCSVArray.Length; i++)
			{
				if (AFieldMapping.TryGetValue(i, out sTarget))
				{
					sSource = UUtils.GetStrValue(AGoogleCSVArray[i]);
					// Header names are lowercased here, so the case labels below must be all
					// lowercase.
					sTarget = sTarget.ToLower();
					switch (sTarget)
					{
						case "given name":
							result.FirstName = UUtils.TruncateStr(sSource, 50);
							break;

						case "family name":
							result.LastName = UUtils.TruncateStr(sSource, 50);
							break;

						case "birthday":
							if (UUtils.NotEmpty(sSource))
							{
								result.BirthDateKnown = true;

								// A value containing "/" is parsed as a locale date. Otherwise, a
								// "-" after the first character selects the year-month-day split.
								if (sSource.IndexOf("/") > 0)
								{ // locale specific date
									result.BirthDate = UUtils.TraStringToDateTime(sSource);
								}
								else if (sSource.IndexOf("-") > 0)
								{
									// year-month-day
									String dt = "";
									int iYear = 0;
									int iMonth = 0;
									int iDay = 0;
									// CutStrToken returns the text before the delimiter and leaves
									// the rest in sSource, so "1980-05-17" gives year 1980, month
									// 5, then day 17 from what remains.
									string sPart = UUtils.CutStrToken(ref sSource, ref dt, "-");
									if (UUtils.NotEmpty(sPart))
										iYear = Convert.ToInt32(sPart);
									sPart = UUtils.CutStrToken(ref sSource, ref dt, "-");
									if (UUtils.NotEmpty(sPart))
										iMonth = Convert.ToInt32(sPart);
									if (UUtils.NotEmpty(sSource))
										iDay = Convert.ToInt32(sSource);
									result.BirthDate = new DateTime(iYear, iMonth, iDay);
								}
							}
							else
							{
								result.BirthDateKnown = false;
							}
							break;

						case "notes":
							// replace CRLF with LF
							result.Notes = sSource.Replace("\r\n", "\n");

							break;

						case "group membership":
							// Google puts system groups with *, we don't need that
							if (sSource.StartsWith("* "))
								sSource = sSource.Remove(0, 2);

							// several groups are separated by :::
							if (sSource.IndexOf(":::") > -1)
							{
								// only primary we import, extract it first
								string[] tmparr = System.Text.RegularExpressions.Regex.Split(sSource, ":::");
								if (tmparr.Length > 0)
									sSource = tmparr[0];
							}

							// Group names are cut to 20 characters; most other text fields allow
							// 50.
							result.GroupName = UUtils.TruncateStr(sSource.Trim(), 20);

							break;

						case "e-mail 1 - type":
							/* an e-mail address that is not marked Home
                             * is treated as a work address
                             * */
							if (sSource.IndexOf("Home") > -1)
							{
								EMail1Type = EmailType.Home;
							}
							else
							{
								EMail1Type = EmailType.Work;
							}
							break;

						case "e-mail 1 - value":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 50);
								// e1 keeps the first home address so the e-mail 2 case can place
								// it when both addresses are known.
								if (EMail1Type == EmailType.Home)
								{
									e1 = sSource;
									result.HomeEmail1 = sSource;
								}
								else
								{
									result.WorkEmail = sSource;
								}
							}
							    
							break;

						case "e-mail 2 - type":
							if (sSource.IndexOf("Home") > -1)
							{
								pt = EmailType.Home;
							}
							else
							{
								pt = EmailType.Work;
							}
							break;

						case "e-mail 2 - value":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 50);
								e2 = sSource;
								// When both e-mails are Home, the first is HomeEmail1 and the
								// second HomeEmail2, as the Google export writes them.
								if (EMail1Type == EmailType.Home && pt == EmailType.Home)
								{
									result.HomeEmail1 = e1;
									result.HomeEmail2 = e2;
								}
								else if (EMail1Type == EmailType.Home)
								{
									result.HomeEmail1 = e1;
								}
								else if (pt == EmailType.Home)
								{
									result.HomeEmail1 = e2;
								}
								if (pt == EmailType.Work)
								{
									result.WorkEmail = sSource;
								}
							}
							    
							break;

						// optional, 3rd email type work
						case "e-mail 3 - type":
							if (sSource.IndexOf("Home") > -1)
							{
								pe = EmailType.Home;
							}
							else
							{
								pe = EmailType.Work;
							}
							break;

						case "e-mail 3 - value":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 50);
								// only a work address is taken from the 3rd e-mail
								if (pe == EmailType.Work)
								{
									result.WorkEmail = sSource;
								}
							}
							break;

						case "phone 1 - type":
						case "phone 2 - type":
						case "phone 3 - type":
						case "phone 4 - type":
							// "Work Fax" is tested before "Work", since "Work Fax" also contains
							// "Work"; a type such as "Home Fax" contains "Home" and is filed as a
							// home phone.
							if (sSource.IndexOf("Home") > -1)
							{
								ph = new Phone();
								ph.Type = PhoneType.Home;
							}
							else if (sSource.IndexOf("Work Fax") > -1)
							{
								ph = new Phone();
								ph.Type = PhoneType.WorkFax;
							}
							else if (sSource.IndexOf("Work") > -1)
							{
								ph = new Phone();
								ph.Type = PhoneType.Work;
							}
							else if (sSource.IndexOf("Mobile") > -1)
							{
								ph = new Phone();
								ph.Type = PhoneType.Mobile;
							}
							break;

						case "phone 1 - value":
						case "phone 2 - value":
						case "phone 3 - value":
						case "phone 4 - value":
							// no phone, do not execute
							if (!UUtils.NotEmpty(sSource) || ph == null)
								break;
							phones = new List<Phone>();

							if (sSource.IndexOf(":::") > -1)
							{
								// Several numbers in one cell all take the same type; each one
								// gets its own Phone object.
								string[] pArr = System.Text.RegularExpressions.Regex.Split(sSource, ":::");
								foreach (string phs in pArr)
								{
									Phone p2 = new Phone();
									p2.Type = ph.Type;
									if (phs.IndexOf("x") > -1)
									{
										String phstr = phs;
										String tk = "";
										// The text before the first "x" becomes the number and the
										// rest, digits only, the extension; "555-1234 x 22" gives
										// extension "22".
										string ok = UUtils.CutStrToken(ref phstr, ref tk, "x");
										p2.Number = UUtils.TruncateStr(UUtils.NumbersOnlyConditional(ok.Trim()), 20);
										p2.Ext = UUtils.TruncateStr(UUtils.NumbersOnly(phstr), 10);
										phones.Add(p2);

									}
									else
									{

										p2.Number = UUtils.TruncateStr(UUtils.NumbersOnlyConditional(phs), 20);
										phones.Add(p2);

									}
								}
							}
							else
							{
								if (sSource.IndexOf("x") > -1)
								{
									String tk = "";
									String phstr = UUtils.CutStrToken(ref sSource, ref tk, "x");
									ph.Number = UUtils.TruncateStr(UUtils.NumbersOnlyConditional(phstr.Trim()), 20);
									ph.Ext = UUtils.TruncateStr(UUtils.NumbersOnly(sSource), 10);
									phones.Add(ph);
								}
								else
								{
									ph.Number = UUtils.TruncateStr(UUtils.NumbersOnlyConditional(sSource), 20);
									phones.Add(ph);
								}
							}

							// Move phones into field values
							foreach (Phone p in phones)
							{
								if (p.Type == PhoneType.Home)
								{
									result.HomePhoneNo = p.Number;
								}
								if (p.Type == PhoneType.Mobile)
								{
									result.HomeCellNo = p.Number;
								}
								if (p.Type == PhoneType.WorkFax)
								{
									result.WorkFax = p.Number;
								}
								if (p.Type == PhoneType.Work)
								{
									// work->cell->toll free
									if (UUtils.Empty(result.WorkPhoneNo))
									{
										result.WorkPhoneNo = p.Number;
										if (UUtils.NotEmpty(p.Ext))
											result.WorkExt = p.Ext;
									}
									else if (UUtils.Empty(result.WorkCellNo))
										result.WorkCellNo = p.Number;
									else if (UUtils.Empty(result.WorkTollFree))
										result.WorkTollFree = p.Number;
								}
							}
							if (phones != null)
								phones = null;
							ph = null;

							break;

						case "address 1 - type":
							if (sSource.IndexOf("Home") > -1)
							{
								hom = true;
							}
							else
							{
								hom = false;
							}
							break;

						case "address 1 - street":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 50);
								if (hom)
								{
									result.HomeStreetAddress1 = sSource;
								}
								else
								{
									result.WorkStreetAddress1 = sSource;
								}
							}
							    
							break;

						case "address 1 - city":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 50);
								if (hom)
								{
									result.HomeCity = sSource;
								}
								else
								{
									result.WorkCity = sSource;
								}
							}
							    
							break;

						case "address 1 - region":
							if (UUtils.NotEmpty(sSource))
							{
								// Regions are cut to three characters and postal codes to ten,
								// unlike the 50 used for other address parts.
								sSource = UUtils.TruncateStr(sSource, 3);
								if (hom)
								{
									result.HomeStateProv = sSource;
								}
								else
								{
									result.WorkStateProv = sSource;
								}
							}
							    
							break;

						case "address 1 - postal code":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 10);
								if (hom)
								{
									result.HomeZIPPostal = sSource;
								}
								else
								{
									result.WorkZIPPostal = sSource;
								}
							}
							    
							break;

						case "address 1 - country":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 50);
								if (hom)
								{
									result.HomeCountry = sSource;
								}
								else
								{
									result.WorkCountry = sSource;
								}
							}
							    
							break;

						case "address 2 - type":
							if (sSource.IndexOf("Home") > -1)
							{
								hom2 = true;
							}
							else
							{
								hom2 = false;
							}
							break;

						// Address 2 writes the same home or work fields as address 1, so two
						// addresses of the same type leave the second one's values.
						case "address 2 - street":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 50);
								if (hom2)
								{
									result.HomeStreetAddress1 = sSource;
								}
								else
								{
									result.WorkStreetAddress1 = sSource;
								}
							}
							    
							break;

						case "address 2 - city":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 50);
								if (hom2)
								{
									result.HomeCity = sSource;
								}
								else
								{
									result.WorkCity = sSource;
								}
							}
							    
							break;

						case "address 2 - region":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 3);
								if (hom2)
								{
									result.HomeStateProv = sSource;
								}
								else
								{
									result.WorkStateProv = sSource;
								}
							}
							    
							break;

						case "address 2 - postal code":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 10);
								if (hom2)
								{
									result.HomeZIPPostal = sSource;
								}
								else
								{
									result.WorkZIPPostal = sSource;
								}
							}
							    
							break;

						case "address 2 - country":
							if (UUtils.NotEmpty(sSource))
							{
								sSource = UUtils.TruncateStr(sSource, 50);
								if (hom2)
								{
									result.HomeCountry = sSource;
								}
								else
								{
									result.WorkCountry = sSource;
								}
							}
							    
							break;

						case "organization 1 - name":
							result.WorkCompany = UUtils.TruncateStr(sSource, 50);
							break;

						case "organization 1 - title":
							result.WorkTitle = UUtils.TruncateStr(sSource, 50);
							break;

						case "organization 1 - department":
							result.WorkDepartment = UUtils.TruncateStr(sSource, 50);
							break;

						case "website 1 - type":
						case "website 2 - type":
							// Any other website type leaves ws unchanged, so a value after it uses
							// whatever type is pending, or none.
							if (sSource.IndexOf("Home Page") > -1)
							{
								ws = new WebSite();
								ws.Type = WebsiteType.HomePage;
							}
							else if (sSource.IndexOf("Work") > -1)
							{
								ws = new WebSite();
								ws.Type = WebsiteType.Work;
							}
							break;

						case "website 1 - value":
						case "website 2 - value":
							if (UUtils.NotEmpty(sSource))
							{
								// two addresses without a type - first goes to home, second to work
								if (sSource.IndexOf(":::") > -1 && ws == null)
								{
									String ut;
									ut = "";
									String st = UUtils.CutStrToken(ref sSource, ref ut, ":::"); // we know it is present since indexof passed before
									result.HomeWebPage = UUtils.TruncateStr(st, 100);
									result.WorkWebPage = UUtils.TruncateStr(sSource, 100);

									break;
								}
								// A typed value clears ws afterwards. A single untyped value with
								// no pending type is not stored.
								if (ws != null)
								{
									if (ws.Type == WebsiteType.HomePage)
									{
										result.HomeWebPage = UUtils.TruncateStr(sSource, 100);
									}
									else
									{
										result.WorkWebPage = UUtils.TruncateStr(sSource, 100);
									}
									ws = null;
								}


							}
							    
							break;
					}
				}
			}
            // Fields whose columns are absent or empty keep the defaults of a new Contact.
            return result;
        }
	}
}
