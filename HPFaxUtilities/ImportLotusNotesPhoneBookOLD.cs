using System;
using System.Collections.Specialized;
using System.IO;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// Imports the older Lotus Notes contacts export, in structured text: one "FieldName: value"
    /// line per field, the contacts separated by a form feed or an empty line.
    /// </summary>
    public class ImportLotusNotesPhoneBookOLD : ImportLotusNotesPhoneBookCSV
    {
        /// <summary>
        /// Fields build up across lines until a contact ends, then start again empty.
        /// </summary>
        private NameValueCollection _fields = new NameValueCollection();

        /// <summary>
        /// Hands on each line, then ends the last contact.
        /// </summary>
        protected override void ReadRecords(StreamReader sr)
        {
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                SetPhoneBookEntries(line);
            }
            // A final form feed ends the last contact when the file does not end with a separator.
            SetPhoneBookEntries("\f");
        }

        /// <summary>
        /// Takes one line: a field of the current contact, or the end of the contact.
        /// </summary>
        protected override void SetPhoneBookEntries(string line)
        {
            int colon = line.IndexOf(':');
            // A line containing a form feed ends the contact, and anything else on that line is
            // dropped.
            if (line.Trim().Length == 0 || line.IndexOf('\f') >= 0)
            {
                // Repeated separators do not add empty contacts.
                if (_fields.Count > 0)
                {
                    AddLotusNotesEntry(_fields);
                    _fields = new NameValueCollection();
                }
            }
            else if (colon > 0)
            {
                // Only the first colon splits the line, so a value may hold colons. Lines with no
                // colon, or with nothing before it, are ignored, and a repeated field name keeps
                // its last value.
                _fields[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
        }
    }
}
