using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using Com.HP.App.AppConstants;
using Com.HP.App.HPToolkit.HPDevice;
using HPTools = Com.HP.App.HPTools;

namespace Com.HP.App.HPFaxUtilities
{
	/// <summary>
	/// This class contains all the pages of the incoming fax job.
	/// </summary>
	public class FaxDocument
	{
		/// <summary>
		/// Holds only pages retrieved without error, in retrieval order. A page that fails is never
		/// added.
		/// </summary>
		protected ArrayList _faxDocumentPages;
		protected FaxJobIdentifier _faxJobIdentifier;
		protected int _faxJobID;
        protected ClientDevice _theDevice;
        protected string _lastError;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="faxJobID"></param>
		public FaxDocument(int faxJobID, ClientDevice theDevice)
		{
			// This constructor leaves _faxJobIdentifier null, so RetrieveFaxPagesFromDevice needs
			// the other constructor.
			_faxJobID = faxJobID;
            _theDevice = theDevice;

			_faxDocumentPages = new ArrayList();
        }
         /// <summary>
        /// Main constructor - 
        /// </summary>
        /// <param name="faxJobIdentifier"></param>
        /// <param name="theDevice"></param>
        public FaxDocument(FaxJobIdentifier faxJobIdentifier, ClientDevice theDevice)
        {
            _theDevice = theDevice;
            _faxJobIdentifier = faxJobIdentifier;

            _faxDocumentPages = new ArrayList();
        }

        /// <summary>
        /// Retrieve the fax page data from the input stream
        /// </summary>
        /// <param name="input">Stream containing the fax page data</param>
        /// <param name="pageNum">The page number of the fax page</param>
        /// <returns>Byte array contains the fax page data.</returns>
        public byte[] RetrieveFaxPage (Stream input, int inputLength, int pageNum)
        {
            byte[] faxPageData = null;

            // A page with an error is not kept. The method then returns null and records the error
            // in LastError. A success does not clear an earlier error.
            FaxPage faxPage = new FaxPage(_theDevice, input, inputLength, pageNum);
            if (faxPage.LastError == null)
            {
                _faxDocumentPages.Add(faxPage);
                faxPageData = faxPage.FaxImageData;
            }
            else
            {
                _lastError = faxPage.LastError;
            }

            return faxPageData;
        }
        /// <summary>
        /// RetrieveFaxPagesFromDevice
        /// 
        /// OXPd handles multi-page fax upload, this means that data collection on a fax document might
        /// occur multiple times. After a page is successfully uploaded, we notify the device to remove 
        /// the page from its local memory.
        /// </summary>
        public void RetrieveFaxPagesFromDevice()
        {
			// Both bounds are inclusive and read once: first 3 and last 5 fetch pages 3, 4 and 5.
			// If last is below first, no page is fetched.
			for (int i = _faxJobIdentifier.FirstPageInMemory, stop = _faxJobIdentifier.LastPageInMemory; i <= stop; i++)
            {
                FaxPage faxPage = GetFaxPage(i);
                string message = faxPage.LastError;
                
                if (message == null)
                {
                    _faxDocumentPages.Add(faxPage);
                }
                else
                {
                    string logMessage = "-> FaxDocument: (" + _theDevice.PortName + ") " +
                        "in RetrieveFaxPagesFromDevice(), page " + i + " of " + stop + 
                        " for job #" + _faxJobIdentifier.FaxLogID + " could not be retrieved: " + 
                        message;
                    
                    HPTools.ValdeLor.DebugOutput.WriteLine(logMessage, HPTools.ValdeLor.DebugOutput.Summary);
                    // LastError keeps only the most recent failure. The device keeps the page,
                    // because no confirmation is posted for it.
                    LastError = message;
                    // the device keeps a page that was not retrieved
                    continue;
                }

				// The confirmation is posted only after the page is in the list. Its outcome shows
				// only through LastError.
				NameValueCollection postBody = new NameValueCollection();
				postBody[IFaxConstants.FaxUploadConfirmID] =
					_faxJobIdentifier.FileHandleID.ToString();
				postBody[IFaxConstants.FaxUploadConfirmPageNum] =
					i.ToString();

				PostConfirmation(IFaxConstants.FaxUploadConfirmLocation, postBody);
            }
        }
        /// <summary>
        /// GetFaxPage - 
        /// </summary>
        /// <param name="pageNumber"></param>
        /// <returns></returns>
        private FaxPage GetFaxPage (int pageNumber)
        {
            FaxPage faxPage = new FaxPage(_theDevice, _faxJobIdentifier.FileHandleID, pageNumber, _theDevice);
            if (!faxPage.RetrieveFaxImageDataFromDevice())
            {
                LastError = faxPage.LastError;
            }

            return faxPage;
        }
        /// <summary>
        /// PostConfirmation - confirm a successful upload of a particular fax page/file handle
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postBody"></param>
        /// <returns></returns>
        private bool PostConfirmation(string url, NameValueCollection postBody)
        {
            string errorMessage = null;
            // Failure is detected by errorMessage being set, not by the returned flag.
            bool result = HPAppTools.AppUtilities.SetDynamicElements(_theDevice, postBody, url, -1, ref errorMessage);
            
            if (errorMessage != null)
            {
                HPTools.ValdeLor.DebugOutput.WriteLine("-> FaxDocument: (" + _theDevice.PortName + ") " +
                    "in PostConfirmation(), error occurred: " + errorMessage, HPTools.ValdeLor.DebugOutput.Summary);
                    
                LastError = errorMessage;
            }

            return result;
        }

	    /// <summary>
		/// Last error retrieval/convenience method.
		/// </summary>
		public string LastError
		{
			// Null means no error has been recorded for this document.
			get{return _lastError;}
            set{_lastError = value;}
		}

		/// <summary>
		/// Gives the Fax pages in the documnet.
		/// </summary>
		public ArrayList FaxPages
		{
			get{return _faxDocumentPages;}
		}

	}
}
