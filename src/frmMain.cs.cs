/*
 * Contact-book main form logic: it covers CSV import and export, birthday reminders, grid and tree
 * painting, address collection for envelopes and showing an address on a map. CSV import turns
 * each input row into a Contact through the column mapping held in slSourceFields, slImportMap and
 * FieldMap. It then either saves the contact as new or reconciles it with one found by first and
 * last name, counting outcomes in ref counters the caller owns. Birthday reminders share the
 * b_day_remind_stop column: CheckBirthdays first clears flags that have fallen out of their
 * window, then lists the birthdays due, and either pops them up or sets their flag. Several
 * methods reuse cmdQuery and tblTemp, so each one sets its own command text and clears tblTemp
 * before reading rows into it.
 */
using System ;
using System . IO ;
using System . Text ;
using System . Collections ;
using System . Collections . Generic ;
using System . Data ;
using System . Drawing ;
using System . Drawing . Imaging ;
using System . Drawing . Drawing2D ;
using System . Windows . Forms ;
using System . Net . Mail ;
using System . Runtime . InteropServices ;
using System . Diagnostics ;
using Microsoft . Win32 ;
using FirebirdSql . Data . FirebirdClient ;
using System . Resources ;
using System . Globalization ;
using VCLClasses ;
using Crad . Windows . Forms . Actions ;
using Thought . vCards ;
using LumenWorks . Framework . IO . Csv ;

namespace EZContactBook
{
	public partial class frmMain : Form
	{
		#region Import from CSV
		/// <summary>
		/// Builds a Contact from one input row by position. Column i is named by slSourceFields[i],
		/// the slImportMap entry with that name gives the mapped field, and FieldMap turns that
		/// into the column name the switch acts on. Columns with no FieldMap entry, and names the
		/// switch lacks, are skipped, so those properties keep their defaults. The group is set
		/// only for new contacts; for an existing contact the caller sets it before copying.
		/// </summary>
		private Contact GetContactFromArray ( bool ANew , int ACategoryID , int AContactID , string [ ] AInputArray )
		{
			Contact c = new Contact ( ) ;
			if ( ANew ) {
				c . GroupID = ACategoryID ;
			}
			c . IsNew = ANew ;

			string s , sSourceField , sField , sFieldValue ;

			// The loop runs over the row's length, so slSourceFields needs at least as many
			// entries as the row has columns.
			for ( int i = 0 ; i < AInputArray . Length ; i ++ ) {
				//1st field of slSourceFields will be mapped to fields of slImportMap first field
				sSourceField = slSourceFields [ i ] ;
				sField = slImportMap . ValueFromIndex ( slImportMap . IndexOfName ( sSourceField ) ) ;
				if ( FieldMap . ContainsKey ( sField ) ) {
					sFieldValue = "" ;
					FieldMap . TryGetValue ( sField , out sFieldValue ) ;

					// Every case works on the value after GetStrValue; notes and dates skip the
					// length cut that the other fields get.
					s = UUtils . GetStrValue ( AInputArray [ i ] ) ;

					switch ( sFieldValue ) {
						case "first_name" :
							c . FirstName = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "last_name" :
							c . LastName = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "h_phone_no" :
							// Phone numbers are filtered by NumbersOnlyConditional before the
							// 20-character cut, so the cut counts the filtered text.
							c . HomePhoneNo = UUtils . TruncateStr ( UUtils . NumbersOnlyConditional ( s ) , 20 ) ;
							break ;
						case "h_cell_no" :
							c . HomeCellNo = UUtils . TruncateStr ( UUtils . NumbersOnlyConditional ( s ) , 20 ) ;
							break ;
						case "h_email_1" :
							c . HomeEmail1 = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "h_email_2" :
							c . HomeEmail2 = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "h_web_page" :
							c . HomeWebPage = UUtils . TruncateStr ( s , 100 ) ;
							break ;
						case "h_street_address1" :
							c . HomeStreetAddress1 = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "h_street_address2" :
							c . HomeStreetAddress2 = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "h_city" :
							c . HomeCity = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "h_state_prov" :
							// State or province is cut to 3 characters, so a spelled-out name
							// keeps only its first three letters.
							c . HomeStateProv = UUtils . TruncateStr ( s , 3 ) ;
							break ;
						case "h_zip_postal" :
							c . HomeZIPPostal = UUtils . TruncateStr ( s , 10 ) ;
							break ;
						case "h_country" :
							c . HomeCountry = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "b_day":
							c . BirthDate = UUtils . TraStringToDateTime ( s ) ;
							// A parse result not above DateTime.MinValue marks the birthday as
							// unknown.
							if ( c . BirthDate > DateTime . MinValue ) {
								c . BirthDateKnown = true ;
								// Example: text parsed to month 3, day 5 of the current year is
								// stored as month 3, day 5 of year 1, and CheckBirthdays prints no
								// age for a year-1 birthday.
								if ( c . BirthDate . Year == DateTime . Now . Year ) {
									//Birthday should not have a year when it is the same as current year
									c . BirthDate = new DateTime ( 1 , c . BirthDate . Month , c . BirthDate . Day ) ;
								}
							}
							else {
								c . BirthDateKnown = false ;
							}
							break ;
						case "w_title" :
							c . WorkTitle = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "w_company" :
							c . WorkCompany = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "w_department" :
							c . WorkDepartment = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "w_phone_no" :
							c . WorkPhoneNo = UUtils . TruncateStr ( UUtils . NumbersOnlyConditional ( s ) , 20 ) ;
							break ;
						case "w_extension" :
							// The extension uses the unconditional NumbersOnly and a 10-character
							// limit, unlike the other phone fields.
							c . WorkExt = UUtils . TruncateStr ( UUtils . NumbersOnly ( s ) , 10 ) ;
							break ;
						case "w_toll_free" :
							c . WorkTollFree = UUtils . TruncateStr ( UUtils . NumbersOnlyConditional ( s ) , 20 ) ;
							break ;
						case "w_cell_no" :
							c . WorkCellNo = UUtils . TruncateStr ( UUtils . NumbersOnlyConditional ( s ) , 20 ) ;
							break ;
						case "w_fax" :
							c . WorkFax = UUtils . TruncateStr ( UUtils . NumbersOnlyConditional ( s ) , 20 ) ;
							break ;
						case "w_email" :
							c . WorkEmail = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "w_web_page" :
							c . WorkWebPage = UUtils . TruncateStr ( s , 100 ) ;
							break ;
						case "w_street_address_1" :
							c . WorkStreetAddress1 = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "w_street_address_2" :
							c . WorkStreetAddress2 = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "w_city" :
							c . WorkCity = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "w_state_prov" :
							c . WorkStateProv = UUtils . TruncateStr ( s , 3 ) ;
							break ;
						case "w_zip_postal" :
							c . WorkZIPPostal = UUtils . TruncateStr ( s , 10 ) ;
							break ;
						case "w_country" :
							c . WorkCountry = UUtils . TruncateStr ( s , 50 ) ;
							break ;
						case "notes" :
							// Notes are stored whole, with no length cut.
							c . Notes = s ;
							break ;
						case "last_modified":
							c . LastModified = UUtils . TraStringToDateTime ( s ) ;
							break ;
					}
				}
			}

			return c ;
		}

