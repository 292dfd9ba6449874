/*
 * Builds the program's small modal dialogs on one shared frame. DialogForm lays out a top-down
 * body over a right-aligned OK/Cancel row. Each subclass fills the body through Add, AddLabel and
 * AddChoice, either in its constructor or in OnLoad, and may override Accept to act on the checked
 * choice when OK is clicked. Several dialogs read their items from static collections on frmMain,
 * and the import-mapping dialog writes its pairs back into one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VCLClasses;

namespace EZContactBook
{
    /// <summary>The base of the program's small dialogs: a body above an OK and a Cancel button.</summary>
    public class DialogForm : Form
    {
        /// <summary>
        /// Holds every control a subclass adds; it grows with them because it is auto-sized and
        /// never wraps.
        /// </summary>
        protected readonly FlowLayoutPanel body = new FlowLayoutPanel();
        protected readonly Button btnOK = new Button();
        protected readonly Button btnCancel = new Button();

        public DialogForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            body.FlowDirection = FlowDirection.TopDown;
            body.WrapContents = false;
            body.AutoSize = true;
            body.Padding = new Padding(8);
            body.Dock = DockStyle.Fill;
            btnOK.Text = "OK";
            // Because both buttons carry a DialogResult, clicking either one ends a modal
            // ShowDialog without any further code.
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.AutoSize = true;
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.WrapContents = false;
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            // One column of choices and one row of buttons; the body is as wide as that row.
            body.MinimumSize = new Size(buttons.PreferredSize.Width, 0);
            // The body is added before the button row so docking places the row at the bottom
            // first and the body fills the rest; in the other order the body would be laid out
            // under the buttons.
            Controls.Add(body);
            Controls.Add(buttons);
            // These make Enter click OK and Esc click Cancel.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Accept runs from the Click event, and the form closes afterwards because OK's
            // DialogResult is set.
            btnOK.Click += delegate { Accept(); };
        }

        /// <summary>Runs when OK is clicked, before the dialog closes.</summary>
        protected virtual void Accept() { }

        protected T Add<T>(T control) where T : Control
        {
            // Only labels, buttons, check and radio boxes, and flow panels size themselves; text
            // boxes and list boxes keep the Width and Height given by the caller.
            control.AutoSize = control is Label || control is ButtonBase || control is FlowLayoutPanel;
            body.Controls.Add(control);
            return control;
        }

        protected Label AddLabel(string text) { return Add(new Label { Text = text }); }

        /// <summary>Adds a choice showing text; value is what choosing it acts on.</summary>
        protected RadioButton AddChoice(string text, object value = null) { return Add(new RadioButton { Text = text, Tag = value }); }
    }

    /// <summary>Asks for a group name and whether the group is a business group.</summary>
    public class InputBoxDialog : DialogForm
    {
        private readonly TextBox edtName;
        private readonly CheckBox cbBusiness;

        public InputBoxDialog()
        {
            AddLabel("Group name:");
            // The name is limited to 20 characters.
            edtName = Add(new TextBox { Width = 260, MaxLength = 20 });
            cbBusiness = Add(new CheckBox { Text = "Business group" });
        }

        public string FormCaption { get { return Text; } set { Text = value; } }
        /// <summary>
        /// DefaultValue and InputResponse both use the same text box, so the value preset through
        /// DefaultValue is returned unchanged if the user does not edit it.
        /// </summary>
        public string DefaultValue { get { return edtName.Text; } set { edtName.Text = value; } }
        public bool IsBusiness { get { return cbBusiness.Checked; } set { cbBusiness.Checked = value; } }
        public string InputResponse { get { return edtName.Text; } }
        public DialogResult ResultDialog { get { return DialogResult; } }
    }

    /// <summary>Asks for the group that imported contacts go to.</summary>
    public class frmSelectGroup : DialogForm
    {
        private readonly ListBox lbGroups;

        public frmSelectGroup()
        {
            Text = "Select group";
            AddLabel("Import the contacts into group:");
            lbGroups = Add(new ListBox { Width = 260, Height = 160 });
            // The group names are copied once, when the dialog is built, so groups added to
            // frmMain.groups later do not appear in this instance.
            lbGroups.Items.AddRange(frmMain.groups.Keys.ToArray());
            // The first group is preselected so GroupName has a value whenever any group exists;
            // with no groups, GroupName is null.
            if (lbGroups.Items.Count > 0) lbGroups.SelectedIndex = 0;
            lbGroups.DoubleClick += delegate { DialogResult = DialogResult.OK; };
        }

        public string GroupName { get { return (string)lbGroups.SelectedItem; } }
    }

    /// <summary>Pairs the source columns of an import file that matched no field with the
    /// fields that no column matched; each pair is added to frmMain.slImportMap as
    /// "source=target".</summary>
    public class frmImportMapping : DialogForm
    {
        private readonly ListBox lbSource, lbTarget, lbMap;

        public frmImportMapping()
        {
            Text = "Map the columns of the file";
            AddLabel("Column of the file:");
            lbSource = Add(new ListBox { Width = 300, Height = 120 });
            AddLabel("Contact field:");
            lbTarget = Add(new ListBox { Width = 300, Height = 120 });
            Button btnLink = Add(new Button { Text = "Link" });
            AddLabel("Linked columns:");
            lbMap = Add(new ListBox { Width = 300, Height = 80 });
            // Both lists are filled from frmMain's unlinked columns and fields, which must be
            // prepared before this dialog is constructed.
            for (int i = 0; i < frmMain.slNotLinkedSourceFields.Count; i++) lbSource.Items.Add(frmMain.slNotLinkedSourceFields[i]);
            for (int i = 0; i < frmMain.slNotLinkedTargetFields.Count; i++) lbTarget.Items.Add(frmMain.slNotLinkedTargetFields[i]);
            btnLink.Click += delegate { Link(); };
        }

        public void Link()
        {
            // A pair needs one selected item in each list; otherwise the click does nothing.
            if (lbSource.SelectedItem == null || lbTarget.SelectedItem == null) return;
            string pair = lbSource.SelectedItem + "=" + lbTarget.SelectedItem;
            // The pair goes into frmMain.slImportMap at once rather than on OK, so pairs linked
            // before Cancel stay in the map. For example, source "Mobile" and target "HomeCellNo"
            // give "Mobile=HomeCellNo".
            frmMain.slImportMap.Add(pair);
            lbMap.Items.Add(pair);
            // Removing both items lets each column and each field take part in at most one pair.
            lbSource.Items.Remove(lbSource.SelectedItem);
            lbTarget.Items.Remove(lbTarget.SelectedItem);
        }
    }

    /// <summary>Offers each non-empty address (e-mail or web page) and opens the chosen one.</summary>
    public class frmSelectHyperlink : DialogForm
    {
        /// <summary>
        /// The caller must set these fields before the dialog is shown, because OnLoad reads them
        /// to build the choices.
        /// </summary>
        public bool MailMode;
        public string PersonalURL = "";
        public string AdditionalURL = "";
        public string BusinessURL = "";
        private readonly List<RadioButton> choices = new List<RadioButton>();

        protected override void OnLoad(EventArgs e)
        {
            Text = MailMode ? "Which e-mail address?" : "Which web page?";
            // The choices appear in the order Personal, Additional, Business, and an empty address
            // is left out.
            foreach (var c in new[] { Tuple.Create("Personal", PersonalURL), Tuple.Create("Additional", AdditionalURL), Tuple.Create("Business", BusinessURL) })
                if (UUtils.NotEmpty(c.Item2))
                {
                    // Only the caption drops "mailto:"; the Tag keeps the full value, so
                    // "mailto:x" is shown as "Personal: x" but started as "mailto:x".
                    choices.Add(AddChoice(c.Item1 + ": " + c.Item2.Replace("mailto:", ""), c.Item2));
                }
            choices[0].Checked = true;
            base.OnLoad(e);
        }

        protected override void Accept()
        {
            // The Tag of the checked choice, which is the full address, is handed to
            // UUtils.StartProcessSafely.
            UUtils.StartProcessSafely((string)choices.First(c => c.Checked).Tag);
        }
    }

    /// <summary>Lists the numbers of frmMain.slPhones ("column=number") and calls the chosen one.</summary>
    public class frmSelectPhone : DialogForm
    {
        private readonly List<RadioButton> choices = new List<RadioButton>();

        public frmSelectPhone()
        {
            Text = "Which number to call?";
            TStringList phones = frmMain.slPhones;
            for (int i = 0; i < phones.Count; i++)
            {
                // The key is the text before the first "="; for "HomeCellNo=5551234", column is
                // "HomeCellNo" and the value is "5551234".
                string column = phones[i].Substring(0, phones[i].IndexOf('='));
                // The caption shows the field's label and the formatted number, while the Tag
                // keeps the raw value that is passed to CallSkype.
                choices.Add(AddChoice(frmMain.GetFieldMapKey(column) + ": " + UUtils.FormatPhoneNo(phones.ValueFromIndex(i)), phones.ValueFromIndex(i)));
            }
            if (choices.Count > 0) choices[0].Checked = true;
        }

        protected override void Accept()
        {
            UUtils.CallSkype((string)choices.First(c => c.Checked).Tag);
        }
    }

    /// <summary>Shows a contact's personal and business address and asks which one to use.</summary>
    public class frmSelectAddress : DialogForm
    {
        /// <summary>
        /// Both lists must be set before the dialog is shown; OnLoad uses their Text as the body of
        /// each choice.
        /// </summary>
        public TStringList listRecipientDataPersonal;
        public TStringList listRecipientDataBusiness;
        private RadioButton rbPersonal, rbBusiness;

        /// <summary>
        /// Valid only after OnLoad has created the choices; the personal address is checked by
        /// default.
        /// </summary>
        public bool IsPersonal { get { return rbPersonal.Checked; } }

        protected override void OnLoad(EventArgs e)
        {
            rbPersonal = AddChoice("Personal address:" + Environment.NewLine + listRecipientDataPersonal.Text);
            rbBusiness = AddChoice("Business address:" + Environment.NewLine + listRecipientDataBusiness.Text);
            rbPersonal.Checked = true;
            base.OnLoad(e);
        }
    }

    /// <summary>The program's name and version.</summary>
    public class frmAbout : DialogForm
    {
        public frmAbout()
        {
            Text = "About";
            // Only OK remains visible, so the dialog closes with DialogResult.OK or through Esc.
            btnCancel.Visible = false;
            AddLabel("E-Z Contact Book").Font = new Font(Font.FontFamily, 12, FontStyle.Bold);
            // The version shown is the one stamped on the running assembly.
            AddLabel("Version " + Assembly.GetExecutingAssembly().GetName().Version);
        }
    }
}
