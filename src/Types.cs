using System.Windows.Forms;

namespace EZContactBook
{
    /// <summary>A contact group: a row of the category table.</summary>
    public class Group
    {
        public int ID;
        public string Name;
        public bool IsBusiness;
    }

    public enum AddressType { Personal, Business, Unknown }

    /// <summary>What the merge editor tells the importer to do with a contact.</summary>
    public enum MergeResult { Cancel, Skip, PartialUpdate, Update, UpdateAll }

    public enum EditorMode { New, Edit }

    public enum EmailType { Unknown, Home, Work }

    public enum PhoneType { Home, Mobile, Work, WorkFax }

    public enum WebsiteType { HomePage, Work }

    public class Phone
    {
        public PhoneType Type;
        public string Number = "";
        public string Ext = "";
    }

    public class WebSite
    {
        public WebsiteType Type;
    }

    /// <summary>The group tree; double-buffered so the owner-drawn nodes do not flicker.</summary>
    public class MyTreeView : TreeView
    {
        public MyTreeView() { DoubleBuffered = true; }
    }

    /// <summary>The contacts grid; double-buffered so the highlighted cells do not flicker.</summary>
    public class MyDataGridView : DataGridView
    {
        public MyDataGridView() { DoubleBuffered = true; }
    }
}
