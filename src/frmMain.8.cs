/*
 * Holds state shared by every frmMain instance and the rest of the program: lookup lists, a
 * field-name dictionary, column strings and string lists, all created empty when the class is
 * first used.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Microsoft.VisualBasic;
using System.Collections.Generic;
using System.IO.Compression;
using Thought.vCards;
using Microsoft.Win32;
using OL = Microsoft.Office.Interop.Outlook;
using System.Net.NetworkInformation;
using VCLClasses;
using System.Data.Sql;
using System.Data.SqlClient;
using Microsoft.Office.Interop;
using Res = EZContactBook.Properties.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using FirebirdSql.Data.FirebirdClient;
using static VCLClasses.Global;

namespace EZContactBook
{
    public partial class frmMain : Form
    {
        public static string MsgLF = System.Environment.NewLine;
        /// <summary>
        /// Keys stay ordered by the default string comparer; calling Add with a key already present
        /// throws ArgumentException, so code that fills this list has to check first or use the
        /// indexer.
        /// </summary>
        public static SortedList<string, int> groups = new SortedList<string, int>();
        public static SortedList<string, int> groupsUpper = new SortedList<string, int>();
        public static TStringList slGroups = new TStringList();
        public static UUtils u = new UUtils();
        /// <summary>
        /// Adding a duplicate key throws here as well.
        /// </summary>
        public static Dictionary<string, string> FieldMap = new Dictionary<string, string>();
        /// <summary>
        /// These start as empty strings rather than null, so appending or splitting them works
        /// before anything assigns them.
        /// </summary>
        public static string AvailableColumns = "";
        public static string DefaultVisibleFields = "";
        public static TStringList slNotLinkedTargetFields = new TStringList();
        public static TStringList slImportMap = new TStringList();
        public static TStringList slNotLinkedSourceFields = new TStringList();
        public static TStringList slPhones = new TStringList();
    }
}
