// Replacement for the outside VCLClasses library (a Delphi-style string list), written from
// its callers in this project: only the members they use.
using System;
using System.Collections.Generic;
using System.IO;

namespace VCLClasses
{
    /// <summary>A list of strings, each with an optional object; "name=value" lines can be
    /// looked up by name.</summary>
    public class TStringList
    {
        private readonly List<string> strings = new List<string>();
        private readonly List<object> objects = new List<object>();

        public bool CaseSensitive { get; set; }

        public int Count { get { return strings.Count; } }

        public string this[int index]
        {
            get { return strings[index]; }
            set { strings[index] = value; }
        }

        public int Add(string s) { return AddObject(s, null); }

        public int AddObject(string s, object o)
        {
            strings.Add(s);
            objects.Add(o);
            return strings.Count - 1;
        }

        public object Objects(int index) { return objects[index]; }

        public void Delete(int index)
        {
            strings.RemoveAt(index);
            objects.RemoveAt(index);
        }

        public void Clear()
        {
            strings.Clear();
            objects.Clear();
        }

        private StringComparison Comparison
        {
            get { return CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase; }
        }

        public int IndexOf(string s)
        {
            return strings.FindIndex(x => string.Equals(x, s, Comparison));
        }

        public int IndexOfName(string name)
        {
            return strings.FindIndex(x => x.IndexOf('=') >= 0 && string.Equals(x.Substring(0, x.IndexOf('=')), name, Comparison));
        }

        /// <summary>The value part of line index; "" for an index out of range, such as -1.</summary>
        public string ValueFromIndex(int index)
        {
            if (index < 0 || index >= strings.Count) return "";
            string s = strings[index];
            int p = s.IndexOf('=');
            return p < 0 ? "" : s.Substring(p + 1);
        }

        public string Values(string name) { return ValueFromIndex(IndexOfName(name)); }

        public string Text
        {
            get { return string.Join(Environment.NewLine, strings) + (strings.Count > 0 ? Environment.NewLine : ""); }
            set
            {
                Clear();
                foreach (string s in value.Replace("\r\n", "\n").Split('\n'))
                    Add(s);
                if (strings.Count > 0 && strings[strings.Count - 1] == "") Delete(strings.Count - 1);
            }
        }

        public void SaveToFile(string fileName) { File.WriteAllText(fileName, Text); }
    }

    public static class Global
    {
        public static bool NotEmpty(this string s) { return !string.IsNullOrEmpty(s); }
    }
}