		/// <summary>
		/// Imports one row. A contact found by the row's first and last name is compared with the
		/// imported values and then left alone, overwritten, or handed to the merge dialog;
		/// otherwise a new contact is saved under ACategoryID. Each row adds to at most one
		/// counter, and a cancel only sets ACancelImport, which the caller must check to stop.
		/// AUpdateAll carries across rows, so once it is set every later differing contact is
		/// overwritten without asking.
		/// </summary>
		private void ImportSpreadsheetRow ( string [ ] AInputArray , int ACategoryID , ref int AUpdatedCount , ref int ASkippedCount , ref int AImportedCount , ref int AIgnoredCount , ref bool AUpdateAll , ref bool ACancelImport , int AFirstNameIndex , int ALastNameIndex )
		{
			string s1 = AInputArray [ AFirstNameIndex ] ;
			string s2 = AInputArray [ ALastNameIndex ] ;

			Contact ImportedContact ;
			Contact ExistingContact = IsContactFoundByName ( s1 , s2 ) ;

			if ( ExistingContact != null ) {
				ExistingContact . IsNew = false ;
				ImportedContact = GetContactFromArray ( false , ExistingContact . GroupID , ExistingContact . ID , AInputArray ) ;
				// The names are set to the raw lookup values, so SameAsImported compares the exact
				// names the contact was found by.
				ImportedContact . FirstName = s1 ;
				ImportedContact . LastName = s2 ;

				if ( ExistingContact . SameAsImported ( ImportedContact ) ) {
					AIgnoredCount ++ ;
				}
				else if ( AUpdateAll ) {
					// The imported copy is given the existing group before it is copied in, the
					// same step the Update and UpdateAll cases take below.
					ImportedContact . GroupID = ExistingContact . GroupID ;
					ExistingContact . CopyFromImported ( ImportedContact ) ;
					ExistingContact . Save ( ) ;
					AUpdatedCount ++;
				}
				else {
					MergeResult res ;
					using ( frmMergeEditor merge = new frmMergeEditor ( ) ) {
						merge . CurrContact = ExistingContact ;
						merge . ImportedContact = ImportedContact ;

						merge . Initialize ( ) ;

						// The size is kept from the previous merge dialog of this session; zero
						// means none has been shown yet, so the form keeps its own size.
						if ( MergeFormWidth > 0 ) {
							merge . Width = MergeFormWidth ;
						}
						if ( MergeFormHeight > 0 ) {
							merge . Height = MergeFormHeight ;
						}

						merge . ShowDialog ( this ) ;

						// The size is stored after the dialog closes so the next conflicting row
						// opens at the size the user left.
						MergeFormWidth = merge . Width ;
						MergeFormHeight = merge . Height ;

						res = merge . mergeResult ;

						switch ( res )						//different contact detected
						{
							case MergeResult . Cancel :			//cancel import
								ACancelImport = true ;
								break ;
							case MergeResult . Skip :			//skip contact
								ASkippedCount ++ ;
								break ;
							// PartialUpdate saves ExistingContact as the dialog left it, without
							// CopyFromImported.
							case MergeResult . PartialUpdate :
								ExistingContact . Save ( ) ;
								AUpdatedCount ++ ;
								break ;
							case MergeResult . Update :			//overwrite contact
								ImportedContact . GroupID = ExistingContact . GroupID ;
								ExistingContact . CopyFromImported ( ImportedContact ) ;
								ExistingContact . Save ( ) ;
								AUpdatedCount ++ ;
								break ;
							case MergeResult . UpdateAll :		//overwrite all
								// Setting the ref flag sends every later differing row of this
								// import down the overwrite branch above.
								AUpdateAll = true ;
								ImportedContact . GroupID = ExistingContact . GroupID ;
								ExistingContact . CopyFromImported ( ImportedContact ) ;
								ExistingContact . Save ( ) ;
								AUpdatedCount ++ ;
								break ;
						}
					}
				}
			}
			else {
				// No existing contact, so a new one is built in the chosen category and saved.
				ImportedContact = GetContactFromArray ( true , ACategoryID , -1 , AInputArray ) ;
				ImportedContact . Save ( ) ;
				AImportedCount ++;
			}

			// The bar steps once per row whatever the outcome, and Update repaints the form at
			// once so progress shows during a long import.
			progressBar1 . PerformStep ( ) ;
			Update ( ) ;
		}
		#endregion

