using System;
using System.IO;
using System.Text;

using Com.HP.App.HPTools;

namespace Com.HP.App.HPFaxUtilities
{
    // Exception that gets thrown when we get an import phone book that the format is unexpected.  
    // We only expect phone books that are formatted from Microsoft Outlook.
    public class ImportPhoneBookFormatException : Exception
    {
        public ImportPhoneBookFormatException() {}
        public ImportPhoneBookFormatException(string msg) : base(msg) {}
    }

    // Class functions for the Outlook phone book format.
    public class ImportOutlookPhoneBook : ImportPhoneBookBase
    {
        public ImportOutlookPhoneBook() {}

        public override bool ParsePhoneBook(string pbFileName)
        {
            StreamReader inputFile = null;
            bool parseFileStatus = true;
            string lineRecord = null;

            try
            {
                inputFile = new StreamReader(pbFileName);

                // We want to read in the first line and throw it away, since it just contains the
                // header data (since Outlook can export phone book in a number of different formats).
                inputFile.ReadLine();

                lineRecord = ReadNextRecord(inputFile);
                // The first empty record ends the loop, and later lines are not read.
                while (!lineRecord.Equals(String.Empty))
                {
                    SetPhoneBookEntries(lineRecord);
                    lineRecord = ReadNextRecord(inputFile);
                }
                // A file that yields no entry counts as a format failure. It is reported through
                // the catch like any other error.
                if (!EntrySet)
                {
                    throw new ImportPhoneBookFormatException("NoEntrySet");
                }
            }
            catch (Exception e)
            {
                // Errors never leave this method. They are stored, and the result becomes false.
                SetLastException(e);
                parseFileStatus = false;
            }
            finally
            {
                // Closed on every path, including a failed parse.
                if (inputFile != null)
                    inputFile.Close();
            }
            return parseFileStatus;
        }

        // Parse each line that we've read in.
        protected override void SetPhoneBookEntries (string lineRecord)
        {
            string firstName = null;
            string middleName = null;
            string lastName = null;
            StringBuilder fullName = new StringBuilder();
            string businessFax = null;
            string homeFax = null;
            string otherFax = null;

            // First we gather up the first name, middle name and last name to make up the "name key" of the phone book.
            firstName = GetToken(_faxFirstNameIndex, lineRecord);
            middleName = GetToken(_faxMiddleNameIndex, lineRecord);
            lastName = GetToken(_faxLastNameIndex, lineRecord);

            if (!firstName.Equals(String.Empty))
            {
                fullName.Append(firstName).Append(" ");
            }
            if (!middleName.Equals(String.Empty))
            {
                fullName.Append(middleName).Append(" ");
            }
            // The last name is always appended. First "John", middle "", last "Smith" gives "John
            // Smith", and an empty last name leaves a trailing space.
            fullName.Append(lastName);

            // Then we look if there are any fax numbers.  If there are any, we add the name key (full name),
            // and the associated phone book record pairings.
            homeFax = GetToken(_faxHomeFaxIndex, lineRecord);
            businessFax = GetToken(_faxBusinessFaxIndex, lineRecord);
            otherFax = GetToken(_faxOtherFaxIndex, lineRecord);

            // Each non-empty fax adds its own entry under the same name key, so one contact can
            // produce up to three entries.
            if ((homeFax != null) && (!homeFax.Equals(String.Empty)))
                AddPhoneBookEntry(fullName.ToString(), homeFax);
            if ((businessFax != null) && (!businessFax.Equals(String.Empty)))
                AddPhoneBookEntry(fullName.ToString(), businessFax);
            if ((otherFax != null) && (!otherFax.Equals(String.Empty)))
                AddPhoneBookEntry(fullName.ToString(), otherFax);
        }

        // Parses each record for particulars values.
        protected string GetToken (int delimiterIndex, string lineRecord)
        {
            int currentIndex = 0;
            int numDelimiterFound = 0;
            bool valueFound = false;
            bool delimiterInValue = false;

            char delimiter = ',';
            char quoteDelimiter = '\"';
            char currentChar;

            StringBuilder returnValue = new StringBuilder();

            try
            {
                char[] record = lineRecord.ToCharArray();
                // Forward the character array until we find our token.
                while (numDelimiterFound < delimiterIndex)
                {
                    // The skip loop counts only commas outside quotes, so a quoted value such as
                    // "Smith, J" counts as one field. Index 0 skips nothing and reads the first
                    // field.
                    char foundChar = record[currentIndex]; 
                    if (foundChar == quoteDelimiter)
                    {
                        if (!delimiterInValue)
                            delimiterInValue = true;
                        else
                            delimiterInValue = false;
                    }
                    if ((!delimiterInValue) && (foundChar == delimiter))
                    {
                        numDelimiterFound++;
                    }
                    currentIndex++;
                }

                delimiterInValue = false;

                // Start appending the characters to create our token.
                while (!valueFound)
                {
                    currentChar = record[currentIndex];
                    // If we find a quote, we'll flip our switch so we know if what we encounter next is a delimiter.
                    if (currentChar == quoteDelimiter)
                    {
                        if (!delimiterInValue)
                            delimiterInValue = true;
                        else
                            delimiterInValue = false;
                    }

                    // If not, then we find our delimiter, we're done building the token.
                    if (!delimiterInValue)
                    { 
                        // A field ends only at an unquoted comma. The quote characters are kept
                        // here and stripped afterwards. A doubled quote toggles twice, so it stays
                        // inside the value.
                        if (currentChar != delimiter)
                        {
                            returnValue.Append(currentChar);
                            currentIndex ++;
                        }
                        else
                            valueFound = true;
                    }
                    else
                    {
                        returnValue.Append(currentChar);
                        currentIndex ++;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including reading past the end of the record, comes out as a plain
                // Exception. ParsePhoneBook stores it and returns false.
                throw new Exception(String.Format("Exception occurred: {0}", e.Message));
            }

            // If we find a token that begins and ends with quotes, we'll strip the ending and ending quotes
            // from the result.
            if (returnValue.Length > 1)
            {
                string resultString = returnValue.ToString();

                if (resultString.StartsWith(quoteDelimiter.ToString()) &&
                    (resultString.EndsWith(quoteDelimiter.ToString())))
                {
                    returnValue.Remove(0, 1);
                    returnValue.Remove(returnValue.Length-1, 1);
                }
            }

            return returnValue.ToString();
        }
    }
}
