/*
 * Runs the main window's commands. It enables actions from the selected contact row, and opens
 * mail, web pages and Skype calls for that row. It also prints, previews or saves the contact's
 * detail card, manages contact groups in the Firebird database, lays out the grid columns and
 * imports Outlook contacts. Most handlers read the selected row through CurrentRow and share one
 * command, cmdQuery, whose text and parameters each database method clears and resets before use.
 * Group changes write to the category table, then reload the group list and rebuild the tree so
 * the in-memory lists follow the database.
 */
namespace EZContactBook
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.Data.Common;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Windows.Forms;
    using Outlook = Microsoft.Office.Interop.Outlook;

    using FirebirdSql.Data.FirebirdClient;

    using VCLClasses;

    using Crad.Windows.Forms.Actions;

    using SKYPE4COMLib;

    using LumenWorks.Framework.IO.Csv;

    
    public partial class frmMain : Form
    {
        /// <summary>
        /// Update handler for the action list; recomputes every action's Enabled state from the
        /// grid selection, the loaded contact table, the search text and the group list.
        /// </summary>
        private void actUpdate_AllActions(object sender, EventArgs e)
        {
            // A row counts as selected only when the table has columns and exactly one grid row is
            // selected; because && short-circuits, the CurrentRow cell reads below run only when
            // this is true.
            Boolean rowSelected = (tblContacts.Columns.Count > 0) && (dataGridView1.SelectedRows.Count == 1);
            // Any of the three addresses enables e-mail, as actEmail_Execute handles each.
            actEmail.Enabled = rowSelected && ((UUtils.GetStrValue(CurrentRow.Cells["h_email_1"].Value).Trim().Length > 0) || 
                                               (UUtils.GetStrValue(CurrentRow.Cells["h_email_2"].Value).Trim().Length > 0) ||
                                               (UUtils.GetStrValue(CurrentRow.Cells["w_email"].Value).Trim().Length > 0));
            // The web action is enabled when either the work or the home page is non-blank after
            // trimming.
            actOpenURL.Enabled = rowSelected && ((UUtils.GetStrValue(CurrentRow.Cells["w_web_page"].Value).Trim().Length > 0) ||
                                                 (UUtils.GetStrValue(CurrentRow.Cells["h_web_page"].Value).Trim().Length > 0));
            // Each number that actCallPhone_Execute lists enables the call action.
            actCallPhone.Enabled = rowSelected && ((UUtils.GetStrValue(CurrentRow.Cells["h_phone_no"].Value).Trim().Length > 0) ||
                                                 (UUtils.GetStrValue(CurrentRow.Cells["h_cell_no"].Value).Trim().Length > 0) ||
                                                 (UUtils.GetStrValue(CurrentRow.Cells["w_phone_no"].Value).Trim().Length > 0) ||
                                                 (UUtils.GetStrValue(CurrentRow.Cells["w_cell_no"].Value).Trim().Length > 0) ||
                                                 (UUtils.GetStrValue(CurrentRow.Cells["w_toll_free"].Value).Trim().Length > 0));
            actEdit.Enabled = rowSelected;
            // Unlike rowSelected, this depends only on the contact table having rows, so printing
            // the book, deleting and exporting work with no row selected.
            Boolean rowOk = (tblContacts.Columns.Count > 0) && (tblContacts.Rows.Count > 0);
            actBookPrintPreview.Enabled = rowOk;
            actBookPrint.Enabled = rowOk;
            actDelete.Enabled = rowOk;
            actExportToText.Enabled =
            actExportToExcel.Enabled =
                actExportToOutlook.Enabled =
                actExportToGoogleCSV.Enabled =
                actDatabaseBackup.Enabled =
                actExportToVCard.Enabled = rowOk;
            miExport.Enabled = rowOk;
            // The export menu's caption tells the user why it is disabled when there are no rows.
            if (rowOk)
                miExport.Text = "&Export..";
            else
                miExport.Text = "(nothing yet to export..)";
            // Clearing the search only makes sense while a search string is set.
            actResetSearch.Enabled = strSearch.Length > 0;
            // A new contact needs a group to go into, so the action stays off until at least one
            // group exists.
            actNew.Enabled = groups.Count > 0;
        }

        private void actExit_Execute(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void actResetSearch_Execute(object sender, EventArgs e)
        {
            ResetSearch();
        }

        /// <summary>
        /// Opens a mail link for the selected contact; with two or more non-blank addresses the
        /// user picks one in a dialog, with one it is launched directly, and with none nothing
        /// happens.
        /// </summary>
        private void actEmail_Execute(object sender, EventArgs e)
        {
            string s = UUtils.GetStrValue(CurrentRow.Cells["h_email_1"].Value).Trim();
            string aAdditionalEmail = UUtils.GetStrValue(CurrentRow.Cells["h_email_2"].Value).Trim();
            string aBusinessEmail = UUtils.GetStrValue(CurrentRow.Cells["w_email"].Value).Trim();
            string url = "";
            Boolean personal = (s.Length > 0);
            Boolean additional = (aAdditionalEmail.Length > 0);
            Boolean business = (aBusinessEmail.Length > 0);

            // True when at least two of the three addresses are non-blank, e.g. personal and
            // business set with additional empty.
            if (((personal && business) || (personal && additional) || (additional && business)))
            {
                using (frmSelectHyperlink dlg = new frmSelectHyperlink())
                {
                    dlg.MailMode = true;
                    if (string.IsNullOrEmpty(s))
                        dlg.PersonalURL = "";
                    else
                        dlg.PersonalURL = "mailto:" + s;
                    if (string.IsNullOrEmpty(aAdditionalEmail))
                        dlg.AdditionalURL = "";
                    else
                        dlg.AdditionalURL = "mailto:" + aAdditionalEmail;
                    if (string.IsNullOrEmpty(aBusinessEmail))
                        dlg.BusinessURL = "";
                    else
                        dlg.BusinessURL = "mailto:" + aBusinessEmail;
                    dlg.ShowDialog(this);
                }
            }
            else
            {
                // Only one address is set here; the first non-blank one in personal, additional,
                // business order gets the mailto: prefix, e.g. only h_email_2 gives "mailto:" plus
                // that address.
                if (personal)
                    url = "mailto:" + s;
                else if (additional)
                    url = "mailto:" + aAdditionalEmail;
                else if (business)
                    url = "mailto:" + aBusinessEmail;
                if (UUtils.NotEmpty(url))
                    UUtils.StartProcessSafely(url);
            }
        }

        /// <summary>
        /// Opens the contact's web page: both pages set shows the chooser dialog, one set launches
        /// it directly, none does nothing.
        /// </summary>
        private void actOpenURL_Execute(object sender, EventArgs e)
        {
            // The h_web_page column feeds the personal slot and w_web_page the business slot.
            string aPersonalURL = UUtils.GetStrValue(CurrentRow.Cells["h_web_page"].Value).Trim();
            string aBusinessURL = UUtils.GetStrValue(CurrentRow.Cells["w_web_page"].Value).Trim();
            string url = "";
            // The dialog's additional slot is blanked, since web pages have only the two sources.
            if ((aPersonalURL.Length > 0) && (aBusinessURL.Length > 0))
            {
                using (frmSelectHyperlink f = new frmSelectHyperlink())
                {
                    f.MailMode = false;
                    f.PersonalURL = aPersonalURL;
                    f.AdditionalURL = "";
                    f.BusinessURL = aBusinessURL;
                    f.ShowDialog(this);
                }
            }
            else
            {
                if ((aPersonalURL.Length > 0) && (aBusinessURL.Length == 0))
                    url = aPersonalURL;
                else if ((aPersonalURL.Length == 0) && (aBusinessURL.Length > 0))
                    url = aBusinessURL;
                if (UUtils.NotEmpty(url))
                    UUtils.StartProcessSafely(url);
            }
        }

        /// <summary>
        /// Gathers the contact's non-empty phone numbers into slPhones as "column=number" entries
        /// and dials or offers a choice depending on how many there are.
        /// </summary>
        private void actCallPhone_Execute(object sender, EventArgs e)
        {
            // slPhones is a form-level list, so it is emptied first to drop numbers left from the
            // previous contact.
            slPhones.Clear();
            if (UUtils.NotEmpty(UUtils.GetStrValue(CurrentRow.Cells["h_phone_no"].Value)))
                slPhones.Add("h_phone_no=" + UUtils.GetStrValue(CurrentRow.Cells["h_phone_no"].Value));
            if (UUtils.NotEmpty(UUtils.GetStrValue(CurrentRow.Cells["h_cell_no"].Value)))
                slPhones.Add("h_cell_no=" + UUtils.GetStrValue(CurrentRow.Cells["h_cell_no"].Value));
            if (UUtils.NotEmpty(UUtils.GetStrValue(CurrentRow.Cells["w_phone_no"].Value)))
                slPhones.Add("w_phone_no=" + UUtils.GetStrValue(CurrentRow.Cells["w_phone_no"].Value));
            if (UUtils.NotEmpty(UUtils.GetStrValue(CurrentRow.Cells["w_cell_no"].Value)))
                slPhones.Add("w_cell_no=" + UUtils.GetStrValue(CurrentRow.Cells["w_cell_no"].Value));
            if (UUtils.NotEmpty(UUtils.GetStrValue(CurrentRow.Cells["w_toll_free"].Value)))
                slPhones.Add("w_toll_free=" + UUtils.GetStrValue(CurrentRow.Cells["w_toll_free"].Value));

            // With no number nothing is done, with one it is dialled through Skype, and with
            // several a selection form is shown.
            switch (slPhones.Count)
            {
                case 0:
                    return;
                case 1:
                    // ValueFromIndex returns the text after the "=", so an entry "w_cell_no=12345"
                    // dials "12345".
                    UUtils.CallSkype(slPhones.ValueFromIndex(0));
                    return;
                default:
                    using (frmSelectPhone f = new frmSelectPhone())
                    {
                        f.ShowDialog(this);
                    }
                    return;
            }
        }

        /// <summary>
        /// Prints the full detail HTML; it differs from actCardPrint_Execute only in the third
        /// BuildDetailsHTML argument.
        /// </summary>
        private void actPrint_Execute(object sender, EventArgs e)
        {
            BuildDetailsHTML(slDetailData, true, true);
            PrintFromBrowser(slDetailData.Text);
        }

        /// <summary>
        /// Prints an HTML string through a short-lived, unshown WebBrowser, which is disposed once
        /// the print command has been issued.
        /// </summary>
        private void PrintFromBrowser(string aText)
        {
            WebBrowser wb = new WebBrowser();
            // Navigating to about:blank gives the control a document that the HTML can then be
            // written into.
            wb.Navigate("about:blank", "");
            wb.Document.Write(aText);
            wb.Document.ExecCommand("Print", false, null);
            wb.Dispose();
        }

        private void miPrintDetails_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves the full detail HTML to a fixed temp file and opens it with the system's handler
        /// so the user can preview it there.
        /// </summary>
        private void actPrintPreview_Execute(object sender, EventArgs e)
        {
            BuildDetailsHTML(slDetailData, true, true);
            // The same temp file name is used by both preview actions, so each preview overwrites
            // the previous one.
            string aTempFile = Path.Combine(Path.GetTempPath(), "TempPrint.html");
            slDetailData.SaveToFile(aTempFile);
            UUtils.StartProcessSafely(aTempFile);
        }

        /// <summary>
        /// Card variant of the preview; it builds the HTML with the third BuildDetailsHTML argument
        /// false.
        /// </summary>
        private void actCardPrintPreview_Execute(object sender, EventArgs e)
        {
            BuildDetailsHTML(slDetailData, true, false);
            string aTempFile = Path.Combine(Path.GetTempPath(), "TempPrint.html");
            slDetailData.SaveToFile(aTempFile);
            UUtils.StartProcessSafely(aTempFile);
        }

        /// <summary>
        /// Prints the card variant of the details through the hidden browser.
        /// </summary>
        private void actCardPrint_Execute(object sender, EventArgs e)
        {
            BuildDetailsHTML(slDetailData, true, false);
            PrintFromBrowser(slDetailData.Text);
        }

        /// <summary>
        /// Saves the card HTML to a file the user picks; nothing is built or written if the dialog
        /// is cancelled.
        /// </summary>
        private void actCardSaveToFile_Execute(object sender, EventArgs e)
        {
            saveFileDialog1.DefaultExt = "html";
            saveFileDialog1.Title = "Save Card to a File...";
            // The suggested name comes from the contact's full name, e.g. "Card for Ann Lee.html".
            saveFileDialog1.FileName = "Card for " + UUtils.GetStrValue(CurrentRow.Cells["fullname"].Value).Trim() + ".html";
            DialogResult result = saveFileDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                BuildDetailsHTML(slDetailData, true, false);
                slDetailData.SaveToFile(saveFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Shared update handler for the card popup actions; it enables the sender only while the
        /// detail browser holds text.
        /// </summary>
        private void actCardPopupMenu_Update(object sender, EventArgs e)
        {
            (sender as Crad.Windows.Forms.Actions.Action).Enabled = UUtils.NotEmpty(wbDetails.DocumentText);
        }

        /// <summary>
        /// Copies the rendered details as plain text (the body's inner text, not the HTML) followed
        /// by MsgLF.
        /// </summary>
        private void actCopyToClipboard_Execute(object sender, EventArgs e)
        {
            Clipboard.SetText(wbDetails.Document.Body.InnerText + MsgLF);
        }

        private void actAddGroup_Execute(object sender, EventArgs e)
        {
            AddNewGroup();
        }

        /// <summary>
        /// Asks for a new group name and business flag, inserts the group and returns its database
        /// id, or -1 when the dialog is cancelled, the name is blank or the name is taken.
        /// </summary>
        private int AddNewGroup()
        {
            int result = -1;
            DialogResult dr = DialogResult.None;
            Boolean isBusiness = false;
            string s = InputBox(" Add new group", "", ref isBusiness, ref dr);

            if (dr == DialogResult.OK)
            {
                // Only whitespace counts as blank; the check trims, but the name saved below is
                // the text as typed.
                if (s.Trim().Length == 0)
                {
                    MessageBox.Show("Group Name cannot be blank", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return result;
                }
                // groupsUpper is keyed by upper-cased names, so the duplicate check ignores case:
                // "friends" is rejected when "Friends" exists.
                int grIndex = groupsUpper.IndexOfKey(s.ToUpper());
                if (grIndex > -1)
                {
                    MessageBox.Show("Group " + s + " already exists - duplicates not allowed", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return result;
                }
                Group aGroup = new Group();
                aGroup.Name = s;
                aGroup.IsBusiness = isBusiness;
                // After the insert the group list is reloaded and the tree rebuilt with the new
                // group's name, so the in-memory lists include it.
                result = InsertNewGroup(aGroup);
                GetGroupList();
                BuildTreeView(aGroup.Name);
            }
            return result;
        }

        /// <summary>
        /// Inserts a category row and returns its id, read back by a second query on the same name
        /// and business flag; returns -1 if that query finds no row.
        /// </summary>
        private int InsertNewGroup(Group AGroup)
        {
            int result = -1;
            cmdQuery.Parameters.Clear();
            // The ? placeholders are positional, so the parameters must be added in the same order
            // as the columns.
            cmdQuery.CommandText = "INSERT INTO category (category, is_business) VALUES (?, ?)";
            cmdQuery.Parameters.Add("category", FbDbType.VarChar, 20, "category").Value = AGroup.Name;
            cmdQuery.Parameters.Add("is_business", FbDbType.SmallInt, 1, "is_business").Value = AGroup.IsBusiness;
            cmdQuery.ExecuteNonQuery();

            cmdQuery.Parameters.Clear();
            // The id is looked up by the values just written; if several rows match, the first one
            // returned is used.
            string aSQL = "SELECT id FROM category WHERE category=? AND is_business=?";
            cmdQuery.CommandText = aSQL;
            cmdQuery.Parameters.Add("category", FbDbType.VarChar, 20, "category").Value = AGroup.Name;
            cmdQuery.Parameters.Add("is_business", FbDbType.SmallInt, 1, "is_business").Value = AGroup.IsBusiness;
            FbDataAdapter da = new FbDataAdapter(cmdQuery);
            DataSet ds = new DataSet();
            da.Fill(ds, "tbl");
            DataRowCollection r = ds.Tables["tbl"].Rows;
            if (r.Count > 0)
            {
                DataRow row = r[0];
                result = (int)row["id"];
            }
            return result;
        }

        private void actRenameGroup_Execute(object sender, EventArgs e)
        {
            RenameGroupNode(tvCategories.SelectedNode);
        }

        /// <summary>
        /// Renames the group shown by a tree node; the root (level 0) and names not found in
        /// slGroups are ignored.
        /// </summary>
        private void RenameGroupNode(TreeNode Node)
        {
            if ((Node != null) && (Node.Level > 0))
            {
                string s = tvCategories.SelectedNode.Text;
                int grIndex = slGroups.IndexOf(s);
                if (grIndex > -1)
                {
                    Group gr = (Group)slGroups.Objects(grIndex);
                    if (gr != null)
                        RenameGroup(gr);
                }
            }
        }

        /// <summary>
        /// Prompts for a new name and business flag, rejects a name used by another group, then
        /// updates the category row and refreshes the group list and tree.
        /// </summary>
        private void RenameGroup(Group AGroup)
        {
            DialogResult dr = DialogResult.None;
            bool isBusiness = AGroup.IsBusiness;
            int IsBusinessInt = 0;
            string s = InputBox(" Rename group", AGroup.Name, ref isBusiness, ref dr).Trim();

            if (dr == DialogResult.OK)
            {
                // The group's own index is taken so that a match on its current name is not
                // treated as a clash.
                int oldGrIndex = groups.IndexOfKey(AGroup.Name);
                int grIndex = groupsUpper.IndexOfKey(s.ToUpper());
                // A match counts as a duplicate only when its index differs from that of the group
                // being renamed, e.g. renaming "Work" to "WORK" passes when the indexes line up.
                Boolean nameIsUsed = (grIndex > -1) && (grIndex != oldGrIndex);
                if (nameIsUsed)
                {
                    MessageBox.Show("Group " + s + " already exists - duplicates not allowed", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                cmdQuery.Parameters.Clear();
                cmdQuery.CommandText = "UPDATE category SET category = ?, is_business = ? WHERE id = ?";
                cmdQuery.Parameters.Add("category", FbDbType.VarChar, 20, "category").Value = s;
                // is_business is stored as a small integer, 1 for business and 0 otherwise.
                if (isBusiness)
                    IsBusinessInt = 1;

                cmdQuery.Parameters.Add("is_business", FbDbType.SmallInt, 1, "is_business").Value = IsBusinessInt;
                cmdQuery.Parameters.Add("id", FbDbType.Integer, 4, "id").Value = AGroup.ID;
                cmdQuery.ExecuteNonQuery();
                GetGroupList();
                BuildTreeView(s);
            }
        }

        /// <summary>
        /// Enables the tree popup actions only for a selected node that has a parent, i.e. a group
        /// and not the root.
        /// </summary>
        private void actTreeViewPopupMenu_Update(object sender, EventArgs e)
        {
            (sender as Crad.Windows.Forms.Actions.Action).Enabled = (tvCategories.SelectedNode != null) && (tvCategories.SelectedNode.Parent != null);
        }

        /// <summary>
        /// Deletes a group by name; with aAll the group's contacts are deleted first, then the
        /// DELETE_CATEGORY stored procedure removes the category itself. Unknown names do nothing.
        /// </summary>
        private void DeleteGroup(string aGroupName, Boolean aAll)
        {
            int grIndex = groups.IndexOfKey(aGroupName);
            if (grIndex > -1)
            {
                // Sets the form-level CurrentGroupID as a side effect, so it still holds the
                // deleted group's id after this returns.
                CurrentGroupID = groups.Values[grIndex];
                if (aAll)
                {
                    // delete all the contacts first
                    cmdQuery.CommandText = "DELETE FROM contacts WHERE category_id = ?";
                    cmdQuery.Parameters.Clear();
                    cmdQuery.Parameters.Add("category_id", FbDbType.Integer, 4, "id").Value = CurrentGroupID;
                    cmdQuery.ExecuteNonQuery();
                }
                // Errors from the stored procedure are shown to the user and not rethrown, while
                // an error from the contacts delete above still propagates.
                FbCommand cmd = new FbCommand("DELETE_CATEGORY", conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@CAT_ID", CurrentGroupID);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Removes the selected group after confirming when it has contacts, then reloads the
        /// groups and selects the node just above the removed one.
        /// </summary>
        private void actRemoveGroup_Execute(object sender, EventArgs e)
        {
            if (tvCategories.SelectedNode != null)
            {
                // The previous sibling's index is kept, e.g. removing the group at index 2 selects
                // the one at index 1, and removing index 0 gives -1, which selects the root below.
                int oldIndex = tvCategories.SelectedNode.Index;
                oldIndex--;
                string s = tvCategories.SelectedNode.Text;
                // The row count comes from the table of the selected group's contacts, not from the
                // grid, which a search may filter, so the prompt reports how many will be deleted.
                int Rcount = tblContacts.Rows.Count;
                if (Rcount > 0)
                {
                    string s1;
                    if (Rcount == 1)
                        s1 = "There is one record";
                    else
                        s1 = "There are " + Rcount + " records";

                    DialogResult dr = MessageBox.Show(s1 + " in this group. Are you sure to delete group " + s + " with all the records?", "Confirm",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    // Only Yes deletes; No or Cancel leaves the method without refreshing
                    // anything.
                    if (dr == DialogResult.Yes)
                        DeleteGroup(s, true);
                    else
                        return;
                }
                else
                {
                    DeleteGroup(s, false);
                }

                GetGroupList();
                BuildTreeView("");
                // The index bound check guards against an empty group list or a shorter list after
                // the rebuild.
                if (oldIndex < 0)
                    tvCategories.SelectedNode = tvCategories.Nodes[0];
                else if (oldIndex < tvCategories.Nodes[0].Nodes.Count)
                    tvCategories.SelectedNode = tvCategories.Nodes[0].Nodes[oldIndex];
                ReopenContacts();
            }
        }

        /// <summary>
        /// Toggles toolbar tooltips and stores the new state in the application settings.
        /// </summary>
        private void miShowHints_Click(object sender, EventArgs e)
        {
            Properties.Settings sett = Properties.Settings.Default;
            toolStripMain.ShowItemToolTips = !toolStripMain.ShowItemToolTips;
            sett.show_tool_tips = toolStripMain.ShowItemToolTips;
        }

        /// <summary>
        /// Syncs the menu check mark with the stored tooltip setting each time the options menu
        /// opens.
        /// </summary>
        private void optionsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            Properties.Settings sett = Properties.Settings.Default;
            miShowHints.Checked = sett.show_tool_tips;
        }

        /// <summary>
        /// Writes a settings entry for each column of MyGrid as "display,width,visible,column",
        /// giving listed fields their position in the array and placing unlisted ones after them,
        /// hidden.
        /// </summary>
        public static void SetVisibleColumnSettings(string[] AVisibleFieldsArray)
        {
            int i = 0;
            int n = AVisibleFieldsArray.Length;
            StringCollection sc = new StringCollection();
            // i counts grid columns and becomes the last field, which SetVisibleColumns uses to
            // find the column again.
            foreach (DataGridViewColumn dgc in MyGrid.Columns)
            {
                Boolean isVisible = false;
                int fieldIndex = 0;
                // A linear search; the field's array position becomes its display position.
                for (int a = 0; a < AVisibleFieldsArray.Length; a++)
                {
                    if (dgc.DataPropertyName == AVisibleFieldsArray[a])
                    {
                        isVisible = true;
                        fieldIndex = a;
                        break;
                    }
                }
                // Hidden columns take positions after the visible ones in grid order, e.g. with 2
                // listed fields the first unlisted column gets 2, the next 3.
                if (!isVisible)
                    fieldIndex = n++;

                // The display index is zero-padded to two digits so that a plain string sort
                // orders entries by it; the width is always written as 100. E.g. fields
                // "fullname,email" over columns id, fullname, email give "02,100,False,0",
                // "00,100,True,1", "01,100,True,2".
                sc.Add(string.Format("{0},{1},{2},{3}", fieldIndex.ToString("D2"), 100, isVisible, i++));
            }
            Properties.Settings.Default.grid_columns = sc;
        }

        /// <summary>
        /// Builds the default layout from the comma-separated DefaultVisibleFields list.
        /// </summary>
        public static void SetDefaultVisibleColumnSettings()
        {
            string s = DefaultVisibleFields;

            string[] ar = s.Split(',');
            SetVisibleColumnSettings(ar);
        }

        /// <summary>
        /// Applies the column layout stored in settings to the grid, writing the defaults first
        /// when no layout has been stored.
        /// </summary>
        private void SetVisibleColumns()
        {
            Properties.Settings sett = Properties.Settings.Default;
            // After this call grid_columns is filled, so the read below does not see null.
            if (sett.grid_columns == null)
            {
                SetDefaultVisibleColumnSettings();
            }
            StringCollection sc = sett.grid_columns;
            string[] s = new string[sc.Count];
            sc.CopyTo(s, 0);
            // Sorting by the padded display index makes DisplayIndex be assigned in ascending
            // order, so each assignment leaves columns already placed at lower positions where
            // they are.
            Array.Sort(s);
            for (int i = 0; i < s.Length; i++)
            {
                string item = s[i];
                string[] sarr = item.Split(',');
                int fieldIndex = int.Parse(sarr[3]);
                // The stored fields are display index, width, visible flag and column index, in
                // that order.
                dataGridView1.Columns[fieldIndex].DisplayIndex = short.Parse(sarr[0]);
                dataGridView1.Columns[fieldIndex].Width = short.Parse(sarr[1]);
                dataGridView1.Columns[fieldIndex].Visible = Boolean.Parse(sarr[2]);
                dataGridView1.Columns[fieldIndex].FillWeight = dataGridView1.Columns[fieldIndex].Width;
            }
        }

        /// <summary>
        /// Runs the column setup dialog and, on OK, reapplies the layout, reloading contacts if the
        /// name format changed and restoring the selected row and scroll position.
        /// </summary>
        private void miSetColumns_Click(object sender, EventArgs e)
        {
            using (frmColumnSetup frm = new frmColumnSetup())
            {
                // remember options
                Properties.Settings sett = Properties.Settings.Default;
                // The current grid layout is written to settings before the dialog opens, so the
                // dialog starts from what is on screen.
                SetGridColumnSettings();
                string oldNameFormat = sett.name_format;

                DialogResult dr = frm.ShowDialog(this);
                if (dr == DialogResult.OK)
                {
                    int savedRow = 0;
                    if (dataGridView1.SelectedRows.Count > 0)
                        savedRow = dataGridView1.SelectedRows[0].Index;

                    // The name format was captured before the dialog, so contacts are reloaded
                    // only when it actually changed.
                    if (oldNameFormat != sett.name_format)
                        ReopenContacts();

                    SetVisibleColumns();

                    // Row 0 is deselected before the saved row is selected, and the grid is
                    // scrolled to keep the saved row in view.
                    if (dataGridView1.RowCount > 0)
                    {
                        dataGridView1.Rows[0].Selected = false;
                        dataGridView1.Rows[savedRow].Selected = true;
                        dataGridView1.FirstDisplayedScrollingRowIndex = dataGridView1.Rows[savedRow].Index;
                    }
                    wbDetails.Invalidate();
                }
            }
        }

        /// <summary>
        /// Enables the selection menus, sets captions from the number of selected rows, and fills
        /// the main and grid "move to" submenus with every group except the one currently shown.
        /// </summary>
        private void BuildMoveMenuItems()
        {
            Boolean rowSelected = dataGridView1.SelectedRows.Count > 0;
            miMoveContacts.Enabled = rowSelected;
            miPrintEnvelope.Enabled = rowSelected;
            miGridPrintEnvelope.Enabled = rowSelected;
            miGoogleMaps.Enabled = rowSelected;
            miPrintEnvelope.Text = "Print envelope";
            if (dataGridView1.SelectedRows.Count == 1)
            {
                miMoveContacts.Text = "Move contact to...";
            }
            if (dataGridView1.SelectedRows.Count > 1)
            {
                miMoveContacts.Text = "Move " + dataGridView1.SelectedRows.Count.ToString() + " contacts to...";
                miPrintEnvelope.Text = "Print " + dataGridView1.SelectedRows.Count.ToString() + " envelopes";
            }
            miGridMoveContacts.Text = miMoveContacts.Text;
            miGridPrintEnvelope.Text = miPrintEnvelope.Text;

            miMoveContacts.DropDownItems.Clear();
            miGridMoveContacts.DropDownItems.Clear();
            // With no tree selection the submenus are left empty after the captions and enable
            // flags are set.
            if (tvCategories.SelectedNode == null)
                return;

            for (int i = 0; i < slGroups.Count; i++)
            {
                Group gr = (Group)slGroups.Objects(i);
                int image_index = 1;
                if (gr.IsBusiness)
                    image_index = 3;
                string s = "";
                // At the root node s stays empty, so every group is offered; under a group that
                // group is left out, since contacts are already in it.
                if (tvCategories.SelectedNode.Level > 0)
                    s = tvCategories.SelectedNode.Text;

                if (gr.Name != s)
                {
                    // Two separate items are built because a ToolStripItem can belong to only one
                    // menu at a time; both carry the group id in Tag for miGroupItem_Click.
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Image = imageListTreeView.Images[image_index];
                    item.ImageTransparentColor = Color.White;
                    item.Click += new EventHandler(miGroupItem_Click);
                    item.Text = gr.Name;
                    item.Tag = gr.ID;
                    ToolStripMenuItem item2 = new ToolStripMenuItem();
                    item2.Image = imageListTreeView.Images[image_index];
                    item2.ImageTransparentColor = Color.White;
                    item2.Click += new EventHandler(miGroupItem_Click);
                    item2.Text = gr.Name;
                    item2.Tag = gr.ID;
                    miMoveContacts.DropDownItems.Add(item);
                    miGridMoveContacts.DropDownItems.Add(item2);
                }
            }
        }

        private void cmGrid_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BuildMoveMenuItems();
        }

        /// <summary>
        /// Moves all selected contacts to the group whose id is in the clicked menu item's Tag,
        /// with one UPDATE, then reloads the contacts.
        /// </summary>
        private void miGroupItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 0)
                return;
            int newGroupID = (int)(sender as ToolStripMenuItem).Tag;
            string s = "";
            // Builds one placeholder per selected row, e.g. three rows give "?,?,?," before the
            // trailing comma is cut.
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                s = s + "?,";
            }
            // Safe from an empty string because the method returns early when no rows are
            // selected.
            s = s.Substring(0, s.Length - 1);
            cmdQuery.CommandText = "UPDATE contacts SET category_id = ? WHERE id IN (" + s + ")";
            cmdQuery.Parameters.Clear();
            cmdQuery.Parameters.Add("category_id", FbDbType.Integer, 4, "category_id").Value = newGroupID;
            int idIndex = 0;
            // The ids are added after category_id in the same row order as the placeholders, since
            // the ? markers are filled by position.
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            {
                cmdQuery.Parameters.Add("id" + idIndex.ToString(), FbDbType.Integer, 4, "id").Value = dr.Cells["id"].Value;
                idIndex++;
            }
            cmdQuery.ExecuteNonQuery();
            ReopenContacts();
        }

        /// <summary>
        /// Imports the default Outlook contacts folder: new names go into a group chosen by the
        /// user, and existing contacts with the same first and last name are skipped, updated or
        /// merged. A summary is shown at the end.
        /// </summary>
        private void actImportFromOutlook_Execute(object sender, EventArgs e)
        {
            int imported = 0;
            int inportUpdated = 0;
            int inportUpToDate = 0;
            int inportSkipped = 0;
            Boolean bUpdateAll = false;
            Boolean bCancel = false;
            string msg = "";
            DialogResult dr;
            // Outlook not being detected only triggers a warning; the user can still go ahead and
            // try.
            if (!u.IsOutlookInstalled())
            {
                dr = MessageBox.Show("MS Outlook doesn't seem to be installed on this computer." + Environment.NewLine +
                    "Are you sure you want to try import data from MS Outlook?", "Confirm",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (dr != DialogResult.Yes)
                    return;
            }
            // PromptEnterGroup yields the target group id, or -1 when the user backs out, which
            // ends the import before Outlook is touched.
            int newid = PromptEnterGroup();
            if (newid == -1)
                return;

            try
            {
                Outlook.Application otApp = new Outlook.Application();
                Outlook.MAPIFolder objFolder;
                Outlook.Items myContacts;
                Outlook.ContactItem objContact;

                objFolder = (Outlook.MAPIFolder)otApp.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
                myContacts = objFolder.Items;

                // The bar runs from 1 to the item count with one step for each contact.
                ProgressBarStart(myContacts.Count);

                // Loops around all the objects in the Contacts folder
                for (int cnt = 1; cnt <= myContacts.Count; cnt++)
                {
                    // A Cancel choice in the merge dialog ends the loop here at the start of the
                    // next item; the finally block still hides the bar and reports the counts.
                    if (bCancel)
                        return;
                    // Outlook collections are 1-based, hence the loop from 1 through Count.
                    objContact = (Outlook.ContactItem)myContacts.Item(cnt);

                    Contact ownContact = new Contact();
                    ownContact.CopyFromOutlookItem(objContact);

                    // Matching is by trimmed first and last name only, so the first stored contact
                    // with that name is the one compared.
                    Contact sameNameContact = IsContactFoundByName(ownContact.FirstName, ownContact.LastName);
                    if (sameNameContact != null)
                    {
                        sameNameContact.IsNew = false;
                        // Identical data is counted as up to date and nothing is written.
                        if (sameNameContact.SameAsImported(ownContact))
                        {
                            inportUpToDate++;
                            // ignored
                        }
                        else
                        {
                            ownContact.GroupID = sameNameContact.GroupID;
                            // Once the user picks "update all", later differing contacts are
                            // overwritten without showing the dialog again.
                            if (bUpdateAll)
                            {
                                sameNameContact.CopyFromImported(ownContact);
                                sameNameContact.Save();
                                inportUpdated++;
                                // overwritten existing
                            }
                            else
                            {
                                MergeResult mergeResult;

                                // found similar record
                                using (frmMergeEditor frm = new frmMergeEditor())
                                {
                                    frm.CurrContact = sameNameContact;
                                    frm.ImportedContact = ownContact;
                                    frm.Initialize();
                                    // The merge form's size from the previous prompt is reused,
                                    // then saved again after it closes, so a resize carries over
                                    // between contacts.
                                    if (MergeFormWidth > 0)
                                        frm.Width = MergeFormWidth;
                                    if (MergeFormHeight > 0)
                                        frm.Height = MergeFormHeight;

                                    frm.ShowDialog(this);

                                    // The size is saved after the dialog closes, so the next
                                    // prompt opens with the size the user left.
                                    MergeFormWidth = frm.Width;
                                    MergeFormHeight = frm.Height;

                                    mergeResult = frm.mergeResult;

                                    switch (mergeResult)
                                    {
                                        // Cancel writes nothing for this contact and stops the
                                        // import at the next pass.
                                        case MergeResult.Cancel:
                                            bCancel = true;
                                            break;
                                        case MergeResult.Skip:
                                            inportSkipped++;
                                            // do nothing
                                            break;
                                        // The existing contact is saved as it stands after the
                                        // dialog, without copying the imported data over it.
                                        case MergeResult.PartialUpdate:
                                            sameNameContact.Save();
                                            inportUpdated++;
                                            break;
                                        case MergeResult.Update:
                                            sameNameContact.CopyFromImported(ownContact);
                                            sameNameContact.Save();
                                            inportUpdated++;
                                            break;
                                        // Updates this contact and sets bUpdateAll so the rest are
                                        // overwritten without asking.
                                        case MergeResult.UpdateAll:
                                            bUpdateAll = true;
                                            sameNameContact.CopyFromImported(ownContact);
                                            sameNameContact.Save();
                                            inportUpdated++;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // not found - simple insert
                        ownContact.GroupID = newid;
                        // New contacts go into the group picked at the start, while updated ones
                        // keep their existing group.
                        ownContact.Save();
                        imported++;
                    }

                    // Advancing the bar and calling Update repaints the form during the long loop.
                    progressBar1.PerformStep();
                    this.Update();
                }
            }
            finally
            {
                // Runs on normal end, on cancel and on exceptions, so the bar is always hidden and
                // reset.
                progressBar1.Visible = false;
                progressBar1.Value = progressBar1.Minimum;
                // The summary and reload happen only if at least one item was counted; e.g.
                // cancelling at the very first merge prompt counts nothing and shows no message.
                if ((imported > 0) || (inportSkipped > 0) || (inportUpdated > 0) || (inportUpToDate > 0))
                {
                    ReopenContacts();
                    msg = "Import result:" + MsgLF + MsgLF;
                    msg += " - Imported " + imported.ToString() + " new records" + MsgLF;
                    msg += " - Updated " + inportUpdated.ToString() + " records" + MsgLF;
                    msg += " - Skipped " + inportSkipped.ToString() + " records" + MsgLF;
                    if (inportUpToDate > 0)
                        msg += " - Ignored " + inportUpToDate.ToString() + " records (identical data)" + MsgLF;
                    if (bCancel)
                        msg = msg + " - Import canceled";
                    
                    MessageBox.Show(msg);
                }
            }
        }


#region Different utility methods

        /// <summary>
        /// Looks up a contact by trimmed first and last name, returning true with the first match's
        /// id in contactID, or false with contactID set to -1.
        /// </summary>
        private bool IsNameExists(string aFirstName, string aLastName, ref int contactID)
        {
            string aSQL = "SELECT * FROM CONTACT_LIST";
            aSQL = aSQL + " WHERE first_name = ?";
            aSQL = aSQL + " AND last_name = ?";

            cmdQuery.CommandText = aSQL;
            cmdQuery.Parameters.Clear();
            cmdQuery.Parameters.Add("first_name", FbDbType.VarChar, 50, "first_name").Value = UUtils.GetStrValue(aFirstName).Trim();
            cmdQuery.Parameters.Add("last_name", FbDbType.VarChar, 50, "last_name").Value = UUtils.GetStrValue(aLastName).Trim();

            // The shared tblTemp is cleared before filling so rows from an earlier lookup are not
            // mixed with this one.
            tblTemp.Clear();
            da.Fill(tblTemp);

            // With several contacts of the same name, only the first row returned is used.
            if (tblTemp.Rows.Count > 0)
            {
                DataRow row = tblTemp.Rows[0];
                contactID = (int)row["id"];
                return true;
            }
            else
            {
                contactID = -1;
                return false;
            }
        }

        /// <summary>
        /// Same name lookup as IsNameExists, but returns the first match built as a Contact, or
        /// null when none is found.
        /// </summary>
        private Contact IsContactFoundByName(string AFirstName, string ALastName)
        {
            Contact result = null;
            string sql = "SELECT * FROM CONTACT_LIST";
            sql = sql + " WHERE first_name = ?";
            sql = sql + " AND last_name = ?";

            cmdQuery.CommandText = sql;
            cmdQuery.Parameters.Clear();
            cmdQuery.Parameters.Add("first_name", FbDbType.VarChar, 50, "first_name").Value = UUtils.GetStrValue(AFirstName).Trim();
            cmdQuery.Parameters.Add("last_name", FbDbType.VarChar, 50, "last_name").Value = UUtils.GetStrValue(ALastName).Trim();

            tblTemp.Clear();
            da.Fill(tblTemp);

            if (tblTemp.Rows.Count > 0)
            {
                DataRow row = tblTemp.Rows[0];
                result = Contact.GetFromDataRow(row);
            }
            return result;
        }

#endregion

        /// <summary>
        /// Shows the progress bar for maxRecords steps of one and records the start time that
        /// ProgressBarStop measures from.
        /// </summary>
        private void ProgressBarStart(int maxRecords)
        {
            progressBar1.Visible = true;
            progressBar1.Maximum = maxRecords;
            progressBar1.Step = 1;
            // Minimum is 1 to match the 1-based item count, so reaching Maximum means every record
            // was stepped through.
            progressBar1.Minimum = 1;
            dtStart = DateTime.Now;
        }

        /// <summary>
        /// Hides and resets the progress bar and returns the time elapsed since ProgressBarStart as
        /// text.
        /// </summary>
        private string ProgressBarStop()
        {
            progressBar1.Visible = false;
            progressBar1.Value = progressBar1.Minimum;
            DateTime dtFinish = DateTime.Now;
            TimeSpan ts = dtFinish - dtStart;
            string s = "";
            // Minutes appear only from two whole minutes up: 150 seconds gives "2 min, 30 sec",
            // while 90 seconds gives "90 sec".
            if ((int)ts.TotalMinutes > 1)
                s = s + (int)ts.TotalMinutes + " min, ";
            // With the minutes shown, the seconds are the rest of the last minute.
            s = s + ((int)ts.TotalMinutes > 1 ? ts.Seconds : (int)ts.TotalSeconds).ToString() + " sec";
            return s;
        }
    }
}