		#region Export to Text File
		/// <summary>
		/// Writes a title line from GetColumnTitles, then one CSV line for each row the grid holds,
		/// in grid order. The default file name is built from the form caption. Nothing is written
		/// when the dialog is cancelled; otherwise all lines are gathered in memory and saved in
		/// one call.
		/// </summary>
		private void actExportToText_Execute ( object sender , EventArgs e )
		{
			TStringList list = new TStringList ( ) ;
			string s ;

			saveFileDialog1 . DefaultExt = "csv" ;
			saveFileDialog1 . Title = "Save Exported Data to a Comma-delimited Text File..." ;
			saveFileDialog1 . FileName = "Export from " + Text + ".csv" ;
			if ( saveFileDialog1 . ShowDialog ( ) == DialogResult . OK ) {
				ContactExport ce = new ContactExport ( ) ;
				ce . GetColumnTitles ( ) ;
				s = ce . GetCsvString ( ) ;
				list . Add ( s ) ;

				int i = 1 ;

				foreach ( DataGridViewRow row in dataGridView1 . Rows ) {
					// Each grid row must be bound to a DataRowView so that its DataRow can be
					// read.
					DataRow dr = ( row . DataBoundItem as DataRowView ) . Row ;
					Contact c = Contact . GetFromDataRow ( dr ) ;
					ContactExport ce2 = new ContactExport ( ) ;
					ce2 . CopyFrom ( c ) ;
					s = ce2 . GetCsvString ( ) ;
					list . Add ( s ) ;
					i ++ ;
				}

				list . SaveToFile ( saveFileDialog1 . FileName ) ;
			}
		}

		private void actImportFromText_Execute ( object sender , EventArgs e )
		{
			ImportFromCSV ( ) ;
		}
		#endregion

		private void tvCategories_NodeMouseDoubleClick ( object sender , TreeNodeMouseClickEventArgs e )
		{
			RenameGroupNode ( tvCategories . SelectedNode ) ;
		}

		/// <summary>
		/// Shows the options dialog and applies its settings. The phone-formatting flag is read
		/// before the dialog so a change can be detected afterwards.
		/// </summary>
		private void miOtherOptions_Click ( object sender , EventArgs e )
		{
			using ( frmOptions options = new frmOptions ( ) ) {
				Properties . Settings settings = Properties . Settings . Default ;

				bool OldAutomaticFormatPhoneNo = settings . phone_auto_formatting ;
				DialogResult res = options . ShowDialog ( this ) ;
				if ( res == DialogResult . OK ) {
					// Only a change from off to on calls RemoveAllPhoneFormatting; turning the
					// option off leaves stored numbers as they are.
					if ( ! OldAutomaticFormatPhoneNo && settings . phone_auto_formatting ) {
						RemoveAllPhoneFormatting ( ) ;
					}

					ShowPhoneAsUrl = settings . show_phone_url ;

					// The selected index is saved because ReopenContacts reloads the grid. It
					// defaults to 0 when nothing is selected.
					int OldSelectedIndex = 0 ;
					if ( dataGridView1 . SelectedRows . Count > 0 ) {
						OldSelectedIndex = dataGridView1 . SelectedRows [ 0 ] . Index ;
					}

					ReopenContacts ( ) ;

					if ( dataGridView1 . RowCount > 0 ) {
						// Row 0 is deselected first, then the old row is selected and scrolled to
						// the top of the view.
						dataGridView1 . Rows [ 0 ] . Selected = false ;
						dataGridView1 . Rows [ OldSelectedIndex ] . Selected = true ;
						dataGridView1 . FirstDisplayedScrollingRowIndex = dataGridView1 . Rows [ OldSelectedIndex ] . Index ;					}
				}
				else {
					// On cancel the setting is put back, since the dialog may already have written
					// the new value.
					if ( OldAutomaticFormatPhoneNo != settings . phone_auto_formatting ) {
						settings . phone_auto_formatting = OldAutomaticFormatPhoneNo ;
					}
				}
			}
		}

		private void frmMain_KeyDown ( object sender , KeyEventArgs e )
		{
			// Ctrl+F moves focus to the search box and puts the caret at the end, so typing
			// extends the current search text.
			if ( e . KeyCode == Keys . F && e . Control ) {
				edtSearch . Focus ( ) ;
				edtSearch . SelectionStart = edtSearch . Text . Length ;
			}
		}

