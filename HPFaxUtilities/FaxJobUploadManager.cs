using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using Com.HP.App.AppConstants;
using Com.HP.App.HPToolkit;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPAppTools;
using Com.HP.App.HPTools;
using ValdeLor = Com.HP.App.HPTools.ValdeLor;


namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    ///  FaxJobUploadManager:  this class processes an upload event/job that deals with downloading a
    /// fax job from a device and uploading it to a server application (currently the Formataters).
    /// </summary>
    public class FaxJobUploadManager
    {
        /// <summary>
        ///  FaxJobUploadManager constructor: this class does the following:
        /// 
        /// Given a FaxJobIdentifier (passed by a LEDM Event) the following steps occur:
        /// 
        ///   1) Get the Fax Document associated with the jobID (pages that have been received)
        ///   2) Store the Fax Document locally in a directory
        ///   3) Convert the fax pages (original scanImages that have been "PostScript"-ified)
        ///      to a format supported by the calling application (currently Formatters)
        ///   4) Update the FaxLog in the Registry (send a message to a singleton fax log processing thread)
        /// 
        /// </summary>
        /// <param name="faxJobID"></param>
        /// <param name="faxLog"></param>
        /// <param name="masterHostID"></param>
        /// <param name="theDevice"></param>
        /// <returns></returns>
        private FaxJobIdentifier _faxJobID;
        private ClientDevice _theDevice;
        private FaxLogProcessor _faxLogProcessor;
        /// <summary>
        /// Stays 0 unless the fax is complete, which is also the only case where it is read.
        /// </summary>
        private int _numPages;
        private string _masterHostID;
        /// <summary>
        /// The constructor does the whole job: fetch, store, and, when complete, convert and log.
        /// </summary>
        public FaxJobUploadManager (FaxJobIdentifier faxJobID, FaxLogProcessor faxLog, string masterHostID, ClientDevice theDevice)
        {
            _faxLogProcessor = faxLog;
            _masterHostID = masterHostID;
            _theDevice = theDevice;

            // This must come before GetFaxDocument, which reads _faxJobID.
            SetFaxJobIdentifier(faxJobID);

            FaxDocument faxDoc = GetFaxDocument();
            
            // A partial document is still stored. Failed pages are absent from FaxPages, so they
            // are not written.
            if (faxDoc.LastError != null)
            {
                ValdeLor.DebugOutput.WriteLine("-> FaxJobUploadManager: error occurred while retrieving fax document, {0}, storing it anyway: {1}", ValdeLor.DebugOutput.ErrorsOnly, faxDoc.LastError, _theDevice.PortName);
            }

            string fileReference;
            fileReference = StoreFaxDocument(faxDoc);

            // The storage folder is keyed by FaxLogID, so repeated calls for one fax add their
            // pages to the same folder.
            if (faxJobID.FaxComplete)
            {
                // Set the last page once...
                _numPages = faxJobID.LastPageInMemory;

                ConvertFaxImage(fileReference);

                // The log entry is added 5 seconds after the conversion task is handed off. The
                // wait blocks the calling thread.
                System.Threading.Thread.Sleep(5000);

                UpdateFaxLog(faxJobID.FaxLogID, fileReference);
            }
        }
        /// <summary>
        /// SetFaxJobIdentifier 
        /// So far we've been dealing with jobs from random devices (C500, Z5200, Lacanause...) from
        /// which the upload manager knows which fields are available and which are not.
        /// OJ4500/6500 falls into an interesting category: printer-only devices running OXPd. Because
        /// they don't run a scanning application, OXPd supports multi-page fax upload. This means that the
        /// upload manager will be called multiple times per fax, once per page, not only once.
        /// The consequence on the design is severe: we cannot consider (in the layout) that
        /// the job identifier and associated fields will be statically set. 
        /// 
        /// In other words, we're missing a setFaxJobIdentifier.
        /// </summary>
        /// <param name="faxJobID"></param>
        private void SetFaxJobIdentifier (FaxJobIdentifier faxJobID)
        {
            _faxJobID = faxJobID;
        }
        /// <summary>
        /// Simple parsing of pages, then store them locally
        /// </summary>
        /// <returns></returns>
        protected FaxDocument GetFaxDocument()
        {
            FaxDocument faxDoc = new FaxDocument(_faxJobID, _theDevice);
            faxDoc.RetrieveFaxPagesFromDevice();

            return faxDoc;
        }

        /// <summary>
        /// StoreFaxDocument: take the fax document that was created in GetFaxDocument and
        /// store it to a local file
        /// </summary>
        /// <param name="faxDoc"></param>
        /// <returns></returns>
        protected string StoreFaxDocument (FaxDocument faxDoc)
        {
            // The path ends with a separator so the page file name can be appended directly.
            // FaxLogID 12 gives ".../12/" + prefix + "3" for page 3.
            StringBuilder fileLocationBuf = new StringBuilder();
            fileLocationBuf.Append(_faxLogProcessor.FaxLogFolder(_theDevice.PortName))
                .Append(Path.DirectorySeparatorChar)
                .Append(IFaxConstants.FaxLogFaxDataReceivedDir)
                .Append(Path.DirectorySeparatorChar)
                .Append(_faxJobID.FaxLogID)
                .Append(Path.DirectorySeparatorChar);

            ArrayList pages = faxDoc.FaxPages;

            foreach (FaxPage page in pages)
            {
                // The name is the prefix plus the page number, with no extension, matching the
                // /InFile prefix the converter reads.
                string filePath = fileLocationBuf.ToString() + IFaxConstants.FaxPagePrefix + page.PageNumber.ToString();

                try
                {
                    // The directory is created lazily, so nothing is created when no page was
                    // retrieved. The path is still returned.
                    if (!Directory.Exists(fileLocationBuf.ToString()))
                    {
                        Directory.CreateDirectory(fileLocationBuf.ToString());

                        // Add Directory security.
                        OSUtils.AddDirectorySecurity(fileLocationBuf.ToString(), System.Security.AccessControl.FileSystemRights.FullControl,
                            System.Security.AccessControl.AccessControlType.Allow);
                    }

                    // An existing page file is never overwritten, so a page seen again in a later
                    // call keeps its first data.
                    if (!File.Exists(filePath))
                    {
                        ValdeLor.DebugOutput.WriteLine("FaxJobUploadManager: StoreFaxDocument, {0}, storing page {1} to {2}",
                            3, _theDevice.PortName, page.PageNumber, filePath);

                        using (FileStream output = new FileStream(filePath, FileMode.Create))
                        {
                            byte[] data = page.FaxImageData;

                            output.Write(data, 0, data.Length);
                        }

                        // Add File security.
                        OSUtils.AddFileSecurity(filePath, System.Security.AccessControl.FileSystemRights.FullControl,
                            System.Security.AccessControl.AccessControlType.Allow);
                    }
                }
                catch (System.Exception except)
                {
                    // Failures are handled per page. Each failing page shows its own dialog and
                    // turns fax upload off, and the loop continues. The device must hold
                    // "ViewProcessor" and "FaxReceive" entries.
                    ValdeLor.DebugOutput.WriteLine("FaxJobUploadManager.StoreFaxDocument(): Could not save fax: {0}\n{1}",
                        ValdeLor.DebugOutput.ErrorsOnly, except.Message, except.StackTrace);

                    //Show Error dialog box
                    HPAppTools.ViewProcessor viewProc = 
                        (HPAppTools.ViewProcessor) _theDevice["ViewProcessor"];
                    StringFactory sFactory = viewProc.StringFactory;
                    OOVMessageBox.Show(sFactory.GetString("res_HP_ToolboxFX"), 
                        sFactory.GetString("res_pc_recv_fax_not_saved"),
                        OOVMessageBoxButtons.OK, OOVMessageBoxImageType.Error);

                    IncomingFaxFactory ifaxFactory =
                        (IncomingFaxFactory) _theDevice["FaxReceive"];
                    ifaxFactory.TurnOffFaxUpload();
                }
            }

            // Returns the folder, not a file. It serves as the file reference for conversion and
            // the fax log.
            return fileLocationBuf.ToString();
        }
        /// <summary>
        /// ConvertFaxImage:  convert the recently saved "hpps" files to JPEG and TIFF formats
        /// if necessary. Full Tier1 Set Top Box solutions will need to convert to JPEG and TIFF and HTML
        /// Minimal SetTop Box (Iris) solutions will only need to convert JPEG
        /// We will support the "sending" of files as requested, but for our first PC3
        /// drop only JPEG and TIFF will be supported.
        /// </summary>
        /// <param name="fileReference"></param>
        protected void ConvertFaxImage(string fileReference)
        {
            Hashtable conversionFormats = new Hashtable();
            string format = _faxLogProcessor.SupportedImgTypes(_theDevice.PortName);
            // Entries are used verbatim, without trimming, so "jpg, tif" looks up " tif". Formats
            // missing from the table are dropped without notice.
            string[] formats = format.Split(',');

            NameValueCollection faxTable = LoadFormatsFile();
            foreach (string msRequestedFormat in formats)
            {
                string outputFormat = faxTable[msRequestedFormat];

                if (outputFormat != null)
                {
                    // Keyed by requested format, so a format listed twice is converted once.
                    conversionFormats[msRequestedFormat] = outputFormat;
                }
            }

            ValdeLor.DebugOutput.WriteLine("-> FaxJobUploadManager:ConverFaxImage, {0}, converting fax images to {1} formats",
                3, _theDevice.PortName, format);
            
            // Now try to use MFPDTF to convert IE CMYK to RGB images
            FaxImageConvertor convertor = new FaxImageConvertor(fileReference);
            // MfpDtf is always requested here.
            convertor.ConvertFaxImage(_numPages, conversionFormats, true, _theDevice);
        }
        /// <summary>
        /// LoadFormatsFile -
        /// </summary>
        /// <returns></returns>
        protected NameValueCollection LoadFormatsFile()
        {
            string resourceLoc = (string) Preferences.GetValue("ProductsDirectory");
            
            // The conversion table comes from a resource embedded in the assembly, not from the
            // products directory.
            return AppUtilities.ReadEmbeddedKeyValueFile("HPFaxUtilities", "HPFaxUtilities.fileConversionTable.txt");
        }
        /// <summary>
        /// UpdateFaxLog: using the fax log data associated with the job (FaxJobIdentifier), jobId, and the
        /// name of the file where the fax is stored (fileReference), update the fax log...
        /// </summary>
        /// <param name="faxJobID"></param>
        /// <param name="fileReference"></param>
        protected void UpdateFaxLog (int faxJobID, string fileReference)
        {
            // The entry records the page count and is keyed by the FaxLogID as a string.
            FaxLogEntry faxLogEntry = new FaxLogEntry(
                faxJobID.ToString(), fileReference, IFaxConstants.FaxViewerPDFFileName,
                IFaxConstants.FaxLogReceiveType, null, _numPages,
                null, null, false, null, null, _masterHostID, null, _theDevice.PortName);

            ValdeLor.DebugOutput.WriteLine("FaxJobUploadManager:UpdateFaxLog, {0}, updating the fax log with newly upload job",
                3, _theDevice.PortName);

            _faxLogProcessor.AddFaxLogEntry(_theDevice, faxLogEntry);
        }
        /// <summary>
        /// Update the fax log file reference after events have been processed
        /// </summary>
        /// <param name="faxLogID"></param>
        /// <param name="fileReference"></param>
        public void UpdateFaxLogFileReference (string faxLogID, string fileReference)
        {
            _faxLogProcessor.UpdateFileReference(_theDevice.PortName, fileReference, faxLogID);
        }
        /// <summary>
        /// GetFaxLogEntry: convenience method to grab the last entry added
        /// </summary>
        /// <returns></returns>
        public FaxLogEntry GetFaxLogEntry()
        {
            // Looks up the entry for this job's FaxLogID.
            return _faxLogProcessor.GetFaxLogEntry(_theDevice.PortName, _faxJobID.FaxLogID.ToString());
        }
        /// <summary>
        /// CleanUp - purges all resources...
        /// </summary>
        public void CleanUp()
        {
            // After this, any method that uses the device, processor or job throws
            // NullReferenceException.
            _faxJobID = null;
            _faxLogProcessor = null;
            _masterHostID = null;
            _theDevice = null;
        }
    }
}
