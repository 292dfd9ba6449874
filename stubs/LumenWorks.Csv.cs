// Replacement for the outside LumenWorks.Framework.IO.Csv reader, written from its callers in
// this project; the parsing is handed on to the CsvHelper package.
using System;
using System.Globalization;
using System.IO;

namespace LumenWorks.Framework.IO.Csv
{
    public enum MissingFieldAction { ParseError, ReplaceByEmpty, ReplaceByNull }

    public class CsvReader : IDisposable
    {
        private readonly CsvHelper.CsvParser parser;
        private readonly string[] headers;
        private string[] record = new string[0];

        public MissingFieldAction MissingFieldAction { get; set; }

        public CsvReader(TextReader reader, bool hasHeaders)
        {
            var config = new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture) { BadDataFound = null };
            parser = new CsvHelper.CsvParser(reader, config);
            if (parser.Read())
            {
                record = parser.Record;
                headers = hasHeaders ? record : new string[record.Length];
            }
            else
            {
                headers = new string[0];
            }
            if (!hasHeaders) pending = true;
        }

        private bool pending;

        public int FieldCount { get { return headers.Length; } }

        public string[] GetFieldHeaders() { return headers; }

        public bool ReadNextRecord()
        {
            if (pending) { pending = false; return true; }
            if (!parser.Read()) return false;
            record = parser.Record;
            return true;
        }

        public string this[int field]
        {
            get
            {
                if (field < record.Length) return record[field];
                // This stub throws IndexOutOfRangeException; LumenWorks throws its
                // MissingFieldCsvException.
                if (MissingFieldAction == MissingFieldAction.ParseError) throw new IndexOutOfRangeException("Missing field " + field);
                return MissingFieldAction == MissingFieldAction.ReplaceByEmpty ? "" : null;
            }
        }

        public void Dispose() { parser.Dispose(); }
    }
}