		#region Birthday & Reminders
		/// <summary>
		/// Clears the stop flag of reminders that have gone out of date, so the next birthday is
		/// reminded again. A contact qualifies when the next birthday is further away than its
		/// reminder window, or when the birthday was more than 5 days ago.
		/// </summary>
		private void ResetOutdatedFlags ( )
		{
			List<string> ListIDs = new List<string> ( ) ;
			// Only contacts with a known birthday and the stop flag set are read; the others have
			// no flag to reset.
			string s = "SELECT id, first_name, last_name, b_day, b_day_remind_days, b_day_remind_stop" ;
			s += " FROM contacts" ;
			s += " WHERE b_day_known = 1" ;
			s += " AND b_day_remind_stop = 1" ;
			cmdQuery . CommandText = s ;
			tblTemp . Clear ( ) ;
			da . Fill ( tblTemp ) ;

			int IDContact ;
			DateTime BirthDay ;
			int ReminderDays , DaysBeforeNextBirthday ;

			foreach ( DataRow dr in tblTemp . Rows ) {
				IDContact = ( int ) dr [ "id" ] ;
				BirthDay = ( DateTime ) dr [ "b_day" ] ;
				ReminderDays = UUtils . GetIntValue ( dr [ "b_day_remind_days" ] ) ;
				DaysBeforeNextBirthday = u . GetDaysBetween ( BirthDay , DateTime . Today ) ;
				// Example with ReminderDays 7: a value of 10 is reset, 7 is kept, -3 is kept, and
				// -6 is reset. A value of 0 is never reset here. These bounds match the windows in
				// CheckBirthdays, so a flag it sets stays until the birthday is over five days
				// past or further than the reminder days.
				if ( ( DaysBeforeNextBirthday > 0 && DaysBeforeNextBirthday > ReminderDays ) ||
					( DaysBeforeNextBirthday < 0 && DaysBeforeNextBirthday < -5 ) )
				{
					ListIDs . Add ( IDContact . ToString ( ) ) ;
				}
			}

			if ( ListIDs . Count > 0 ) {
				ResumeReminders ( ListIDs ) ;
			}
		}

		/// <summary>
		/// Builds one "?" placeholder per ID and adds one integer parameter per ID in the same
		/// order, so every entry must parse as an int. The parameters are cleared first because
		/// cmdQuery is shared.
		/// </summary>
		private void ResumeReminders ( List<string> AContactIDs )
		{
			cmdQuery . Parameters . Clear ( ) ;
			cmdQuery . CommandText = "UPDATE contacts SET b_day_remind_stop = 0 WHERE id IN (" + String . Join ( "," , AContactIDs . ConvertAll ( id => "?" ) ) + ")" ;
			foreach ( string id in AContactIDs ) {
				cmdQuery . Parameters . Add ( "id" , FbDbType . Integer ) . Value = int . Parse ( id ) ;
			}
			cmdQuery . ExecuteNonQuery ( ) ;
		}

		/// <summary>
		/// Takes the IDs already joined with commas and places them straight inside IN (...).
		/// CheckBirthdays calls this only when at least one ID was collected.
		/// </summary>
		private void StopReminders ( string ACommaSeparatedContactIDs )
		{
			cmdQuery . CommandText = "UPDATE contacts SET b_day_remind_stop = 1 WHERE id IN (" + ACommaSeparatedContactIDs + ")" ;
			cmdQuery . ExecuteNonQuery ( ) ;
		}

		/// <summary>
		/// ResetOutdatedFlags runs before the DoNoShowReminder check, so flags are reset even while
		/// popups are hidden. Reminders are stopped only through the stop flag, so a birthday is
		/// listed again at each timer tick until its flag is set.
		/// </summary>
		private void CheckBirthdays ( )
		{
			ResetOutdatedFlags ( ) ;

			if ( DoNoShowReminder ) {
				return ;
			}

			// NotifyListNames is rebuilt on each run so that DoNotNotifyDialog names only the
			// contacts from the latest check.
			NotifyListNames . Clear ( ) ;

			List<string> ListContent = new List<string> ( ) ;
			List<string> ListIDs = new List<string> ( ) ;

			// GetFullNameDefinition supplies the SQL expression read back as fullname, and the
			// rows come from CONTACT_LIST under alias C.
			string s = "SELECT id, " + GetFullNameDefinition ( ) + " AS fullname, b_day, b_day_remind_days, b_day_remind_stop" ;
			s += " FROM CONTACT_LIST C" ;
			s += " WHERE b_day_known = 1" ;
			s += " AND b_day_remind_stop = 0" ;
			cmdQuery . CommandText = s ;
			tblTemp . Clear ( ) ;
			da . Fill ( tblTemp ) ;

			string Years ;
			int IDContact ;
			DateTime BirthDay ;
			int BDaysOldYear ;
			int ReminderDays , DaysBeforeNextBirthday ;
			string FullName , NextBirthday ;

			foreach ( DataRow dr in tblTemp . Rows ) {
				Years = "" ;
				IDContact = ( int ) dr [ "id" ] ;
				BirthDay = ( DateTime ) dr [ "b_day" ] ;
				// An age is shown only for a stored year above 1, which excludes year-1 birthdays
				// from the import. It is the current year minus the birth year, so before the day
				// it already shows the age to be reached. Example: a difference of 1 gives "(1
				// year) " and 40 gives "(40 years) ".
				if ( BirthDay . Year > DateTime . MinValue . Year ) {
					BDaysOldYear = DateTime . Now . Year - BirthDay . Year ;
					if ( BDaysOldYear > 0 ) {
						if ( BDaysOldYear == 1 ) {
							Years = " year) " ;
						}
						else {
							Years = " years) " ;
						}
						Years = "(" + BDaysOldYear . ToString ( ) + Years ;
					}
				}
				ReminderDays = UUtils . GetIntValue ( dr [ "b_day_remind_days" ] ) ;
				DaysBeforeNextBirthday = u . GetDaysBetween ( BirthDay , DateTime . Today ) ;
				FullName = ( string ) dr [ "fullname" ] ;
				// Three windows: from -5 to -1 means just passed, 0 means today, and 1 up to the
				// contact's reminder days means upcoming. Any other value is not listed.
				if ( DaysBeforeNextBirthday < 0 && DaysBeforeNextBirthday >= -5 ) {
					if ( DaysBeforeNextBirthday == -1 ) {
						ListContent . Add ( "  " + FullName + " birthday " + Years + "was yesterday" ) ;
					}
					else {
						ListContent . Add ( "  " + FullName + " birthday " + Years + "was " + Math . Abs ( DaysBeforeNextBirthday ) . ToString ( ) + " days ago" ) ;
					}
					ListIDs . Add ( IDContact . ToString ( ) ) ;
					NotifyListNames . Add ( FullName ) ;
				}
				else if ( DaysBeforeNextBirthday == 0 ) {
					ListContent . Add ( "  " + FullName + " birthday " + Years + "is TODAY" ) ;
					ListIDs . Add ( IDContact . ToString ( ) ) ;
					NotifyListNames . Add ( FullName ) ;
				}
				else if ( DaysBeforeNextBirthday > 0 && DaysBeforeNextBirthday <= ReminderDays ) {
					// The birthday is moved to the current year so the weekday printed in
					// NextBirthday is right. The age has already been worked out above.
					BirthDay = BirthDay . AddYears ( DateTime . Today . Year - BirthDay . Year ) ;
					// The text gives the weekday name, full month name and day number in the
					// current culture.
					NextBirthday = String . Format ( "{0:dddd, MMMM d}" , BirthDay ) ;
					if ( DaysBeforeNextBirthday == 1 ) {
						ListContent . Add ( "  " + FullName + " birthday " + Years + "is tomorrow, " + NextBirthday ) ;
					}
					else {
						ListContent . Add ( "  " + FullName + " birthday " + Years + "in " + DaysBeforeNextBirthday . ToString ( ) + " days - on " + NextBirthday ) ;
					}
					ListIDs . Add ( IDContact . ToString ( ) ) ;
					NotifyListNames . Add ( FullName ) ;
				}
			}

			// When DoNotNotify is set, this run stops reminders for the listed IDs instead of
			// showing a popup. The flag is then cleared so the next check notifies normally.
			if ( ListContent . Count > 0 ) {
				if ( DoNotNotify ) {
					string s1 = u . JoinWithSeparator ( ListIDs , "," ) ;
					StopReminders ( s1 ) ;
					DoNotNotify = false ;
				}
				else {
					// taskbarNotifier stays null when its images were missing at start-up, and
					// then no popup is shown.
					if ( taskbarNotifier != null ) {
						taskbarNotifier . Show ( "E-Z ContactBook Reminder" , u . JoinWithSeparator ( ListContent , Environment . NewLine ) , 400 , 3000 , 400 ) ;
					}
				}
			}
		}

