/*
 * Holds the raw image bytes of one fax page, either copied from a caller's stream when the object
 * is built or downloaded later from the device. The download addresses the page by the fax upload
 * path, a file handle and the page number. Any error text from that request is logged and kept in
 * LastError. FaxImageData throws until bytes exist, so a page built with a file handle needs
 * RetrieveFaxImageDataFromDevice first.
 */
using System;
using Com.HP.App.HPTools.ValdeLor;
using Com.HP.App.HPAppTools;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.AppConstants;
using System.IO;

namespace Com.HP.App.HPFaxUtilities
{
    public class FaxPage
    {
        private byte[] _faxImageData;
        private int _pageNumber;
        private string _fileHandle;
        private ClientDevice _theDevice;
        private string _lastError;

        /// <summary>
        /// Loads eagerly: pageLength bytes are read from pageInput now, so FaxImageData can be read
        /// straight away.
        /// </summary>
        public FaxPage(ClientDevice device, Stream pageInput, int pageLength, int pageNumber)
        {
            _theDevice = device;
            _pageNumber = pageNumber;
            _faxImageData = ReadPage(pageInput, pageLength);
        }

        /// <summary>
        /// Loads lazily: only the address parts are stored, and no image bytes exist until
        /// RetrieveFaxImageDataFromDevice runs.
        /// </summary>
        public FaxPage(ClientDevice device, string fileHandle, int pageNumber, ClientDevice theDevice)
        {
            _theDevice = device;
            _fileHandle = fileHandle;
            _pageNumber = pageNumber;
            _theDevice = theDevice;
        }

        public byte[] FaxImageData
        {
            get
            {
                // A missing buffer is reported as a NullReferenceException that names the page
                // number and the device port.
                if (_faxImageData != null) return _faxImageData;
                else throw new NullReferenceException(string.Format("No fax image data retrieved for page {0} from device {1}",
                         _pageNumber, _theDevice.PortName));
            }
        }

        public int PageNumber
        {
            get { return _pageNumber; }
        }

        public bool RetrieveFaxImageDataFromDevice()
        {
            bool result = true;

            // The URL is FaxUploadDevicePath, then the file handle, a slash and the page number;
            // for handle "H7" and page 2 the tail is "H7/2".
            string requestString = new System.Text.StringBuilder().Append(IFaxConstants.FaxUploadDevicePath).Append(_fileHandle).Append('/').Append(_pageNumber).ToString();

            DebugOutput.WriteLine("FaxPage: RetrieveFaxImageDataFromDevice, getting page from URL: {0}",
                DebugOutput.Summary, requestString);

            string errorMessage;

            _faxImageData = AppUtilities.GetRawDataFromUrl(_theDevice, requestString, -1, out errorMessage);

            // A null message or "OK" counts as success. Any other text marks failure, is logged
            // and makes the method return false, while _faxImageData keeps whatever the call
            // returned.
            if( errorMessage != null && !errorMessage.Equals("OK") )
            {
                DebugOutput.WriteLine("FaxPage: RetrieveFaxImageDataFromDevice, error: {0}",
                    DebugOutput.Summary, errorMessage);

                // 5.1.C.7 - Retain last error
                _lastError = errorMessage;

                // Write the error to the log file
                ErrorLog.WriteEvent(IAssembly_Errors.HPFaxUtilities_ErrorVer, IHPFaxUtilities_ErrorConstants.Read_Fax_Upload_Data_Error,
                    string.Format("Could not retrieve the fax data: file handle {0}, page {1}, device {2}, error {3}",
                    _fileHandle, _pageNumber, _theDevice.PortName, errorMessage));

                result = false;
            }

            return result;
        }

        protected byte[] ReadPage(Stream readPage, int inputLength)
        {
            int bytesRead = 0;
            int nBytes = inputLength;

            byte[] pageData = new byte[nBytes];

            // Stream.Read may return fewer bytes than asked, so reading repeats until pageLength
            // bytes arrive; if the stream ends first, the loop stops and the rest of the array
            // stays zero.
            while (bytesRead < nBytes)
            {
                int read = readPage.Read(pageData, bytesRead, nBytes - bytesRead);
                if (read <= 0) break;
                bytesRead += read;
            }

            return pageData;
        }

        // 5.1.C.7 - property setter/getter for last error
        public string LastError
        {
            get { return _lastError; }
            set { _lastError = value; }
        }

        private string GetPageFilename(string request)
        {
            string download = string.Empty;
            int endIndex = request.IndexOf(".tif");
            if (endIndex > -1)
            {
                download = request.Substring(0, endIndex);
                int lastSlashIndex = download.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                if (lastSlashIndex > -1)
                {
                    download = download.Substring(lastSlashIndex + 1);
                }
                download += ".tif";
            }
            return download;
        }
   }
}
