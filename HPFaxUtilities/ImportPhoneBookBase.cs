using System;
using System.IO;
using System.Collections;
using System.Text;
using HPAppTools = Com.HP.App.HPAppTools;
using AppConstants = Com.HP.App.AppConstants;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// This is the base class for all Phone Book Import strategy classes.
    /// </summary>
    public abstract class ImportPhoneBookBase : IPhoneBookImport
    {
        private ArrayList       _pbEntries;
        private Exception       _lastException;
        /// <summary>
        /// Becomes true once any entry is accepted, and nothing in this class resets it.
        /// </summary>
        private bool            _entrySet;
        /// <summary>
        /// False unless a subclass sets it. It is reported through OverwriteEntries.
        /// </summary>
        protected bool			_cleanEntries;

        protected int _faxNameIndex;
        protected int _faxFirstNameIndex = AppConstants.IFaxConstants.FaxFirstName;
        protected int _faxMiddleNameIndex = AppConstants.IFaxConstants.FaxMiddleName;
        protected int _faxLastNameIndex = AppConstants.IFaxConstants.FaxLastName;
        protected int _faxBusinessFaxIndex = AppConstants.IFaxConstants.FaxBusinessFax;
        protected int _faxHomeFaxIndex = AppConstants.IFaxConstants.FaxHomeFax;
        protected int _faxOtherFaxIndex = AppConstants.IFaxConstants.FaxOtherFax;

        protected char CR = '\r';
        protected char LF = '\n';

        /// <summary>
        /// Default (empty) constructor
        /// </summary>
        public ImportPhoneBookBase()
        {
            _pbEntries = new ArrayList();

            _entrySet = false;
			_cleanEntries = false;
        }
        /// <summary>
        /// This method must be overriden by subclass.
        /// This is the main parsing method.
        /// </summary>
        /// <param name="pbFileName"></param>
        /// <returns></returns>
        public abstract bool ParsePhoneBook (string pbFileName);
        /// <summary>
        /// This method must be overriden by subclass.
        /// Sets the phone book entries found in a record.
        /// </summary>
        /// <param name="record"></param>
        protected abstract void SetPhoneBookEntries (string record);
        /// <summary>
        /// These are the phone book entries...
        /// </summary>
        public ImportPhoneBookEntry[] PhoneBookEntries
        {
            get
            {
                // Returns a new typed copy on each call. When nothing was accepted, it returns an
                // empty array, not null.
                return (ImportPhoneBookEntry[])_pbEntries.ToArray(typeof(ImportPhoneBookEntry));
            }
        }
        /// <summary>
        /// Last exception in the phone book parser
        /// </summary>
        public Exception LastException
        {
            get{return _lastException;}
        }
        /// <summary>
        /// This is a convenience method when handling standard CSV files that
        /// have invisible control characters at the end of each record
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        protected string ReadNextRecord (StreamReader input)
        {
            int firstChar;
            StringBuilder buf = new StringBuilder();

            char QUOTECHAR = '"';
            bool startQuote = false;
            
            char current = '\x0';
            char previous = '\x0';

            // fixing out-of-memory readLine truncation bug  
            while ((firstChar = input.Read()) != -1)   
            {   
                // The previous character is carried over so a CR LF pair is still detected when it
                // spans two reads.
                previous = current;
                current = (char) firstChar;
                buf.Append(current);

                // The first character cannot complete a CR LF pair. It only matters when it opens
                // a quote.
                if (buf.Length == 1)
                { // check to start quoting if first char is QUOTECHAR
                    if (current == QUOTECHAR) 
                    {
                        startQuote = true;
                    }
                    continue;
                }
                else
                {
                    // Every quote toggles the quoted state. A doubled quote ("") toggles it twice
                    // and leaves it unchanged, so escaped quotes do not end the field.
                    if (current == QUOTECHAR)
                    { // read QUOTECHAR or NUL after first char
                        if (startQuote)
                        { // end quoting (current char is QUOTECHAR)
                            startQuote = false;
                        }
                        else
                        {
                            startQuote = true;
                        }
                        continue;
                    }
                    else if (!startQuote && (previous == CR && current == LF))
                    {
                        break;
                    }
                }
            }
                
            // If the stream ends without a CR LF, the partial record is returned as read. If the
            // stream was already at its end, this is an empty string.
            return buf.ToString();
        }

        public bool EntrySet
        {
            get{ return _entrySet; }    
        }

        protected void AddPhoneBookEntry(string speedDialNum, string name,
            string faxNumber, bool isGroup)
        {
            string trimmedNum;
            // Group numbers are kept as given. Other numbers are filtered and limited to
            // FaxNumMaxFieldLength.
            if (isGroup)
            {
                trimmedNum = faxNumber;
            }
            else
            {
                trimmedNum = HPAppTools.AppUtilities.GetFilteredFaxNumber(faxNumber, AppConstants.IFaxConstants.FaxNumMaxFieldLength);
            }

            // Unlike the two-argument overload, this one always adds the entry, even if the
            // filtered number is null.
            _pbEntries.Add(new ImportPhoneBookEntry(speedDialNum, name, trimmedNum, isGroup));

            _entrySet = true;
        }

        protected void AddPhoneBookEntry(string name, string faxNumber)
        {
            string trimmedNum = HPAppTools.AppUtilities.GetFilteredFaxNumber(faxNumber, AppConstants.IFaxConstants.FaxNumMaxFieldLength);

			// The entry is dropped when filtering yields null or the name is empty. A null name
			// throws NullReferenceException.
			if (trimmedNum != null && !name.Equals(string.Empty) )
			{
				_pbEntries.Add(new ImportPhoneBookEntry(name, trimmedNum));

				_entrySet = true;
			}
        }

		public bool OverwriteEntries
		{
			get
			{
				return _cleanEntries;
			}
		}

		protected void SetLastException(Exception e)
		{
			// Only the most recent exception is kept.
			_lastException = e;
		}
	}
}