		private void timBDays_Tick ( object sender , EventArgs e )
		{
			CheckBirthdays ( ) ;
		}

		/// <summary>
		/// Clicking the title or the close button offers to hide popups for this session; clicking
		/// the content offers to stop reminders for the listed contacts.
		/// </summary>
		private void ReminderTitleClick ( Object obj , EventArgs ea )
		{ ShowReminderDialog ( ) ; }

		private void ReminderContentClick ( Object obj , EventArgs ea )
		{ DoNotNotifyDialog ( ) ; }

		private void ReminderCloseClick ( Object obj , EventArgs ea )
		{ ShowReminderDialog ( ) ; }

		/// <summary>
		/// DoNoShowReminder is set only here, and while it is true CheckBirthdays returns right
		/// after resetting flags.
		/// </summary>
		private void ShowReminderDialog ( )
		{
			DialogResult dr = MessageBox . Show ( "Stop showing popup notification?" + Environment . NewLine + Environment . NewLine + "(It will be shown again after the program is restarted)" , "Confirm" , MessageBoxButtons . YesNo , MessageBoxIcon . Question , MessageBoxDefaultButton . Button2 ) ;
			if ( dr == DialogResult . Yes ) {
				DoNoShowReminder = true ;
			}
		}

		/// <summary>
		/// A Yes sets DoNotNotify and runs CheckBirthdays at once, which then sets the stop flag on
		/// the contacts found by that run's query.
		/// </summary>
		private void DoNotNotifyDialog ( )
		{
			DialogResult dr = MessageBox . Show ( "Stop notifying on birthday of " + u . JoinWithSeparator ( NotifyListNames , ", " ) + "?" + Environment . NewLine + Environment . NewLine + "It will reset a notification flag, and you won't see this notification until next year" , "Confirm" , MessageBoxButtons . YesNo , MessageBoxIcon . Question , MessageBoxDefaultButton . Button2 ) ;
			if ( dr == DialogResult . Yes ) {
				DoNotNotify = true ;
				CheckBirthdays ( ) ;
			}
		}

