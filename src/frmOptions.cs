/*
 * Two settings dialogs built on DialogForm: each constructor copies current values from
 * Settings.Default (and, for autostart, from the system) into controls, and Accept writes them
 * back. frmOptions handles phone formatting, the reminder interval and starting with the system,
 * which it checks and changes through UUtils rather than through a setting. frmColumnSetup builds
 * its list from the stored grid_columns entries and frmMain's grid. The user can reorder and check
 * entries. Accept turns the checked captions into field names through frmMain.FieldMap and passes
 * them to frmMain.SetVisibleColumnSettings.
 */
using System;
using System.Windows.Forms;
using EZContactBook.Properties;

namespace EZContactBook
{
    /// <summary>The other options, kept in Properties.Settings: OK keeps the values, Cancel none.</summary>
    public class frmOptions : DialogForm
    {
        /// <summary>
        /// The same string is passed to IsAutoStartEnabled, SetAutoStart and UnSetAutoStart, so
        /// changing it would stop the dialog from finding an entry made under the old name.
        /// </summary>
        private const string AutoStartKey = "E-Z Contact Book";
        private readonly CheckBox cbAutoFormat, cbPhoneUrl, cbAutoStart;
        private readonly TextBox edtLocalFormat, edtLongFormat, edtCountryCode;
        private readonly NumericUpDown edtReminder;

        public frmOptions()
        {
            Settings s = Settings.Default;
            Text = "Options";
            cbAutoFormat = Add(new CheckBox { Text = "Format phone numbers automatically", Checked = s.phone_auto_formatting });
            AddLabel("Local phone format (0 = digit):");
            edtLocalFormat = Add(new TextBox { Width = 200, Text = s.phone_format_local });
            AddLabel("Long distance phone format:");
            edtLongFormat = Add(new TextBox { Width = 200, Text = s.phone_format_long_distance });
            AddLabel("Local country code:");
            edtCountryCode = Add(new TextBox { Width = 60, Text = s.local_country_code });
            cbPhoneUrl = Add(new CheckBox { Text = "Show phone numbers as call links", Checked = s.show_phone_url });
            AddLabel("Birthday reminder interval (minutes):");
            // The initializer sets Minimum and Maximum before Value because NumericUpDown rejects
            // a Value outside its range; Math.Max lifts a stored 0 or negative interval to 1.
            edtReminder = Add(new NumericUpDown { Minimum = 1, Maximum = 1440, Value = Math.Max(1, s.reminder_interval) });
            // The box shows whether autostart is actually enabled for this executable path, not a
            // stored setting.
            cbAutoStart = Add(new CheckBox { Text = "Start the program with the system", Checked = UUtils.IsAutoStartEnabled(AutoStartKey, Application.ExecutablePath) });
        }

        protected override void Accept()
        {
            Settings s = Settings.Default;
            s.phone_auto_formatting = cbAutoFormat.Checked;
            s.phone_format_local = edtLocalFormat.Text;
            s.phone_format_long_distance = edtLongFormat.Text;
            s.local_country_code = edtCountryCode.Text;
            s.show_phone_url = cbPhoneUrl.Checked;
            // With the default of no decimal places, the control holds whole minutes, so the cast
            // loses nothing.
            s.reminder_interval = (int)edtReminder.Value;
            s.Save();
            // Checking always calls SetAutoStart. Unchecking removes the entry only when one is
            // reported for this executable path, so nothing is removed when none exists.
            if (cbAutoStart.Checked)
                UUtils.SetAutoStart(AutoStartKey, Application.ExecutablePath);
            else if (UUtils.IsAutoStartEnabled(AutoStartKey, Application.ExecutablePath))
                UUtils.UnSetAutoStart(AutoStartKey);
        }
    }

    /// <summary>Which grid columns show, in which order, and the name format.</summary>
    public class frmColumnSetup : DialogForm
    {
        private readonly CheckedListBox lbColumns;
        private readonly RadioButton rbFirstLast, rbLastFirst;

