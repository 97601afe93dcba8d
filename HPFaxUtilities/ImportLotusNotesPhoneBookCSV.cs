using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using Com.HP.App.AppConstants;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// Imports a Lotus Notes contacts export in comma separated values: a first record of field
    /// names (FullName or FirstName/MiddleInitial/LastName, OfficeFAXPhoneNumber, HomeFAXPhoneNumber),
    /// then one record per contact.
    /// </summary>
    public class ImportLotusNotesPhoneBookCSV : ImportPhoneBookBase
    {
        private string[] _fieldNames;

        /// <summary>
        /// Any failure, including a file that gives no entries, is stored through SetLastException
        /// and reported by returning false rather than thrown to the caller.
        /// </summary>
        public override bool ParsePhoneBook(string pbFileName)
        {
            StreamReader sr = null;
            bool retVal = true;
            try
            {
                sr = new StreamReader(pbFileName);
                ReadRecords(sr);
                // If no entry was set after every record is read, the parse fails in the same way
                // as a read error.
                if (!EntrySet)
                {
                    throw new ImportPhoneBookFormatException("NoEntrySet");
                }
            }
            catch (Exception e)
            {
                SetLastException(e);
                retVal = false;
            }
            finally
            {
                // sr is still null when the StreamReader constructor itself threw.
                if (sr != null)
                {
                    sr.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reads the field names, then hands on each record.
        /// </summary>
        protected virtual void ReadRecords(StreamReader sr)
        {
            // The first record always holds the field names. Reading stops at the first record
            // returned as an empty string.
            _fieldNames = SplitRecord(ReadNextRecord(sr));
            string record = ReadNextRecord(sr);
            while (!record.Equals(string.Empty))
            {
                SetPhoneBookEntries(record);
                record = ReadNextRecord(sr);
            }
        }

        protected override void SetPhoneBookEntries(string record)
        {
            string[] values = SplitRecord(record);
            NameValueCollection fields = new NameValueCollection();
            // Values beyond the last field name are dropped. Fields with no value stay absent, so
            // their lookups give null.
            for (int i = 0; i < values.Length && i < _fieldNames.Length; i++)
            {
                // NameValueCollection keys ignore case, and a repeated field name keeps its last
                // value.
                fields[_fieldNames[i]] = values[i];
            }
            AddLotusNotesEntry(fields);
        }

        /// <summary>
        /// Adds the contact of a record's fields: its full name (else its first, middle and last
        /// names), and its office fax number (else its home fax number).
        /// </summary>
        protected void AddLotusNotesEntry(NameValueCollection fields)
        {
            string name = fields[IFaxConstants.FullName];
            // A full name made only of white space counts as missing.
            if (name == null || name.Trim().Length == 0)
            {
                StringBuilder parts = new StringBuilder();
                foreach (string part in new string[] { fields[IFaxConstants.FirstName], fields[IFaxConstants.MiddleInitial], fields[IFaxConstants.LastName] })
                {
                    if (part != null && part.Trim().Length > 0)
                    {
                        // Non-empty parts are trimmed and joined by single spaces, e.g. "Ann", "",
                        // " Lee" gives "Ann Lee".
                        parts.Append(parts.Length > 0 ? " " : "").Append(part.Trim());
                    }
                }
                name = parts.ToString();
            }

            string fax = fields[IFaxConstants.OfficeFaxNumber];
            if (fax == null || fax.Trim().Length == 0)
            {
                // The home number may also be null or empty when neither fax field holds a value.
                fax = fields[IFaxConstants.HomeFaxNumber];
            }
            AddPhoneBookEntry(name.Trim(), fax);
        }

        /// <summary>
        /// The values of a record, quotes removed (a quoted value keeps its commas).
        /// </summary>
        protected static string[] SplitRecord(string record)
        {
            ArrayList values = new ArrayList();
            StringBuilder value = new StringBuilder();
            bool quoted = false;
            // Trailing line breaks are removed so that they do not end up in the last value.
            foreach (char c in record.TrimEnd('\r', '\n'))
            {
                if (c == '"')
                {
                    // Quote characters are never kept, and a doubled quote adds nothing, e.g.
                    // "a""b" gives ab.
                    quoted = !quoted;
                }
                else if (c == IFaxConstants.FaxImportFileDelimiter && !quoted)
                {
                    values.Add(value.ToString());
                    value.Length = 0;
                }
                else
                {
                    value.Append(c);
                }
            }
            // The last value is always added, so n unquoted delimiters give n + 1 values and an
            // empty record gives one empty value.
            values.Add(value.ToString());
            return (string[])values.ToArray(typeof(string));
        }
    }
}