		/// <summary>
		/// The close image is checked first, then the skin; if either is missing a message is shown
		/// and taskbarNotifier is left null.
		/// </summary>
		private void InitializeTaskbarNotifier ( )
		{
			string s1 = Path . Combine ( Application . StartupPath , "skin.bmp" ) ;
			string s2 = Path . Combine ( Application . StartupPath , "close.bmp" ) ;

			if ( ! File . Exists ( s2 ) ) {
				MessageBox . Show ( "Required image file " + s2 + " to display popup reminders not found. Reminders will not work." ) ;
				return ;
			}
			if ( ! File . Exists ( s1 ) ) {
				MessageBox . Show ( "Required image file " + s1 + " to display popup reminders not found. Reminders will not work." ) ;
				return ;
			}

			// The skin is opened only to read its width and is disposed at once, so the file is
			// released before the notifier loads it.
			Bitmap b = new Bitmap ( s1 ) ;
			int ImageWidth = b . Width ;
			b . Dispose ( ) ;
			// Layout follows the skin width. Example: a 250-pixel skin puts the close button at x
			// 230 and makes both text areas 235 pixels wide.
			int x = ImageWidth - 20 ;
			int Width = ImageWidth - 15 ;

			taskbarNotifier = new TaskbarNotifier ( ) ;
			taskbarNotifier . TitleClickable = true ;

			taskbarNotifier . SetBackgroundBitmap ( s1 , Color . FromArgb ( 255 , 0 , 255 ) ) ;
			taskbarNotifier . SetCloseBitmap ( s2 , Color . FromArgb ( 255 , 0 , 255 ) , new Point ( x , 8 ) ) ;
			taskbarNotifier . TitleRectangle = new Rectangle ( 15 , 9 , Width , 25 ) ;
			taskbarNotifier . ContentRectangle = new Rectangle ( 8 , 41 , Width , 68 ) ;
			taskbarNotifier . TitleClick += new EventHandler ( ReminderTitleClick ) ;
			taskbarNotifier . ContentClick += new EventHandler ( ReminderContentClick ) ;
			taskbarNotifier . CloseClick += new EventHandler ( ReminderCloseClick ) ;
		}
		#endregion

		/// <summary>
		/// Each row is resized to its content just before it is painted, so multi-line cells get
		/// their full height.
		/// </summary>
		private void GridViewRowPrePaint ( object sender , DataGridViewRowPrePaintEventArgs e )
		{
			dataGridView1 . AutoResizeRow ( e . RowIndex ) ;
		}

		private void dataGridView1_Layout ( object sender , LayoutEventArgs e )
		{
			// Row height is three times the font size, rounded to the nearest pixel. Example: 8.25
			// gives 24.75, which becomes 25; 9 gives 27. An exact .5 rounds down, so 8.5 gives 25.
			int iRowHeight = ( int ) Math . Truncate ( Font . Size * 3 ) ;

			if ( Font . Size * 3 - iRowHeight > 0.5 )
				iRowHeight = iRowHeight + 1 ;

			dataGridView1 . RowTemplate . Height = iRowHeight ;
		}

		#region Printing
		/// <summary>
		/// Fills the list with the lines of the home or work address, skipping empty parts. The
		/// city, state and ZIP line is added when any one of them is set, joined by single spaces.
		/// With ACompleteData the name comes first, the upper-cased country follows when
		/// AInternational is set, and the list is padded.
		/// </summary>
		private void CollectAddressData ( TStringList AContactDataList , Contact AContact , bool AInternational , AddressType AAddressType , bool ACompleteData )
		{
			AContactDataList . Clear ( ) ;

			string s11 ;
			if ( AAddressType == AddressType . Personal ) {
				s11 = AContact . HomeCountry . ToUpper ( ) ;
			}
			else {
				s11 = AContact . WorkCountry . ToUpper ( ) ;
			}

			if ( ACompleteData ) {
				AContactDataList . Add ( AContact . FullName ) ;
			}

			if ( AAddressType == AddressType . Personal ) {
				if ( UUtils . NotEmpty ( AContact . HomeStreetAddress1 ) ) {
					AContactDataList . Add ( AContact . HomeStreetAddress1 ) ;
				}
				if ( UUtils . NotEmpty ( AContact . HomeStreetAddress2 ) ) {
					AContactDataList . Add ( AContact . HomeStreetAddress2 ) ;
				}
				if ( UUtils . NotEmpty ( AContact . HomeCity ) || UUtils . NotEmpty ( AContact . HomeStateProv ) || UUtils . NotEmpty ( AContact . HomeZIPPostal ) ) {
					AContactDataList . Add ( AContact . HomeCity + " " + AContact . HomeStateProv + " " + AContact . HomeZIPPostal ) ;
				}
			}
			else {
				if ( UUtils . NotEmpty ( AContact . WorkCompany ) ) {
					AContactDataList . Add ( AContact . WorkCompany ) ;
				}
				if ( UUtils . NotEmpty ( AContact . WorkDepartment ) ) {
					AContactDataList . Add ( AContact . WorkDepartment ) ;
				}
				if ( UUtils . NotEmpty ( AContact . WorkStreetAddress1 ) ) {
					AContactDataList . Add ( AContact . WorkStreetAddress1 ) ;
				}
				if ( UUtils . NotEmpty ( AContact . WorkStreetAddress2 ) ) {
					AContactDataList . Add ( AContact . WorkStreetAddress2 ) ;
				}
				if ( UUtils . NotEmpty ( AContact . WorkCity ) || UUtils . NotEmpty ( AContact . WorkStateProv ) || UUtils . NotEmpty ( AContact . WorkZIPPostal ) ) {
					AContactDataList . Add ( AContact . WorkCity + " " + AContact . WorkStateProv + " " + AContact . WorkZIPPostal ) ;
				}
			}

			if ( ACompleteData ) {
				if ( AInternational ) {
					AContactDataList . Add ( s11 ) ;
				}
				// The most lines possible is seven (name, company, department, two street lines,
				// the city line and the country), so complete data always has exactly seven
				// entries.
				while ( AContactDataList . Count < 7 ) {
					AContactDataList . Add ( "" ) ;
				}
			}
		}

		/// <summary>
		/// Hands both address lists to a frmRichView, which prints the envelope; the form is
		/// disposed afterwards.
		/// </summary>
		private void PrintEnvelope ( TStringList ASenderData , TStringList ARecipientData )
		{
			using ( frmRichView FRichView3 = new frmRichView ( ) ) {
				FRichView3 . listSenderData = ASenderData ;
				FRichView3 . listRecipientData = ARecipientData ;
				FRichView3 . PrintEnvelope ( ) ;
			}
		}
		#endregion

