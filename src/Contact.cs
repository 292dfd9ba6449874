using System;
using vc = Thought.vCards;
using Microsoft.Win32;
using FirebirdSql.Data.FirebirdClient;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace EZContactBook
{
    /// <summary>
    /// Every string field starts as the empty string rather than null. The == "" tests in
    /// IsBusiness and IsPersonal depend on this, because a null field compares unequal to "" and so
    /// counts as filled there.
    /// </summary>
    public class Contact
    {
        /// <summary>
        /// A value of -1 means no group is assigned. Save writes nothing at all while this is -1 or
        /// lower, so a contact must be given a group before it can be stored.
        /// </summary>
        private int groupID = -1;
        private string groupName = string.Empty;
        private string firstName = string.Empty;
        private string lastName = string.Empty;
        private string fullName = string.Empty;
        private DateTime birthDate = DateTime.MinValue; //Not really worth using that SqlDateTime.MinValue which is ~1753
        /// <summary>
        /// Default reminder lead of 3 days for a new contact. GetFromDataRow overwrites it from
        /// b_day_remind_days, while the Outlook, vCard and CopyFromImported paths leave it alone.
        /// </summary>
        private int birthDateRemindDays = 3;
        private string homeCellNo = string.Empty;
        private string homeCity = string.Empty;
        private string homeCountry = string.Empty;
        private string homeEmail1 = string.Empty;
        private string homeEmail2 = string.Empty;
        private string homePhoneNo = string.Empty;
        private string homeStateProv = string.Empty;
        private string homeStreetAddress1 = string.Empty;
        private string homeStreetAddress2 = string.Empty;
        private string homeWebPage = string.Empty;
        private string homeZIPPostal = string.Empty;
        private string notes = string.Empty;
        private string workCellNo = string.Empty;
        private string workCity = string.Empty;
        private string workCompany = string.Empty;
        private string workCountry = string.Empty;
        private string workDepartment = string.Empty;
        private string workEmail = string.Empty;
        private string workExt = string.Empty;
        private string workFax = string.Empty;
        private string workPhoneNo = string.Empty;
        private string workStateProv = string.Empty;
        private string workStreetAddress1 = string.Empty;
        private string workStreetAddress2 = string.Empty;
        private string workTitle = string.Empty;
        private string workTollFree = string.Empty;
        private string workWebPage = string.Empty;
        private string workZIPPostal = string.Empty;
        /// <summary>
        /// Tells a real birth date apart from the BirthDate placeholder. CopyFromOutlookItem sets
        /// it, but CopyFromVCardItem does not, so a vCard import keeps whatever value this object
        /// already had.
        /// </summary>
        private bool birthDateKnown = false;
        /// <summary>
        /// Stays -1 until GetFromDataRow loads a stored id or Save reads back the id of a freshly
        /// inserted row.
        /// </summary>
        private int id = -1;
        private bool birthDateReminderStop = false;
        /// <summary>
        /// Decides whether Save runs INSERT (true) or UPDATE (false). It defaults to true, and
        /// neither GetFromDataRow nor Save changes it.
        /// </summary>
        private bool isNew = true;
        /// <summary>
        /// Stored in and loaded from the custom_1 column. Only the exact values "Business" and
        /// "Personal" override the field-based tests in IsBusiness and IsPersonal; any other text,
        /// including empty, is ignored there.
        /// </summary>
        private string envelopeSender = string.Empty;
        /// <summary>
        /// When true, Save first clears custom_1 on every row of the contacts table and only then
        /// writes this contact.
        /// </summary>
        private bool envelopeSenderModified = false;
        /// <summary>
        /// Filled from last_modified by GetFromDataRow. Save stamps the database column with the
        /// current time but does not update this field.
        /// </summary>
        private DateTime lastModified = DateTime.MinValue;

        //contact group ID
        public int GroupID
        {
            get { return groupID; }
            set { groupID = value; }
        }

        //contact is business if there is at least one field for a work address entered ...
        public bool IsBusiness
        {
            get
            {
                // A null tag is treated as empty, so the string comparisons below never see null.
                string s = (this.envelopeSender != null) ? this.envelopeSender : string.Empty;
                // A "Business" or "Personal" tag settles the answer outright. In that case
                // IsBusiness and IsPersonal always return opposite values.
                if ((s == "Business") || (s == "Personal"))
                    return (s == "Business");

                // Without a tag, any non-empty work field is enough. For example, a contact with
                // only WorkEmail set is business. Home fields play no part here, so IsBusiness and
                // IsPersonal can both be true at once.
                return ((this.workCellNo != "") ||
                        (this.workCity != "") ||
                        (this.workCompany != "") ||
                        (this.workCountry != "") ||
                        (this.workDepartment != "") ||
                        (this.workEmail != "") ||
                        (this.workExt != "") ||
                        (this.workFax != "") ||
                        (this.workPhoneNo != "") ||
                        (this.workStateProv != "") ||
                        (this.workStreetAddress1 != "") ||
                        (this.workStreetAddress2 != "") ||
                        (this.workTitle != "") ||
                        (this.workTollFree != "") ||
                        (this.workWebPage != "") ||
                        (this.workZIPPostal != ""));
            }
        }

        //contact is personal if there is at least one field for a home address entered ...
        public bool IsPersonal
        {
            get
            {
                string s = (this.envelopeSender != null) ? this.envelopeSender : string.Empty;
                // Mirror of the tag check in IsBusiness: "Personal" gives true and "Business"
                // gives false.
                if ((s == "Business") || (s == "Personal"))
                   return (s == "Personal");

                // Without a tag, any non-empty home field makes the contact personal, and work
                // fields are ignored. A contact with a home phone and a work title is therefore
                // both personal and business.
                return ((this.homeCellNo != "") ||
                        (this.homeCity != "") ||
                        (this.homeCountry != "") ||
                        (this.homeEmail1 != "") ||
                        (this.homeEmail2 != "") ||
                        (this.homePhoneNo != "") ||
                        (this.homeStateProv != "") ||
                        (this.homeStreetAddress1 != "") ||
                        (this.homeStreetAddress2 != "") ||
                        (this.homeWebPage != "") ||
                        (this.homeZIPPostal != ""));

            }
        }

        //contact address type
        public AddressType AddressType
        {
            get
            {
                // Personal only when IsPersonal is true and IsBusiness is false, and Business only
                // in the reverse case. Both true or both false gives Unknown. For example, a home
                // phone plus a work title gives Unknown, while an explicit tag always yields
                // Personal or Business.
                return ((this.IsPersonal) && (!this.IsBusiness))
                    ? AddressType.Personal
                    : ((!this.IsPersonal) && (this.IsBusiness))
                        ? AddressType.Business
                        : AddressType.Unknown;
            }
        }

        //contact group name
        public string GroupName
        {
            get { return this.groupName; }
            set { this.groupName = value; }
        }

        //contact first name
        public string FirstName
        {
            get { return this.firstName; }
            set { this.firstName = value; }
        }

        //contact last name
        public string LastName
        {
            get { return this.lastName; }
            set { this.lastName = value; }
        }

        //full contact name
        public string FullName
        {
            // Computed on each call rather than read from the fullName field. Trim removes the
            // joining space when one part is missing: "Ann" + " " + "" gives "Ann", and two empty
            // names give "".
            get { return (this.firstName + " " + this.lastName).Trim(); }
        }

        //contact home cell number
        public string HomeCellNo
        {
            get { return this.homeCellNo; }
            set { this.homeCellNo = value; }
        }

        //contact home phone number
        public string HomePhoneNo
        {
            get { return homePhoneNo; }
            set { homePhoneNo = value; }
        }

        //contact home email 1
        public string HomeEmail1
        {
            get { return this.homeEmail1; }
            set { this.homeEmail1 = value; }
        }

        //contact home web page
        public string HomeWebPage
        {
            get { return this.homeWebPage; }
            set { this.homeWebPage = value; }
        }

        //contact home street address 1
        public string HomeStreetAddress1
        {
            get { return this.homeStreetAddress1; }
            set { this.homeStreetAddress1 = value; }
        }

        //full home address
        public string HomeFullAddress
        {
            get
            {
                // Joins the two street lines with one space when both are filled, for example "12
                // Main St" and "Apt 4" give "12 Main St Apt 4". Otherwise it returns whichever
                // single line is filled. CopyToVCardItem uses this as the home street of the
                // exported address.
                return ((UUtils.NotEmpty(HomeStreetAddress1)) && (UUtils.NotEmpty(HomeStreetAddress2)))
                    ? HomeStreetAddress1 + " " + HomeStreetAddress2
                    : ((UUtils.Empty(HomeStreetAddress2))
                        ? HomeStreetAddress1
                        : ((UUtils.Empty(HomeStreetAddress1))
                            ? HomeStreetAddress2
                            : ""));
            }
        }

        //contact home street address 2
        public string HomeStreetAddress2
        {
            get { return this.homeStreetAddress2; }
            set { this.homeStreetAddress2 = value; }
        }

        //contact home city
        public string HomeCity
        {
            get { return this.homeCity; }
            set { this.homeCity = value; }
        }

        //contact home state/province
        public string HomeStateProv
        {
            get { return this.homeStateProv; }
            set { this.homeStateProv = value; }
        }

        //contact home ZIP or postal code
        public string HomeZIPPostal
        {
            get { return this.homeZIPPostal; }
            set { this.homeZIPPostal = value; }
        }

        //contact home country
        public string HomeCountry
        {
            get { return this.homeCountry; }
            set { this.homeCountry = value; }
        }

        //contact work phone number
        public string WorkPhoneNo
        {
            get { return this.workPhoneNo; }
            set { this.workPhoneNo = value; }
        }

        //contact work extention
        public string WorkExt
        {
            get { return this.workExt; }
            set { this.workExt = value; }
        }

        //contact work toll-free number
        public string WorkTollFree
        {
            get { return this.workTollFree; }
            set { this.workTollFree = value; }
        }

        //contact work cell number
        public string WorkCellNo
        {
            get { return this.workCellNo; }
            set { this.workCellNo = value; }
        }

        //contact work fax number
        public string WorkFax
        {
            get { return this.workFax; }
            set { this.workFax = value; }
        }

        //contact work email address
        public string WorkEmail
        {
            get { return this.workEmail; }
            set { this.workEmail = value; }
        }

        //contact work web page
        public string WorkWebPage
        {
            get { return this.workWebPage; }
            set { this.workWebPage = value; }
        }

        //contact work title
        public string WorkTitle
        {
            get { return this.workTitle; }
            set { this.workTitle = value; }
        }

        //contact work company
        public string WorkCompany
        {
            get { return this.workCompany; }
            set { this.workCompany = value; }
        }

        //contact work department
        public string WorkDepartment
        {
            get { return this.workDepartment; }
            set { this.workDepartment = value; }
        }

        //contact work street address 1
        public string WorkStreetAddress1
        {
            get { return this.workStreetAddress1; }
            set { this.workStreetAddress1 = value; }
        }


        //contact work street address 2
        public string WorkStreetAddress2
        {
            get { return this.workStreetAddress2; }
            set { this.workStreetAddress2 = value; }
        }

        //full work address
        public string WorkFullAddress
        {
            get
            {
                // Same selection as HomeFullAddress, applied to the two work street lines.
                // CopyToVCardItem uses it as the work street.
                return ((UUtils.NotEmpty(WorkStreetAddress1)) && (UUtils.NotEmpty(WorkStreetAddress2)))
                    ? WorkStreetAddress1 + " " + WorkStreetAddress2
                    : ((UUtils.Empty(WorkStreetAddress2))
                        ? WorkStreetAddress1
                        : ((UUtils.Empty(WorkStreetAddress1))
                            ? WorkStreetAddress2
                            : ""));
            }
        }

        //contact work city
        public string WorkCity
        {
            get { return this.workCity; }
            set { this.workCity = value; }
        }

        //contact work state/province
        public string WorkStateProv
        {
            get { return this.workStateProv; }
            set { this.workStateProv = value; }
        }

        //contact work ZIP or postal code
        public string WorkZIPPostal
        {
            get { return this.workZIPPostal; }
            set { this.workZIPPostal = value; }
        }

        //contact work country
        public string WorkCountry
        {
            get { return this.workCountry; }
            set { this.workCountry = value; }
        }

        //contact notes
        public string Notes
        {
            get { return this.notes; }
            set { this.notes = value; }
        }

        //contact birth day
        public DateTime BirthDate
        {
            get { return this.birthDate; }
            set { this.birthDate = value; }
        }

        //contact birth day known
        public bool BirthDateKnown
        {
            get { return this.birthDateKnown; }
            set { this.birthDateKnown = value; }
        }

        //contact birth day remind-days count
        public int BirthDateRemindDays
        {
            get { return this.birthDateRemindDays; }
            set { this.birthDateRemindDays = value; }
        }

        //contact home email 2
        public string HomeEmail2
        {
            get { return homeEmail2; }
            set { homeEmail2 = value; }
        }

        //contact is new (i.e. still not cocmmited to database)
        public bool IsNew
        {
            get { return this.isNew; }
            set { this.isNew = value; }
        }

        //contact ID
        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        //indicates if contact need to be remainded of it's coming birthday
        public bool BirthDateReminderStop
        {
            get { return this.birthDateReminderStop; }
            set { this.birthDateReminderStop = value; }
        }

        //contact envelope sender (Business or Personal) if known and saved ...
        public string EnvelopeSender
        {
            get { return this.envelopeSender; }
            set { this.envelopeSender = value; }
        }

        //have we explicitly modified when a contact is created by `Add Business Contact` or `Add Personal Contact` ???
        public bool EnvelopeSenderModified
        {
            get { return this.envelopeSenderModified; }
            set { this.envelopeSenderModified = value; }
        }

        public DateTime LastModified
        {
            get { return this.lastModified; }
            set { this.lastModified = value; }
        }

        //get contact by ID
        public static Contact GetByID(int ID)
        {
            // The command object is shared with other code through frmMain, so any parameters left
            // by an earlier use are cleared before this query binds its own.
            FbCommand cmd = frmMain.cmdQuery;
            cmd.Parameters.Clear();
            // The ? placeholder is positional and takes the single parameter added next.
            cmd.CommandText = "SELECT * FROM CONTACT_LIST WHERE id = ?";
            cmd.Parameters.Add("ID", FbDbType.Integer, 4, "id").Value = ID;
            FbDataAdapter da = new FbDataAdapter(cmd);

            DataSet ds = new DataSet();
            da.Fill(ds, "table");
            DataRowCollection rows = ds.Tables["table"].Rows;
            // If no row has this id, rows[0] throws IndexOutOfRangeException rather than returning
            // null. If several rows match, the first one is used.
            DataRow row = rows[0];

            Contact result = GetFromDataRow(row);

            return result;
        }

        //initialize contact from data reader data row
        public static Contact GetFromDataRow(DataRow dr)
        {
            // The new object keeps its defaults for fields not read below, including isNew = true
            // and envelopeSenderModified = false.
            Contact result = new Contact();
            // id and category_id are cast directly, so a NULL in either column raises
            // InvalidCastException. The other columns go through UUtils helpers or ToString.
            result.ID = (int) dr["id"];
            result.birthDate = UUtils.GetDateTimeValue(dr["b_day"]);
            result.birthDateKnown = UUtils.GetBoolValue(dr["b_day_known"]);
            result.birthDateRemindDays = UUtils.GetIntValue(dr["b_day_remind_days"]);
            result.birthDateReminderStop = UUtils.GetBoolValue(dr["b_day_remind_stop"]);
            result.groupID = (int) dr["category_id"];
            // Calling ToString on DBNull.Value returns "", so NULL text columns load as empty
            // strings and keep the no-null convention of the fields.
            result.groupName = dr["category"].ToString();
            result.firstName = dr["first_name"].ToString();
            result.homeCellNo = dr["h_cell_no"].ToString();
            result.homeCity = dr["h_city"].ToString();
            result.homeCountry = dr["h_country"].ToString();
            result.homeEmail1 = dr["h_email_1"].ToString();
            result.homeEmail2 = dr["h_email_2"].ToString();
            result.homePhoneNo = dr["h_phone_no"].ToString();
            result.homeStateProv = dr["h_state_prov"].ToString();
            result.homeStreetAddress1 = dr["h_street_address1"].ToString();
            result.homeStreetAddress2 = dr["h_street_address2"].ToString();
            result.homeWebPage = dr["h_web_page"].ToString();
            result.homeZIPPostal = dr["h_zip_postal"].ToString();
            result.lastName = dr["last_name"].ToString();
            result.notes = dr["notes"].ToString();
            result.workCellNo = dr["w_cell_no"].ToString();
            result.workCity = dr["w_city"].ToString();
            result.workCompany = dr["w_company"].ToString();
            result.workCountry = dr["w_country"].ToString();
            result.workDepartment = dr["w_department"].ToString();
            result.workEmail = dr["w_email"].ToString();
            result.workExt = dr["w_extension"].ToString();
            result.workFax = dr["w_fax"].ToString();
            result.workPhoneNo = dr["w_phone_no"].ToString();
            result.workStateProv = dr["w_state_prov"].ToString();
            result.workStreetAddress1 = dr["w_street_address_1"].ToString();
            result.workStreetAddress2 = dr["w_street_address_2"].ToString();
            result.workTitle = dr["w_title"].ToString();
            result.workTollFree = dr["w_toll_free"].ToString();
            result.workWebPage = dr["w_web_page"].ToString();
            result.workZIPPostal = dr["w_zip_postal"].ToString();
            // custom_1 carries the Business/Personal tag that IsBusiness and IsPersonal test
            // first.
            result.envelopeSender = dr["custom_1"].ToString();
            result.lastModified = UUtils.GetDateTimeValue(dr["last_modified"]);

            return result;
        }

        //save contact
        public void Save()
        {
            // With no group assigned, Save returns without touching the database, without an
            // error, and with ID and IsNew unchanged.
            if (this.GroupID > -1)
            {
                // Uses the same shared command as GetByID, so its parameters and text are replaced
                // here before each statement.
                FbCommand cmd = frmMain.cmdQuery;
                string sql;

                if (this.EnvelopeSenderModified)
                {
                    // Nulls custom_1 on every contact row. This contact's own value is written
                    // afterwards by the main statement, so right after Save it is the only row
                    // whose tag has been written since this reset.
                    sql = "UPDATE contacts SET custom_1 = NULL WHERE custom_1 IS NOT NULL";

                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }

                // Cleared only after the reset and before the main statement, so the placeholders
                // below bind only to the parameters added in this method.
                cmd.Parameters.Clear();

                if (this.isNew)
                {
                    // The INSERT column list is in the same order as the UPDATE SET list and as
                    // the parameter additions below. That shared order is what lets one parameter
                    // list serve both statements.
                    sql = "INSERT INTO contacts (";

                    sql += "b_day, b_day_known, b_day_remind_days, b_day_remind_stop, category_id, first_name, ";

                    sql += "h_cell_no, h_city, h_country, h_email_1, h_email_2, h_phone_no, h_state_prov, h_street_address1, h_street_address2, ";
                    sql += "h_web_page, h_zip_postal, last_name, notes, w_cell_no, w_city, w_company, w_country, w_department, w_email, w_extension, ";
                    sql += "w_fax, w_phone_no, w_state_prov, w_street_address_1, w_street_address_2, w_title, w_toll_free, w_web_page, w_zip_postal, custom_1, last_modified) ";

                    sql += "VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                }
                else
                {
                    // The last SET item has no trailing comma because the WHERE clause is appended
                    // after the parameters are added.
                    sql = "UPDATE contacts SET ";

                    sql += "b_day=?,";
                    sql += "b_day_known=?,";
                    sql += "b_day_remind_days=?,";
                    sql += "b_day_remind_stop=?,";
                    sql += "category_id=?,";
                    sql += "first_name=?,";

                    sql += "h_cell_no=?,";
                    sql += "h_city=?,";
                    sql += "h_country=?,";
                    sql += "h_email_1=?,";
                    sql += "h_email_2=?,";
                    sql += "h_phone_no=?,";
                    sql += "h_state_prov=?,";
                    sql += "h_street_address1=?,";
                    sql += "h_street_address2=?,";
                    sql += "h_web_page=?,";
                    sql += "h_zip_postal=?,";
                    sql += "last_name=?,";
                    sql += "notes=?,";
                    sql += "w_cell_no=?,";
                    sql += "w_city=?,";
                    sql += "w_company=?,";
                    sql += "w_country=?,";
                    sql += "w_department=?,";
                    sql += "w_email=?,";
                    sql += "w_extension=?,";
                    sql += "w_fax=?,";
                    sql += "w_phone_no=?,";
                    sql += "w_state_prov=?,";
                    sql += "w_street_address_1=?,";
                    sql += "w_street_address_2=?,";
                    sql += "w_title=?,";
                    sql += "w_toll_free=?,";
                    sql += "w_web_page=?,";
                    sql += "w_zip_postal=?,";
                    sql += "custom_1=?,";
                    sql += "last_modified=?";
                }

                // Parameters bind by position, not by name. The order of these Add calls must
                // match the column order in both SQL texts, so a new column needs its parameter
                // inserted at the same position in both. The declared sizes (50 for names, 3 for
                // state, 10 for ZIP, and so on) match the lengths the imports truncate to.
                cmd.Parameters.Add("b_day", FbDbType.Date, 4, "b_day").Value = this.BirthDate;
                // The bool flag is bound to a SmallInt column. The reminder-stop flag two lines
                // below is handled the same way.
                cmd.Parameters.Add("b_day_known", FbDbType.SmallInt, 1, "b_day_known").Value = this.BirthDateKnown;
                cmd.Parameters.Add("b_day_remind_days", FbDbType.Integer, 2, "b_day_remind_days").Value = this.BirthDateRemindDays;
                cmd.Parameters.Add("b_day_remind_stop", FbDbType.SmallInt, 1, "b_day_remind_stop").Value = this.BirthDateReminderStop;
                cmd.Parameters.Add("category_id", FbDbType.Integer, 4, "category_id").Value = this.GroupID;
                cmd.Parameters.Add("first_name", FbDbType.VarChar, 50, "first_name").Value = this.FirstName;

                cmd.Parameters.Add("h_cell_no", FbDbType.VarChar, 20, "h_cell_no").Value = this.HomeCellNo;
                cmd.Parameters.Add("h_city", FbDbType.VarChar, 50, "h_city").Value = this.HomeCity;
                cmd.Parameters.Add("h_country", FbDbType.VarChar, 50, "h_country").Value = this.HomeCountry;
                cmd.Parameters.Add("h_email_1", FbDbType.VarChar, 50, "h_email_1").Value = this.HomeEmail1;
                cmd.Parameters.Add("h_email_2", FbDbType.VarChar, 50, "h_email_2").Value = this.HomeEmail2;
                cmd.Parameters.Add("h_phone_no", FbDbType.VarChar, 20, "h_phone_no").Value = this.HomePhoneNo;
                cmd.Parameters.Add("h_state_prov", FbDbType.VarChar, 3, "h_state_prov").Value = this.HomeStateProv;
                cmd.Parameters.Add("h_street_address1", FbDbType.VarChar, 50, "h_street_address1").Value = this.HomeStreetAddress1;
                cmd.Parameters.Add("h_street_address2", FbDbType.VarChar, 50, "h_street_address2").Value = this.HomeStreetAddress2;
                cmd.Parameters.Add("h_web_page", FbDbType.VarChar, 100, "h_web_page").Value = this.HomeWebPage;
                cmd.Parameters.Add("h_zip_postal", FbDbType.VarChar, 10, "h_zip_postal").Value = this.HomeZIPPostal;
                cmd.Parameters.Add("last_name", FbDbType.VarChar, 50, "last_name").Value = this.LastName;
                cmd.Parameters.Add("notes", FbDbType.Text, 1000, "notes").Value = this.Notes;
                cmd.Parameters.Add("w_cell_no", FbDbType.VarChar, 20, "w_cell_no").Value = this.WorkCellNo;
                cmd.Parameters.Add("w_city", FbDbType.VarChar, 50, "w_city").Value = this.WorkCity;
                cmd.Parameters.Add("w_company", FbDbType.VarChar, 50, "w_company").Value = this.WorkCompany;
                cmd.Parameters.Add("w_country", FbDbType.VarChar, 50, "w_country").Value = this.WorkCountry;
                cmd.Parameters.Add("w_department", FbDbType.VarChar, 50, "w_department").Value = this.WorkDepartment;
                cmd.Parameters.Add("w_email", FbDbType.VarChar, 50, "w_email").Value = this.WorkEmail;
                cmd.Parameters.Add("w_extension", FbDbType.VarChar, 10, "w_extension").Value = this.WorkExt;
                cmd.Parameters.Add("w_fax", FbDbType.VarChar, 20, "w_fax").Value = this.WorkFax;
                cmd.Parameters.Add("w_phone_no", FbDbType.VarChar, 20, "w_phone_no").Value = this.WorkPhoneNo;
                cmd.Parameters.Add("w_state_prov", FbDbType.VarChar, 3, "w_state_prov").Value = this.WorkStateProv;
                cmd.Parameters.Add("w_street_address_1", FbDbType.VarChar, 50, "w_street_address_1").Value = this.WorkStreetAddress1;
                cmd.Parameters.Add("w_street_address_2", FbDbType.VarChar, 50, "w_street_address_2").Value = this.WorkStreetAddress2;
                cmd.Parameters.Add("w_title", FbDbType.VarChar, 50, "w_title").Value = this.WorkTitle;
                cmd.Parameters.Add("w_toll_free", FbDbType.VarChar, 20, "w_toll_free").Value = this.WorkTollFree;
                cmd.Parameters.Add("w_web_page", FbDbType.VarChar, 100, "w_web_page").Value = this.WorkWebPage;
                cmd.Parameters.Add("w_zip_postal", FbDbType.VarChar, 10, "w_zip_postal").Value = this.WorkZIPPostal;
                cmd.Parameters.Add("custom_1", FbDbType.VarChar, 10, "custom_1").Value = this.EnvelopeSender;
                // The stamp comes from the clock at save time, not from the LastModified property.
                cmd.Parameters.Add("last_modified", FbDbType.Date, 4, "last_modified").Value = DateTime.Now;

                if (!this.isNew)
                {
                    // Added after all the SET parameters so that the ID parameter below binds to
                    // the final placeholder.
                    sql += " WHERE id=?";

                    cmd.Parameters.Add("ID", FbDbType.Integer, 4, "id").Value = this.ID;
                }

                cmd.CommandText = sql;
                // If this throws, the id read-back below never runs and the object keeps its
                // previous ID.
                cmd.ExecuteNonQuery();

                // A new row's id is read back by first and last name. If several contacts share
                // the same names, the highest id is taken: the database gives it to the row just
                // inserted.
                if (this.isNew)
                {
                    // Drops the save parameters so that only the two name parameters bind to the
                    // lookup query.
                    cmd.Parameters.Clear();
                    sql = "SELECT * FROM contacts WHERE first_name=? AND last_name=? ORDER BY id DESC";
                    cmd.CommandText = sql;
                    cmd.Parameters.Add("first_name", FbDbType.VarChar, 50, "first_name").Value = this.FirstName;
                    cmd.Parameters.Add("last_name", FbDbType.VarChar, 50, "last_name").Value = this.LastName;
                    FbDataAdapter da = new FbDataAdapter(cmd);

                    DataSet ds = new DataSet();
                    da.Fill(ds, "temp");
                    DataRowCollection rows = ds.Tables["temp"].Rows;
                    DataRow row = rows[0];
                    // Only ID is updated. IsNew is left as it was, so it still decides which
                    // statement the next Save on this object will run.
                    this.ID = (int)row["id"];

                }
            }
        }

        //copy data from contact
        public void CopyFrom(Contact cont)
        {
            // Copies the ID and every field that Save writes, except LastModified, which Save sets
            // itself. GroupName, IsNew, EnvelopeSenderModified and LastModified are not copied, so
            // a copy carries the group id but keeps its own group name.
            this.ID = cont.ID;
            this.BirthDate = cont.BirthDate;
            this.BirthDateKnown = cont.BirthDateKnown;
            this.BirthDateRemindDays = cont.BirthDateRemindDays;
            this.BirthDateReminderStop = cont.BirthDateReminderStop;
            this.GroupID = cont.GroupID;
            this.FirstName = cont.FirstName;
            this.HomeCellNo = cont.HomeCellNo;
            this.HomeCity = cont.HomeCity;
            this.HomeCountry = cont.HomeCountry;
            this.HomeEmail1 = cont.HomeEmail1;
            this.HomeEmail2 = cont.HomeEmail2;
            this.HomePhoneNo = cont.HomePhoneNo;
            this.HomeStateProv = cont.HomeStateProv;
            this.HomeStreetAddress1 = cont.HomeStreetAddress1;
            this.HomeStreetAddress2 = cont.HomeStreetAddress2;
            this.HomeWebPage = cont.HomeWebPage;
            this.HomeZIPPostal = cont.HomeZIPPostal;
            this.LastName = cont.LastName;
            this.Notes = cont.Notes;
            this.WorkCellNo = cont.WorkCellNo;
            this.WorkCity = cont.WorkCity;
            this.WorkCompany = cont.WorkCompany;
            this.WorkCountry = cont.WorkCountry;
            this.WorkDepartment = cont.WorkDepartment;
            this.WorkEmail = cont.WorkEmail;
            this.WorkExt = cont.WorkExt;
            this.WorkFax = cont.WorkFax;
            this.WorkPhoneNo = cont.WorkPhoneNo;
            this.WorkStateProv = cont.WorkStateProv;
            this.WorkStreetAddress1 = cont.WorkStreetAddress1;
            this.WorkStreetAddress2 = cont.WorkStreetAddress2;
            this.WorkTitle = cont.WorkTitle;
            this.WorkTollFree = cont.WorkTollFree;
            this.WorkWebPage = cont.WorkWebPage;
            this.WorkZIPPostal = cont.WorkZIPPostal;
            this.EnvelopeSender = cont.EnvelopeSender;
        }

        //do Contact instances have same data ?
        public bool SameAs(Contact cont)
        {
            // Compares the same fields that CopyFrom copies, minus ID, so a CopyFrom followed by
            // SameAs returns true. A null argument gives false.
            bool result = ((cont != null) &&
                           (this.BirthDate == cont.BirthDate) &&
                           (this.BirthDateKnown == cont.BirthDateKnown) &&
                           (this.BirthDateRemindDays == cont.BirthDateRemindDays) &&
                           (this.BirthDateReminderStop == cont.BirthDateReminderStop) &&
                           (this.GroupID == cont.GroupID) &&
                           (this.FirstName == cont.FirstName) &&
                           (this.HomeCellNo == cont.HomeCellNo) &&
                           (this.HomeCity == cont.HomeCity) &&
                           (this.HomeCountry == cont.HomeCountry) &&
                           (this.HomeEmail1 == cont.HomeEmail1) &&
                           (this.HomeEmail2 == cont.HomeEmail2) &&
                           (this.HomePhoneNo == cont.HomePhoneNo) &&
                           (this.HomeStateProv == cont.HomeStateProv) &&
                           (this.HomeStreetAddress1 == cont.HomeStreetAddress1) &&
                           (this.HomeStreetAddress2 == cont.HomeStreetAddress2) &&
                           (this.HomeWebPage == cont.HomeWebPage) &&
                           (this.HomeZIPPostal == cont.HomeZIPPostal) &&
                           (this.LastName == cont.LastName) &&
                           (this.Notes == cont.Notes) &&
                           (this.WorkCellNo == cont.WorkCellNo) &&
                           (this.WorkCity == cont.WorkCity) &&
                           (this.WorkCompany == cont.WorkCompany) &&
                           (this.WorkCountry == cont.WorkCountry) &&
                           (this.WorkDepartment == cont.WorkDepartment) &&
                           (this.WorkEmail == cont.WorkEmail) &&
                           (this.WorkExt == cont.WorkExt) &&
                           (this.WorkFax == cont.WorkFax) &&
                           (this.WorkPhoneNo == cont.WorkPhoneNo) &&
                           (this.WorkStateProv == cont.WorkStateProv) &&
                           (this.WorkStreetAddress1 == cont.WorkStreetAddress1) &&
                           (this.WorkStreetAddress2 == cont.WorkStreetAddress2) &&
                           (this.WorkTitle == cont.WorkTitle) &&
                           (this.WorkTollFree == cont.WorkTollFree) &&
                           (this.WorkWebPage == cont.WorkWebPage) &&
                           (this.WorkZIPPostal == cont.WorkZIPPostal) &&
                           (this.EnvelopeSender == cont.EnvelopeSender));
            return (result);
        }

        //do Contact instances have same birth date ?
        public bool SameBirthDate(Contact contImported)
        {
            // There is no null check here, so a null argument throws NullReferenceException.
            // SameAsImported checks for null before calling it.
            bool result = (contImported.BirthDate == this.BirthDate);
            return (result);
        }

        //do imported Contact instances have same data ?
        public bool SameAsImported(Contact contImported)
        {
            // Compares only what the imports fill in. GroupID, EnvelopeSender, BirthDateKnown and
            // the reminder settings are skipped, so a stored contact still matches its source
            // after those were edited locally. The birth date is checked first and a mismatch ends
            // the comparison early.
            bool result = (contImported != null);
            if (result)
            {
                result = this.SameBirthDate(contImported);                
                if (result)
                {
                    // Notes is compared with Equals called on this.Notes, which needs this
                    // contact's Notes to be non-null. The other fields use ==, which accepts null
                    // on either side.
                    result = ((this.FirstName == contImported.FirstName) &&
                              (this.HomeCellNo == contImported.HomeCellNo) &&
                              (this.HomeCity == contImported.HomeCity) &&
                              (this.HomeCountry == contImported.HomeCountry) &&
                              (this.HomeEmail1 == contImported.HomeEmail1) &&
                              (this.HomeEmail2 == contImported.HomeEmail2) &&
                              (this.HomePhoneNo == contImported.HomePhoneNo) &&
                              (this.HomeStateProv == contImported.HomeStateProv) &&
                              (this.HomeStreetAddress1 == contImported.HomeStreetAddress1) &&
                              (this.HomeStreetAddress2 == contImported.HomeStreetAddress2) &&
                              (this.HomeWebPage == contImported.HomeWebPage) &&
                              (this.HomeZIPPostal == contImported.HomeZIPPostal) &&
                              (this.LastName == contImported.LastName) &&
                              (this.Notes.Equals(contImported.Notes, StringComparison.Ordinal)) &&
                              (this.WorkCellNo == contImported.WorkCellNo) &&
                              (this.WorkCity == contImported.WorkCity) &&
                              (this.WorkCompany == contImported.WorkCompany) &&
                              (this.WorkCountry == contImported.WorkCountry) &&
                              (this.WorkDepartment == contImported.WorkDepartment) &&
                              (this.WorkEmail == contImported.WorkEmail) &&
                              (this.WorkExt == contImported.WorkExt) &&
                              (this.WorkFax == contImported.WorkFax) &&
                              (this.WorkPhoneNo == contImported.WorkPhoneNo) &&
                              (this.WorkStateProv == contImported.WorkStateProv) &&
                              (this.WorkStreetAddress1 == contImported.WorkStreetAddress1) &&
                              (this.WorkStreetAddress2 == contImported.WorkStreetAddress2) &&
                              (this.WorkTitle == contImported.WorkTitle) &&
                              (this.WorkTollFree == contImported.WorkTollFree) &&
                              (this.WorkWebPage == contImported.WorkWebPage) &&
                              (this.WorkZIPPostal == contImported.WorkZIPPostal));
                }
            }
            return (result);
        }

        //copy data from imported contact
        public void CopyFromImported(Contact contImported)
        {
            // Overwrites the data fields plus GroupID and EnvelopeSender, but keeps ID,
            // BirthDateKnown and the reminder settings. An existing record can therefore be
            // refreshed from an import and then saved as an UPDATE of the same row.
            this.BirthDate = contImported.BirthDate;
            this.GroupID = contImported.GroupID;
            this.FirstName = contImported.FirstName;
            this.HomeCellNo = contImported.HomeCellNo;
            this.HomeCity = contImported.HomeCity;
            this.HomeCountry = contImported.HomeCountry;
            this.HomeEmail1 = contImported.HomeEmail1;
            this.HomeEmail2 = contImported.HomeEmail2;
            this.HomePhoneNo = contImported.HomePhoneNo;
            this.HomeStateProv = contImported.HomeStateProv;
            this.HomeStreetAddress1 = contImported.HomeStreetAddress1;
            this.HomeStreetAddress2 = contImported.HomeStreetAddress2;
            this.HomeWebPage = contImported.HomeWebPage;
            this.HomeZIPPostal = contImported.HomeZIPPostal;
            this.LastName = contImported.LastName;
            this.Notes = contImported.Notes;
            this.WorkCellNo = contImported.WorkCellNo;
            this.WorkCity = contImported.WorkCity;
            this.WorkCompany = contImported.WorkCompany;
            this.WorkCountry = contImported.WorkCountry;
            this.WorkDepartment = contImported.WorkDepartment;
            this.WorkEmail = contImported.WorkEmail;
            this.WorkExt = contImported.WorkExt;
            this.WorkFax = contImported.WorkFax;
            this.WorkPhoneNo = contImported.WorkPhoneNo;
            this.WorkStateProv = contImported.WorkStateProv;
            this.WorkStreetAddress1 = contImported.WorkStreetAddress1;
            this.WorkStreetAddress2 = contImported.WorkStreetAddress2;
            this.WorkTitle = contImported.WorkTitle;
            this.WorkTollFree = contImported.WorkTollFree;
            this.WorkWebPage = contImported.WorkWebPage;
            this.WorkZIPPostal = contImported.WorkZIPPostal;
            this.EnvelopeSender = contImported.EnvelopeSender;
        }

        //copy data from Outlook contact item
        public void CopyFromOutlookItem(Outlook._ContactItem ContactItem)
        {
            string s = "";
            // Separators between a phone number and its extension, in either letter case.
            char[] delim = { 'x', 'X' };
            string[] arr;
            DateTime dt1 = new DateTime(4501, 1, 1); //Outlook returns `4501/1/1 12:00:00 AM` for an unknown birthday

            // An exact DateTime comparison against the sentinel decides whether the birthday is
            // known.
            this.BirthDateKnown = (ContactItem.Birthday != dt1);
            // The else below the inner assignment belongs to the inner if, and the last else
            // belongs to the outer if. A known birthday in 1899 keeps its month and day but its
            // year becomes 1, for example 1899-06-15 becomes 0001-06-15. An unknown birthday
            // becomes DateTime.MinValue.
            if (this.BirthDateKnown)
                if (ContactItem.Birthday.Year == 1899)
                    this.BirthDate = new DateTime(1, ContactItem.Birthday.Month, ContactItem.Birthday.Day);
                else
                    this.BirthDate = ContactItem.Birthday;
            else
                this.BirthDate = DateTime.MinValue;

            // Each value is cut to the width that Save declares for its column, so the later
            // INSERT or UPDATE receives strings of the expected size.
            this.FirstName = UUtils.TruncateStr(ContactItem.FirstName, 50);

            // Outlook's mobile number goes to the home cell field, and its car phone number goes
            // to the work cell field further down.
            this.HomeCellNo = UUtils.TruncateStr(UUtils.NumbersOnlyConditional(ContactItem.MobileTelephoneNumber), 20);
            this.HomeCity = UUtils.TruncateStr(ContactItem.HomeAddressCity, 50);
            this.HomeCountry = UUtils.TruncateStr(ContactItem.HomeAddressCountry, 50);

            // Outlook's first two e-mail slots become the home addresses, and the third slot
            // becomes WorkEmail.
            this.HomeEmail1 = UUtils.TruncateStr(ContactItem.Email1Address, 50);
            this.HomeEmail2 = UUtils.TruncateStr(ContactItem.Email2Address, 50);

            this.HomePhoneNo = UUtils.TruncateStr(UUtils.NumbersOnlyConditional(ContactItem.HomeTelephoneNumber), 20);

            this.HomeStateProv = UUtils.TruncateStr(ContactItem.HomeAddressState, 3);
            this.HomeStreetAddress1 = UUtils.GetStrValue(ContactItem.HomeAddressStreet);
            if (UUtils.NotEmpty(this.HomeStreetAddress1))
            {
                arr = System.Text.RegularExpressions.Regex.Split(this.HomeStreetAddress1, "\r\n");
                if (arr.Length > 0)
                    this.HomeStreetAddress1 = UUtils.TruncateStr(arr[0], 50);
                if (arr.Length > 1)
                    this.HomeStreetAddress2 = UUtils.TruncateStr(arr[1], 50);
            }

            this.HomeWebPage = UUtils.TruncateStr(ContactItem.PersonalHomePage, 100);
            this.HomeZIPPostal = UUtils.TruncateStr(ContactItem.HomeAddressPostalCode, 10);

            this.LastName = UUtils.TruncateStr(ContactItem.LastName, 50);
            // Notes are not truncated, although Save declares 1000 for that column.
            this.Notes = UUtils.GetStrValue(ContactItem.Body);
            // Windows line breaks become bare line feeds, so "a\r\nb" becomes "a\nb".
            // SameAsImported compares notes after this conversion.
            this.Notes = this.Notes.Replace("\r", ""); //crop this char sequence

            this.WorkCity = UUtils.TruncateStr(ContactItem.BusinessAddressCity, 50);
            this.WorkCompany = UUtils.TruncateStr(ContactItem.CompanyName, 50);
            this.WorkCountry = UUtils.TruncateStr(ContactItem.BusinessAddressCountry, 50);
            this.WorkDepartment = UUtils.TruncateStr(ContactItem.Department, 50);
            this.WorkEmail = UUtils.TruncateStr(ContactItem.Email3Address, 50);

            this.WorkFax = UUtils.TruncateStr(UUtils.NumbersOnlyConditional(ContactItem.BusinessFaxNumber), 20);

            this.WorkCellNo = UUtils.TruncateStr(UUtils.NumbersOnlyConditional(ContactItem.CarTelephoneNumber), 20);

            // The business number may carry an extension after an x or X.
            s = UUtils.GetStrValue(ContactItem.BusinessTelephoneNumber);

            if (UUtils.NotEmpty(s))
            {
                // "555-1234 x12" splits into "555-1234 " and " 12". The first part is trimmed and
                // becomes WorkPhoneNo, and the second is filtered by NumbersOnly and cut to 10 for
                // WorkExt. Parts after a second x are ignored, and a number with no x leaves
                // WorkExt unchanged.
                arr = s.Split(delim, StringSplitOptions.None);
                if (arr.Length > 0)
                    this.WorkPhoneNo = UUtils.TruncateStr(UUtils.NumbersOnlyConditional(arr[0].Trim()), 20);
                if (arr.Length > 1)
                    this.WorkExt = UUtils.TruncateStr(UUtils.NumbersOnly(arr[1]), 10);
            }

            this.WorkStateProv = UUtils.TruncateStr(ContactItem.BusinessAddressState, 3);

            this.WorkStreetAddress1 = UUtils.GetStrValue(ContactItem.BusinessAddressStreet);
            if (UUtils.NotEmpty(this.WorkStreetAddress1))
            {
                arr = System.Text.RegularExpressions.Regex.Split(this.WorkStreetAddress1, "\r\n");
                if (arr.Length > 0)
                    this.WorkStreetAddress1 = UUtils.TruncateStr(arr[0], 50);
                if (arr.Length > 1)
                    this.WorkStreetAddress2 = UUtils.TruncateStr(arr[1], 50);
            }                

            this.WorkTitle = UUtils.TruncateStr(ContactItem.JobTitle, 50);
            // Outlook's second business number becomes the toll-free number.
            this.WorkTollFree = UUtils.TruncateStr(UUtils.NumbersOnlyConditional(ContactItem.Business2TelephoneNumber), 20);
            this.WorkWebPage = UUtils.TruncateStr(ContactItem.BusinessHomePage, 100);
            // GroupID, EnvelopeSender, ID and the reminder settings are not touched here, so the
            // values the caller already set stay in place.
            this.WorkZIPPostal = UUtils.TruncateStr(ContactItem.BusinessAddressPostalCode, 10);
        }

        //copy data from vCard item
        public void CopyFromVCardItem(vc.vCard vc)
        {
            // Scalar fields are always overwritten, even with empty values. List-based fields
            // change only when the vCard has a matching entry, so fields the vCard lacks keep
            // their earlier values.
            this.FirstName         = UUtils.TruncateStr(vc.GivenName, 50);
            this.LastName          = UUtils.TruncateStr(vc.FamilyName, 50);                            

            // BirthDateKnown is not set on this path.
            this.BirthDate         = UUtils.GetDateTimeValue(vc.BirthDate); 

            this.WorkCompany       = UUtils.TruncateStr(vc.Organization, 50);
            this.WorkDepartment    = UUtils.TruncateStr(vc.Department, 50);

            // Only the first note is taken, and it is not truncated.
            if (vc.Notes.Count > 0)
                this.Notes = UUtils.GetStrValue(vc.Notes[0]);

            this.WorkTitle = UUtils.TruncateStr(vc.Title, 50);
            
            foreach (Thought.vCards.vCardDeliveryAddress deliveryAddr in vc.DeliveryAddresses)
            {
                string deliveryAddrStreet = UUtils.TruncateStr(deliveryAddr.Street, 50);
                string deliveryAddrRegion = UUtils.TruncateStr(deliveryAddr.Region, 3);
                string deliveryAddrPostalCode = UUtils.TruncateStr(deliveryAddr.PostalCode, 10);
                string deliveryAddrCity = UUtils.TruncateStr(deliveryAddr.City, 50);
                string deliveryAddrCountry = UUtils.TruncateStr(deliveryAddr.Country, 50);
                if (deliveryAddr.IsWork)
                {
                    this.WorkStreetAddress1 = deliveryAddrStreet;
                    this.WorkStateProv = deliveryAddrRegion;
                    this.WorkZIPPostal = deliveryAddrPostalCode;
                    this.WorkCity = deliveryAddrCity;
                    this.WorkCountry = deliveryAddrCountry;
                }
                else
                {
                    this.HomeStreetAddress1 = deliveryAddrStreet;
                    this.HomeStateProv = deliveryAddrRegion;
                    this.HomeZIPPostal = deliveryAddrPostalCode;
                    this.HomeCity = deliveryAddrCity;
                    this.HomeCountry = deliveryAddrCountry;
                }
            }


            // Each phone lands in exactly one field, tested in the order home, cellular, fax,
            // work. A phone flagged both home and cellular therefore fills only HomePhoneNo.
            // Phones matching none of the four are skipped, and a later phone of the same kind
            // overwrites an earlier one.
            foreach (Thought.vCards.vCardPhone phone in vc.Phones)
            {
                // The filtered home, cell and fax numbers are prepared here once. The work branch
                // filters the raw number itself because it must first split off the extension.
                string s = UUtils.TruncateStr(UUtils.NumbersOnly(phone.FullNumber), 20);
                if (phone.IsHome)
                {
                    this.HomePhoneNo = s;
                }
                else if (phone.IsCellular)
                {
                    this.HomeCellNo = s;
                }
                else if (phone.IsFax)
                {
                    this.WorkFax = s;
                }
                else if (phone.IsWork)
                {
                    // Splits on x or X the same way as the Outlook import. This also reverses the
                    // " x" suffix that CopyToVCardItem appends to the work number, so the
                    // extension returns to WorkExt.
                    if (UUtils.NotEmpty(phone.FullNumber))
                    {
                        char[] delim = { 'x', 'X' };
                        string[] arr = phone.FullNumber.Split(delim, StringSplitOptions.None);
                        if (arr.Length > 0)
                            this.WorkPhoneNo = UUtils.TruncateStr(UUtils.NumbersOnly(arr[0]), 20);
                        if (arr.Length > 1)
                            this.WorkExt = UUtils.TruncateStr(UUtils.NumbersOnly(arr[1]), 10);
                    }
                }
            }

            // Each address fills the first empty slot among HomeEmail1, HomeEmail2 and WorkEmail.
            // On an empty contact, addresses a, b, c, d give a, b and c, and d is dropped. Slots
            // already filled before the call keep their values and are skipped.
            foreach (Thought.vCards.vCardEmailAddress email in vc.EmailAddresses)
            {
                string s = UUtils.TruncateStr(email.Address, 50);
                if (UUtils.Empty(this.HomeEmail1))
                    this.HomeEmail1 = s;
                else if (UUtils.Empty(this.HomeEmail2))
                    this.HomeEmail2 = s;
                else if (UUtils.Empty(this.WorkEmail))
                    this.WorkEmail = s;
            }

            foreach (Thought.vCards.vCardWebsite website in vc.Websites)
            {
                // Websites are truncated to the 100 characters the columns hold.
                string s = UUtils.TruncateStr(website.Url, 100);
                // A site flagged as neither personal nor work is dropped.
                if (website.IsPersonalSite)
                    this.HomeWebPage = s;
                else if (website.IsWorkSite)
                    this.WorkWebPage = s;
            }
        }

        //copy data to vCard item
        public void CopyToVCardItem(vc.vCard vc)
        {
            // Entries are added to the vCard's lists without clearing them, so only a fresh vCard
            // ends up with exactly one entry per filled field.
            vc.GivenName = this.FirstName;
            vc.FamilyName = this.LastName;

            // DateTime.MinValue marks a missing birth date. BirthDateKnown is not consulted here.
            if (this.BirthDate > DateTime.MinValue)
                vc.BirthDate = new DateTime?(this.BirthDate);

            vc.Organization = this.WorkCompany;
            vc.Department = this.WorkDepartment;
            if (UUtils.NotEmpty(this.Notes))
                vc.Notes.Add(this.Notes);
            vc.Title = this.WorkTitle;
            
            if ((UUtils.NotEmpty(this.HomeFullAddress)) || (UUtils.NotEmpty(this.HomeCity)) || (UUtils.NotEmpty(this.HomeStateProv)) || (UUtils.NotEmpty(this.HomeZIPPostal)) || (UUtils.NotEmpty(this.HomeCountry)))
            {
                Thought.vCards.vCardDeliveryAddress deliveryAddr = new Thought.vCards.vCardDeliveryAddress();

                deliveryAddr.AddressType = Thought.vCards.vCardDeliveryAddressTypes.Home;
                deliveryAddr.IsHome = true;
                deliveryAddr.Street = this.HomeFullAddress;
                deliveryAddr.City = this.HomeCity;
                deliveryAddr.Region = this.HomeStateProv;
                deliveryAddr.PostalCode = this.HomeZIPPostal;
                deliveryAddr.Country = this.HomeCountry;

                vc.DeliveryAddresses.Add(deliveryAddr);    
            }
            // The work address follows the same rule and is written after the home address.
            if ((UUtils.NotEmpty(this.WorkFullAddress)) || (UUtils.NotEmpty(this.WorkCity)) || (UUtils.NotEmpty(this.WorkStateProv)) || (UUtils.NotEmpty(this.WorkZIPPostal)) || (UUtils.NotEmpty(this.WorkCountry)))
            {
                Thought.vCards.vCardDeliveryAddress deliveryAddr = new Thought.vCards.vCardDeliveryAddress();

                deliveryAddr.AddressType = Thought.vCards.vCardDeliveryAddressTypes.Work;
                deliveryAddr.IsWork = true;
                deliveryAddr.Street = this.WorkFullAddress;
                deliveryAddr.City = this.WorkCity;
                deliveryAddr.Region = this.WorkStateProv;
                deliveryAddr.PostalCode = this.WorkZIPPostal;
                deliveryAddr.Country = this.WorkCountry;

                vc.DeliveryAddresses.Add(deliveryAddr);
            }

            // Phone numbers are written in the form produced by UUtils.FormatPhoneNo rather than
            // as stored.
            if (UUtils.NotEmpty(this.HomePhoneNo))
            {
                Thought.vCards.vCardPhone phone = new Thought.vCards.vCardPhone();
                phone.IsHome = true;
                phone.PhoneType = Thought.vCards.vCardPhoneTypes.Home | Thought.vCards.vCardPhoneTypes.Voice;
                phone.FullNumber = UUtils.FormatPhoneNo(this.HomePhoneNo);
                vc.Phones.Add(phone);
            }
            if (UUtils.NotEmpty(this.HomeCellNo))
            {
                Thought.vCards.vCardPhone phone = new Thought.vCards.vCardPhone();
                phone.IsCellular = true;
                phone.PhoneType = Thought.vCards.vCardPhoneTypes.Cellular | Thought.vCards.vCardPhoneTypes.Voice;
                phone.FullNumber = UUtils.FormatPhoneNo(this.HomeCellNo); ;
                vc.Phones.Add(phone);
            }
            if (UUtils.NotEmpty(this.WorkPhoneNo))
            {
                Thought.vCards.vCardPhone phone = new Thought.vCards.vCardPhone();
                phone.IsWork = true;
                phone.PhoneType = Thought.vCards.vCardPhoneTypes.Work | Thought.vCards.vCardPhoneTypes.Voice;
                phone.FullNumber = UUtils.FormatPhoneNo(this.WorkPhoneNo);
                // The extension is appended after formatting as " x" plus the digits. For example,
                // WorkExt "12" gives the formatted number followed by " x12", which
                // CopyFromVCardItem splits back on the x.
                if (UUtils.NotEmpty(this.WorkExt))
                    phone.FullNumber += " x" + this.WorkExt;
                vc.Phones.Add(phone);
            }
            if (UUtils.NotEmpty(this.WorkFax))
            {
                Thought.vCards.vCardPhone phone = new Thought.vCards.vCardPhone();
                phone.IsFax = true;
                phone.PhoneType = Thought.vCards.vCardPhoneTypes.Work | Thought.vCards.vCardPhoneTypes.Fax;
                phone.FullNumber = UUtils.FormatPhoneNo(this.WorkFax);
                vc.Phones.Add(phone);
            }
            // The toll-free number is written as another work voice phone with no separate marker.
            // On import it goes through the same work branch as WorkPhoneNo, and whichever of the
            // two comes later in the list ends up in WorkPhoneNo.
            if (UUtils.NotEmpty(this.WorkTollFree))
            {
                Thought.vCards.vCardPhone phone = new Thought.vCards.vCardPhone();
                phone.IsWork = true;
                phone.PhoneType = Thought.vCards.vCardPhoneTypes.Work | Thought.vCards.vCardPhoneTypes.Voice;
                phone.FullNumber = UUtils.FormatPhoneNo(this.WorkTollFree);
                vc.Phones.Add(phone);
            }
            if (UUtils.NotEmpty(this.WorkCellNo))
            {
                // The work cell is tagged cellular only when HomeCellNo is empty, and otherwise as
                // a work voice number. This keeps at most one cellular entry, which on import
                // fills HomeCellNo.
                Thought.vCards.vCardPhone phone = new Thought.vCards.vCardPhone();
                // skip if home phone no defined …
                if (UUtils.Empty(this.HomeCellNo))
                {
                    phone.IsCellular = true;
                    phone.PhoneType = Thought.vCards.vCardPhoneTypes.Cellular | Thought.vCards.vCardPhoneTypes.Voice;
                }
                else
                {
                    phone.IsWork = true;
                    phone.PhoneType = Thought.vCards.vCardPhoneTypes.Work | Thought.vCards.vCardPhoneTypes.Voice;
                }
                phone.FullNumber = UUtils.FormatPhoneNo(this.WorkCellNo);
                vc.Phones.Add(phone);
            }

            // All three addresses are written as plain Internet addresses in slot order, with no
            // home or work marker. On import into a contact whose three e-mail slots are empty,
            // they fill the slots in the same order and return to the same fields.
            if (UUtils.NotEmpty(this.HomeEmail1))
            {
                Thought.vCards.vCardEmailAddress email = new Thought.vCards.vCardEmailAddress();
                email.EmailType = Thought.vCards.vCardEmailAddressType.Internet;
                email.Address = this.HomeEmail1;
                vc.EmailAddresses.Add(email);
            }
            if (UUtils.NotEmpty(this.HomeEmail2))
            {
                Thought.vCards.vCardEmailAddress email = new Thought.vCards.vCardEmailAddress();
                email.EmailType = Thought.vCards.vCardEmailAddressType.Internet;
                email.Address = this.HomeEmail2;
                vc.EmailAddresses.Add(email);
            }
            if (UUtils.NotEmpty(this.WorkEmail))
            {
                Thought.vCards.vCardEmailAddress email = new Thought.vCards.vCardEmailAddress();
                email.EmailType = Thought.vCards.vCardEmailAddressType.Internet;
                email.Address = this.WorkEmail;
                vc.EmailAddresses.Add(email);
            }
            
            // The personal and work flags set here are the ones CopyFromVCardItem tests to route
            // each site back to HomeWebPage or WorkWebPage.
            if (UUtils.NotEmpty(this.HomeWebPage))
            {
                Thought.vCards.vCardWebsite website = new Thought.vCards.vCardWebsite();
                website.IsPersonalSite = true;
                website.Url = this.HomeWebPage;
                vc.Websites.Add(website);
            }
            
            if (UUtils.NotEmpty(this.WorkWebPage))
            {
                Thought.vCards.vCardWebsite website = new Thought.vCards.vCardWebsite();
                website.IsWorkSite = true;
                website.Url = this.WorkWebPage;
                vc.Websites.Add(website);
            }
        }
    }
}