        public frmColumnSetup()
        {
            Text = "Columns";
            AddLabel("Columns shown, in this order:");
            lbColumns = Add(new CheckedListBox { Width = 260, Height = 260, CheckOnClick = true });
            FlowLayoutPanel moves = Add(new FlowLayoutPanel());
            Button btnUp = new Button { Text = "Up" }, btnDown = new Button { Text = "Down" }, btnDefaults = new Button { Text = "Defaults" };
            moves.Controls.AddRange(new Control[] { btnUp, btnDown, btnDefaults });
            rbFirstLast = AddChoice("Name as \"first last\"");
            rbLastFirst = AddChoice("Name as \"last, first\"");
            // Only the exact string "first_name,last_name" selects first-last; any other stored
            // value, including an empty one, selects last-first.
            rbFirstLast.Checked = Settings.Default.name_format == "first_name,last_name";
            rbLastFirst.Checked = !rbFirstLast.Checked;
            btnUp.Click += delegate { Move(-1); };
            btnDown.Click += delegate { Move(1); };
            // SetDefaultVisibleColumnSettings runs at click time, not in Accept; LoadColumns runs
            // after it so the list is rebuilt from whatever grid_columns then holds.
            btnDefaults.Click += delegate { frmMain.SetDefaultVisibleColumnSettings(); LoadColumns(); };
            LoadColumns();
        }

        /// <summary>Lists the captions of frmMain.AvailableColumns in the order of the stored
        /// grid_columns, checked where the column is visible.</summary>
        private void LoadColumns()
        {
            lbColumns.Items.Clear();
            // Keyed by the entry's first part plus the caption, so the list comes out sorted by
            // that prefix as text: "10" sorts before "2" unless padded. An entry whose prefix and
            // caption repeat an earlier one makes Add throw.
            var columns = new System.Collections.Generic.SortedList<string, bool>();
            foreach (string entry in Settings.Default.grid_columns)
            {
                // Entry layout as used here: part 0 is the sort prefix, part 2 the visibility
                // ("True"/"False" for bool.Parse) and part 3 the index into
                // frmMain.MyGrid.Columns. For example, "03,x,True,4" lists grid column 4, checked,
                // under prefix "03".
                string[] parts = entry.Split(',');
                DataGridViewColumn column = frmMain.MyGrid.Columns[int.Parse(parts[3])];
                string caption = frmMain.GetFieldMapKey(column.DataPropertyName);
                // Columns with no caption or not named in AvailableColumns are left out of the
                // list.
                if (caption != "" && Array.IndexOf(frmMain.AvailableColumns.Split(','), caption) > -1)
                    columns.Add(parts[0] + "," + caption, bool.Parse(parts[2]));
            }
            foreach (var c in columns)
                lbColumns.Items.Add(c.Key.Substring(c.Key.IndexOf(',') + 1), c.Value);
        }

        private void Move(int step)
        {
            int i = lbColumns.SelectedIndex;
            // Does nothing with no selection or when the move would leave the list, e.g. Up on
            // index 0 gives -1.
            if (i < 0 || i + step < 0 || i + step >= lbColumns.Items.Count) return;
            object item = lbColumns.Items[i];
            // The check state is read before RemoveAt discards it and is reapplied at the new
            // index.
            bool check = lbColumns.GetItemChecked(i);
            lbColumns.Items.RemoveAt(i);
            lbColumns.Items.Insert(i + step, item);
            lbColumns.SetItemChecked(i + step, check);
            // Keeps the moved item selected so repeated clicks keep moving it.
            lbColumns.SelectedIndex = i + step;
        }

        protected override void Accept()
        {
            var visible = new System.Collections.Generic.List<string>();
            // CheckedItems follows list order, so the visible columns are handed on in the order
            // the user arranged.
            foreach (object caption in lbColumns.CheckedItems)
                visible.Add(frmMain.FieldMap[(string)caption]);
            frmMain.SetVisibleColumnSettings(visible.ToArray());
            // Stores one of the two strings that the constructor tests against.
            Settings.Default.name_format = rbFirstLast.Checked ? "first_name,last_name" : "last_name,first_name";
        }
    }
}
