using System;
using HPTools = Com.HP.App.HPTools;
using AppTools = Com.HP.App.HPAppTools;
using Com.HP.App.AppConstants;

namespace Com.HP.App.HPFaxUtilities
{
	/// <summary>
	/// Summary description for ImportLotusNotesPhoneBook.
	/// </summary>
	public class ImportLotusNotesPhoneBook : IPhoneBookImport
	{
        private IPhoneBookImport _lotusNotesPB;

		public ImportLotusNotesPhoneBook()
		{
		}
		public bool ParsePhoneBook(string pbFileName)
		{
			// The CSV format is tried first. If it reports failure, the older-format parser reads
			// the same file. Its entries and exception then replace the CSV ones.
			_lotusNotesPB = new ImportLotusNotesPhoneBookCSV();
            
            bool isComplete = _lotusNotesPB.ParsePhoneBook(pbFileName);
            if (!isComplete)
            {
                _lotusNotesPB = new ImportLotusNotesPhoneBookOLD();
 
                return _lotusNotesPB.ParsePhoneBook(pbFileName);
            }

            return isComplete;
		}

        /// <summary>
        /// OverwriteEntries:  tell calling class whether or not this protocol
        /// permits overwriting entries or not.
        /// </summary>
		public bool OverwriteEntries
		{
			// Always false, whichever parser ended up being used.
			get{ return false;}
		}
        /// <summary>
        /// PhoneBookEntries:  the list of parsed phone book fax entries
        /// </summary>
		public ImportPhoneBookEntry[] PhoneBookEntries
		{
			// This throws NullReferenceException if it is read before ParsePhoneBook has run.
			get{ return _lotusNotesPB.PhoneBookEntries;}
		}

		public System.Exception LastException
		{
			get{ return _lotusNotesPB.LastException;}
		}
	}
}
