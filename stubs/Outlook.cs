// Stand-in for the Outlook host program's interop library (Microsoft.Office.Interop.Outlook).
// Outlook is not rebuilt here: the session has one default Contacts folder that keeps the
// contacts saved into it while the program runs. As in Outlook, an unset Birthday reads
// 4501-01-01, WebPage is the same field as BusinessHomePage, and Item(i) counts from 1.
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderContacts = 10 }
    public enum OlItemType { olContactItem = 2 }

    public interface _Application
    {
        NameSpace Session { get; }
    }

    public class Application : _Application
    {
        private static readonly NameSpace session = new NameSpace();
        public NameSpace Session { get { return session; } }
    }

    public class ApplicationClass : Application { }

    public class NameSpace
    {
        private readonly MAPIFolder contacts = new MAPIFolder();
        /// <summary>
        /// The folder argument is ignored and every request gets the one contacts folder, whereas
        /// Outlook returns the folder that was asked for.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder) { return contacts; }
    }

    public class MAPIFolder
    {
        private readonly Items items;
        public MAPIFolder() { items = new Items(); }
        public Items Items { get { return items; } }
    }

    public class Items
    {
        internal readonly List<ContactItem> Saved = new List<ContactItem>();
        public int Count { get { return Saved.Count; } }
        public object Item(int index) { return Saved[index - 1]; }
        /// <summary>
        /// The item type is ignored and a ContactItem always comes back, whereas Outlook creates an
        /// item of the requested type.
        /// </summary>
        public object Add(OlItemType type) { return new ContactItem(this); }
    }

    public interface _ContactItem
    {
        DateTime Birthday { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string MobileTelephoneNumber { get; set; }
        string HomeTelephoneNumber { get; set; }
        string HomeAddressStreet { get; set; }
        string HomeAddressCity { get; set; }
        string HomeAddressState { get; set; }
        string HomeAddressPostalCode { get; set; }
        string HomeAddressCountry { get; set; }
        string Email1Address { get; set; }
        string Email2Address { get; set; }
        string Email3Address { get; set; }
        string PersonalHomePage { get; set; }
        string Body { get; set; }
        string BusinessAddressStreet { get; set; }
        string BusinessAddressCity { get; set; }
        string BusinessAddressState { get; set; }
        string BusinessAddressPostalCode { get; set; }
        string BusinessAddressCountry { get; set; }
        string CompanyName { get; set; }
        string Department { get; set; }
        string JobTitle { get; set; }
        string BusinessFaxNumber { get; set; }
        string CarTelephoneNumber { get; set; }
        string BusinessTelephoneNumber { get; set; }
        string Business2TelephoneNumber { get; set; }
        string BusinessHomePage { get; set; }
        string WebPage { get; set; }
        void Save();
    }

    public class ContactItem : _ContactItem
    {
        private readonly Items folder;
        private string homeAddressStreet = "", businessAddressStreet = "", body = "";
        internal ContactItem(Items folder) { this.folder = folder; }

        /// <summary>Outlook keeps the lines of its multi-line fields apart with "\r\n".</summary>
        private static string Lines(string value)
        {
            return (value ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        public DateTime Birthday { get; set; } = new DateTime(4501, 1, 1);
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public string MobileTelephoneNumber { get; set; } = "";
        public string HomeTelephoneNumber { get; set; } = "";
        public string HomeAddressStreet { get { return homeAddressStreet; } set { homeAddressStreet = Lines(value); } }
        public string HomeAddressCity { get; set; } = "";
        public string HomeAddressState { get; set; } = "";
        public string HomeAddressPostalCode { get; set; } = "";
        public string HomeAddressCountry { get; set; } = "";
        public string Email1Address { get; set; } = "";
        public string Email2Address { get; set; } = "";
        public string Email3Address { get; set; } = "";
        public string PersonalHomePage { get; set; } = "";
        public string Body { get { return body; } set { body = Lines(value); } }
        public string BusinessAddressStreet { get { return businessAddressStreet; } set { businessAddressStreet = Lines(value); } }
        public string BusinessAddressCity { get; set; } = "";
        public string BusinessAddressState { get; set; } = "";
        public string BusinessAddressPostalCode { get; set; } = "";
        public string BusinessAddressCountry { get; set; } = "";
        public string CompanyName { get; set; } = "";
        public string Department { get; set; } = "";
        public string JobTitle { get; set; } = "";
        public string BusinessFaxNumber { get; set; } = "";
        public string CarTelephoneNumber { get; set; } = "";
        public string BusinessTelephoneNumber { get; set; } = "";
        public string Business2TelephoneNumber { get; set; } = "";
        public string BusinessHomePage { get; set; } = "";
        public string WebPage { get { return BusinessHomePage; } set { BusinessHomePage = value; } }

        public void Save()
        {
            if (!folder.Saved.Contains(this)) folder.Saved.Add(this);
        }
    }
}
