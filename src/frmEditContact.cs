using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace EZContactBook
{
    /// <summary>
    /// The contact editor: every field of a Contact, its group, its birthday with the reminder
    /// settings, and the envelope-sender choice. Save stores the contact with Contact.Save.
    /// </summary>
    public class frmEditContact : Form
    {
        // Property of Contact, caption, column length; phone numbers are marked with "#".
        private static readonly string[][] PersonalFields = {
            new[] { "FirstName", "First name", "50" }, new[] { "LastName", "Last name", "50" },
            new[] { "HomePhoneNo", "Phone", "20#" }, new[] { "HomeCellNo", "Cell", "20#" },
            new[] { "HomeEmail1", "E-mail", "50" }, new[] { "HomeEmail2", "Additional e-mail", "50" },
            new[] { "HomeWebPage", "Web page", "100" }, new[] { "HomeStreetAddress1", "Address 1", "50" },
            new[] { "HomeStreetAddress2", "Address 2", "50" }, new[] { "HomeCity", "City", "50" },
            new[] { "HomeStateProv", "State/Province", "3" }, new[] { "HomeZIPPostal", "ZIP/Postal code", "10" },
            new[] { "HomeCountry", "Country", "50" } };
        private static readonly string[][] BusinessFields = {
            new[] { "WorkTitle", "Title", "50" }, new[] { "WorkCompany", "Company", "50" },
            new[] { "WorkDepartment", "Department", "50" }, new[] { "WorkPhoneNo", "Phone", "20#" },
            new[] { "WorkExt", "Ext.", "10" }, new[] { "WorkTollFree", "Phone 2", "20#" },
            new[] { "WorkCellNo", "Cell", "20#" }, new[] { "WorkFax", "Fax", "20#" },
            new[] { "WorkEmail", "E-mail", "50" }, new[] { "WorkWebPage", "Web page", "100" },
            new[] { "WorkStreetAddress1", "Address 1", "50" }, new[] { "WorkStreetAddress2", "Address 2", "50" },
            new[] { "WorkCity", "City", "50" }, new[] { "WorkStateProv", "State/Province", "3" },
            new[] { "WorkZIPPostal", "ZIP/Postal code", "10" }, new[] { "WorkCountry", "Country", "50" } };

        private readonly Dictionary<string, TextBox> edits = new Dictionary<string, TextBox>();
        private readonly TabControl tabs = new TabControl();
        private readonly ComboBox cbGroup = new ComboBox();
        private readonly TextBox edtNotes = new TextBox();
        private readonly CheckBox cbBirthDateKnown = new CheckBox();
        private readonly DateTimePicker dtBirthDate = new DateTimePicker();
        private readonly NumericUpDown edtRemindDays = new NumericUpDown();
        private readonly CheckBox cbReminderStop = new CheckBox();
        private readonly CheckBox cbEnvelopeSender = new CheckBox();
        private readonly RadioButton rbSenderPersonal = new RadioButton();
        private readonly RadioButton rbSenderBusiness = new RadioButton();
        private readonly Button btnSave = new Button();
        private readonly Button btnCancel = new Button();
        private EditorMode mode;

        public Contact currContact;
        public bool ContactSaved;

        public Font EditorFont { get { return Font; } set { Font = value; } }

        public frmEditContact()
        {
            Text = "Contact";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 560);
            tabs.Dock = DockStyle.Fill;
            FieldPage("Personal", PersonalFields);
            FieldPage("Business", BusinessFields);
            TableLayoutPanel other = Page("Other");
            cbGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 0; i < frmMain.slGroups.Count; i++) cbGroup.Items.Add(frmMain.slGroups[i]);
            AddRow(other, "Group", cbGroup);
            cbBirthDateKnown.Text = "Birthday known";
            cbBirthDateKnown.CheckedChanged += delegate { dtBirthDate.Enabled = cbBirthDateKnown.Checked; };
            AddRow(other, "", cbBirthDateKnown);
            dtBirthDate.Format = DateTimePickerFormat.Short;
            dtBirthDate.MinDate = new DateTime(1, 1, 1);
            AddRow(other, "Birthday", dtBirthDate);
            edtRemindDays.Maximum = 365;
            AddRow(other, "Remind days before", edtRemindDays);
            cbReminderStop.Text = "Reminder stopped until next year";
            AddRow(other, "", cbReminderStop);
            cbEnvelopeSender.Text = "Use this address as a Sender address in envelopes";
            cbEnvelopeSender.AutoSize = true;
            AddRow(other, "", cbEnvelopeSender);
            rbSenderPersonal.Text = "Personal address";
            rbSenderBusiness.Text = "Business address";
            AddRow(other, "", rbSenderPersonal);
            AddRow(other, "", rbSenderBusiness);
            edtNotes.Multiline = true;
            edtNotes.ScrollBars = ScrollBars.Vertical;
            edtNotes.Height = 150;
            AddRow(other, "Notes", edtNotes);
            btnSave.Text = "Save";
            btnSave.Click += delegate { SaveContact(); };
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.AutoSize = true;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnSave);
            Controls.Add(tabs);
            Controls.Add(buttons);
            AcceptButton = btnSave;
            CancelButton = btnCancel;
        }

        private TableLayoutPanel Page(string caption)
        {
            TabPage page = new TabPage(caption);
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.AutoScroll = true;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            page.Controls.Add(table);
            tabs.TabPages.Add(page);
            return table;
        }

        private void FieldPage(string caption, string[][] fields)
        {
            TableLayoutPanel table = Page(caption);
            foreach (string[] f in fields)
            {
                TextBox edit = new TextBox();
                edit.MaxLength = int.Parse(f[2].TrimEnd('#'));
                edit.Tag = f[2].EndsWith("#");
                edits.Add(f[0], edit);
                AddRow(table, f[1], edit);
            }
        }

        private static void AddRow(TableLayoutPanel table, string caption, Control control)
        {
            control.Dock = DockStyle.Fill;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        /// <summary>Loads a new contact (AContactID -1) of group AGroupID, or the stored contact
        /// AContactID.</summary>
        public void Initialize(EditorMode AMode, int AContactID, int AGroupID)
        {
            mode = AMode;
            if (AMode == EditorMode.Edit)
            {
                currContact = Contact.GetByID(AContactID);
                currContact.IsNew = false;
                Text = "Edit contact " + currContact.FullName;
            }
            else
            {
                currContact = new Contact();
                currContact.GroupID = AGroupID;
                Text = "New contact";
            }
            foreach (KeyValuePair<string, TextBox> edit in edits)
                edit.Value.Text = (string)Property(edit.Key).GetValue(currContact, null);
            for (int i = 0; i < frmMain.slGroups.Count; i++)
                if (((Group)frmMain.slGroups.Objects(i)).ID == currContact.GroupID)
                    cbGroup.SelectedIndex = i;
            cbBirthDateKnown.Checked = currContact.BirthDateKnown;
            dtBirthDate.Enabled = currContact.BirthDateKnown;
            dtBirthDate.Value = currContact.BirthDate > DateTime.MinValue ? currContact.BirthDate : DateTime.Today;
            edtRemindDays.Value = Math.Max(0, Math.Min(365, currContact.BirthDateRemindDays));
            cbReminderStop.Checked = currContact.BirthDateReminderStop;
            cbEnvelopeSender.Checked = currContact.EnvelopeSender == "Personal" || currContact.EnvelopeSender == "Business";
            rbSenderBusiness.Checked = currContact.EnvelopeSender == "Business";
            rbSenderPersonal.Checked = !rbSenderBusiness.Checked;
            edtNotes.Text = currContact.Notes;
        }

        private static PropertyInfo Property(string name) { return typeof(Contact).GetProperty(name); }

        /// <summary>Copies the fields into currContact and saves it; a new contact gets its id.</summary>
        public void SaveContact()
        {
            if (UUtils.Empty(edits["FirstName"].Text.Trim()) && UUtils.Empty(edits["LastName"].Text.Trim()))
            {
                MessageBox.Show("Please enter the first or the last name.", "Contact", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            foreach (KeyValuePair<string, TextBox> edit in edits)
            {
                string s = edit.Value.Text.Trim();
                if ((bool)edit.Value.Tag) s = UUtils.NumbersOnlyConditional(s);
                if (edit.Key == "WorkExt") s = UUtils.NumbersOnly(s);
                Property(edit.Key).SetValue(currContact, s, null);
            }
            if (cbGroup.SelectedIndex > -1)
                currContact.GroupID = ((Group)frmMain.slGroups.Objects(cbGroup.SelectedIndex)).ID;
            currContact.BirthDateKnown = cbBirthDateKnown.Checked;
            currContact.BirthDate = cbBirthDateKnown.Checked ? dtBirthDate.Value.Date : DateTime.MinValue;
            currContact.BirthDateRemindDays = (int)edtRemindDays.Value;
            currContact.BirthDateReminderStop = cbReminderStop.Checked;
            currContact.Notes = edtNotes.Text;
            string sender = cbEnvelopeSender.Checked ? (rbSenderBusiness.Checked ? "Business" : "Personal") : "";
            currContact.EnvelopeSenderModified = sender != currContact.EnvelopeSender;
            currContact.EnvelopeSender = sender;
            currContact.Save();
            ContactSaved = true;
            DialogResult = DialogResult.OK;
        }
    }
}
