using System;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// Identifies a received fax waiting at the device: its file handle, its fax log ID, the
    /// pages the device holds and whether the fax is complete.
    /// </summary>
    public class FaxJobIdentifier
    {
        private string _fileHandleID;
        private int _faxLogID;
        private int _firstPageInMemory;
        private int _lastPageInMemory;
        private bool _faxComplete;

        /// <summary>
        /// Values are stored as given. Nothing checks that the first page is not after the last.
        /// </summary>
        public FaxJobIdentifier(string fileHandleID, int faxLogID, int firstPageInMemory, int lastPageInMemory, bool faxComplete)
        {
            _fileHandleID = fileHandleID;
            _faxLogID = faxLogID;
            _firstPageInMemory = firstPageInMemory;
            _lastPageInMemory = lastPageInMemory;
            _faxComplete = faxComplete;
        }

        public string FileHandleID
        {
            get { return _fileHandleID; }
        }

        public int FaxLogID
        {
            get { return _faxLogID; }
        }

        /// <summary>
        /// Used with LastPageInMemory as the inclusive range of pages to fetch.
        /// </summary>
        public int FirstPageInMemory
        {
            get { return _firstPageInMemory; }
        }

        public int LastPageInMemory
        {
            get { return _lastPageInMemory; }
        }

        /// <summary>
        /// Only a complete fax gets converted and logged. Otherwise its pages are just stored.
        /// </summary>
        public bool FaxComplete
        {
            get { return _faxComplete; }
        }
    }
}