		/// <summary>
		/// Escape clears the search and moves focus to the search box. Every other key goes on to
		/// the base handler, which runs the menu shortcuts.
		/// </summary>
		protected override bool ProcessCmdKey ( ref Message msg , Keys keyData )
		{
			if ( keyData == Keys . Escape ) {
				ResetSearch ( ) ;
				edtSearch . Focus ( ) ;
				return true ;
			}

			return base . ProcessCmdKey ( ref msg , keyData ) ;
		}

		/// <summary>
		/// This handler and the two below each store the trimmed search text in strSearch and then
		/// call SetSearchFilter; this one reads the text from the sender, which it casts to
		/// ToolStripTextBox.
		/// </summary>
		private void edtSearch_TextChanged ( object sender , EventArgs e )
		{
			strSearch = ( sender as ToolStripTextBox ) . TextBox . Text . Trim ( ) ;
			SetSearchFilter ( ) ;
		}

		private void edtSearchTextChanged ( object sender , EventArgs e )
		{
			strSearch = edtSearch . Text . Trim ( ) ;
			SetSearchFilter ( ) ;
		}

		private void edtSearch_TextChanged_1 ( object sender , EventArgs e )
		{
			strSearch = edtSearch . Text . Trim ( ) ;
			SetSearchFilter ( ) ;
		}

		private void dataGridView1_CellFormatting ( object sender , DataGridViewCellFormattingEventArgs e )
		{
			// Only b_day cells holding a date other than DateTime.MinValue are replaced with
			// GetHumanReadableBirthDate text; setting FormattingApplied stops the grid from
			// formatting the value again.
			if ( dataGridView1 . Columns [ e . ColumnIndex ] . DataPropertyName == "b_day" &&
				e . Value != null &&
				( DateTime ) e . Value != DateTime . MinValue )
				{
				DateTime dt = ( DateTime ) e . Value ;
				e . Value = UUtils . GetHumanReadableBirthDate ( dt ) ;
				e . FormattingApplied = true ;
			}
		}

		/// <summary>
		/// Owner-draws category nodes. The icon index depends on whether the node is at root level,
		/// whether its Tag is "business", and whether it is selected; child nodes also get a
		/// connector image.
		/// </summary>
		private void tvCategories_DrawNode ( object sender , DrawTreeNodeEventArgs e )
		{
			int ContactImageIndex = 0 ;

			int IsRootNodeInt ;

			bool IsSelectedNode = ( e . State & TreeNodeStates . Selected ) == TreeNodeStates . Selected ;
			bool IsBusinessNode = ( e . Node . Tag != null && e . Node . Tag . ToString ( ) == "business" ) ;
			bool IsRootLevel = e . Node . Level == 0 ;

			System . Drawing . Brush BackgroundBrush ;
			Color ForegroundColor ;

			if ( IsSelectedNode ) {
				BackgroundBrush = Brushes . DodgerBlue ;
				ForegroundColor = Color . White ;
			}
			else {
				BackgroundBrush = Brushes . GhostWhite ;
				ForegroundColor = Color . Black ;
			}

			if ( IsRootLevel ) {
				ContactImageIndex = 0 ;
			}
			else {
				if ( IsBusinessNode ) {
					if ( IsSelectedNode ) {
						ContactImageIndex = 4 ;
					}
					else {
						ContactImageIndex = 3 ;
					}
				}
				else {
					if ( IsSelectedNode ) {
						ContactImageIndex = 2 ;
					}
					else {
						ContactImageIndex = 1 ;
					}
				}
			}

			// Nothing is drawn while the image list is empty.
			if ( imageListTreeView . Images . Count > 0 ) {
				e . Graphics . FillRectangle ( BackgroundBrush , e . Node . Bounds ) ;
				Font NodeFont = ( ( TreeView ) sender ) . Font ;

				if ( ! IsRootLevel ) {
					// The last child among its siblings gets a different connector image from the
					// others.
					if ( e . Node . NextNode == null ) {
						IsRootNodeInt = 6 ;
					}
					else {
						IsRootNodeInt = 5 ;
					}
					imageListTreeView . Draw ( e . Graphics , e . Bounds . X + 7 , e . Node . Bounds . Y , IsRootNodeInt ) ;
				}
				// The icon is drawn left of the node's text bounds, with a 4-pixel gap.
				imageListTreeView . Draw ( e . Graphics , e . Node . Bounds . X - imageListTreeView . ImageSize . Width - 4 , e . Node . Bounds . Y , ContactImageIndex ) ;

				TextRenderer . DrawText ( e . Graphics , e . Node . Text , NodeFont , e . Node . Bounds , ForegroundColor ) ;
			}
		} //tvCategories_DrawNode

