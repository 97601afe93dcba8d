using System;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// This interface is implemented by class(es) which know how to import a third-party phone book file.
    /// </summary>
    public interface IPhoneBookImport
    {
        /// <summary>
        /// Instructs the implementation object to load the specified phone book file and begin parsing the phone book entries.
        /// </summary>
        /// <param name="pbFileName">Phone book file full pathname.</param>
        /// <returns>true if phone book file was successfully loaded and parsed, else false</returns>
        bool ParsePhoneBook(string pbFileName);

        /// <summary>
        /// Gets the array of phone book entries parsed from the phone book file.
        /// </summary>
        /// <remarks>
        /// This property will be set following a successful call to <see cref="ParsePhoneBook"/>.
        /// </remarks>
        ImportPhoneBookEntry[] PhoneBookEntries { get; }

        /// <summary>
        /// Value of property will be true if the active phone book entries should be removed prior to importing.
        /// </summary>
        bool OverwriteEntries { get; }

        /// <summary>
        /// Last captured exception - useful in the event ParsePhoneBook() returns false
        /// </summary>
        Exception LastException { get; }
    }
}
