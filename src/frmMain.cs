/*
 * Runs the contact book's main window, which keeps its contacts and groups in a per-user embedded
 * Firebird database. On load it makes sure the database file exists, copying a template from the
 * program folder if needed. It then opens one shared connection, adds the is_business column to
 * older databases, and fills the group lists and category tree. Contacts are loaded into a
 * DataTable that the grid shows through bindingSource1. The static command, adapter and connection
 * are created in frmMain_Load and reused by every query, so that method must run before
 * GetGroupList or RunContactsQuery. Window, splitter, font and reminder settings are read back by
 * ApplySettings and stored by SaveSettings.
 */
namespace EZContactBook {
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Net.Mail;
    using System.Text.RegularExpressions;
    using System.Globalization;
    using FirebirdSql.Data.FirebirdClient;
    using EZContactBook.Properties;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using LumenWorks.Framework.IO.Csv;
    using Thought.vCards;
    using VCLClasses;
    using SKYPE4COMLib;

    public partial class frmMain : Form {

        VCLClasses.TStringList slDetailData = new VCLClasses.TStringList();
        /// <summary>
        /// frmMain_Load sets this list and slTargetFields to match names without regard to case.
        /// </summary>
        VCLClasses.TStringList slSourceFields = new VCLClasses.TStringList();
        VCLClasses.TStringList slTargetFields = new VCLClasses.TStringList();
        List<string> NotifyListNames = new List<string>();
        private const int WM_KEYDOWN = 0x100;
        private const string AppName = "E-Z Contact Book";
        private const string OnlineHelpURL = "http://help.example/ezcontactbook/online-manual";
        private const string SupportEmail = "support@contactbook.example";
        private const string startTag = "<h>";
        private const string endTag = "</h>";
        private const string strHTMLIndent = "&nbsp;&nbsp;&nbsp; ";

        /// <summary>
        /// The static connection objects are created in frmMain_Load. cmdQuery's CommandText is
        /// replaced by each query that runs, so those queries must run one after another.
        /// </summary>
        public static FbConnectionStringBuilder csb;
        public static FbConnection conn;
        public static FbCommand cmdQuery;
        FbCommand cmdInsert;
        /// <summary>
        /// Wraps cmdQuery, so each Fill runs whatever SQL cmdQuery holds at that moment.
        /// </summary>
        public static FbDataAdapter da;

        /// <summary>
        /// Filled by RunContactsQuery and shown in the grid through bindingSource1.
        /// </summary>
        DataTable tblContacts;
        DataTable tblTemp;
        /// <summary>
        /// Static so GetGroupList can refill it; it holds the rows of the category table.
        /// </summary>
        public static DataTable tblCategories;
        DataGridViewRow CurrentRow;
        string strSearch;
        bool ForbiddenKeyEntered;
        /// <summary>
        /// Set by ReopenContacts from the selected tree node. RemoveAllPhoneFormatting uses it to
        /// return to the same group afterwards.
        /// </summary>
        int CurrentGroupID;
        bool DoNoShowReminder;
        bool DoNotNotify;
        bool SkypeInstalled;
        string PersonalFolder;
        string DatabaseName;

        bool ShowPhoneAsUrl;
        /// <summary>
        /// Static reference to dataGridView1, assigned in the constructor.
        /// </summary>
        public static DataGridView MyGrid;
        DateTime dtStart;
        public TaskbarNotifier taskbarNotifier;
        private int MergeFormWidth;
        private int MergeFormHeight;

        /// <summary>
        /// Shows the dialog modally and returns its text whatever button was pressed. IsBusiness is
        /// written back only when the result is OK, so Cancel leaves the caller's value as it was.
        /// The result is read after Close and before Dispose.
        /// </summary>
        public static string InputBox(string title, string defaultValue, ref bool IsBusiness, ref DialogResult res) {
            InputBoxDialog f = new InputBoxDialog();
            f.FormCaption = title;
            f.DefaultValue = defaultValue;
            f.IsBusiness = IsBusiness;
            f.ShowDialog();
            string s = f.InputResponse;
            f.Close();
            res = f.ResultDialog;
            if (res == DialogResult.OK) {
                IsBusiness = f.IsBusiness;
            }
            f.Dispose();
            return s;
        }

