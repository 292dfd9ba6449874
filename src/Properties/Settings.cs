// Properties.Settings: the user settings the program reads, with their defaults. They are kept
// from run to run in the user's configuration file.
using System.Configuration;

namespace EZContactBook.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single instance so that its values can be read and written from
        /// several threads.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Every value is set again before saving: Mono writes the settings not set in
        /// this run as empty.</summary>
        public override void Save()
        {
            // Reading a value through the indexer returns its stored value or its default, and
            // writing the same value back marks it as set in this run.
            foreach (SettingsProperty property in Properties)
            {
                this[property.Name] = this[property.Name];
            }
            // The saved values are written to the user's configuration file only after every
            // property has been touched.
            base.Save();
        }

        /// <summary>
        /// This property has no DefaultSettingValue, so it reads as null until a value has been
        /// stored.
        /// </summary>
        [UserScopedSetting]
        public System.Collections.Specialized.StringCollection grid_columns
        {
            get { return (System.Collections.Specialized.StringCollection)this["grid_columns"]; }
            set { this["grid_columns"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Microsoft Sans Serif")]
        public string font_name
        {
            get { return (string)this["font_name"]; }
            set { this["font_name"] = value; }
        }

        /// <summary>
        /// The default text "8.25" is converted to float when the setting is first read.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("8.25")]
        public float font_size
        {
            get { return (float)this["font_size"]; }
            set { this["font_size"] = value; }
        }

        /// <summary>
        /// The four form settings default to a 900 by 600 window at 50, 50.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("50")]
        public int form_left
        {
            get { return (int)this["form_left"]; }
            set { this["form_left"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("50")]
        public int form_top
        {
            get { return (int)this["form_top"]; }
            set { this["form_top"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("900")]
        public int form_width
        {
            get { return (int)this["form_width"]; }
            set { this["form_width"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("600")]
        public int form_height
        {
            get { return (int)this["form_height"]; }
            set { this["form_height"] = value; }
        }

        /// <summary>
        /// This flag is kept apart from the bounds above, so the normal bounds remain stored while
        /// the form is maximized.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool maximized
        {
            get { return (bool)this["maximized"]; }
            set { this["maximized"] = value; }
        }

        /// <summary>
        /// The splitter position defaults to 0.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int vertical_splitter_position
        {
            get { return (int)this["vertical_splitter_position"]; }
            set { this["vertical_splitter_position"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool show_tool_tips
        {
            get { return (bool)this["show_tool_tips"]; }
            set { this["show_tool_tips"] = value; }
        }

        /// <summary>
        /// These two flags default to on, while phone_auto_formatting below defaults to off.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool show_phone_url
        {
            get { return (bool)this["show_phone_url"]; }
            set { this["show_phone_url"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool phone_auto_formatting
        {
            get { return (bool)this["phone_auto_formatting"]; }
            set { this["phone_auto_formatting"] = value; }
        }

        /// <summary>
        /// The two format strings are stored as plain text and read back unchanged.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("000-0000")]
        public string phone_format_local
        {
            get { return (string)this["phone_format_local"]; }
            set { this["phone_format_local"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("(000) 000-0000")]
        public string phone_format_long_distance
        {
            get { return (string)this["phone_format_long_distance"]; }
            set { this["phone_format_long_distance"] = value; }
        }

        /// <summary>
        /// The country code is kept as a string and not as a number.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public string local_country_code
        {
            get { return (string)this["local_country_code"]; }
            set { this["local_country_code"] = value; }
        }

        /// <summary>
        /// The default is a comma-separated list of two field names.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("first_name,last_name")]
        public string name_format
        {
            get { return (string)this["name_format"]; }
            set { this["name_format"] = value; }
        }

        /// <summary>
        /// Each getter unboxes the stored object to the property's type, so the stored value must
        /// be of exactly that type.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public int reminder_interval
        {
            get { return (int)this["reminder_interval"]; }
            set { this["reminder_interval"] = value; }
        }
    }
}
