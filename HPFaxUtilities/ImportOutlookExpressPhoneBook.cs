using System.Text;
using System.IO;
using System;
using Com.HP.App.AppConstants;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// Imports an Outlook Express CSV export. Column positions come from the header line, and each
    /// contact gives one entry for each non-empty home, business or other fax.
    /// </summary>
    public class ImportOutlookExpressPhoneBook : ImportPhoneBookBase
    {
        protected int _faxNumDelimitersPerLine;
        protected bool _faxFieldIsPresent;
        protected bool _homeFaxFieldIsPresent;
        protected bool _businessFaxFieldIsPresent;
        protected bool _otherFaxFieldIsPresent;
        protected bool _nameFieldIsPresent;
        protected bool _firstNameFieldIsPresent;
        protected bool _middleNameFieldIsPresent;
        protected bool _lastNameFieldIsPresent;
        protected bool _completeNameFieldIsPresent;

        /// <summary>
        /// Constructor
        /// </summary>
        public ImportOutlookExpressPhoneBook()
        {
            // This default is replaced by the header's column count minus one once a header is
            // read.
            _faxNumDelimitersPerLine = IFaxConstants.FaxOutlookNumDelimitersPerLine;
            _faxFieldIsPresent = false;
            _nameFieldIsPresent = false;
            _firstNameFieldIsPresent = false;
            _middleNameFieldIsPresent = false;
            _lastNameFieldIsPresent = false;
            _completeNameFieldIsPresent = false;
            _homeFaxFieldIsPresent = false;
            _businessFaxFieldIsPresent = false;
            _otherFaxFieldIsPresent = false;
        }

        /// <summary>
        /// Takes in the phone book *.csv filename for parsing. 
        /// 3 fields in the file are of interest:
        ///     First Name, Middle Name, Last Name [or Name]    - array key
        ///     Home Fax, Business Fax, Other Fax               - array values
        /// </summary>
        /// <param name="pbFileName"></param>
        /// <returns></returns>
        public override bool ParsePhoneBook(string pbFileName)
        {
            StreamReader sr = null;
            bool retVal = true;
            try
            {
                sr = new StreamReader(pbFileName);
                
                // Determine the delimiter per line - which is the number of fields in a record
                string fieldHeaders = sr.ReadLine();
                // The header is read with ReadLine. An empty file, or a header without both a name
                // and a fax column, reads no rows and ends in NoEntrySet.
                if( DoesImportFileContainRequiredData(fieldHeaders) )
                {
                    // Read the first line for real data
                    fieldHeaders = ReadNextRecord(sr);

                    // Rows stop at the first record returned as an empty string.
                    while( !fieldHeaders.Equals(string.Empty) )
                    {                                                  
                        SetPhoneBookEntries(fieldHeaders);

                        // Read the next line of data
                        fieldHeaders = ReadNextRecord(sr);
                    }
                }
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
                    sr.Close();
                }
            }
            
            return retVal;
        }

        protected bool DoesImportFileContainRequiredData(string fieldHeaders)
        {
            bool containsRequiredDataForEntry = false;
            if( fieldHeaders != null )
            {
                string[] fieldHeaderArray = fieldHeaders.Split(IFaxConstants.FaxImportFileDelimiter);
                // The header is split on FaxImportFileDelimiter without quote handling, e.g. 5
                // header names give 4 delimiters per line.
                _faxNumDelimitersPerLine = fieldHeaderArray.Length - 1;
                int i = 0;
                foreach( string headerName in fieldHeaderArray )
                {
                    if( IsHeaderFieldMandatory(headerName, i) )
                    {
                        // We fail if we don't have at least one of these
                        if( !containsRequiredDataForEntry && _nameFieldIsPresent && _faxFieldIsPresent )
                        {
                            containsRequiredDataForEntry = true;
                        }
                    }
                    // i counts every column, so the stored indexes are absolute column positions.
                    i++;
                }
            }

            return containsRequiredDataForEntry;
        }

        /// <summary>
        /// Determines if the specified header field is mandatory for parsing phone book Entry.
        /// If the specified header field is mandatory, then the corresponding index is set.
        /// </summary>
        /// <param name="headerName"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        protected bool IsHeaderFieldMandatory(string headerName, int index)
        {
            // Based on OutLook Express CSV file format only:
            // Note: the real parsing does not care about the column order!
            // Row 0:  "E-mail Address", "E-mail 2 Address", "E-mail 3 Address", "Mobile Phone", "Pager",
            //          "Company", "Department", "Job Title", "Office Location", "Primary Phone", "Business Phone",
            //          "Business Phone 2", "Business Fax", "Assistant's Phone", "Company Main Phone", "Home Phone",
            //          "Home Phone 2", "Home Fax", "ISDN", "Other Phone", "Other Fax", "Radio Phone", "Car Phone",
            //          "TTY/TDD Phone", "Telex", "Anniversary", "Assistant's Name", "Birthday", "Business Address",
            //          " Business Address PO Box", "Business Address City", "Business Address State",
            //          "Business Address Postal Code", "Business Address Country", "Callback", "Categories", 
            //          "Children", "Directory Server", "First Name", "Government ID Number", "Home Address",
            //          "Home Address PO Box",  "Home Address City", "Home Address State", "Home Address Postal Code",
            //          "Home Address Country", "Language", "Last Name", "Middle Name", "Mileage", "Notes",
            //          "Office Location", "Organizational ID Number", "Other Address", "Other Address PO Box",
            //          "Other Address City", "Other Address State", "Other Address Postal Code", "Other Address Country",
            //          "Personal Web Page", "Priority", "Private", "Profession", "Spouse", "User 1", "User 2", "User 3",
            //          "User 4", "Web Page", "Yomi First Name", "Yomi Last Name", "Yomi Company Name"

            // Start by looking for the name fields: "First Name", "Middle Name", "Last Name", or "Name"
            if( headerName.StartsWith("Name") ||
                headerName.EndsWith("Name") )
            {
                // These prefix tests are case sensitive. "Yomi First Name" and "Assistant's Name"
                // reach this block but set no index.
                if( headerName.StartsWith("First") )
                {
                    _faxFirstNameIndex = index;
                    _firstNameFieldIsPresent = true;
                    // Only "First ..." or "Name" marks a name as present; middle or last name
                    // columns alone never qualify the file.
                    _nameFieldIsPresent = true;
                }
                else if( headerName.StartsWith("Middle") )
                {
                    _faxMiddleNameIndex = index;
                    _middleNameFieldIsPresent = true;
                }
                else if( headerName.StartsWith("Last") )
                {
                    _faxLastNameIndex = index;
                    _lastNameFieldIsPresent = true;
                }

                // Only the plain "Name" column matches here, compared without regard to case.
                if( string.Compare(headerName, "Name", true) == 0 )
                {
                    _faxNameIndex = index;
                    _completeNameFieldIsPresent = true;
                    _nameFieldIsPresent = true;
                }
                // The result shows whether any name column has been seen so far, not whether this
                // header is one.
                return _nameFieldIsPresent;
            }
            // Next, we'll look for a FAX field - which is: "Home Fax", "Business Fax", and "Other Fax"
            else if( headerName.EndsWith("Fax") )
            {
                // Any header ending in "Fax" counts, even one whose number is never read below. A
                // repeated header keeps its last index.
                _faxFieldIsPresent = true;

                if( headerName.StartsWith("Home") )
                {
                    _faxHomeFaxIndex = index;
                    _homeFaxFieldIsPresent = true;
                }
                else if( headerName.StartsWith("Business") )
                {
                    _faxBusinessFaxIndex = index;
                    _businessFaxFieldIsPresent = true;
                }
                else if( headerName.StartsWith("Other") )
                {
                    _faxOtherFaxIndex = index;
                    _otherFaxFieldIsPresent = true;
                }
                return _faxFieldIsPresent;
            }

            return false;
        }

        /// <summary>
        /// Parses lineRecord for the FAX names and numbers.
        /// </summary>
        /// <param name="lineRecord"></param>
        protected override void SetPhoneBookEntries(string lineRecord)
        {
            string firstName = null;
            string middleName = null;
            string lastName = null; 
            StringBuilder contactName = new StringBuilder();
            string businessFax = null;
            string homeFax = null;
            string otherFax = null;

            // We'll try to use the complete name first
            if( _completeNameFieldIsPresent )
            {
                // The full name column is used whenever the header has it, even if this row leaves
                // it empty.
                contactName.Append(GetToken(_faxNameIndex, lineRecord));
            }
            else 
            {
                if( _firstNameFieldIsPresent )
                {
                    firstName = GetToken(_faxFirstNameIndex, lineRecord);
                    // Parts are joined without trimming, so a missing middle name gives "Ann  Lee"
                    // with two spaces, and a missing last name leaves a trailing space.
                    contactName.Append(firstName).Append(" ");
                }

                if( _middleNameFieldIsPresent )
                {
                    middleName = GetToken(_faxMiddleNameIndex, lineRecord);
                    contactName.Append(middleName).Append(" ");
                }

                if( _lastNameFieldIsPresent )
                {
                    lastName = GetToken(_faxLastNameIndex, lineRecord);
                    contactName.Append(lastName);
                }
            }

            // Get the Fax numbers, and setup this entry
            if( _homeFaxFieldIsPresent )
            {
                homeFax = GetToken(_faxHomeFaxIndex, lineRecord);
            }
            if( _businessFaxFieldIsPresent )
            {
                businessFax = GetToken(_faxBusinessFaxIndex, lineRecord);
            }
            if( _otherFaxFieldIsPresent )
            {
                otherFax = GetToken(_faxOtherFaxIndex, lineRecord);
            }

            // One row can add the same name up to three times, in home, business and other order.
            if( homeFax != null && !homeFax.Equals(string.Empty) )
            {
                AddPhoneBookEntry(contactName.ToString(), homeFax);
            }

            if( businessFax != null && !businessFax.Equals(string.Empty) )
            {
                AddPhoneBookEntry(contactName.ToString(), businessFax);
            }

            if( otherFax != null && !otherFax.Equals(string.Empty) )
            {
                AddPhoneBookEntry(contactName.ToString(), otherFax);
            }
        }

        /// <summary>
        /// Retrieves the text between the delimiter at the specified index 
        /// and the subsequent delimiter (e.g. commas).
        /// Note: Forward logic not applied for Outlook export - CSV format is very
        /// different from a Palm Desktop export; OutLook Express CSV does not like doing
        /// delimiter counting (the commas in the actual field are subtracted).
        /// Parsing needed to accommodate CSV format where actual commas in a field 
        /// are represented by "". White spaces are expected to be preserved as in the CSV file.
        /// </summary>
        /// <param name="delimiterIndex"></param>
        /// <param name="lineRecord"></param>
        /// <returns></returns>
        protected string GetToken(int delimiterIndex, string lineRecord)
        {
            int i = 0;
            int numDelimitersFound = 0;
            bool foundToken = false;
            bool foundDoubleQuote = false;
            // Columns are counted on commas here, while the header is split on
            // FaxImportFileDelimiter. The two must be the same character for the indexes to line
            // up.
            char delimiter = ',';
            char doubleQuote = '\"';
            char currentChar;
            StringBuilder token = new StringBuilder();

            try
            {
                char[] lineRecordChars = lineRecord.ToCharArray();

                // Get all the preceeding delimiters minus the commas in the actual fields
                while( numDelimitersFound < delimiterIndex )
                {
                    // A row with fewer columns than delimiterIndex runs past the end of the array.
                    // The exception that follows ends the whole import.
                    char cchar = lineRecordChars[i];
                    
                    // Handle double quotes
                    if( cchar == doubleQuote )
                    {
                        // A doubled quote toggles twice, so a comma inside a quoted field is never
                        // counted.
                        if( !foundDoubleQuote )
                        { 
                            foundDoubleQuote = true;
                        }
                        else
                        {
                            foundDoubleQuote = false;
                        }
                    }

                    // Minus the commas within the actual field
                    if( !foundDoubleQuote && cchar == delimiter )
                    {
                        numDelimitersFound++;
                    }
                    i++;
                }

                // The token is between where we are and the next delimiter
                foundDoubleQuote = false;
                // The token runs up to the next comma outside quotes or to the end of the line.
                // Index 0 starts at the first character.
                while( !foundToken && i < lineRecordChars.Length )
                {
                    currentChar = lineRecordChars[i];

                    // Handle double quotes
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

                    // Should be handling the actual fields now
                    if( !foundDoubleQuote )
                    {
                        // We stop on a delimiter
                        if( currentChar != delimiter )
                        {
                            token.Append(currentChar);
                            i++;
                        }
                        else
                        {
                            foundToken = true;
                        }
                    }
                    // Inside quotes, keep everything (the quotes are removed below)
                    else
                    {
                        token.Append(currentChar);
                        i++;
                    }
                }
            }
            catch( Exception e )
            {
                // Only the message is kept in a plain Exception; the original exception type is
                // lost.
                throw new Exception(string.Format("Exception occurred: {0}", e.Message));
            }

            // Remove beginning double quote and ending double quote if they're there.
            // Text inside the double quotes should Not be affected.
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
