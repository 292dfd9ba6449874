// Replacement for the outside Thought.vCards library, written from its callers in this
// project: a vCard (2.1 or 3.0 text) read into its parts, and written back as vCard 3.0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Thought.vCards
{
    [Flags]
    public enum vCardDeliveryAddressTypes { Default = 0, Domestic = 1, International = 2, Postal = 4, Parcel = 8, Home = 16, Work = 32 }

    [Flags]
    public enum vCardPhoneTypes { Default = 0, BBS = 1, Car = 2, Cellular = 4, Fax = 8, Home = 16, ISDN = 32, MessagingService = 64, Modem = 128, Pager = 256, Preferred = 512, Video = 1024, Voice = 2048, Work = 4096 }

    public enum vCardEmailAddressType { Internet = 0 }

    [Flags]
    public enum vCardWebsiteTypes { Default = 0, Personal = 1, Work = 2 }

    public class vCardDeliveryAddress
    {
        public vCardDeliveryAddressTypes AddressType { get; set; }
        public string Street { get; set; } = "";
        public string City { get; set; } = "";
        public string Region { get; set; } = "";
        public string PostalCode { get; set; } = "";
        public string Country { get; set; } = "";
        public bool IsHome { get { return Has(vCardDeliveryAddressTypes.Home); } set { Set(vCardDeliveryAddressTypes.Home, value); } }
        public bool IsWork { get { return Has(vCardDeliveryAddressTypes.Work); } set { Set(vCardDeliveryAddressTypes.Work, value); } }
        private bool Has(vCardDeliveryAddressTypes t) { return (AddressType & t) == t; }
        private void Set(vCardDeliveryAddressTypes t, bool on) { AddressType = on ? AddressType | t : AddressType & ~t; }
    }

    public class vCardPhone
    {
        public vCardPhoneTypes PhoneType { get; set; }
        public string FullNumber { get; set; } = "";
        public bool IsHome { get { return Has(vCardPhoneTypes.Home); } set { Set(vCardPhoneTypes.Home, value); } }
        public bool IsWork { get { return Has(vCardPhoneTypes.Work); } set { Set(vCardPhoneTypes.Work, value); } }
        public bool IsCellular { get { return Has(vCardPhoneTypes.Cellular); } set { Set(vCardPhoneTypes.Cellular, value); } }
        public bool IsFax { get { return Has(vCardPhoneTypes.Fax); } set { Set(vCardPhoneTypes.Fax, value); } }
        private bool Has(vCardPhoneTypes t) { return (PhoneType & t) == t; }
        private void Set(vCardPhoneTypes t, bool on) { PhoneType = on ? PhoneType | t : PhoneType & ~t; }
    }

    public class vCardEmailAddress
    {
        public vCardEmailAddressType EmailType { get; set; }
        public string Address { get; set; } = "";
    }

    public class vCardWebsite
    {
        public vCardWebsiteTypes WebsiteType { get; set; }
        public string Url { get; set; } = "";
        public bool IsPersonalSite { get { return (WebsiteType & vCardWebsiteTypes.Personal) != 0; } set { WebsiteType = value ? WebsiteType | vCardWebsiteTypes.Personal : WebsiteType & ~vCardWebsiteTypes.Personal; } }
        public bool IsWorkSite { get { return (WebsiteType & vCardWebsiteTypes.Work) != 0; } set { WebsiteType = value ? WebsiteType | vCardWebsiteTypes.Work : WebsiteType & ~vCardWebsiteTypes.Work; } }
    }

    public class vCard
    {
        public string GivenName { get; set; } = "";
        public string FamilyName { get; set; } = "";
        public DateTime? BirthDate { get; set; }
        public string Organization { get; set; } = "";
        public string Department { get; set; } = "";
        public string Title { get; set; } = "";
        public List<string> Notes { get; } = new List<string>();
        public List<vCardDeliveryAddress> DeliveryAddresses { get; } = new List<vCardDeliveryAddress>();
        public List<vCardPhone> Phones { get; } = new List<vCardPhone>();
        public List<vCardEmailAddress> EmailAddresses { get; } = new List<vCardEmailAddress>();
        public List<vCardWebsite> Websites { get; } = new List<vCardWebsite>();

        public vCard() { }

        /// <summary>Reads the first card of the text.</summary>
        public vCard(TextReader input)
        {
            var lines = new List<string>();
            for (string l = input.ReadLine(); l != null; l = input.ReadLine())
            {
                if ((l.StartsWith(" ") || l.StartsWith("\t")) && lines.Count > 0)
                    lines[lines.Count - 1] += l.Substring(1);
                else
                    lines.Add(l);
            }
            foreach (string line in lines)
            {
                int colon = line.IndexOf(':');
                if (colon < 0) continue;
                string[] head = line.Substring(0, colon).Split(';');
                string name = head[0].Substring(head[0].IndexOf('.') + 1).ToUpperInvariant();
                string types = string.Join(",", head.Skip(1).Select(p => p.StartsWith("TYPE=", StringComparison.OrdinalIgnoreCase) ? p.Substring(5) : p)).ToUpperInvariant();
                Func<string, bool> has = t => types.Split(',').Contains(t);
                // Values are taken as written: an ENCODING=QUOTED-PRINTABLE parameter from a 2.1
                // card only lands among the types and the value is not decoded, whereas
                // Thought.vCards decodes it.
                string[] v = SplitValue(line.Substring(colon + 1));
                Func<int, string> part = i => i < v.Length ? v[i] : "";
                switch (name)
                {
                    case "END": return;
                    case "N": FamilyName = part(0); GivenName = part(1); break;
                    case "BDAY":
                        DateTime d;
                        if (DateTime.TryParseExact(part(0).Split('T')[0], new[] { "yyyy-MM-dd", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) BirthDate = d;
                        break;
                    case "ORG": Organization = part(0); Department = part(1); break;
                    case "TITLE": Title = part(0); break;
                    case "NOTE": Notes.Add(part(0)); break;
                    case "ADR":
                        DeliveryAddresses.Add(new vCardDeliveryAddress { IsHome = has("HOME"), IsWork = has("WORK"), Street = part(2), City = part(3), Region = part(4), PostalCode = part(5), Country = part(6) });
                        break;
                    case "TEL":
                        var phone = new vCardPhone { FullNumber = part(0) };
                        foreach (vCardPhoneTypes t in Enum.GetValues(typeof(vCardPhoneTypes)))
                            if (has(t.ToString().ToUpperInvariant()) || (t == vCardPhoneTypes.Cellular && has("CELL"))) phone.PhoneType |= t;
                        Phones.Add(phone);
                        break;
                    case "EMAIL": EmailAddresses.Add(new vCardEmailAddress { Address = part(0) }); break;
                    case "URL": Websites.Add(new vCardWebsite { Url = part(0), IsPersonalSite = has("HOME"), IsWorkSite = has("WORK") }); break;
                }
            }
        }

        /// <summary>Splits a value at unescaped ';' and undoes the escapes of each part.</summary>
        private static string[] SplitValue(string value)
        {
            var parts = new List<string>();
            var sb = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < value.Length)
                {
                    char n = value[++i];
                    sb.Append(n == 'n' || n == 'N' ? '\n' : n);
                }
                else if (c == ';') { parts.Add(sb.ToString()); sb.Clear(); }
                else sb.Append(c);
            }
            parts.Add(sb.ToString());
            return parts.ToArray();
        }
    }

    /// <summary>Writes a card as vCard 3.0 text.</summary>
    public class vCardStandardWriter
    {
        /// <summary>
        /// Both embed settings are stored but never read, and no PHOTO lines are written, whereas
        /// Thought.vCards uses them to decide how card images are written.
        /// </summary>
        public bool EmbedInternetImages { get; set; }
        public bool EmbedLocalImages { get; set; }

        public void Write(vCard card, TextWriter output)
        {
            output.WriteLine("BEGIN:VCARD");
            output.WriteLine("VERSION:3.0");
            output.WriteLine("N:" + Escape(card.FamilyName) + ";" + Escape(card.GivenName) + ";;;");
            output.WriteLine("FN:" + Escape((card.GivenName + " " + card.FamilyName).Trim()));
            if (card.BirthDate.HasValue)
                output.WriteLine("BDAY:" + card.BirthDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            if (card.Organization != "" || card.Department != "")
                output.WriteLine("ORG:" + Escape(card.Organization) + ";" + Escape(card.Department));
            if (card.Title != "")
                output.WriteLine("TITLE:" + Escape(card.Title));
            foreach (string note in card.Notes)
                output.WriteLine("NOTE:" + Escape(note));
            foreach (vCardDeliveryAddress a in card.DeliveryAddresses)
                output.WriteLine("ADR" + Types(a.AddressType) + ":;;" + string.Join(";", new[] { a.Street, a.City, a.Region, a.PostalCode, a.Country }.Select(Escape)));
            foreach (vCardPhone p in card.Phones)
                output.WriteLine("TEL" + Types(p.PhoneType).Replace("CELLULAR", "CELL") + ":" + Escape(p.FullNumber));
            foreach (vCardEmailAddress e in card.EmailAddresses)
                output.WriteLine("EMAIL;TYPE=INTERNET:" + Escape(e.Address));
            foreach (vCardWebsite w in card.Websites)
                output.WriteLine("URL" + (w.IsWorkSite ? ";TYPE=WORK" : w.IsPersonalSite ? ";TYPE=HOME" : "") + ":" + w.Url);
            output.WriteLine("END:VCARD");
        }

        private static string Types(Enum flags)
        {
            string[] set = Enum.GetValues(flags.GetType()).Cast<Enum>().Where(f => Convert.ToInt32(f) != 0 && flags.HasFlag(f)).Select(f => f.ToString().ToUpperInvariant()).ToArray();
            return set.Length == 0 ? "" : ";TYPE=" + string.Join(",", set);
        }

        private static string Escape(string s)
        {
            return (s ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }
    }
}