        /// <summary>
        /// Each toolbar button uses the large image at its own index, 0 to 9. The main menu and
        /// grid context menu items share small images by index, so the same action shows the same
        /// icon in both menus. ApplySettings runs last because it sets columns and font on controls
        /// that are already set up.
        /// </summary>
        public frmMain() {
            InitializeComponent();
            CreateFieldMap();
            notifyIcon1.Text = AppName + Environment.NewLine + "Double click icon to toggle Open/Hide";
            strSearch = "";
            toolStripMain.ImageList = imageListLarge;
            btnNew.ImageIndex = 0;
            btnEdit.ImageIndex = 1;
            btnDelete.ImageIndex = 2;
            btnCall.ImageIndex = 3;
            btnEmail.ImageIndex = 4;
            btnOpenURL.ImageIndex = 5;
            btnPrintPreview.ImageIndex = 6 ;
            btnPrint.ImageIndex = 7 ;
            btnResetSearch.ImageIndex = 8 ;
            btnMaps.ImageIndex = 9;
            btnMaps.ImageTransparentColor = Color.White;
            tvCategories.Nodes.Clear() ;
            cmBrowser.ImageList = imageListSmall;
            miCardPrint.Image = imageListSmall.Images[9] ;
            miNewContact.Image = imageListSmall.Images[14] ;
            miEditContact.Image = imageListSmall.Images[2] ;
            miDeleteContact.Image = imageListSmall.Images[3] ;
            miCall.Image = imageListSmall.Images[4] ;
            miSendEmail.Image = imageListSmall.Images[5] ;
            miOpenWebPage.Image = imageListSmall.Images[6] ;
            miMoveContacts.Image = imageListSmall.Images[10] ;
            miMoveContacts.ImageTransparentColor = Color.Magenta;
            miPrintEnvelope.Image = imageListSmall.Images[11];
            miGoogleMaps.ImageTransparentColor = Color.White;
            miGoogleMaps.Image = imageListSmall.Images[15];
            miExit.Image = imageListSmall.Images[7] ;
            miPrintPreview.Image = imageListSmall.Images[8] ;
            miPrint.Image = imageListSmall.Images[9] ;
            miExport.Image = imageListSmall.Images[12] ;
            miImport.Image = imageListSmall.Images[13] ;
            miGridNewContact.Image = imageListSmall.Images[14];
            miGridEditContact.Image = imageListSmall.Images[2];
            miGridDeleteContact.Image = imageListSmall.Images[3];
            miGridCall.Image = imageListSmall.Images[4];
            miGridSendEmail.Image = imageListSmall.Images[5];
            miGridOpenWebPage.Image = imageListSmall.Images[6];
            miGridMoveContacts.Image = imageListSmall.Images[10];
            miGridMoveContacts.ImageTransparentColor = Color.Magenta;
            miGridPrintEnvelope.Image = imageListSmall.Images[11];
            miGridGoogleMaps.ImageTransparentColor = Color.White;
            miGridGoogleMaps.Image = imageListSmall.Images[15];
            MyGrid = dataGridView1;
            InitializeTaskbarNotifier();
            ApplySettings();
        }

