using System;
using System.ComponentModel;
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

    /// <summary>The contacts grid; double-buffered so the highlighted cells do not flicker. It
    /// binds its columns again when the bound table gets its columns after the binding (the
    /// contacts table is bound empty and filled by the first query), which Mono's grid does
    /// not do by itself.</summary>
    public class MyDataGridView : DataGridView
    {
        private IBindingList boundList;

        public MyDataGridView() { DoubleBuffered = true; }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            if (boundList != null) boundList.ListChanged -= BoundListChanged;
            boundList = DataSource as IBindingList;
            if (boundList != null) boundList.ListChanged += BoundListChanged;
        }

        private void BoundListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted || e.ListChangedType == ListChangedType.PropertyDescriptorChanged)
            {
                object source = DataSource;
                DataSource = null;
                DataSource = source;
            }
        }
    }
}