		#region Show Map in Google Maps
		//Access Google Maps and display a selected contact's address
		private void actGoogleMaps_Execute ( object sender , EventArgs e )
		{
			int contactID = GetContactID ( ) ;

			string url = "" ;
			string HomeAddress = "" ;
			string WorkAddress = "" ;
			Contact contact = Contact . GetByID ( contactID ) ;
			Group group = ( Group ) slGroups . Objects ( slGroups . IndexOf ( contact . GroupName ) ) ;

			// Parts are joined with '+' in the order street, city, state, ZIP and country. The
			// second street line is not used.
			if ( UUtils . NotEmpty ( contact . WorkStreetAddress1 ) ) {
				WorkAddress = contact . WorkStreetAddress1 + "+" ;
			}
			if ( UUtils . NotEmpty ( contact . WorkCity ) ) {
				WorkAddress += contact . WorkCity + "+" ;
			}
			if ( UUtils . NotEmpty ( contact . WorkStateProv ) ) {
				WorkAddress += contact . WorkStateProv + "+" ;
			}
			if ( UUtils . NotEmpty ( contact . WorkZIPPostal ) ) {
				WorkAddress += contact . WorkZIPPostal + "+" ;
			}
			if ( UUtils . NotEmpty ( contact . WorkCountry ) ) {
				WorkAddress += contact . WorkCountry ;
			}
			// A trailing '+' is left when the country is empty. Example: street "1 Main St" and
			// city "Town" alone build "1 Main St+Town+", which becomes "1 Main St+Town".
			if ( WorkAddress . EndsWith ( "+" ) ) {
				WorkAddress = WorkAddress . Remove ( WorkAddress . Length - 1 ) ;
			}

			if ( UUtils . NotEmpty ( contact . HomeStreetAddress1 ) ) {
				HomeAddress = contact . HomeStreetAddress1 + "+" ;
			}
			if ( UUtils . NotEmpty ( contact . HomeCity ) ) {
				HomeAddress += contact . HomeCity + "+" ;
			}
			if ( UUtils . NotEmpty ( contact . HomeStateProv ) ) {
				HomeAddress += contact . HomeStateProv + "+" ;
			}
			if ( UUtils . NotEmpty ( contact . HomeZIPPostal ) ) {
				HomeAddress += contact . HomeZIPPostal + "+" ;
			}
			if ( UUtils . NotEmpty ( contact . HomeCountry ) ) {
				HomeAddress += contact . HomeCountry ;
			}
			if ( HomeAddress . EndsWith ( "+" ) ) {
				HomeAddress = HomeAddress . Remove ( HomeAddress . Length - 1 ) ;
			}

			bool HomeAddressesEmpty = UUtils . Empty ( HomeAddress ) ;
			bool WorkAddressesEmpty = UUtils . Empty ( WorkAddress ) ;
			bool NotEmptyAddress = ! HomeAddressesEmpty || ! WorkAddressesEmpty ;
			if ( NotEmptyAddress ) {
				// With only one address set it is used directly. With both set the user picks one
				// in frmSelectAddress, and cancelling that dialog leaves without opening anything.
				if ( UUtils . Empty ( HomeAddress ) && UUtils . NotEmpty ( WorkAddress ) ) {
					url = WorkAddress ;
				}
				else if ( UUtils . NotEmpty ( HomeAddress ) && UUtils . Empty ( WorkAddress ) ) {
					url = HomeAddress ;
				}
				else {
					using ( frmSelectAddress frmSelect = new frmSelectAddress ( ) ) {
						// The selection dialog gets the same parts as separate lines.
						TStringList listPersonal = new TStringList ( ) ;
						TStringList listBusiness = new TStringList ( ) ;

						if ( UUtils . NotEmpty ( contact . HomeStreetAddress1 ) ) {
							listPersonal . Add ( contact . HomeStreetAddress1 ) ;
						}
						if ( UUtils . NotEmpty ( contact . HomeCity ) ) {
							listPersonal . Add ( contact . HomeCity ) ;
						}
						if ( UUtils . NotEmpty ( contact . HomeStateProv ) ) {
							listPersonal . Add ( contact . HomeStateProv ) ;
						}
						if ( UUtils . NotEmpty ( contact . HomeZIPPostal ) ) {
							listPersonal . Add ( contact . HomeZIPPostal ) ;
						}
						if ( UUtils . NotEmpty ( contact . HomeCountry ) ) {
							listPersonal . Add ( contact . HomeCountry ) ;
						}

						if ( UUtils . NotEmpty ( contact . WorkStreetAddress1 ) ) {
							listBusiness . Add ( contact . WorkStreetAddress1 ) ;
						}
						if ( UUtils . NotEmpty ( contact . WorkCity ) ) {
							listBusiness . Add ( contact . WorkCity ) ;
						}
						if ( UUtils . NotEmpty ( contact . WorkStateProv ) ) {
							listBusiness . Add ( contact . WorkStateProv ) ;
						}
						if ( UUtils . NotEmpty ( contact . WorkZIPPostal ) ) {
							listBusiness . Add ( contact . WorkZIPPostal ) ;
						}
						if ( UUtils . NotEmpty ( contact . WorkCountry ) ) {
							listBusiness . Add ( contact . WorkCountry ) ;
						}

						frmSelect . listRecipientDataPersonal = listPersonal ;
						frmSelect . listRecipientDataBusiness = listBusiness ;

						frmSelect . Text = "Which address to show in the Map?" ;
						DialogResult res = frmSelect . ShowDialog ( this ) ;
						if ( res == DialogResult . OK ) {
							if ( frmSelect . IsPersonal ) {
								url = HomeAddress ;
							}
							else {
								url = WorkAddress ;
							}
						}
						else {
							return ;
						}
					}
				}

				// '#' is removed because in a URL it starts the fragment, which would cut off the
				// rest of the query.
				url = url . Replace ( "#" , "" ) ;
				url = "http://maps.google.com/maps?q=" + url + "&ie=UTF-8" ;
				UUtils . StartProcessSafely ( url ) ;
			}
			else {
				// Neither address has any part, so only a message is shown.
				MessageBox . Show ( "Insufficient Address - can not show location in Google Maps" , "Information" , MessageBoxButtons . OK , MessageBoxIcon . Information ) ;
			}
		}
		#endregion
	}
}