        [STAThread]
        private void frmMain_Load(object sender, EventArgs e) {
            // The database lives under the user's application data folder, so each user has a
            // separate copy.
            PersonalFolder = GetUserAppFolder();
            SkypeInstalled = UUtils.IsSkypeInstalled();
            DatabaseName = Path.Combine(PersonalFolder, "CONTACTS.FDB");
            bool DBCreated = File.Exists(DatabaseName);
            // On first run the empty template database is copied from the program folder. If there
            // is no template the program exits, and the return stops the rest of Load from
            // running.
            if (!DBCreated) {
                string dbtemplate = Path.Combine(Application.StartupPath, "CONTACTS.FDB");
                if (!File.Exists(dbtemplate)) {
                    MessageBox.Show("Database template file " + dbtemplate + " not found - program can not start", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    return;
                }
                if (!Directory.Exists(PersonalFolder)) {
                    Directory.CreateDirectory(PersonalFolder);
                }
                File.Copy(dbtemplate, DatabaseName);
            }
            miExportToExcel.Visible = false;
            miImportFromExcel.Visible = false;
            // GetDatabaseConnection only builds the connection, so it is opened here, and only
            // when it is closed.
            conn = GetDatabaseConnection(DatabaseName);
            try {
                if (conn.State == ConnectionState.Closed) { conn.Open(); }
            }
            catch (System.Exception ex) {
                MessageBox.Show("Error connecting to database, details : " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Application.Exit();
                return;
            }

            // Makes the import field lists match names without regard to case.
            slSourceFields.CaseSensitive = false;
            slTargetFields.CaseSensitive = false;
            slNotLinkedTargetFields.CaseSensitive = false;
            slImportMap.CaseSensitive = false;
            slNotLinkedSourceFields.CaseSensitive = false;
            cmdQuery = new FbCommand();
            cmdQuery.Connection = conn;
            cmdInsert = new FbCommand();
            cmdInsert.Connection = conn;
            da = new FbDataAdapter(cmdQuery);
            tblContacts = new DataTable("contacts");
            tblTemp = new DataTable("temp");
            tblCategories = new DataTable("category");
            // The invariant culture keeps sorting and filtering in these tables the same on every
            // system.
            tblContacts.Locale = CultureInfo.InvariantCulture;
            tblTemp.Locale = CultureInfo.InvariantCulture;
            tblCategories.Locale = CultureInfo.InvariantCulture;
            bindingSource1.DataSource = tblContacts;
            // The schema must be updated before GetGroupList, because GetGroupList reads the
            // is_business column. The empty name passed to BuildTreeView means no group node is
            // selected yet.
            UpdateSchemaIfNeeded(cmdQuery);
            GetGroupList();
            BuildTreeView("");
        }

        /// <summary>
        /// Databases that lack the category.is_business column get it, with a default of false.
        /// Databases that already have it are left unchanged.
        /// </summary>
        private void UpdateSchemaIfNeeded(FbCommand ACmd) {
            if (!IsBusinessColumnExist(ACmd)) {
                ACmd.CommandText = @"ALTER TABLE category ADD is_business BOOLEAN DEFAULT '0'";
                ACmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds an embedded-server connection string for the given file with character set NONE.
        /// The connection is returned unopened.
        /// </summary>
        private FbConnection GetDatabaseConnection(string AFileName) {
            FbConnectionStringBuilder csb = new FbConnectionStringBuilder();
            csb.ServerType = FbServerType.Embedded;
            csb.Database = AFileName;
            csb.UserID = "SYSDBA";
            csb.Password = "masterkey";
            csb.Charset = "NONE";
            FbConnection conn = new FbConnection(csb.ToString());
            return conn;
        }

        /// <summary>
        /// Returns the roaming application data path with a subfolder named after AppName.
        /// </summary>
        private string GetUserAppFolder() {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppName);
        }

        public void ApplySettings() {
            Settings f = Settings.Default;
            toolStripMain.ShowItemToolTips = f.show_tool_tips;
            // A maximized window ignores the saved position. Otherwise left and top are kept
            // between 0 and the primary screen size minus 400, so at least 400 pixels stay on
            // screen. For example, on a 1920-wide screen a saved left of 1800 becomes 1520. The
            // corrected values are also written back into the settings object.
            if (f.maximized) {
                this.WindowState = FormWindowState.Maximized;
            }
            else {
                if (f.form_left < 0) {
                    f.form_left = 0;
                }
                if (f.form_top < 0) {
                    f.form_top = 0;
                }
                if (f.form_left > Screen.PrimaryScreen.Bounds.Size.Width - 400) {
                    f.form_left = Screen.PrimaryScreen.Bounds.Size.Width - 400;
                }
                if (f.form_top > Screen.PrimaryScreen.Bounds.Size.Height - 400) {
                    f.form_top = Screen.PrimaryScreen.Bounds.Size.Height - 400;
                }
                this.StartPosition = FormStartPosition.Manual;
                var p = new Point();
                var s = new Size();
                s.Width = f.form_width;
                s.Height = f.form_height;
                p.X = f.form_left;
                p.Y = f.form_top;
                this.Location = p;
                this.Size = s;
            }
            // A stored position of 0 or less keeps the designer's splitter position.
            if (f.vertical_splitter_position > 0) {
                splitContainer1.SplitterDistance = f.vertical_splitter_position;
            }
            // The setting is in minutes and is raised to at least 1. For example, 0 gives 60000 ms
            // and 5 gives 300000 ms.
            timBDays.Interval = Math.Max(1, f.reminder_interval) * 60000;
            ShowPhoneAsUrl = f.show_phone_url;
            Font f1 = new Font(f.font_name, f.font_size);
            this.SetVisibleColumns();
            ApplyFont(f1);
        }

        /// <summary>
        /// The root "All Contacts" node is level 0 and gives -1, which means no group filter. A
        /// child node's text is looked up in groups. If the name is not found, the query also
        /// covers all contacts and CurrentGroupID keeps its old value.
        /// </summary>
        private void ReopenContacts() {
            int AGroupID = -1;
            if (tvCategories.Nodes.Count > 0 && tvCategories.SelectedNode != null && tvCategories.SelectedNode.Level > 0) {
                string GroupName = tvCategories.SelectedNode.Text;
                int ind = groups.IndexOfKey(GroupName);
                if (ind > -1) {
                    CurrentGroupID = (int)groups.Values[ind];
                    AGroupID = CurrentGroupID;
                }
            }
            string strQ = GetContactsSQL(AGroupID);
            RunContactsQuery(strQ);
            ShowDetails();
            ShowRowCount();
        }

        /// <summary>
        /// Returns a SELECT over CONTACT_LIST. For example, group 7 with first-last naming gives
        /// "... WHERE C.category_id = 7 ORDER BY TRIM(C.first_last_name)". An ID of -1 adds no
        /// WHERE clause.
        /// </summary>
        private string GetContactsSQL(int AGroupID) {
            string fn = GetFullNameDefinition();
            string result = "SELECT C.*, " + fn + " AS fullname FROM CONTACT_LIST C ";
            if (AGroupID > -1) {
                result += " WHERE C.category_id = " + AGroupID.ToString();
            }
            result += " ORDER BY " + fn;
            return result;
        }

        /// <summary>
        /// Loads every contact, whatever group is current, and strips formatting from the phone
        /// fields of each grid row. The grid is hidden while this runs. The finally block goes back
        /// to the previous group and contact and reports the count even if a row fails. The count
        /// is the number of phone fields shortened, not the number of contacts.
        /// </summary>
        public void RemoveAllPhoneFormatting() {
            int AGroupID = CurrentGroupID;
            int RowIndex = GetContactID();
            int count = 0;
            dataGridView1.Visible = false;
            string strQ;
            Cursor.Current = Cursors.WaitCursor;
            try {
                strQ = GetContactsSQL(-1);
                RunContactsQuery(strQ);
                ProgressBarStart(tblContacts.Rows.Count);
                foreach (DataGridViewRow r in dataGridView1.Rows) {
                    DataRow ARow = (r.DataBoundItem as DataRowView).Row;
                    Contact cont = Contact.GetFromDataRow(ARow);
                    RemovePhoneFormatting(cont, ref count);
                    progressBar1.PerformStep();
                }
            }
            finally {
                SelectContactInGroup(AGroupID, RowIndex);
                Cursor.Current = Cursors.Default;
                ProgressBarStop();
                dataGridView1.Visible = true;
                string AText = @"Formatting has been removed in " + count.ToString() + " phone numbers.";
                MessageBox.Show(AText);
            }
        }

        /// <summary>
        /// Each of the six phone fields counts once if NumbersOnly made it shorter. For example, a
        /// 14-character "(555) 123-4567" that becomes the 10-character "5551234567" adds 1. The
        /// contact is saved only when at least one field changed, and that number is added to the
        /// caller's total.
        /// </summary>
        private static void RemovePhoneFormatting(Contact ACont, ref int AProcessed) {
            int BeforeLen;
            int AfterLen;
            int count = 0;

            BeforeLen = ACont.HomePhoneNo.Length;
            ACont.HomePhoneNo = UUtils.NumbersOnly(ACont.HomePhoneNo);
            AfterLen = ACont.HomePhoneNo.Length;
            AddCount(BeforeLen, AfterLen, ref count);

            BeforeLen = ACont.HomeCellNo.Length;
            ACont.HomeCellNo = UUtils.NumbersOnly(ACont.HomeCellNo);
            AfterLen = ACont.HomeCellNo.Length;
            AddCount(BeforeLen, AfterLen, ref count);

            BeforeLen = ACont.WorkPhoneNo.Length;
            ACont.WorkPhoneNo = UUtils.NumbersOnly(ACont.WorkPhoneNo);
            AfterLen = ACont.WorkPhoneNo.Length;
            AddCount(BeforeLen, AfterLen, ref count);

            BeforeLen = ACont.WorkCellNo.Length;
            ACont.WorkCellNo = UUtils.NumbersOnly(ACont.WorkCellNo);
            AfterLen = ACont.WorkCellNo.Length;
            AddCount(BeforeLen, AfterLen, ref count);

            BeforeLen = ACont.WorkFax.Length;
            ACont.WorkFax = UUtils.NumbersOnly(ACont.WorkFax);
            AfterLen = ACont.WorkFax.Length;
            AddCount(BeforeLen, AfterLen, ref count);

            BeforeLen = ACont.WorkTollFree.Length;
            ACont.WorkTollFree = UUtils.NumbersOnly(ACont.WorkTollFree);
            AfterLen = ACont.WorkTollFree.Length;
            AddCount(BeforeLen, AfterLen, ref count);

            if (count > 0) {
                ACont.IsNew = false;
                ACont.Save();
                AProcessed += count;
            }
        }

        /// <summary>
        /// An equal length, such as an empty field or one that is already digits only, is not
        /// counted.
        /// </summary>
        private static void AddCount(int ABefore, int AAfter, ref int AProcessed) {
            if (ABefore > AAfter) {
                AProcessed++;
            }
        }

        /// <summary>
        /// Returns a SQL expression, not a name. Any setting other than exactly
        /// "first_name,last_name" gives last-first ordering.
        /// </summary>
        private string GetFullNameDefinition() {
            Settings o = Settings.Default;
            if (o.name_format == "first_name,last_name") {
                return "TRIM(C.first_last_name)";
            }
            else {
                return "TRIM(C.last_first_name)";
            }
        }
        public void RunContactsQuery(string ASQL) {
            Cursor.Current = Cursors.WaitCursor;
            try {
                cmdQuery.CommandText = ASQL;
                // Clearing first stops rows from building up across refills. An error is shown and
                // swallowed, which can leave the table empty.
                tblContacts.Clear();
                da.Fill(tblContacts);
            }
            catch (System.Exception e) {
                MessageBox.Show(e.ToString());
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Looks in Firebird's RDB$RELATION_FIELDS system table. The names are upper case because
        /// that is how unquoted identifiers are stored. The positional ? parameters take the values
        /// in the order they are added. A local adapter is used, and any returned row means the
        /// column exists.
        /// </summary>
        private bool IsBusinessColumnExist(FbCommand cmd) {
            bool result = false;
            cmd.CommandText = "SELECT RDB$RELATION_FIELDS.RDB$FIELD_NAME ";
            cmd.CommandText += "FROM RDB$RELATION_FIELDS ";
            cmd.CommandText += "WHERE RDB$RELATION_FIELDS.RDB$RELATION_NAME = ? ";
            cmd.CommandText += "AND RDB$RELATION_FIELDS.RDB$FIELD_NAME = ?";
            cmd.Parameters.Clear();
            cmd.Parameters.Add("@RELATION_NAME", "CATEGORY");
            cmd.Parameters.Add("@FIELD_NAME", "IS_BUSINESS");
            DataTable dt = new DataTable("tbl");
            dt.Clear();
            FbDataAdapter da = new FbDataAdapter(cmd);
            da.Fill(dt);

            if (dt.Rows.Count > 0) {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Refills tblCategories in name order and rebuilds three lookups from it. These are
        /// groups, mapping trimmed name to ID, groupsUpper, mapping upper-case name to ID, and
        /// slGroups, mapping name to a Group object with its business flag.
        /// </summary>
        public static void GetGroupList() {
            tblCategories.Clear();
            cmdQuery.CommandText = "SELECT * FROM category ORDER BY category";
            da.Fill(tblCategories);
            string GroupName;
            string GroupNameUpper;
            int GroupID;
            DataRowCollection rc = tblCategories.Rows;
            groups.Clear();
            groupsUpper.Clear();
            UUtils.ClearObjects(slGroups);
            foreach (DataRow r in rc) {
                GroupName = r["category"].ToString().Trim();
                GroupID = (int)r["id"];
                groups.Add(GroupName, GroupID);
                Group AGroup = new Group();
                AGroup.ID = (int)r["id"];
                AGroup.Name = r["category"].ToString().Trim();
                AGroup.IsBusiness = UUtils.GetBoolValue(r["is_business"]);
                slGroups.AddObject(GroupName, AGroup);
                groupsUpper.Add(GroupName.ToUpper(), GroupID);
            }
        }

        /// <summary>
        /// Group nodes are children of the root, so they are level 1, which ReopenContacts depends
        /// on. Business groups are tagged "business". A node is selected only when its text equals
        /// the given name.
        /// </summary>
        private void BuildTreeView(string SelectedGroupName) {
            tvCategories.Nodes.Clear();
            TreeNode root = tvCategories.Nodes.Add("All Contacts");
            if (slGroups.Count == 0) {
                root.ToolTipText = "To add contacts, create at least one new group";
            }
            else {
                root.ToolTipText = "All Contacts";
            }
            for (int i = 0; i < slGroups.Count; i++) {
                Group grp = (Group)slGroups.Objects(i);
                if (grp != null) {
                    TreeNode node = root.Nodes.Add(grp.Name);
                    node.ToolTipText = "Group : " + grp.Name;
                    if (grp.IsBusiness) {
                        node.Tag = "business";
                    }
                    if (node.Text == SelectedGroupName) {
                        tvCategories.SelectedNode = node;
                    }
                }
            }
            tvCategories.ExpandAll();
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e) {
            // The shared static connection is closed only if it is still open.
            if (conn != null && conn.State != ConnectionState.Closed) {
                conn.Close();
            }
        }

        public void SaveSettings() {
            Settings f = Settings.Default;
            // When the window is not in the normal state, RestoreBounds is saved instead. This way
            // the normal size and position survive a maximized or minimized exit.
            if (WindowState == FormWindowState.Normal) {
                f.form_left = this.Location.X;
                f.form_top = this.Location.Y;
                f.form_height = this.Size.Height;
                f.form_width = this.Size.Width;
            }
            else {
                f.form_left = this.RestoreBounds.Location.X;
                f.form_top = this.RestoreBounds.Location.Y;
                f.form_height = this.RestoreBounds.Size.Height;
                f.form_width = this.RestoreBounds.Size.Width;
            }
            f.font_name = this.Font.Name;
            // The stored font size is kept between 8 and 12. For example, 14 is saved as 12 and 6
            // as 8.
            if (this.Font.Size > 12) {
                f.font_size = 12;
            }
            else if (this.Font.Size < 8) {
                f.font_size = 8;
            }
            else {
                f.font_size = this.Font.Size;
            }
            f.vertical_splitter_position = splitContainer1.SplitterDistance;
            SetGridColumnSettings();
            f.maximized = this.WindowState == FormWindowState.Maximized;
            f.Save();
        }
    }
}
