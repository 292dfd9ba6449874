/*
 * Merges an imported contact into the matching stored contact, one field at a time. The caller
 * sets CurrContact and ImportedContact and then calls Initialize. The form then takes a snapshot
 * of CurrContact and fills a database column and an import column by row index. The same
 * index-to-field mapping drives the display, compare and copy switches. An arrow button is placed
 * beside each row whose fields differ and beside the notes. Double-clicking an import entry, or
 * clicking its arrow, copies that field into CurrContact in place and enables the save and revert
 * links. Each action link stores a mergeResult for the caller to read and sets the DialogResult
 * that closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EZContactBook
{
    public partial class frmMergeEditor : Form
    {
        /// <summary>
        /// Tag given to the notes arrow button. The value 50 lies outside the row indices 0 to 28,
        /// so MoveButtonClick and RemoveButton can tell it apart from the row buttons.
        /// </summary>
        private const int NOTES_TAG = 50;
        /// <summary>
        /// Width of the column between the database and import lists that holds the arrow buttons.
        /// Each button is made 12 pixels narrower than this.
        /// </summary>
        private const int GAP_FOR_BUTTONS = 45;
        /// <summary>
        /// Spacing between adjacent lists. It is also added to the x position of the arrow buttons.
        /// </summary>
        private const int GAP_BETWEEN_LISTVIEWS = 2;
        /// <summary>
        /// Stored contact being edited. Copied fields are written into this object directly, and
        /// Revert writes the snapshot back into it.
        /// </summary>
        public Contact CurrContact;
        public Contact ImportedContact;
        /// <summary>
        /// Choice made with the link labels. The caller reads it after the dialog closes.
        /// </summary>
        public MergeResult mergeResult;
        /// <summary>
        /// Notes are split on line feeds only, so a carriage return before a line feed stays at the
        /// end of the line it ends.
        /// </summary>
        private char[] delimiters = new char[] { '\n' };
        /// <summary>
        /// Snapshot of CurrContact taken by Initialize. It is never refreshed, so Revert always
        /// returns to the state the form opened with.
        /// </summary>
        private Contact CurrContactCopy;

        public frmMergeEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both CurrContact and ImportedContact must be set before this call. The snapshot has to
        /// be taken before LoadAll so that it holds the unedited values.
        /// </summary>
        public void Initialize()
        {
            CurrContactCopy = new Contact();
            CurrContactCopy.CopyFrom(CurrContact);
            LoadAll();
        }

        /// <summary>
        /// Rebuilds the whole view from the two contacts and disables save and revert. Revert
        /// reuses it after restoring the snapshot.
        /// </summary>
        private void LoadAll()
        {
            LoadDBListBox();
            LoadImportListBox();
            LoadDBNotes();
            LoadImportNotes();
            lblTitle.Text = "Contact " + CurrContact.FullName + " found with differences";
            BuildMoveButtons();
            lblSaveChanges.Enabled = false;
            lblRevertEdit.Enabled = false;

            // A MinValue timestamp on the import is treated as unknown, and the header labels are
            // left as they were. Equal timestamps fall into the else branch, so the database
            // record is labelled NEWER.
            if (ImportedContact.LastModified!=DateTime.MinValue)
                if (ImportedContact.LastModified > CurrContact.LastModified)
                {   // imported record is newer than current record
                    lblDBRecord.Text = "Database Record OLDER";
                    lblImportRecord.Text = "Importing Record NEWER";
                }
                else
                {     // current record is newer than imported rec
                    lblDBRecord.Text = "Database Record NEWER";
                    lblImportRecord.Text = "Importing Record OLDER";
                }
        }

        /// <summary>
        /// Arrow buttons are created at run time and identified by their integer Tag. No Button is
        /// declared in the designer, so every Button on the form is an arrow button and the cast of
        /// Tag to int holds.
        /// </summary>
        private void BuildMoveButtons()
        {
            int x, y;
            // first delete any  existing button controls created
            for (int n = this.Controls.Count - 1; n > -1; n--)
            {
                // The loop runs backwards so that RemoveAt does not shift controls that have not
                // been checked yet. Clearing the old buttons first keeps a repeated LoadAll from
                // stacking duplicates.
                Control myCtl = Controls[n];
                if (myCtl is Button && (int)myCtl.Tag > -1)
                    this.Controls.RemoveAt(n);
            }

            // now add the new ones
            for (int i = 0; i < lbImportValues.Items.Count - 1; i++)
            {
                // The loop stops one short of the item count, so indices 0 to 27 are covered and
                // the Last Modified row gets no button.
                if (!IsPropertyEqual(i))
                {
                    Button btnMove = new Button();
                    // Places the button just right of the database list. With the designer layout
                    // (left 159, width 157) this gives 159 + 157 + 2 + 4 = 322.
                    x = lbDatabaseValues.Left + lbDatabaseValues.Width + GAP_BETWEEN_LISTVIEWS + 4;
                    // Aligns the button with row i. With top 49 and item height 15, row 3 gives y
                    // = 49 + 45 = 94.
                    y = lbDatabaseValues.Top + (lbDatabaseValues.ItemHeight * i);
                    btnMove.Location = new Point(x, y);
                    btnMove.Height = 16;
                    btnMove.Width = GAP_FOR_BUTTONS - 12;
                    // The row index in the Tag is how MoveButtonClick knows which field to copy
                    // and how RemoveButton finds the button again.
                    btnMove.Tag = i;    // index of item in list box
                    btnMove.Click += MoveButtonClick;
                    btnMove.ImageList = imageList1;
                    btnMove.ImageIndex = 0;
                    btnMove.Cursor = Cursors.Hand;
                    // Setting Parent adds the button to this form's Controls, which is where
                    // RemoveButton and the resize handler look for it.
                    btnMove.Parent = this;
                }
            }

            // add button for notes, if they are not equal
            if (ImportedContact.Notes != CurrContact.Notes)
            {
                Button btnMove = new Button();
                x = lbDatabaseValues.Left + lbDatabaseValues.Width + GAP_BETWEEN_LISTVIEWS + 4;
                // Centres the 24-pixel button on the notes list's height. With the designer values
                // this is 521 + 54 - 12 = 563.
                y = lbDatabaseNotes.Top + (lbDatabaseNotes.Height / 2) - 12;
                btnMove.Location = new Point(x, y);
                btnMove.Height = 24;
                btnMove.Width = GAP_FOR_BUTTONS - 12;
                btnMove.Tag = NOTES_TAG;
                btnMove.Click += MoveButtonClick;
                btnMove.ImageList = imageList1;
                btnMove.ImageIndex = 0;
                btnMove.Cursor = Cursors.Hand;
                btnMove.Parent = this;
            }
        }

        /// <summary>
        /// Fills the import notes list with one entry per line of ImportedContact.Notes. The list
        /// is then padded with blanks to the stored notes' line count, so both notes lists can be
        /// compared row by row.
        /// </summary>
        private void LoadImportNotes()
        {
            lbImportNotes.Items.Clear();
            // When both notes are null, the list stays empty. A single null is read as an empty
            // string, which splits into one empty line. For example, stored "a\nb\nc" and imported
            // "a" give the import list "a" plus two blanks.
            if (ImportedContact.Notes != null || CurrContact.Notes != null)
            {
                string[] currLines = (CurrContact.Notes ?? "").Split(delimiters);
                string[] importLines = (ImportedContact.Notes ?? "").Split(delimiters);

                // add contact lines
                foreach (String s in importLines)
                    lbImportNotes.Items.Add(s);

                // pad out with blank lines to match, if necessary
                if (currLines.Length > importLines.Length)
                {
                    int diff = currLines.Length - importLines.Length;
                    for (int idx = 0; idx < diff; idx++)
                        lbImportNotes.Items.Add("");
                }
            }
            // Re-measures the widest line so the horizontal scroll bar matches the new content.
            lbImportNotes.HorizontalExtent = GetHorizontalExtent(lbImportNotes);
        }

        /// <summary>
        /// Mirror of LoadImportNotes for the database side. Here the list receives
        /// CurrContact.Notes and is padded to the imported line count. The local names are reversed
        /// relative to what each array holds.
        /// </summary>
        private void LoadDBNotes()
        {
            lbDatabaseNotes.Items.Clear();
            if (ImportedContact.Notes != null || CurrContact.Notes != null)
            {
                string[] currLines = (ImportedContact.Notes ?? "").Split(delimiters);
                string[] importLines = (CurrContact.Notes ?? "").Split(delimiters);

                // add contact lines
                foreach (String s in importLines)
                    lbDatabaseNotes.Items.Add(s);

                // pad out with blank lines to match, if necessary
                if (currLines.Length > importLines.Length)
                {
                    int diff = currLines.Length - importLines.Length;
                    for (int idx = 0; idx < diff; idx++)
                        lbDatabaseNotes.Items.Add("");
                }
            }
            lbDatabaseNotes.HorizontalExtent = GetHorizontalExtent(lbDatabaseNotes);
        }

        /// <summary>
        /// Rebuilds the import column so that entry i shows field i of ImportedContact.
        /// </summary>
        private void LoadImportListBox()
        {
            // The draw handler is detached while the entries are replaced and is reattached in the
            // finally block, even if filling throws. Removing a new delegate with the same target
            // and method detaches the one the designer added.
            this.lbImportValues.DrawItem -= new DrawItemEventHandler(this.lbImportValues_DrawItem);
            lbImportValues.Items.Clear();
            try
            {
                // The row count comes from the column-name list, which has 29 entries, so the
                // displayed indices run from 0 to 28.
                for (int i = 0; i < lbColumnNames.Items.Count; i++)
                {
                    lbImportValues.Items.Add("");
                    SetImportListBoxItem(i);
                }
            }
            finally
            {
                lbImportValues.HorizontalExtent = GetHorizontalExtent(lbImportValues);
                this.lbImportValues.DrawItem += new DrawItemEventHandler(this.lbImportValues_DrawItem);
            }
        }

        /// <summary>
        /// Same as LoadImportListBox, but shows CurrContact in the database column.
        /// </summary>
        private void LoadDBListBox()
        {
            this.lbDatabaseValues.DrawItem -= new DrawItemEventHandler(this.lbDatabaseValues_DrawItem);
            lbDatabaseValues.Items.Clear();
            try
            {
                for (int i = 0; i < lbColumnNames.Items.Count; i++)
                {
                    lbDatabaseValues.Items.Add("");
                    SetDBListBoxItem(i);
                }
            }
            finally
            {
                lbDatabaseValues.HorizontalExtent = GetHorizontalExtent(lbDatabaseValues);
                this.lbDatabaseValues.DrawItem += new DrawItemEventHandler(this.lbDatabaseValues_DrawItem);
            }
        }

        /// <summary>
        /// Maps a row index to the display text of one contact field. The order must match the
        /// column-name list, IsPropertyEqual and the copy switch in UpdateItem. Phone fields are
        /// formatted here, so displayed text can differ from the raw value. Indices outside 0 to 28
        /// return an empty string.
        /// </summary>
        private string GetContactValueByIndex(Contact AContact, int AIndex)
        {
            string result = "";

            switch (AIndex)
            {
                case 0: result = UUtils.FormatPhoneNo(AContact.HomePhoneNo); break;
                case 1: result = UUtils.FormatPhoneNo(AContact.HomeCellNo); break;
                case 2: result = AContact.HomeEmail1; break;
                case 3: result = AContact.HomeEmail2; break;
                case 4: result = AContact.HomeWebPage; break;
                case 5: result = AContact.HomeStreetAddress1; break;
                case 6: result = AContact.HomeStreetAddress2; break;
                case 7: result = AContact.HomeCity; break;
                case 8: result = AContact.HomeStateProv; break;
                case 9: result = AContact.HomeZIPPostal; break;
                case 10: result = AContact.HomeCountry; break;
                case 11: result = AContact.WorkTitle; break;
                case 12: result = AContact.WorkCompany; break;
                case 13: result = AContact.WorkDepartment; break;
                case 14: result = UUtils.FormatPhoneNo(AContact.WorkPhoneNo); break;
                case 15: result = AContact.WorkExt; break;
                case 16: result = UUtils.FormatPhoneNo(AContact.WorkTollFree); break;
                case 17: result = UUtils.FormatPhoneNo(AContact.WorkCellNo); break;
                case 18: result = UUtils.FormatPhoneNo(AContact.WorkFax); break;
                case 19: result = AContact.WorkEmail; break;
                case 20: result = AContact.WorkWebPage; break;
                case 21: result = AContact.WorkStreetAddress1; break;
                case 22: result = AContact.WorkStreetAddress2; break;
                case 23: result = AContact.WorkCity; break;
                case 24: result = AContact.WorkStateProv; break;
                case 25: result = AContact.WorkZIPPostal; break;
                case 26: result = AContact.WorkCountry; break;
                // A MinValue date is treated as unset and shown as an empty string.
                case 27: if (AContact.BirthDate > DateTime.MinValue)
                        result = UUtils.GetHumanReadableBirthDate(AContact.BirthDate);
                    break;
                // Last Modified is shown only. Neither IsPropertyEqual nor UpdateItem has a case
                // for index 28.
                case 28: if (AContact.LastModified > DateTime.MinValue)
                        result = AContact.LastModified.ToString();
                    break;
            }

            return result;
        }

        /// <summary>
        /// Refreshes one database entry from CurrContact after a field has been copied into it.
        /// </summary>
        private void SetDBListBoxItem(int AIndex)
        {
            lbDatabaseValues.Items[AIndex] = GetContactValueByIndex(CurrContact, AIndex);
        }

        private void SetImportListBoxItem(int AIndex)
        {
            lbImportValues.Items[AIndex] = GetContactValueByIndex(ImportedContact, AIndex);
        
        }

        /// <summary>
        /// Converts the double-click position into an entry index. A click below the last entry
        /// gives -1, which is ignored.
        /// </summary>
        private void lbImportValues_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int itemIndex = (sender as ListBox).IndexFromPoint(e.Location);
            if (itemIndex != -1)
                UpdateItem(itemIndex);
        }

        /// <summary>
        /// Any copied field or notes enables saving the chosen data and reverting. LoadAll turns
        /// both off again.
        /// </summary>
        private void SetModified()
        {
            lblSaveChanges.Enabled = true;
            lblRevertEdit.Enabled = true;
        }

        /// <summary>
        /// Copies field AIndex from ImportedContact into CurrContact. It then updates the database
        /// entry, removes that row's arrow, repaints the import list so the row loses its
        /// highlight, and marks the form modified.
        /// </summary>
        private void UpdateItem(int AIndex)
        {
            // Update the value of the item by clicking
            bool propDifferent = !Equals(lbImportValues.Items[AIndex], lbDatabaseValues.Items[AIndex]);
            // This test compares the displayed strings, not the raw properties that
            // IsPropertyEqual compares. So a row whose raw phone values differ but format alike is
            // left unchanged. For index 28 no property is copied, yet when the shown dates differ
            // the steps after the switch still run.
            if (propDifferent)
            {
                switch (AIndex)
                {
                    case 0: CurrContact.HomePhoneNo = ImportedContact.HomePhoneNo; break;
                    case 1: CurrContact.HomeCellNo = ImportedContact.HomeCellNo; break;
                    case 2: CurrContact.HomeEmail1 = ImportedContact.HomeEmail1; break;
                    case 3: CurrContact.HomeEmail2 = ImportedContact.HomeEmail2; break;
                    case 4: CurrContact.HomeWebPage = ImportedContact.HomeWebPage; break;
                    case 5: CurrContact.HomeStreetAddress1 = ImportedContact.HomeStreetAddress1; break;
                    case 6: CurrContact.HomeStreetAddress2 = ImportedContact.HomeStreetAddress2; break;
                    case 7: CurrContact.HomeCity = ImportedContact.HomeCity; break;
                    case 8: CurrContact.HomeStateProv = ImportedContact.HomeStateProv; break;
                    case 9: CurrContact.HomeZIPPostal = ImportedContact.HomeZIPPostal; break;
                    case 10: CurrContact.HomeCountry = ImportedContact.HomeCountry; break;
                    case 11: CurrContact.WorkTitle = ImportedContact.WorkTitle; break;
                    case 12: CurrContact.WorkCompany = ImportedContact.WorkCompany; break;
                    case 13: CurrContact.WorkDepartment = ImportedContact.WorkDepartment; break;
                    case 14: CurrContact.WorkPhoneNo = ImportedContact.WorkPhoneNo; break;
                    case 15: CurrContact.WorkExt = ImportedContact.WorkExt; break;
                    case 16: CurrContact.WorkTollFree = ImportedContact.WorkTollFree; break;
                    case 17: CurrContact.WorkCellNo = ImportedContact.WorkCellNo; break;
                    case 18: CurrContact.WorkFax = ImportedContact.WorkFax; break;
                    case 19: CurrContact.WorkEmail = ImportedContact.WorkEmail; break;
                    case 20: CurrContact.WorkWebPage = ImportedContact.WorkWebPage; break;
                    case 21: CurrContact.WorkStreetAddress1 = ImportedContact.WorkStreetAddress1; break;
                    case 22: CurrContact.WorkStreetAddress2 = ImportedContact.WorkStreetAddress2; break;
                    case 23: CurrContact.WorkCity = ImportedContact.WorkCity; break;
                    case 24: CurrContact.WorkStateProv = ImportedContact.WorkStateProv; break;
                    case 25: CurrContact.WorkZIPPostal = ImportedContact.WorkZIPPostal; break;
                    case 26: CurrContact.WorkCountry = ImportedContact.WorkCountry; break;
                    // The birth date is assigned only when the two dates are not equal.
                    case 27: if (ImportedContact.BirthDate != CurrContact.BirthDate)
                            CurrContact.BirthDate = ImportedContact.BirthDate;
                        break;
                }
                SetDBListBoxItem(AIndex);
                // The arrow for this row is no longer needed once the values match.
                RemoveButton(AIndex);
                lbImportValues.Refresh();
                SetModified();
            }
        }

        /// <summary>
        /// Decides which rows are highlighted and which get an arrow, using the raw property
        /// values. Any index without a case, including 28 for Last Modified, counts as equal.
        /// </summary>
        private bool IsPropertyEqual(int AItemIndex)
        {
            bool result = true;
            switch (AItemIndex)
            {
                case 0: result = (ImportedContact.HomePhoneNo == CurrContact.HomePhoneNo); break;
                case 1: result = (ImportedContact.HomeCellNo == CurrContact.HomeCellNo); break;
                case 2: result = (ImportedContact.HomeEmail1 == CurrContact.HomeEmail1); break;
                case 3: result = (ImportedContact.HomeEmail2 == CurrContact.HomeEmail2); break;
                case 4: result = (ImportedContact.HomeWebPage == CurrContact.HomeWebPage); break;
                case 5: result = (ImportedContact.HomeStreetAddress1 == CurrContact.HomeStreetAddress1); break;
                case 6: result = (ImportedContact.HomeStreetAddress2 == CurrContact.HomeStreetAddress2); break;
                case 7: result = (ImportedContact.HomeCity == CurrContact.HomeCity); break;
                case 8: result = (ImportedContact.HomeStateProv == CurrContact.HomeStateProv); break;
                case 9: result = (ImportedContact.HomeZIPPostal == CurrContact.HomeZIPPostal); break;
                case 10: result = (ImportedContact.HomeCountry == CurrContact.HomeCountry); break;
                case 11: result = (ImportedContact.WorkTitle == CurrContact.WorkTitle); break;
                case 12: result = (ImportedContact.WorkCompany == CurrContact.WorkCompany); break;
                case 13: result = (ImportedContact.WorkDepartment == CurrContact.WorkDepartment); break;
                case 14: result = (ImportedContact.WorkPhoneNo == CurrContact.WorkPhoneNo); break;
                case 15: result = (ImportedContact.WorkExt == CurrContact.WorkExt); break;
                case 16: result = (ImportedContact.WorkTollFree == CurrContact.WorkTollFree); break;
                case 17: result = (ImportedContact.WorkCellNo == CurrContact.WorkCellNo); break;
                case 18: result = (ImportedContact.WorkFax == CurrContact.WorkFax); break;
                case 19: result = (ImportedContact.WorkEmail == CurrContact.WorkEmail); break;
                case 20: result = (ImportedContact.WorkWebPage == CurrContact.WorkWebPage); break;
                case 21: result = (ImportedContact.WorkStreetAddress1 == CurrContact.WorkStreetAddress1); break;
                case 22: result = (ImportedContact.WorkStreetAddress2 == CurrContact.WorkStreetAddress2); break;
                case 23: result = (ImportedContact.WorkCity == CurrContact.WorkCity); break;
                case 24: result = (ImportedContact.WorkStateProv == CurrContact.WorkStateProv); break;
                case 25: result = (ImportedContact.WorkZIPPostal == CurrContact.WorkZIPPostal); break;
                case 26: result = (ImportedContact.WorkCountry == CurrContact.WorkCountry); break;
                // Birth dates are compared through the contact's own SameBirthDate method rather
                // than with ==.
                case 27: result = (ImportedContact.SameBirthDate(CurrContact)); break;
            }
            return result;
        }

        /// <summary>
        /// Compares one line of the two notes lists by position. This relies on both lists having
        /// been padded to the same length by the notes loaders.
        /// </summary>
        private bool IsNotesLineEqual(int ALineIndex)
        {
            bool result = (lbDatabaseNotes.Items[ALineIndex].ToString() ==
                lbImportNotes.Items[ALineIndex].ToString());
            return result;
        }

        /// <summary>
        /// Differing rows get a misty-rose background and red text, and equal rows get white and
        /// black. A separator line is drawn under every entry except the last.
        /// </summary>
        private void lbImportValues_DrawItem(object sender, DrawItemEventArgs e)
        {
            // draw the background color depending on changed or not
            e.DrawBackground();
            Brush myBrush;
            if (!IsPropertyEqual(e.Index))
            {
                using (SolidBrush backgroundBrush = new SolidBrush(Color.MistyRose))
                { e.Graphics.FillRectangle(backgroundBrush, e.Bounds); }
                myBrush = Brushes.Red;
            }
            else
            {
                using (SolidBrush backgroundBrush = new SolidBrush(Color.White))
                { e.Graphics.FillRectangle(backgroundBrush, e.Bounds); }
                myBrush = Brushes.Black;
            }

            // Draw the bottom border for the item.
            if (e.Index < lbImportValues.Items.Count - 1)
                e.Graphics.DrawLine(Pens.LightSlateGray,
                    new Point(e.Bounds.Left, e.Bounds.Bottom - 1),
                    new Point(e.Bounds.Right, e.Bounds.Bottom - 1));

            // Draw the current item text
            e.Graphics.DrawString(lbImportValues.Items[e.Index].ToString(), lbImportValues.Font, myBrush, e.Bounds);
        }

        /// <summary>
        /// Same highlighting as the import value list, but decided line by line on the notes and
        /// drawn without separators.
        /// </summary>
        private void lbImportNotes_DrawItem(object sender, DrawItemEventArgs e)
        {
            // draw the background color depending on changed or not
            e.DrawBackground();
            Brush myBrush;
            Color backgroundColor;
            if (!IsNotesLineEqual(e.Index))
            {
                backgroundColor = Color.MistyRose;
                myBrush = Brushes.Red;
            }
            else
            {
                backgroundColor = Color.White;
                myBrush = Brushes.Black;
            }
            using (SolidBrush backgroundBrush = new SolidBrush(backgroundColor))
            { e.Graphics.FillRectangle(backgroundBrush, e.Bounds); }

            // Draw the current item text
            e.Graphics.DrawString(lbImportNotes.Items[e.Index].ToString(), lbImportNotes.Font, myBrush, e.Bounds);
        }

        /// <summary>
        /// The click position is not used, so a double-click anywhere copies the whole notes text,
        /// not just one line.
        /// </summary>
        private void lbImportNotes_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            UpdateNotes();
        }

        /// <summary>
        /// Replaces the stored notes with the imported notes as one string. Both lists are then
        /// reloaded because each one's padding depends on the other notes, and the notes arrow is
        /// removed.
        /// </summary>
        private void UpdateNotes()
        {
            bool notesDifferent = ImportedContact.Notes!=(CurrContact.Notes);
            if (notesDifferent)
            {
                CurrContact.Notes = ImportedContact.Notes;
                LoadDBNotes();
                LoadImportNotes();
                RemoveButton(NOTES_TAG);
                lbImportNotes.Refresh();
                SetModified();
            }
        }

        /// <summary>
        /// Removes every Button whose Tag equals AIndex, scanning backwards so that RemoveAt does
        /// not skip controls.
        /// </summary>
        private void RemoveButton(int AIndex)
        {
            for (int n = this.Controls.Count - 1; n > -1; n--)
            {
                Control myCtl = Controls[n];
                if (myCtl is Button && (int)myCtl.Tag == AIndex)
                    this.Controls.RemoveAt(n);
            }
        }

        /// <summary>
        /// Records the choice to keep only the field edits made in this form. Setting DialogResult
        /// closes a form shown with ShowDialog.
        /// </summary>
        private void btnUpdateRecord_Click(object sender, EventArgs e)
        {
            mergeResult = MergeResult.PartialUpdate;
            this.DialogResult = DialogResult.OK;
        }

        private void btnSkipRecord_Click(object sender, EventArgs e)
        {
            mergeResult = MergeResult.Skip;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The only link that closes with DialogResult.Cancel. The FormClosing handler keeps
        /// mergeResult as Cancel for that close.
        /// </summary>
        private void btnCancelImport_Click(object sender, EventArgs e)
        {
            mergeResult = MergeResult.Cancel;
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Records the choice to apply the import to this contact and to all remaining records.
        /// </summary>
        private void btnUpdateAll_Click(object sender, EventArgs e)
        {
            mergeResult = MergeResult.UpdateAll;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Draws the field names on white with a bottom separator line. The list has no selection,
        /// so no highlight state is needed.
        /// </summary>
        private void lbColumnNames_DrawItem(object sender, DrawItemEventArgs e)
        {
            // No focus rectanlge is drawn.
            e.DrawBackground();
            using (SolidBrush backgroundBrush = new SolidBrush(Color.White))
            { e.Graphics.FillRectangle(backgroundBrush, e.Bounds); }

            // Draw the bottom border for the item.
            if (e.Index < lbColumnNames.Items.Count - 1)
                e.Graphics.DrawLine(Pens.LightSlateGray,
                    new Point(e.Bounds.Left, e.Bounds.Bottom - 1),
                    new Point(e.Bounds.Right, e.Bounds.Bottom - 1));

            // Draw the current item text
            e.Graphics.DrawString(lbColumnNames.Items[e.Index].ToString(), lbColumnNames.Font, SystemBrushes.ControlText, e.Bounds);
        }

        /// <summary>
        /// Mirrors the import list's highlighting with a background colour only. The text always
        /// stays in the control text colour.
        /// </summary>
        private void lbDatabaseValues_DrawItem(object sender, DrawItemEventArgs e)
        {
            // draw the background color depending on changed or not
            e.DrawBackground();
            Color backgroundColor;
            if (!IsPropertyEqual(e.Index))
                backgroundColor = Color.MistyRose;
            else
                backgroundColor = Color.White;
            using (SolidBrush backgroundBrush = new SolidBrush(backgroundColor))
            { e.Graphics.FillRectangle(backgroundBrush, e.Bounds); }

            // Draw the bottom border for the item.
            if (e.Index < lbDatabaseValues.Items.Count - 1)
                e.Graphics.DrawLine(Pens.LightSlateGray,
                    new Point(e.Bounds.Left, e.Bounds.Bottom - 1),
                    new Point(e.Bounds.Right, e.Bounds.Bottom - 1));

            // Draw the current item text
            e.Graphics.DrawString(lbDatabaseValues.Items[e.Index].ToString(), lbDatabaseValues.Font, SystemBrushes.ControlText, e.Bounds);
        }

        /// <summary>
        /// Marks each notes line that differs from the import line at the same position.
        /// </summary>
        private void lbDatabaseNotes_DrawItem(object sender, DrawItemEventArgs e)
        {
            // draw the background color depending on changed or not
            e.DrawBackground();
            Color backgroundColor;
            if (!IsNotesLineEqual(e.Index))
                backgroundColor = Color.MistyRose;
            else
                backgroundColor = Color.White;
            using (SolidBrush backgroundBrush = new SolidBrush(backgroundColor))
            { e.Graphics.FillRectangle(backgroundBrush, e.Bounds); }

            // Draw the current item text
            e.Graphics.DrawString(lbDatabaseNotes.Items[e.Index].ToString(), lbDatabaseNotes.Font, SystemBrushes.ControlText, e.Bounds);
        }

        /// <summary>The window gets its final size (font scaling) after the last Resize, so the
        /// columns are laid out again once it is shown.</summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            frmMergeEditor_Resize(this, e);
        }

        /// <summary>
        /// Splits the width left over after the name column, the two gaps and the button column
        /// evenly between the database and import lists. With the 520-pixel client width the
        /// designer uses: (520 - 157 - 4 - 45) / 2 = 157. This gives a database left of 159 and an
        /// import left of 361, which matches the designer layout.
        /// </summary>
        private void frmMergeEditor_Resize(object sender, EventArgs e)
        {
            // resizes the left, right, and top regions of the form
            int listBoxWidth, notesHeight;
            Size parentSize = this.ClientSize;
            listBoxWidth = (parentSize.Width - lbColumnNames.Width - (GAP_BETWEEN_LISTVIEWS * 2) - GAP_FOR_BUTTONS) / 2;
            lbDatabaseValues.Width = listBoxWidth;
            lbImportValues.Width = listBoxWidth;
            lbDatabaseValues.Left = lbColumnNames.Width + GAP_BETWEEN_LISTVIEWS;
            lbImportValues.Left = lbDatabaseValues.Left + listBoxWidth + GAP_FOR_BUTTONS;
            lbDatabaseNotes.Width = listBoxWidth;
            lbImportNotes.Width = listBoxWidth;
            lbDatabaseNotes.Left = lbDatabaseValues.Left;
            lbImportNotes.Left = lbImportValues.Left;
            // The notes height is whatever vertical space is left after the subtitle, the value
            // lists, one gap and the bottom group.
            notesHeight = ClientSize.Height - pnlSubTitle.Height - lbColumnNames.Height - GAP_BETWEEN_LISTVIEWS - gbBottom.Height;
            lbImportNotes.Height = notesHeight;
            lbDatabaseNotes.Height = notesHeight;
            lblImportRecord.Left = lbImportValues.Left;
            // The arrow buttons move sideways only, because the rows they line up with keep their
            // vertical position.
            foreach (Control ctl in this.Controls)
            {
                if (ctl is Button && ((int)ctl.Tag) > -1) // this is the move buttons
                    ctl.Left = lbDatabaseNotes.Left + (listBoxWidth) + GAP_BETWEEN_LISTVIEWS + 4;
            }

            // adjust the horizontal scroll to fit content
            lbImportValues.HorizontalExtent = GetHorizontalExtent(lbImportValues);
            lbDatabaseValues.HorizontalExtent = GetHorizontalExtent(lbDatabaseValues);
            lbImportNotes.HorizontalExtent = GetHorizontalExtent(lbImportNotes);
            lbDatabaseNotes.HorizontalExtent = GetHorizontalExtent(lbDatabaseNotes);
        }

        /// <summary>
        /// Returns the pixel width of the widest entry, measured with the list's own font, or 0 for
        /// an empty list. The Graphics object is disposed before returning.
        /// </summary>
        private int GetHorizontalExtent(ListBox AListBox)
        {
            // Creating the Graphics object of the
            // ListBox.
            Graphics g = AListBox.CreateGraphics();
            int hzSize = 0;
            for (int i = 0; i < AListBox.Items.Count; i++)
                hzSize = Math.Max(hzSize, (int)(g.MeasureString(AListBox.Items[i].ToString(), 
                    AListBox.Font).Width));
            g.Dispose();
            return hzSize;
        }

        /// <summary>
        /// The rows are owner-drawn to e.Bounds, so the list is repainted after a size change to
        /// fill the new width.
        /// </summary>
        private void lbDatabaseValues_SizeChanged(object sender, EventArgs e)
        {
            lbDatabaseValues.Refresh();
        }

        private void lbDatabaseNotes_SizeChanged(object sender, EventArgs e)
        {
            lbDatabaseNotes.Refresh();
        }

        private void lbImportValues_SizeChanged(object sender, EventArgs e)
        {
            lbImportValues.Refresh();
        }

        private void lbImportNotes_SizeChanged(object sender, EventArgs e)
        {
            lbImportNotes.Refresh();
        }

        /// <summary>
        /// A tag of NOTES_TAG means the notes button; any other tag is the row index to copy.
        /// </summary>
        private void MoveButtonClick(object sender, EventArgs e)
        {
            int tag = (int)(sender as Button).Tag;
            if (tag == NOTES_TAG)
                UpdateNotes();
            else
                UpdateItem(tag);
        }

        private void frmMergeEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the window from the title bar counts the same as Cancel Import. Closes set
            // by the link labels through DialogResult OK keep their own result (Mono reports
            // those as UserClosing too).
            if (e.CloseReason == CloseReason.UserClosing && DialogResult != DialogResult.OK)
                mergeResult = MergeResult.Cancel;
        }

        /// <summary>
        /// Records the choice to take all of this contact's data from the import, whatever was
        /// picked row by row.
        /// </summary>
        private void lblUpdateCurrent_Click(object sender, EventArgs e)
        {
            mergeResult = MergeResult.Update;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Writes the snapshot back into CurrContact, then rebuilds the lists and arrows. LoadAll
        /// also disables the save and revert links again.
        /// </summary>
        private void lblRevertEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CurrContact.CopyFrom(CurrContactCopy);
            LoadAll();
        }
    }
}
