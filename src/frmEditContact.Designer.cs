using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EZContactBook
{
    partial class frmEditContact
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
        private void InitializeComponent()
        {
            Text = "Contact";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 560);
            tabs.Dock = DockStyle.Fill;
            FieldPage("Personal", PersonalFields);
            FieldPage("Business", BusinessFields);
            Panel other = Page("Other");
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
            edtNotes.AcceptsReturn = true;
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

        private Panel Page(string caption)
        {
            TabPage page = new TabPage(caption);
            // A caption column as wide as its longest caption, the fields in the rest of the page.
            TableLayoutPanel panel = new TableLayoutPanel();
            panel.Dock = DockStyle.Fill;
            panel.AutoScroll = true;
            panel.Padding = new Padding(4);
            panel.ColumnCount = 2;
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            page.Controls.Add(panel);
            tabs.TabPages.Add(page);
            return panel;
        }

        private void FieldPage(string caption, string[][] fields)
        {
            Panel panel = Page(caption);
            foreach (string[] f in fields)
            {
                TextBox edit = new TextBox();
                edit.MaxLength = int.Parse(f[2].TrimEnd('#'));
                edit.Tag = f[2].EndsWith("#");
                edits.Add(f[0], edit);
                AddRow(panel, f[1], edit);
            }
        }

        /// <summary>Puts a caption and its control on the next line of the page.</summary>
        private static void AddRow(Panel panel, string caption, Control control)
        {
            panel.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(3, 6, 3, 0) });
            control.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            panel.Controls.Add(control);
        }

    }
}
