/*
 * Holds one imported phone book entry as values set only by a constructor: speed dial number,
 * name, fax number and a group flag. The two-argument constructor chains to the full one with a
 * null speed dial number and IsGroup false. No property has a setter, so an entry never changes
 * after it is built.
 */
using System;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// One entry of an imported phone book.
    /// </summary>
    public class ImportPhoneBookEntry
    {
        /// <summary>
        /// Null for entries built from a name and fax number alone.
        /// </summary>
        private string _speedDialNumber;
        private string _name;
        private string _faxNumber;
        private bool _isGroup;

        public ImportPhoneBookEntry(string speedDialNumber, string name, string faxNumber, bool isGroup)
        {
            _speedDialNumber = speedDialNumber;
            _name = name;
            _faxNumber = faxNumber;
            _isGroup = isGroup;
        }

        public ImportPhoneBookEntry(string name, string faxNumber) : this(null, name, faxNumber, false)
        {
        }

        public string SpeedDialNumber
        {
            get { return _speedDialNumber; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string FaxNumber
        {
            get { return _faxNumber; }
        }

        public bool IsGroup
        {
            get { return _isGroup; }
        }
    }
}
