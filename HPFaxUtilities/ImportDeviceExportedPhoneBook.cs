/*
 * Imports a phone book file of comma-separated records, skipping its first line and turning each
 * later record into one entry. Each entry is built from four fields: a contact name, a fax number,
 * a third text field and a boolean. Record reading, entry storage and error capture come from
 * ImportPhoneBookBase through ReadNextRecord, AddPhoneBookEntry, EntrySet and SetLastException.
 * Any exception during parsing, including a bad boolean or a short record, ends the import and
 * makes ParsePhoneBook return false.
 */
using System.Text;
using System.IO;
using System;
using Com.HP.App.AppConstants;

namespace Com.HP.App.HPFaxUtilities
{
    public class ImportDeviceExportedPhoneBook : ImportPhoneBookBase
    {
        public ImportDeviceExportedPhoneBook()
        {
            _cleanEntries = true;
        }

        public override bool ParsePhoneBook(string pbFileName)
        {
            StreamReader sr = null;
            bool retVal = true;
            try
			{
				sr = new StreamReader(pbFileName);
				// The first line is read and discarded before ReadNextRecord takes over.
				string record = sr.ReadLine();
				record = ReadNextRecord(sr);
				// Parsing continues until ReadNextRecord returns an empty string.
				while( !record.Equals(string.Empty) )
				{
					SetPhoneBookEntries(record);
					record = ReadNextRecord(sr);
				}
                // A file that yields no entries is treated as a format error rather than an empty
                // success.
                if( !EntrySet )
                {
                    throw new ImportPhoneBookFormatException("NoEntrySet");
                }
            }
            catch(Exception e)
            {
                SetLastException(e);
                retVal = false;
            }
            finally
            {
                if( sr != null )
                {
                    // Runs in finally, so the reader is closed whether parsing succeeded or
                    // failed.
                    sr.Close();
                }
            }
            
            return retVal;
        }

        protected override void SetPhoneBookEntries(string lineRecord)
        {
            string contactName = GetToken(0, lineRecord);
            string fax = GetToken(1, lineRecord);
            string dba = GetToken(2, lineRecord);
            // bool.Parse accepts only True or False, ignoring case and surrounding white space;
            // anything else throws and aborts the whole import.
            bool found = bool.Parse(GetToken(3, lineRecord));
            AddPhoneBookEntry(contactName, fax, dba, found);
        }

        protected string GetToken(int delimiterIndex, string lineRecord)
        {
            int i = 0;
            int numDelimitersFound = 0;
            bool foundToken = false;
            bool foundDoubleQuote = false;
            char delimiter = ',';
			char doubleQuote = '\"';
            char currentChar;
            StringBuilder token = new StringBuilder();
            
            try
			{
				char[] lineRecordChars = lineRecord.ToCharArray();
		
				// Skips delimiterIndex commas that lie outside double quotes, toggling the quoted
				// state at each quote character, so commas inside quotes do not count.
				while( numDelimitersFound < delimiterIndex )
				{
					char cchar = lineRecordChars[i];
                    
					if( cchar == doubleQuote )
					{
						if( !foundDoubleQuote )
						{ 
							foundDoubleQuote = true;
						}
						else
						{
							foundDoubleQuote = false;
						}
					}

					if( !foundDoubleQuote && cchar == delimiter )
					{
						numDelimitersFound++;
					}
					i++;
				}
		
				// The token is between where we are and the next delimiter
				foundDoubleQuote = false;
				while( !foundToken )
				{
					currentChar = lineRecordChars[i];

					if( currentChar == doubleQuote )
					{
						if( !foundDoubleQuote )
						{
							foundDoubleQuote = true;
						}
						else
						{
							foundDoubleQuote = false;
						}
					}

					if( !foundDoubleQuote )
					{
						// The character after the current one is read on every unquoted step, so
						// the field must be followed by a comma or by CR LF. Running past the
						// array end throws, and the catch below rethrows it as a plain Exception
						// with only the message. Example: for the record Ann,"5,55",x,True
						// followed by CR LF, token 1 yields 5,55 and token 3 yields True.
						char nextChar = lineRecordChars[i+1];

						// We stop on a delimiter or any variant of a CR/LF
						if( currentChar != delimiter && 
							currentChar != doubleQuote &&
							currentChar != CR &&
							nextChar != LF )
						{
							token.Append(currentChar);
						}
						else if( currentChar == delimiter || (currentChar == CR && nextChar == LF) )
						{
							foundToken = true;
						}
                    
					}
					// Inside quotes, keep everything except the quote characters
					else if( currentChar != doubleQuote )
					{
						token.Append(currentChar);
					}

					i++;
				}
		
            }
			catch( Exception e )
			{
				throw new Exception(string.Format("Exception occurred: {0}", e.Message));
			}
		
			// Remove begin double quote and ending double quote if they're there.
			// Text inside the double quotes should Not be affected. Can't really 
			// test this for what's between the first and last because that could
			// legitimately contain a couple of quote characters in a string.
			if( token.Length > 1 )
			{
				string cleanupString = token.ToString();
				if( cleanupString.StartsWith(doubleQuote.ToString()) &&
					cleanupString.EndsWith(doubleQuote.ToString()) )
				{
					token.Remove(0, 1);
					token.Remove(token.Length - 1, 1);
				}
			}
            return token.ToString();
        }

    }
}
