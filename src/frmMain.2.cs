/*
 * Partial main form that drives the contact grid, the search filter and the HTML detail pane. Row
 * selection feeds ShowDetails, which builds an HTML page through BuildDetailsHTML,
 * AddDetailsHTMLBody and AddNotes. HighlightSearchToken marks strSearch matches both in that HTML
 * and in cells painted by dataGridView1_CellPainting. The shared state is CurrentRow, strSearch,
 * FieldMap (display label to column name) and groups (group name to ID). The add, edit and delete
 * actions change the database or open the editor, then call ReopenContacts and restore the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Windows.Forms;
using VCLClasses;

namespace EZContactBook {
	public partial class frmMain : System.Windows.Forms.Form {


		/// <summary>
		/// Saves one string per column as "displayIndex,width,visible,ordinal", for example
		/// "03,120,True,0". The display index is zero-padded to two digits, so string order matches
		/// display order for indexes below 100.
		/// </summary>
		public void SetGridColumnSettings() {
			StringCollection strColumns = new StringCollection();
			int i = 0;
			foreach (DataGridViewColumn column in this.dataGridView1.Columns) {
				strColumns.Add(String.Format("{0},{1},{2},{3}", column.DisplayIndex.ToString("D2"),
				                             column.Width, column.Visible, (i)++));
			}
			Properties.Settings.Default.grid_columns = strColumns;
		}
		
		/// <summary>
		/// Writes the total row count, plus the selected count when rows are selected, with
		/// singular and plural wording, for example " 12 rows, selected 3 rows".
		/// </summary>
		void ShowRowCount() {
			this.statusLbl2.Text = "";
			if (this.dataGridView1.RowCount == 1) {
				this.statusLbl2.Text = " 1 row";
			} else {
				this.statusLbl2.Text = " " + this.dataGridView1.RowCount.ToString() + " rows";
			}
			if (this.dataGridView1.SelectedRows.Count > 0) {
				if (this.dataGridView1.SelectedRows.Count == 1) {
					this.statusLbl2.Text += ", selected 1 row";
				} else {
					this.statusLbl2.Text += ", selected " + this.dataGridView1.SelectedRows.Count.ToString() + " rows";
				}
			}
		}
		
		/// <summary>
		/// Mirrors the tooltip of the hovered toolbar button, combo box or text box in statusLbl3;
		/// ButtonMouseLeave clears it again.
		/// </summary>
		void ButtonMouseEnter(object sender, System.EventArgs e) {
			if (sender is ToolStripButton) {
				this.statusLbl3.Text = " " + (sender as ToolStripButton).ToolTipText;
			} else if (sender is ToolStripComboBox) {
				this.statusLbl3.Text = " " + (sender as ToolStripComboBox).ToolTipText;
			} else if (sender is ToolStripTextBox) {
				this.statusLbl3.Text = " " + (sender as ToolStripTextBox).ToolTipText;
			}
		}
		
		void ButtonMouseLeave(object sender, System.EventArgs e) {
			this.statusLbl3.Text = "";
		}
		
		/// <summary>
		/// Ctrl+F moves keyboard focus to the search box.
		/// </summary>
		void GoToSearch(object sender, System.Windows.Forms.KeyEventArgs e) {
			if ((e.Control) && (e.KeyCode == Keys.F)) {
				this.edtSearch.Focus();
			}
		}

		private void helpToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			UUtils.StartProcessSafely(OnlineHelpURL);
		}

		private void aboutProgramToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			using (EZContactBook.frmAbout f = new EZContactBook.frmAbout()) {
				f.ShowDialog(this);
			}
			this.dataGridView1.Refresh();
		}

		/// <summary>
		/// Makes a search string literal inside a DataColumn LIKE expression. Wildcards and
		/// brackets are wrapped in brackets and single quotes are doubled, so "50%'s" becomes
		/// "50[%]''s".
		/// </summary>
		static string EscapeFilterValue(string AValue) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in AValue) {
				if ((c == '*') || (c == '%') || (c == '[') || (c == ']')) {
					sb.Append('[').Append(c).Append(']');
				} else if (c == '\'') {
					sb.Append("''");
				} else {
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Rebuilds bindingSource1.Filter as one "col LIKE '%text%'" term per searchable column,
		/// joined with OR. An empty strSearch leaves the filter removed, so every row shows.
		/// </summary>
		void SetSearchFilter() {
			string s = "";
			this.bindingSource1.RemoveFilter();
			if (this.strSearch.Length > 0) {
				for (int i = 0; i < this.tblContacts.Columns.Count; i++) {
					// Each column name gets a trailing comma before the lookup, so only whole
					// names in the list match; for example "NAME" does not match inside
					// "FIRST_NAME,". The lookup is case-sensitive.
					if ("ID,CATEGORY,CATEGORY_ID,FIRST_NAME,LAST_NAME,FIRST_LAST_NAME,LAST_FIRST_NAME,NICKNAME,W_PAGER,CUSTOM_1,CUSTOM_2,CUSTOM_3,CUSTOM_4,B_DAY,LAST_MODIFIED,B_DAY_KNOWN,B_DAY_REMIND_DAYS,B_DAY_REMIND_STOP,".IndexOf(
					                this.tblContacts.Columns[i].ColumnName + ",") == -1)
						s += this.tblContacts.Columns[i].ColumnName + " LIKE '%" + EscapeFilterValue(strSearch) + "%' OR ";
				}
			}
			if (s.Length > 0) {
				// Drops the final "OR " that follows the last term. For example "a LIKE '%x%' OR b
				// LIKE '%x%' OR " ends as "... b LIKE '%x%' ", and the trailing space is harmless.
				s = s.Remove(s.Length - 3, 3);
				this.bindingSource1.Filter = s;
			}
			// Filtering changes the visible row count, so the status bar is refreshed here.
			this.ShowRowCount();
		}
		
		/// <summary>
		/// Clears only the search text and strSearch; the grid filter stays until SetSearchFilter
		/// runs again.
		/// </summary>
		void ResetSearch() {
			this.edtSearch.Clear();
			this.strSearch = "";
		}

		/// <summary>
		/// Contacts are reloaded for the new node first. Level-0 nodes show their own text in the
		/// status bar; deeper nodes are labelled as contact groups.
		/// </summary>
		void tvCategories_AfterSelect(object sender, TreeViewEventArgs e)
		{
			this.ReopenContacts();
			if (e.Node.Level == 0) {
				this.statusLbl1.Text = " " + e.Node.Text;
			} else {
				this.statusLbl1.Text = " Contact Group : " + e.Node.Text;
			}
		}

		void dataGridView1_SelectionChanged(object sender, EventArgs e)
		{
			if (this.dataGridView1.SelectedRows.Count > 0) {
				// CurrentRow is the first entry of SelectedRows, which need not be the row holding
				// the grid's current cell.
				this.CurrentRow = this.dataGridView1.SelectedRows[0];
			} else {
				this.CurrentRow = null;
			}
			this.ShowDetails();
			this.ShowRowCount();
			// The delete caption is pluralised to match the selection, so multi-row deletion is
			// visible before the user confirms it.
			if (this.dataGridView1.SelectedRows.Count > 1) {
				this.actDelete.Text = "&Delete " + this.dataGridView1.SelectedRows.Count.ToString() + " contacts";
				this.actDelete.ToolTipText = "Delete " + this.dataGridView1.SelectedRows.Count.ToString() + " contacts";
			} else {
				this.actDelete.Text = "&Delete contact";
				this.actDelete.ToolTipText = "Delete contact";
			}
		}

		/// <summary>
		/// KeyDown fires before KeyPress for the same key. The flag set here lets
		/// edtSearch_KeyPress swallow the quote key, Shift+5, Shift+8 and numpad multiply, which
		/// type ', % and * on a US layout.
		/// </summary>
		void edtSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.ForbiddenKeyEntered = false;
			if ((e.KeyCode == Keys.OemQuotes) || ((e.Shift) && (e.KeyCode == Keys.D5)) ||
			    ((e.Shift) && (e.KeyCode == Keys.D8)) || (e.KeyCode == Keys.Multiply)) {
				this.ForbiddenKeyEntered = true;
			}
		}

		void edtSearch_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (this.ForbiddenKeyEntered) {
				e.Handled = true;
			}
		}
		
		/// <summary>
		/// Clears and refills the label-to-column map that drives the detail pane. AvailableColumns
		/// lists the labels offered as grid columns; it ends with a comma and leaves out First
		/// Name, Last Name, Notes and Last Modified.
		/// </summary>
		void CreateFieldMap() {
			FieldMap.Clear();
			FieldMap.Add("Name", "fullname");
			FieldMap.Add("First Name", "first_name");
			FieldMap.Add("Last Name", "last_name");
			FieldMap.Add("Phone No", "h_phone_no");
			FieldMap.Add("Cell", "h_cell_no");
			FieldMap.Add("Email", "h_email_1");
			FieldMap.Add("Add.Email", "h_email_2");
			FieldMap.Add("Web Page", "h_web_page");
			FieldMap.Add("Address 1", "h_street_address1");
			FieldMap.Add("Address 2", "h_street_address2");
			FieldMap.Add("City", "h_city");
			FieldMap.Add("State/Province", "h_state_prov");
			FieldMap.Add("ZIP/Postal Code", "h_zip_postal");
			FieldMap.Add("Country", "h_country");
			FieldMap.Add("Birthday", "b_day");
			FieldMap.Add("Title", "w_title");
			FieldMap.Add("Company", "w_company");
			FieldMap.Add("Department", "w_department");
			FieldMap.Add("Bus. Phone 1", "w_phone_no");
			FieldMap.Add("Ext.", "w_extension");
			FieldMap.Add("Bus. Phone 2", "w_toll_free");
			FieldMap.Add("Bus. Cell", "w_cell_no");
			FieldMap.Add("Fax", "w_fax");
			FieldMap.Add("Bus. Email", "w_email");
			FieldMap.Add("Company Web Page", "w_web_page");
			FieldMap.Add("Company Address 1", "w_street_address_1");
			FieldMap.Add("Company Address 2", "w_street_address_2");
			FieldMap.Add("Company City", "w_city");
			FieldMap.Add("Company State/Province", "w_state_prov");
			FieldMap.Add("Company ZIP/Postal Code", "w_zip_postal");
			FieldMap.Add("Company Country", "w_country");
			FieldMap.Add("Notes", "notes");
			FieldMap.Add("Last Modified", "last_modified");
			AvailableColumns = "Name,Phone No,Cell,Email,Add.Email,Web Page,Address 1,";
			AvailableColumns += "Address 2,City,State/Province,ZIP/Postal Code,Country,";
			AvailableColumns += "Birthday,Title,Company,Department,Bus. Phone 1,Ext.,";
			AvailableColumns += "Bus. Phone 2,Bus. Cell,Fax,Bus. Email,";
			AvailableColumns += "Company Web Page,Company Address 1,Company Address 2,";
			AvailableColumns += "Company City,Company State/Province,Company ZIP/Postal Code,Company Country,";
			DefaultVisibleFields = "fullname,h_phone_no,h_cell_no";
		}

		/// <summary>
		/// Reverse lookup from a column name to its display label, for example "h_phone_no" gives
		/// "Phone No". It relies on Keys and Values copying in the same order. It returns the first
		/// match, or "" when no value matches.
		/// </summary>
		public static string GetFieldMapKey(string AValue) {
			string[] array1 = new String[FieldMap.Count];
			FieldMap.Keys.CopyTo(array1, 0);
			string[] array2 = new String[FieldMap.Count];
			FieldMap.Values.CopyTo(array2, 0);
			for (int i = 0; i < array2.Length; i++) {
				if (array2[i] == AValue) {
					return array1[i];
				}
			}
			return "";
		}
		
		private static string EncodeText(string AText, bool forHTML) {
			return forHTML ? WebUtility.HtmlEncode(AText) : AText;
		}
		
		/// <summary>
		/// Wraps search matches in start and end tags. In HTML mode the tag is a yellow span and
		/// every plain piece is HTML-encoded. Otherwise the startTag/endTag markers are used, for
		/// u.DrawTaggedString in the grid painter.
		/// </summary>
		string HighlightSearchToken(string ALine, bool forHTML, int AFromPos, int ALength) {
			string S, Result, Token, tagStart, tagEnd;
			Result = "";
			Token = "";
			if (forHTML) {
				tagStart = "<span style='background-color: #FFFF00'>";
				tagEnd = "</span>";
			} else {
				tagStart = startTag;
				tagEnd = endTag;
			}
			// An explicit start and length, used for phone numbers, marks exactly one span. For
			// example "555-1234" with 4 and 4 gives "555-" + tag("1234") + end.
			if ((AFromPos > -1) && (ALength > 0)) {
				Result = EncodeText(ALine.Substring(0, AFromPos), forHTML) + tagStart +
					EncodeText(ALine.Substring(AFromPos, ALength), forHTML) + tagEnd +
					EncodeText(ALine.Substring(AFromPos + ALength, ALine.Length - AFromPos - ALength), forHTML);
			} else {
				if ((UUtils.NotEmpty(strSearch)) && (ALine.ToUpper().IndexOf(strSearch.ToUpper()) > -1)) {
					// The match is case-insensitive. The loop ends only once ALine, passed by
					// reference, no longer contains strSearch, so CutStrToken must take each match
					// out of it. The remainder after the last match is appended encoded.
					while (ALine.ToUpper().IndexOf(strSearch.ToUpper()) > -1) {
						S = UUtils.CutStrToken(ref ALine, ref Token, strSearch);
						Result += EncodeText(S, forHTML) + tagStart + EncodeText(Token, forHTML) + tagEnd;
					}
					Result += EncodeText(ALine, forHTML);
				} else {
					Result = EncodeText(ALine, forHTML);
				}
			}
			return Result;
		}
		
		/// <summary>
		/// aValue is inserted as is, so callers must pass text that is already encoded or intended
		/// markup.
		/// </summary>
		private void AddHTMLLine(VCLClasses.TStringList aList, string aName, string aValue) {
			aList.Add(strHTMLIndent + aName + " : <b> " + aValue + "</b><br>");
		}
		
		void ResetDetails() {
			// Blanks the browser so that stale details vanish even when no new page is built
			// afterwards.
			this.wbDetails.Navigate("about:blank", "");
		}
		
		/// <summary>
		/// Appends one contact's HTML: the name header, then a line for each non-empty mapped
		/// field. Web pages, emails and phone numbers become links. dr must have a cell for every
		/// column in FieldMap plus b_day_known.
		/// </summary>
		void AddDetailsHTMLBody(VCLClasses.TStringList AList, bool AExternalHTML, DataGridViewRow dr) {
			string S, F, URLStart;
			int seems_to_be_grid_v, seems_to_be_html;
			int sTop = 0;
			bool IsBirthdayKnown, HasHomeAddress, HasBusinessAddress, ShowSkypeLinks;
			DateTime bd;
			if (AExternalHTML) {
				sTop = 2;
			}
			URLStart = "";
			// The font pixel height is used as a point size, raised by 2 for external HTML. For
			// example, height 15 gives a 14pt name here and 10pt body text in BuildDetailsHTML.
			int adjust_font_size = dataGridView1.Font.Height + sTop;
			HasHomeAddress = false;
			HasBusinessAddress = false;
			// callto: links appear only inside the embedded browser, where wbDetails_Navigating
			// intercepts them; exported HTML never gets them.
			ShowSkypeLinks = (this.SkypeInstalled) && (ShowPhoneAsUrl) && (!AExternalHTML);
			// First pass only detects whether any non-empty column name contains "h_" or "w_",
			// which decides whether the Personal and Business headings appear.
			foreach (KeyValuePair<string, string> o in FieldMap) {
				F = o.Value;
				S = UUtils.GetStrValue(dr.Cells[F].Value);
				if (UUtils.NotEmpty(S)) {
					if (F.IndexOf("h_") > -1)
						HasHomeAddress = true;
					if (F.IndexOf("w_") > -1)
						HasBusinessAddress = true;
				}
			}
			string fullname = UUtils.GetStrValue(dr.Cells["fullname"].Value);
			AList.Add("<div style='font-family:" + dataGridView1.Font.Name + ";font-weight:bold;font-size:" + (adjust_font_size-1).ToString() + "pt;color:#800000'>" + HighlightSearchToken(fullname, true, -1, 0) +
			            "</div>");
			if (HasHomeAddress)
				AList.Add("<span style='color:#FF0000'><i>(Personal)</i></span><br>");
			// The birthday is shown only when b_day_known reads as "1"; in that case the b_day
			// cell must hold a DateTime for the cast.
			IsBirthdayKnown = ((dr.Cells["b_day_known"].Value.ToString()) == "1");
			foreach (KeyValuePair<string, string> o in FieldMap) {
				F = o.Value;
				if ((F != "notes") && (F != "first_name") && (F != "last_name") && (F != "fullname")) {
					S = "";
					bool IsPhoneNo = u.IsFieldPhoneNo(F);
					if (F == "b_day") {
						if (!IsBirthdayKnown)
							continue;
						bd = (DateTime)(dr.Cells[F].Value);
						S = UUtils.GetHumanReadableBirthDate(bd);
					} else if (IsPhoneNo) {
						S = UUtils.FormatPhoneNo(UUtils.GetStrValue(dr.Cells[F].Value));
					} else {
						S = UUtils.GetStrValue(dr.Cells[F].Value);
					}
					// The Business heading is emitted when the loop reaches w_title, whether or
					// not the title itself is empty.
					if (F == "w_title")
						if (HasBusinessAddress)
							AList.Add("<span style='color:#FF0000'><i>(Business)</i></span><br>");
					if (UUtils.NotEmpty(S)) {
						if (F.IndexOf("web_page") > -1) {
							S = "<a href='" + WebUtility.HtmlEncode(S) + "'><b>" + HighlightSearchToken(S, true, -1, 0) +
								"</b></a>";
							AddHTMLLine(AList, o.Key, S);
						} else if (F.IndexOf("email") > -1) {
							S = "<a href='mailto:" + WebUtility.HtmlEncode(S) + "'><b>" + HighlightSearchToken(S, true, -1, 0) +
								"</b></a>";
							AddHTMLLine(AList, o.Key, S);
						} else if (IsPhoneNo) {
							// Start values -1 and 0 mean no position. If GetSearchStringParams
							// leaves them unchanged, HighlightSearchToken falls back to its plain
							// case-insensitive search.
							seems_to_be_html = -1;
							seems_to_be_grid_v = 0;
							u.GetSearchStringParams(S, this.strSearch, ref seems_to_be_html, ref seems_to_be_grid_v);
							if (ShowSkypeLinks) {
								URLStart = "<a href='callto:" + WebUtility.HtmlEncode(S) + "'><b>";
							}
							S = HighlightSearchToken(S, true, seems_to_be_html, seems_to_be_grid_v);
							if (ShowSkypeLinks) {
								S = URLStart + S + "</b></a>";
							}
							AddHTMLLine(AList, o.Key, S);
						} else {
							AddHTMLLine(AList, o.Key, HighlightSearchToken(S, true, -1, 0));
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Rebuilds AList into a complete HTML page. AAllData renders every grid row, each followed
		/// by its notes and an &lt;hr&gt;; otherwise only CurrentRow is rendered, which must then
		/// be non-null.
		/// </summary>
		void BuildDetailsHTML(VCLClasses.TStringList AList, bool AExternalHTML, bool AAllData) {
			int sTop = 0;
			if (AExternalHTML) {
				sTop = 2;
			}
			int adjust_font_size = dataGridView1.Font.Height + sTop;
			AList.Clear();
			AList.Add("<html>");
			AList.Add("<head>");
			AList.Add("<title>E-Z Contact Book print preview</title>");
			AList.Add("<meta http-equiv='Content-Type' content='text/html; charset=UTF-8'></head>");
			AList.Add("<body style='background-color: GhostWhite; font-family:" + dataGridView1.Font.Name +
			          ";font-weight:normal;font-size:" + (adjust_font_size-5).ToString() + "pt'>");
			if (AAllData) {
				foreach (DataGridViewRow dr in dataGridView1.Rows) {
					AddDetailsHTMLBody(AList, AExternalHTML, dr);
					AddNotes(AList, dr, false);
					AList.Add("<hr>");
				}
			} else {
				AddDetailsHTMLBody(AList, AExternalHTML, this.CurrentRow);
				AddNotes(AList, this.CurrentRow, true);
			}
			AList.Add("</body></html>");
		}
		
		/// <summary>
		/// Adds a Notes heading and one highlighted line per note line. CRLF is normalised to LF
		/// first. The text after the last LF is added only if non-empty, so a trailing newline adds
		/// no blank line.
		/// </summary>
		void AddNotes(TStringList AList, DataGridViewRow ARow, bool AddSeparator) {
			string L, S, T;
			if (ARow.Cells["notes"].Value != null) {
				S = ARow.Cells["notes"].Value.ToString();
				if (UUtils.NotEmpty(S)) {
					if (AddSeparator)
						AList.Add("<hr>");
					AList.Add("<span style='color:#FF0000'><i>(Notes)</i></span><br>");
					S = S.Replace("\r\n", "\n");
					T = "";
					while (S.IndexOf("\n") > -1) {
						L = UUtils.CutStrToken(ref S, ref T, "\n");
						AList.Add(strHTMLIndent + HighlightSearchToken(L, true, -1, 0) + "<br>");
					}
					if (UUtils.NotEmpty(S)) {
						AList.Add(strHTMLIndent + HighlightSearchToken(S, true, -1, 0) + "<br>");
					}
				}
			}
		}
		
		void ShowDetails() {
			ResetDetails();
			// Details are built only when the grid is bound, the table has columns and a real data
			// row is current; the new-row placeholder has no DataBoundItem.
			if (!((this.dataGridView1.DataSource != null) && (this.tblContacts.Columns.Count > 0) &&
			      (this.CurrentRow != null) && (this.CurrentRow.DataBoundItem != null)))
				return;
			this.BuildDetailsHTML(slDetailData, false, false);
			this.wbDetails.DocumentText = slDetailData.Text;
		}
		
		/// <summary>
		/// Custom painting runs only for cells with a search match, and for phone columns so that
		/// numbers always appear formatted. Header cells and null values keep default painting.
		/// </summary>
		void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
			if ((e.RowIndex == -1) || (e.Value == null))
				return;
			int FirstPos = -1;
			int SearchLen = 0;
			string FieldValue;
			bool IsPhoneNo = u.IsFieldPhoneNo(this.dataGridView1.Columns[e.ColumnIndex].DataPropertyName);
			if (IsPhoneNo) {
				FieldValue = UUtils.FormatPhoneNo(e.Value.ToString());
			} else {
				FieldValue = e.Value.ToString();
			}
			if (strSearch.Length > 0) {
				if (IsPhoneNo) {
					u.GetSearchStringParams(FieldValue, this.strSearch, ref FirstPos, ref SearchLen);
				} else {
					FirstPos = FieldValue.ToUpper().IndexOf(this.strSearch.ToUpper());
				}
			}
			bool MatchFound = (this.strSearch.Length > 0) && (FirstPos > -1);
			if ((MatchFound) || (IsPhoneNo)) {
				Rectangle bounds = e.CellBounds;
				// Background and grid lines are drawn by hand because e.Handled later suppresses
				// the default painting. A left line is drawn only for column 0, so adjacent cells
				// do not double their borders.
				Rectangle backgroundBounds = new Rectangle(bounds.X, e.CellBounds.Y - 0, e.CellBounds.Width,
				                                           e.CellBounds.Height);
				using (Brush gridBrush = new SolidBrush(this.dataGridView1.GridColor)) {
					using (Brush backColorBrush = new SolidBrush(e.CellStyle.BackColor)) {
						using (Pen gridLinePen = new Pen(gridBrush)) {
							Brush back_brush = new SolidBrush(this.dataGridView1.DefaultCellStyle.BackColor);
							Brush fore_brush = new SolidBrush(this.dataGridView1.ForeColor);
							bool is_selected = this.dataGridView1.SelectedRows.Contains(this.dataGridView1.Rows[e.RowIndex]);
							if (is_selected) {
								back_brush.Dispose();
								fore_brush.Dispose();
								back_brush = new SolidBrush(this.dataGridView1.RowsDefaultCellStyle.SelectionBackColor);
								// Brushes.White is a shared system brush, which is why fore_brush
								// is disposed only for unselected rows.
								fore_brush = Brushes.White;
							}
							e.Graphics.FillRectangle(back_brush, backgroundBounds);

							e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left, e.CellBounds.Bottom - 1,
							                    e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
							if (e.ColumnIndex == 0)
								e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left, e.CellBounds.Top,
								                    e.CellBounds.Left, e.CellBounds.Bottom);
							e.Graphics.DrawLine(gridLinePen, e.CellBounds.Right - 1, e.CellBounds.Top,
							                    e.CellBounds.Right - 1, e.CellBounds.Bottom);
							if (IsPhoneNo)
								FieldValue = HighlightSearchToken(FieldValue, false, FirstPos, SearchLen);
							else
								FieldValue = HighlightSearchToken(FieldValue, false, -1, 0);
							// Centres the text vertically; for example a 22px cell with a 15px
							// font gives an offset of 3.
							int sTop = (e.CellBounds.Height - this.dataGridView1.Font.Height) / 2;
							RectangleF newBounds = new RectangleF(e.CellBounds.X + 1, e.CellBounds.Y + sTop,
							                                      e.CellBounds.Width, e.CellBounds.Height);
							u.DrawTaggedString(e.Graphics, FieldValue, e.CellStyle.Font, fore_brush, newBounds, new StringFormat(), is_selected);
							back_brush.Dispose();
							if (!is_selected)
								fore_brush.Dispose();
							e.Handled = true;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 when there is no current row or it is the new-row placeholder; otherwise the
		/// id cell must hold a boxed int.
		/// </summary>
		int GetContactID() {
			if ((this.CurrentRow != null) && (this.CurrentRow.DataBoundItem != null)) {
				return (int)this.CurrentRow.Cells["id"].Value;
			} else {
				return -1;
			}
		}

		void dataGridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+Delete deletes the selection. Enter opens the editor, and Handled stops the
			// grid from also moving to the next row.
			if ((e.Control) && (e.KeyCode == Keys.Delete)) {
				this.actDelete_Execute(this, null);
				return;
			}
			if (e.KeyCode == Keys.Return) {
				this.EditContact();
				e.Handled = true;
			}
		}

		/// <summary>
		/// One-shot timer: it disables itself first, then refreshes details and counts once rows
		/// exist.
		/// </summary>
		void timer1_Tick(object sender, EventArgs e)
		{
			this.timer1.Enabled = false;
			if (this.dataGridView1.Rows.Count > 0) {
				this.ShowDetails();
				this.ShowRowCount();
			}
		}

		/// <summary>
		/// Runs after the form is first displayed. It starts the deferred detail refresh, runs the
		/// birthday check once at once and then on its timer, and shows a welcome hint when no
		/// groups exist.
		/// </summary>
		void frmMain_Shown(object sender, System.EventArgs e)
		{
			this.tvCategories.Select();
			this.timer1.Enabled = true;
			this.timBDays_Tick(this, null);
			this.timBDays.Enabled = true;
			if (slGroups.Count == 0) {
				MessageBox.Show("Program database is now empty." + Environment.NewLine + Environment.NewLine +
				                "To start adding contacts, please create at least one new group" +
				                Environment.NewLine + "(click File -> New group).", "Welcome to E-Z Contact Book",
				               	MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			this.edtSearch.Focus();
		}

		/// <summary>
		/// Every navigation except about:blank is cancelled in finally, even if launching fails, so
		/// the pane never leaves the generated page. callto: URLs go to CallSkype and the rest to
		/// StartProcessSafely. Assigning DocumentText navigates to about:blank, which is why that
		/// URL must pass.
		/// </summary>
		void wbDetails_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			if (e.Url.ToString().CompareTo("about:blank") != 0) {
				string s = e.Url.ToString();
				bool isSkypeURL = (s.IndexOf("callto:") == 0);
				try {
					if (isSkypeURL) {
						UUtils.CallSkype(s);
					} else {
						UUtils.StartProcessSafely(s);
					}
				} finally {
					e.Cancel = true;
				}
			}
		}

		void miSetFont_Click(object sender, System.EventArgs e)
		{
			this.fontDialog1.Font = this.dataGridView1.Font;
			DialogResult R = this.fontDialog1.ShowDialog();
			if (R == System.Windows.Forms.DialogResult.OK) {
				this.ApplyFont(this.fontDialog1.Font);
				// The detail HTML derives its sizes from the grid font, so it is rebuilt after a
				// font change.
				this.ShowDetails();
			}
		}

		/// <summary>
		/// Applies the font to the form and its direct child controls, then saves settings when
		/// name, size, italic or bold changed. The tree gets bold if the family supports it, else
		/// regular, else italic. The search box and its square reset button are laid out again for
		/// the new size.
		/// </summary>
		void ApplyFont(System.Drawing.Font AFont) {
			System.Drawing.Font OldFont = this.Font;
			this.Font = AFont;
			System.Drawing.FontFamily ff = AFont.FontFamily;
			float fs = AFont.Size;
			foreach (Control ctrl in this.Controls) {
				ctrl.Font = AFont;
			}
			// This compares the font the form had before AFont was assigned above.
			if ((OldFont.Name != AFont.Name) || (OldFont.Size != AFont.Size) ||
			    (OldFont.Italic != AFont.Italic) || (OldFont.Bold != AFont.Bold)) {
				SaveSettings();
			}
			System.Drawing.FontStyle FStyle = System.Drawing.FontStyle.Regular;
			if (ff.IsStyleAvailable(FontStyle.Bold)) {
				FStyle = System.Drawing.FontStyle.Bold;
			} else if (!ff.IsStyleAvailable(FontStyle.Regular)) {
				FStyle = System.Drawing.FontStyle.Italic;
			}
			this.tvCategories.Font = new System.Drawing.Font(ff, fs, FStyle);
			this.edtSearch.Left = this.lblSearch.Location.X + this.lblSearch.Width + 2;
			this.btnResetSearch.Left = this.edtSearch.Left + this.edtSearch.Width;
			this.btnResetSearch.Height = this.edtSearch.Height;
			this.btnResetSearch.Width = this.btnResetSearch.Height;
		}

		/// <summary>
		/// A group ID of 0 means none was found. When a root node with children is selected,
		/// selection moves to its first child group. The editor opens only when the selected node's
		/// text is a key in groups.
		/// </summary>
		void actNew_Execute(object sender, EventArgs e)
		{
			this.CurrentGroupID = 0;
			if (this.tvCategories.SelectedNode != null) {
				TreeNode nd = this.tvCategories.SelectedNode;
				if ((nd.Level == 0) && (this.tvCategories.SelectedNode.Nodes.Count > 0)) {
					nd = this.tvCategories.SelectedNode.Nodes[0];
					this.tvCategories.SelectedNode = nd;
				}
				if (nd != null) {
					string GN = nd.Text;
					int index = groups.IndexOfKey(GN);
					if (index > -1) {
						this.CurrentGroupID = groups.Values[index];
					}
				}
			}
			if (this.CurrentGroupID == 0)
				return;
			using (EZContactBook.frmEditContact f = new EZContactBook.frmEditContact()) {
				f.Initialize(EditorMode.New, -1, this.CurrentGroupID);
				f.ShowDialog(this);
				if (f.ContactSaved) {
					this.SelectContactInGroup(f.currContact.GroupID, f.currContact.ID);
				}
			}
		}
		
		/// <summary>
		/// The tree switches groups only while a group node (level &gt; 0) is selected, so a root
		/// view stays as it is. Contacts are then reloaded, and the saved contact is selected and
		/// scrolled into view.
		/// </summary>
		void SelectContactInGroup(int AGroupID, int AContactID) {
			if ((this.tvCategories.Nodes.Count > 0) && (this.tvCategories.SelectedNode != null)
			    && (this.tvCategories.SelectedNode.Level > 0)) {
				this.SelectGroupByID(AGroupID);
			}
			this.ReopenContacts();
			int AScrollPos = this.SelectContactByID(AContactID);
			if (AScrollPos > -1) {
				this.dataGridView1.FirstDisplayedScrollingRowIndex = AScrollPos;
			}
		}
		
		/// <summary>
		/// Clears every row's selection and selects the rows whose id matches, returning the last
		/// matching index or -1.
		/// </summary>
		int SelectContactByID(int AContactID) {
			int iResult = -1;
			foreach (DataGridViewRow c in this.dataGridView1.Rows) {
				c.Selected = false;
				if (UUtils.GetIntValue(c.Cells["id"].Value) == AContactID) {
					c.Selected = true;
					iResult = c.Index;
				}
			}
			return iResult;
		}
		
		/// <summary>
		/// Maps the group ID back to its name and searches one tree level: the children of the
		/// first node when that node is a root, else the top nodes.
		/// </summary>
		void SelectGroupByID(int AGroupID) {
			int index = groups.IndexOfValue(AGroupID);
			if (index > -1) {
				string S = groups.Keys[index];
				TreeNodeCollection tn = this.tvCategories.Nodes;
				if (tn.Count > 0) {
					if (tn[0].Level == 0) {
						tn = tn[0].Nodes;
					}
					foreach (TreeNode node_1 in tn) {
						if (node_1.Text == S) {
							this.tvCategories.SelectedNode = node_1;
							break;
						}
					}
				}
			}
		}

		void actEdit_Execute(object sender, EventArgs e)
		{
			this.EditContact();
		}
		
		/// <summary>
		/// The row index and scroll offset are captured before the editor opens so they can be
		/// restored after ReopenContacts.
		/// </summary>
		void EditContact() {
			int ID = this.GetContactID();
			int AScrollPos = (this.CurrentRow != null) ? this.CurrentRow.Index : -1;
			int AFirstScrolled = this.dataGridView1.FirstDisplayedScrollingRowIndex;
			if (ID > -1) {
				using (EZContactBook.frmEditContact f = new EZContactBook.frmEditContact()) {
					f.Initialize(EditorMode.Edit, (int)this.CurrentRow.Cells["id"].Value,
					             (int)this.CurrentRow.Cells["category_id"].Value);
					f.EditorFont = this.Font;
					f.ShowDialog(this);
					if (f.ContactSaved) {
						if (f.currContact.GroupID != this.CurrentGroupID) {
							this.SelectContactInGroup(f.currContact.GroupID, f.currContact.ID);
						} else {
							this.ReopenContacts();
							if (this.dataGridView1.FirstDisplayedScrollingRowIndex > -1) {
								this.dataGridView1.FirstDisplayedScrollingRowIndex = AFirstScrolled;
							}
							// The old row index is clamped to the new row count. For example, if
							// row 10 was edited and only 10 rows remain, the current cell moves to
							// row 9.
							if (AScrollPos < this.dataGridView1.RowCount) {
								this.dataGridView1.CurrentCell = this.dataGridView1[0, AScrollPos];
							} else if (this.dataGridView1.RowCount > 0) {
								this.dataGridView1.CurrentCell =
									this.dataGridView1[0, this.dataGridView1.RowCount - 1];
							}
						}
					}
				}
			}
		}

		void actDelete_Execute(object sender, EventArgs e)
		{
			string S;
			if (this.CurrentRow == null || this.CurrentRow.DataBoundItem == null)
				return;
			if (this.dataGridView1.SelectedRows.Count == 1) {
				S = "Are you sure you want to delete record (" +
					UUtils.GetStrValue(this.CurrentRow.Cells["fullname"].Value) + ")?";
			} else {
				S = "Are you sure you want to delete " + this.dataGridView1.SelectedRows.Count.ToString() +
					" contacts ?";
			}
			// Button2 makes No the default, so pressing Enter does not delete.
			DialogResult result = MessageBox.Show(S, "Confirm", MessageBoxButtons.YesNoCancel,
			                                      MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (result == DialogResult.Yes) {
				S = "";
				int iDelPos = 0;
				// Collects the selected ids as a comma list, for example "4,9,12". iDelPos ends as
				// the index of the last row enumerated.
				foreach (DataGridViewRow r in this.dataGridView1.SelectedRows) {
					S += UUtils.GetStrValue(r.Cells["id"].Value) + ",";
					iDelPos = r.Index;
				}
				S = S.Substring(0, S.Length - 1);
				cmdQuery.CommandText = "DELETE FROM contacts WHERE id IN (" + S + ")";
				cmdQuery.ExecuteNonQuery();
				this.ReopenContacts();
				// After reloading, the row now sitting at iDelPos is selected and scrolled to,
				// provided that index still exists.
				if (this.dataGridView1.RowCount > 0) {
					if (iDelPos < this.dataGridView1.RowCount) {
						this.dataGridView1.Rows[0].Selected = false;
						this.dataGridView1.Rows[iDelPos].Selected = true;
						this.dataGridView1.FirstDisplayedScrollingRowIndex = this.dataGridView1.Rows[iDelPos].Index;
						this.dataGridView1.Focus();
					}
				}
			}
		}
	}
}
