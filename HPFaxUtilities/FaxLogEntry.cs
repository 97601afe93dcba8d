using System;
using System.Xml.Serialization;
using Com.HP.App.AppConstants;
using Com.HP.App.HPTools;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// This class defines a fax log entry/record
    /// </summary>
    [Serializable()]
    public class FaxLogEntry
    {
        /// <summary>
        /// Set by the device. The entry built for a newly submitted fax starts with an empty string
        /// here.
        /// </summary>
        protected string   _deviceFaxLogID;  // fax log ID assigned by device.
        protected string   _fileRef;         // fax log ID assigned by softwre.
        protected string _fileName;
        protected string   _urlRef;          // for video faxing
        protected bool     _sentFax;         // indicates whether this is a fax sent or received
        protected string   _typeCode;        // type code for the log. RX, TX.
        //      Date and time of the fax log record (Device format [MM/DD HH:MM])
        protected string   _timeDate;
        protected int      _numPages;
        protected string   _faxNumber;       // remote party
        protected string   _resultCode;      // transfer result returned by device                    
        protected bool     _faxRead;         // indicates whether this was faxed has already been viewed

        protected string   _recipient;       // user defined name

        protected string   _swFaxLogID;      // fax log ID provided by OpenPort or Servlet (e_fax_app_send)
        protected string   _masterHostID;    // HTTP unqiue identifier
        protected string   _devAddress;    // Device address used by relocation tool
        /// <summary>
        /// The filler constructor sets only this field. Every string field of a filler entry stays
        /// null, the page count stays 0 and both flags stay false.
        /// </summary>
        public bool _filler = false; // used in place of actual enetries to cap off the ACS to 150 max entries

        /// <summary>
        /// FaxLogEntry - ctor
        /// </summary>
        /// <param name="deviceFaxLogID"></param>
        /// <param name="fileRef"></param>
        /// <param name="nameFile"></param>
        /// <param name="typeCode"></param>
        /// <param name="timeDate"></param>
        /// <param name="numPages"></param>
        /// <param name="faxNumber"></param>
        /// <param name="resultCode"></param>
        /// <param name="faxRead"></param>
        /// <param name="recipient"></param>
        /// <param name="swFaxLogID"></param>
        /// <param name="masterHostID"></param>
        /// <param name="urlRef"></param>
        public FaxLogEntry(bool filler)
        {
            _filler = filler;
        }
        /// <summary>
        /// Builds an outgoing entry before the device has logged it. The device ID, time, fax
        /// number and type code start as empty strings, and the device address stays null.
        /// </summary>
        public FaxLogEntry(string fileRef, string fileName, string swFaxLogID, string hostID, int pages, string urlRef, string recipient)
        {
            _fileRef= fileRef;
            _fileName= fileName;
            _urlRef = urlRef;
            _swFaxLogID = swFaxLogID;
            _masterHostID = hostID;
            _recipient = recipient;
            _deviceFaxLogID = "";
            _timeDate = "";
            _numPages = pages;
            // This is the initial result for a submitted fax. It stays until ResultCode is set.
            _resultCode = "JM_FAX_CTRL_RESULT_FAX_PENDING";
            _faxNumber = "";
            _typeCode = "";
            // Set directly instead of through GetFaxType, because the type code here is empty.
            _sentFax = true;
        }

        public FaxLogEntry (string deviceFaxLogID, string fileRef, string fileName, string typeCode, string timeDate, int numPages,
                            string faxNumber, string resultCode, bool faxRead, string recipient, string swFaxLogID,
                            string masterHostID, string urlRef, string devAddress)
        {
            _deviceFaxLogID= deviceFaxLogID;
            _fileName= fileName;
            _fileRef = fileRef;
            _urlRef = urlRef;
            _typeCode = typeCode;
            // The sent flag is derived from the type code. A null typeCode throws
            // NullReferenceException inside GetFaxType.
            _sentFax = GetFaxType(typeCode);
            _timeDate = timeDate;
            _numPages = numPages;
            _faxNumber = faxNumber;
            _resultCode = resultCode;
            _faxRead = faxRead;
            _recipient = recipient;
            _swFaxLogID = swFaxLogID;
            _masterHostID = masterHostID;
            _devAddress = devAddress;
        }
        /// <summary>
        /// GetFaxType - essentially if it's not RX and not a monitor
        /// type of deal, then it's a send fax.
        /// </summary>
        /// <param name="typeCode"></param>
        /// <returns></returns>
        protected bool GetFaxType(string typeCode)
        {
            // Only these four receive codes count as received. Any other code counts as sent,
            // including an unknown or empty one. Equals is an ordinal, case-sensitive match, so
            // "rx" would not match "RX".
            if(typeCode.Equals(IFaxConstants.FaxLogReceiveType)
                || typeCode.Equals(IFaxConstants.FaxLogPollReceiveType)
                || typeCode.Equals(IFaxConstants.FaxLogReceiveOrPollType)
                || typeCode.Equals(IFaxConstants.FaxLogReceiveMonitorType))
                return false;

            return true;
        }
        /// <summary>
        /// DeviceFaxLogID  - get/set the device fax Log ID
        /// </summary>
        public string DeviceFaxLogID
        {
            get { return _deviceFaxLogID; }
            set { _deviceFaxLogID = value; }
        }
        /// <summary>
        /// NameFile - get/sets the name of the file holding
        /// the URL in txt format
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        public string FileReference
        {
            get { return _fileRef; }

            set { _fileRef = value; }
        }
        public string FileName
        {
            get{return _fileName;}
            set{_fileName = value;}
        }
        /// <summary>
        /// URLReference -  get/sets SoftwareFaxLog ID
        /// </summary>
        public string URLReference
        {
            get { return _urlRef; }
            set { _urlRef = value; }
        }
        /// <summary>
        /// SentFaxFlag
        /// 
        /// Indicates whether this fax log entry was a sent fax or a received fax.
        /// </summary>
        public bool SentFaxFlag
        {
            // The setter does not touch the stored type code, so the two can disagree after a set.
            get { return _sentFax; }
            set { _sentFax = value; }
        }
        /// <summary>
        /// TimeDate
        /// 
        /// Date and time of the fax log record (Device format [MM/DD HH:MM])
        /// </summary>
        public string TimeDate
        {
            // Kept as the raw device string and never parsed. It has no year, for example "03/14
            // 09:30".
            get { return _timeDate; }
            set { _timeDate = value; }
        }
        /// <summary>
        /// NumberOfPages
        /// 
        /// Fax log page count.
        /// </summary>
        public int NumberOfPages
        {
            // Not validated, so zero or negative counts are stored as given.
            get { return _numPages; }
            set { _numPages = value; }
        }
        /// <summary>
        /// FaxNumber
        /// 
        /// Fax number used to send or receive fax.
        /// </summary>
        public string FaxNumber
        {
            get { return _faxNumber; }
            set { _faxNumber = value; }
        }
        /// <summary>
        /// ResultCode
        /// 
        /// Transfer result.
        /// </summary>
        public string ResultCode
        {
            get { return _resultCode; }
            set { _resultCode = value; }
        }
        /// <summary>
        /// FaxReadFlag
        /// 
        /// Indicates whether fax has been read (viewed more accurately)
        /// </summary>
        public bool FaxReadFlag
        {
            get { return _faxRead; }
            set { _faxRead = value; }
        }
        /// <summary>
        /// Recipient (readonly)
        /// 
        /// Recipient of Sent fax (name or fax if name doesn't exist)
        /// or the Sender of the received fax.
        /// </summary>
        public string Recipient
        {
            get { return _recipient; }
            set { _recipient = value; }
        }
        /// <summary>
        ///  This is the ID used by all processes on OpenPort for log IDs.
        ///  On the Servlet this is e_fax_app_send .
        /// </summary>
        public string SWFaxLogID
        {
            get { return _swFaxLogID; }
            set { _swFaxLogID = value; }
        }
        /// <summary>
        /// This is the unique HTTP client session key. The HTTP servlet uses
        /// this (on the Servlet) as the unique hostID,
        /// </summary>
        public string MasterHostID
        {
            get { return _masterHostID; }
            set { _masterHostID = value; }
        }
        public string DeviceAddress
        {
            get { return _devAddress; }
            set { _devAddress = value; }
        }
    }
}
