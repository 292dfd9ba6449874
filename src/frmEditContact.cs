/*
 * Edits one contact. Initialize loads a stored or a new Contact into the controls built by
 * InitializeComponent, and SaveContact writes them back and calls Contact.Save. Text boxes are
 * matched to Contact properties by their key in edits through reflection, so each key must name a
 * string property of Contact. Initialize must run before the form is shown, and a successful save
 * sets ContactSaved and DialogResult.OK, which closes the modal form.
 */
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
    public partial class frmEditContact : Form
    {
        public Contact currContact;
        /// <summary>
        /// The flag becomes true only after Contact.Save has run; Cancel leaves it false.
        /// </summary>
        public bool ContactSaved;

        public Font EditorFont { get { return Font; } set { Font = value; } }

        public frmEditContact()
        {
            InitializeComponent();
        }

        /// <summary>Loads a new contact (AContactID -1) of group AGroupID, or the stored contact
        /// AContactID.</summary>
        public void Initialize(EditorMode AMode, int AContactID, int AGroupID)
        {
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
            // The group is chosen by matching ids; with no match, the combo box keeps no selection
            // and SaveContact keeps the current GroupID.
            for (int i = 0; i < frmMain.slGroups.Count; i++)
                if (((Group)frmMain.slGroups.Objects(i)).ID == currContact.GroupID)
                    cbGroup.SelectedIndex = i;
            cbBirthDateKnown.Checked = currContact.BirthDateKnown;
            dtBirthDate.Enabled = currContact.BirthDateKnown;
            // DateTime.MinValue means no birthday is stored; the picker then shows today.
            dtBirthDate.Value = currContact.BirthDate > DateTime.MinValue ? currContact.BirthDate : DateTime.Today;
            // The value is clamped to 0..365 because NumericUpDown throws when Value is set
            // outside its Minimum and Maximum.
            edtRemindDays.Value = Math.Max(0, Math.Min(365, currContact.BirthDateRemindDays));
            cbReminderStop.Checked = currContact.BirthDateReminderStop;
            cbEnvelopeSender.Checked = currContact.EnvelopeSender == "Personal" || currContact.EnvelopeSender == "Business";
            rbSenderBusiness.Checked = currContact.EnvelopeSender == "Business";
            // If no sender side is stored, the personal address is preselected.
            rbSenderPersonal.Checked = !rbSenderBusiness.Checked;
            edtNotes.Text = currContact.Notes;
            ActiveControl = edits["FirstName"];
        }

        private static PropertyInfo Property(string name) { return typeof(Contact).GetProperty(name); }

        /// <summary>Copies the fields into currContact and saves it; a new contact gets its id.</summary>
        public void SaveContact()
        {
            // A contact needs at least one of the two names; otherwise nothing is changed and the
            // form stays open.
            if (UUtils.Empty(edits["FirstName"].Text.Trim()) && UUtils.Empty(edits["LastName"].Text.Trim()))
            {
                MessageBox.Show("Please enter the first or the last name.", "Contact", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            foreach (KeyValuePair<string, TextBox> edit in edits)
            {
                string s = edit.Value.Text.Trim();
                // A true Tag marks phone fields, which the field table tags with "#".
                if ((bool)edit.Value.Tag) s = UUtils.NumbersOnlyConditional(s);
                if (edit.Key == "WorkExt") s = UUtils.NumbersOnly(s);
                Property(edit.Key).SetValue(currContact, s, null);
            }
            if (cbGroup.SelectedIndex > -1)
                currContact.GroupID = ((Group)frmMain.slGroups.Objects(cbGroup.SelectedIndex)).ID;
            currContact.BirthDateKnown = cbBirthDateKnown.Checked;
            // An unknown birthday is stored as DateTime.MinValue, the same value that Initialize
            // reads as no birthday.
            currContact.BirthDate = cbBirthDateKnown.Checked ? dtBirthDate.Value.Date : DateTime.MinValue;
            currContact.BirthDateRemindDays = (int)edtRemindDays.Value;
            currContact.BirthDateReminderStop = cbReminderStop.Checked;
            currContact.Notes = edtNotes.Text;
            string sender = cbEnvelopeSender.Checked ? (rbSenderBusiness.Checked ? "Business" : "Personal") : "";
            // The flag must be computed before EnvelopeSender is overwritten, since it compares
            // the new value with the old one.
            currContact.EnvelopeSenderModified = sender != currContact.EnvelopeSender;
            currContact.EnvelopeSender = sender;
            currContact.Save();
            ContactSaved = true;
            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }
    }
}
