/*
 * Turns a device's fax-received-to-PC events into uploads of the new faxes to this computer.
 * InitializeFaxUpload subscribes OnFaxRecieveToPcEvent to the StateDevice for the device's port.
 * When an event arrives for that port, the device's fax upload state is set to Active, the
 * FaxUploadList is read, and each listed fax runs StartFaxUpload followed by FinishFaxUpload.
 * Those two share _uploadManager, which StartFaxUpload replaces for every job, so they must run as
 * a pair per job. FinishFaxUpload moves a complete fax's folder under a per-sender folder, updates
 * the log and can show a popup.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Com.HP.App.HPTools.ValdeLor;
using Com.HP.App.HPAppTools;
using Com.HP.App.HPToolkit;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects.StaticTree;
using Com.HP.App.Alerts;
using Com.HP.App.AppConstants;
using System.Collections.Specialized;

namespace Com.HP.App.HPFaxUtilities
{
    public class IncomingFaxFactory : IDeviceObject
    {
        private ClientDevice _theDevice;
        /// <summary>
        /// Holds the jobs from the latest notification; CleanUp clears it.
        /// </summary>
        private ArrayList _faxJobIDs;
        private FaxLogProcessor _faxLogProcessor;
        private FaxJobUploadManager _uploadManager;
        private string _masterHost;
        /// <summary>
        /// True while subscribed; it is set and cleared together with _masterHost.
        /// </summary>
        private bool _faxUploadInitialized;
        private bool _showNotificationUI;
        private StateDevice _stateDevice;

        public IncomingFaxFactory(ClientDevice device)
        {
            _theDevice = device;
            _faxUploadInitialized = false;
            _showNotificationUI = false;
        }

        public bool InitializeFaxUpload(string host, StateManager sm, FaxLogProcessor flp, bool showNotificationUI)
        {
			// Subscribes only when not already subscribed and the host is new or unset; a later
			// call with another host while subscribed changes nothing but the notification flag.
			if( _masterHost == null || (!host.Equals(_masterHost)) )
			{
				if( !_faxUploadInitialized )
				{
					DebugOutput.WriteLine("IncomingFaxFactory: InitializeFaxUpload, {0}, registering with StateManager",
						DebugOutput.Summary, _theDevice.PortName);
					_stateDevice = sm.GetStateDevice(_theDevice.PortName);
					_stateDevice.FaxRecieveToPcEvent += new StateDevice.FaxRecieveToPcEventHandler(OnFaxRecieveToPcEvent);
					_masterHost = host;
					_faxUploadInitialized = true;
					_faxLogProcessor = flp;
				}
			}
            // The notification choice is updated on every call, even when registration was
            // skipped.
            _showNotificationUI = showNotificationUI;
            return _faxUploadInitialized;
        }

        public void TurnOffFaxUpload()
        {
            if( _faxUploadInitialized )
            {
				DebugOutput.WriteLine("IncomingFaxFactory: TurnOffFaxUpload, {0}, unregistering with StateManager",
					DebugOutput.Summary, _theDevice.PortName);
				if( _stateDevice != null )
				{
					// A new delegate for the same method and instance compares equal to the one
					// added, so this removes the existing subscription.
					_stateDevice.FaxRecieveToPcEvent -= new StateDevice.FaxRecieveToPcEventHandler(OnFaxRecieveToPcEvent);
				}
				_masterHost = null;
                _faxUploadInitialized = false;
            }
            _showNotificationUI = false;
        }

        public void TurnOffFaxUpload(StateManager sm)
        {
            if( _faxUploadInitialized )
            {
                DebugOutput.WriteLine("IncomingFaxFactory: TurnOffFaxUpload, {0}, unregistering with StateManager",
                    DebugOutput.Summary, _theDevice.PortName);
                // This overload asks the StateManager for the StateDevice again instead of using
                // the cached one.
                StateDevice sd = sm.GetStateDevice(_theDevice.PortName);
                sd.FaxRecieveToPcEvent -= new StateDevice.FaxRecieveToPcEventHandler(OnFaxRecieveToPcEvent);
                _masterHost = null;
                _faxUploadInitialized = false;
            }
            _showNotificationUI = false;
        }

		private void NewFaxNotification()
		{
            DebugOutput.WriteLine("IncomingFaxFactory: NewFaxNotification, {0}, new incoming fax",
                DebugOutput.Summary, _theDevice.PortName);

            // Set fax state to Active
            bool state = SetDeviceToActiveState();

            // If the device does not accept the Active state, no upload list is fetched and
            // nothing is uploaded.
            if( state )
            {
                // Get list of new faxes
                _faxJobIDs = GetFaxJobIdentifiers();

                // Run through the list and do an upload for each new fax
                foreach( FaxJobIdentifier faxJobIDs in _faxJobIDs )
                {
                    // Each job is finished right after it starts because FinishFaxUpload reads
                    // _uploadManager, which the next StartFaxUpload overwrites.
                    StartFaxUpload(faxJobIDs);

                    FinishFaxUpload(faxJobIDs);
                }
            }
		}

        protected ArrayList GetFaxJobIdentifiers()
        {
            DebugOutput.WriteLine("IncomingFaxFactory: GetFaxJobIdentifiers, {0}, retrieving XML that identifies fax job",
                DebugOutput.Summary, _theDevice.PortName);

            string message;

            // Get the fax UploadList
            FaxUploadList faxUploadList = (FaxUploadList)AppUtilities.GetDynamicObject(_theDevice, "FaxUploadList", -1, out message);

            // Create a list of fax identifiers
            ArrayList faxJobIdentifierList = new ArrayList();

            // When the list has no NewFax entries, an empty list is returned and no uploads occur.
            if( faxUploadList.NewFax != null )
            {
                // Put the information for the new faxes into the fax identifiers list
                foreach( NewFaxType newFax in faxUploadList.NewFax )
                {
                    FaxJobIdentifier faxJobIDs = 
                        new FaxJobIdentifier(newFax.FileHandle, newFax.id, newFax.FirstPageInMemory, newFax.LastPageInMemory, newFax.FaxComplete);
                    faxJobIdentifierList.Add(faxJobIDs);
                }
            }
            return faxJobIdentifierList;
        }

        protected void StartFaxUpload(FaxJobIdentifier faxJobIDs)
        {
            DebugOutput.WriteLine("IncomingFaxFactory: StartFaxUpload, {0}",
                DebugOutput.Summary, _theDevice.PortName);

            // Upload all of the pages of a fax to the device
            _uploadManager = new FaxJobUploadManager(faxJobIDs, _faxLogProcessor, _masterHost, _theDevice);
        }

        protected bool SetDeviceToActiveState()
        {
            DebugOutput.WriteLine("IncomingFaxFactory: SetDeviceToActiveState, {0}",
                DebugOutput.Summary, _theDevice.PortName);

            // Obtain phx.xml
            string xmlErrorMsg;
            Phx phXMLObject = (Phx)AppUtilities.GetStaticTreeObject(_theDevice, -1, out xmlErrorMsg);

            // Set it to Active to start
            NameValueCollection nameValuePairs = new NameValueCollection();
            // The value written is the device's own Active value from the static tree, stored
            // under the FaxUploadState element name.
            nameValuePairs[IFaxConstants.FaxUploadState] = phXMLObject.FaxUploadStateSupport.Active.ToString();

            // The result of writing that element becomes the method's result.
            return AppUtilities.SetDynamicElements(_theDevice, nameValuePairs, -1, out xmlErrorMsg);
        }

        protected string MoveDataToNewDirectory(FaxLogEntry logEntry)
        {
            string faxNumber = logEntry.FaxNumber;
            string date = logEntry.TimeDate;
            // Worked example: a FileReference of C:\Faxes\Job1\ loses its last character to give
            // the folder C:\Faxes\Job1, and its parent C:\Faxes becomes the base. With fax number
            // 555 the target is C:\Faxes\555\ plus TimeDate plus a separator. With a blank number
            // it is C:\Faxes\OtherFaxes\ plus TimeDate plus a separator.
            string completeFilePath = logEntry.FileReference.Remove(logEntry.FileReference.Length - 1, 1);
            int filenameIndex = completeFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            System.Text.StringBuilder tempSB = new System.Text.StringBuilder(completeFilePath.Substring(0, filenameIndex));
            string newFilePath;

            if( !faxNumber.Trim().Equals(string.Empty) )
            {
                tempSB.Append(System.IO.Path.DirectorySeparatorChar).Append(faxNumber.Trim());
                
                if( !System.IO.Directory.Exists(tempSB.ToString()) )
				{
                    try
                    {
                        System.IO.Directory.CreateDirectory(tempSB.ToString());
                    }
                    catch(Exception e1)
					{
						DebugOutput.WriteLine("IncomingFaxFactory.MoveDataToNewDirectory() exception creating folder: {0}.",
							DebugOutput.ErrorsOnly, e1.Message);
						// If the per-number folder cannot be created, the fax goes to OtherFaxes
						// instead; this second CreateDirectory is not guarded, so its failure
						// leaves the method.
						tempSB = new System.Text.StringBuilder(completeFilePath.Substring(0, filenameIndex));
						tempSB.Append(System.IO.Path.DirectorySeparatorChar).Append("OtherFaxes");
						System.IO.Directory.CreateDirectory(tempSB.ToString());
					}
				}

                tempSB.Append(System.IO.Path.DirectorySeparatorChar).Append(date).Append(System.IO.Path.DirectorySeparatorChar);
            }
            else
            {
                tempSB.Append(System.IO.Path.DirectorySeparatorChar).Append("OtherFaxes");

                if( !System.IO.Directory.Exists(tempSB.ToString()) )
                {
                    System.IO.Directory.CreateDirectory(tempSB.ToString());
                }

                tempSB.Append(System.IO.Path.DirectorySeparatorChar).Append(date).Append(System.IO.Path.DirectorySeparatorChar);
            }

            try
            {
                // Directory.Move relocates the whole folder and throws if the destination exists,
                // as with a second fax from the same number at the same TimeDate; any failure
                // keeps the original FileReference.
                System.IO.Directory.Move(completeFilePath, tempSB.ToString());
                newFilePath = tempSB.ToString();
            }
            catch(Exception e)
            {
                DebugOutput.WriteLine("IncomingFaxFactory.MoveDataToNewDirectory() exception: {0}, using {1} folder instead.",
                    DebugOutput.ErrorsOnly, e.Message, logEntry.FileReference);
                newFilePath = logEntry.FileReference;
            }

            return newFilePath;
        }

		protected void FinishFaxUpload(FaxJobIdentifier faxJobIdentifier)
		{
			DebugOutput.WriteLine("IncomingFaxFactory: FinishFaxUpload, {0}, entering...",
				DebugOutput.ErrorsOnly, _theDevice.PortName);

			// Only complete faxes are moved and logged here; the popup is added when notifications
			// are enabled, and incomplete faxes get no action.
			if( _showNotificationUI && faxJobIdentifier.FaxComplete )
			{
				ViewProcessor vp = (ViewProcessor)_theDevice["ViewProcessor"];
				HPToolkit.StringFactory sf = vp.StringFactory;
				FaxLogEntry fle = _uploadManager.GetFaxLogEntry();
				
				// Move faxes if necessary
				string newFilePath = MoveDataToNewDirectory(fle);
				// An unchanged path means the move failed, so the log is updated only after a real
				// move, keyed by DeviceFaxLogID.
				if( !newFilePath.Equals(fle.FileReference) )
				{
					_uploadManager.UpdateFaxLogFileReference(fle.DeviceFaxLogID, newFilePath);
				}

				AlertInfo alertInfo = new AlertInfo();
				alertInfo.ShortDescription = sf.GetString("res_FaxReceived");
				alertInfo.LongDescription = sf.GetString("res_FaxHasBeenReceivedToThisComputer");

				string pages = sf.GetString("res_num_pages_col") + " " + fle.NumberOfPages.ToString();
				string from = sf.GetString("res_From") + " " + fle.FaxNumber;
				string timeDate = fle.TimeDate;
				DateTime dt = AppUtilities.GetTimeDate(fle.TimeDate);
				string date = sf.GetString("res_Date_colon") + " " + dt.ToString(sf.CurrentCulture);

				alertInfo.LongDescription = alertInfo.LongDescription + "\r\r\n" + pages + "\r\n" + from + "\r\n" + date;
				// The alert's URL field carries the fax file path: the folder path followed
				// directly by the file name.
				alertInfo.OrderSuppliesURL = newFilePath + fle.FileName;
				alertInfo.OrderSuppliesURLText = sf.GetString("res_ViewFax");

				alertInfo.Severity = "Notification";
				alertInfo.FriendlyName = _theDevice.FriendlyName;
                alertInfo.EventName = "FaxUploadedNotification";

				// TopMost is raised for Show and dropped afterwards, bringing the popup to the
				// front without keeping it above other windows.
				PopupNotification pn = new PopupNotification(alertInfo, GetDeviceImage(), GetBMP("Alerts.resources.images.msgnotific.bmp"), _theDevice);
				pn.TopMost = true;
				pn.Show();
				pn.TopMost = false;
			}
			else
			{
				if( faxJobIdentifier.FaxComplete )
				{
					FaxLogEntry fle = _uploadManager.GetFaxLogEntry();
					
					// Move faxes if necessary
					string newFilePath = MoveDataToNewDirectory(fle);
					if( !newFilePath.Equals(fle.FileReference) )
					{
						_uploadManager.UpdateFaxLogFileReference(fle.DeviceFaxLogID, newFilePath);
					}
				}
			}
		}

        /// <summary>
        /// Loads a bitmap embedded in the assembly that defines AlertInfo and makes the color at
        /// pixel (1, 1) transparent across the image.
        /// </summary>
        private Image GetBMP(string BMPName)
        {
            AlertInfo ai = new AlertInfo();
            System.IO.Stream strm = ai.GetType().Assembly.GetManifestResourceStream(BMPName);
            byte[] Buffer = new byte[strm.Length];
            strm.Read(Buffer, 0, Convert.ToInt32(strm.Length));
            System.Drawing.ImageConverter imgconv = new  ImageConverter();
            imgconv.CanConvertFrom(Buffer.GetType());
            Bitmap bmpImage = (Bitmap)imgconv.ConvertFrom(Buffer);
            Color cGetPixel = bmpImage.GetPixel(1, 1);
            bmpImage.MakeTransparent(cGetPixel);
            strm.Close();
            return bmpImage;
        }

        private Image GetDeviceImage()
        {
            // Looks for productPath\resources\images\ plus the model name with .bmp, then the .gif
            // with the same name; any load failure is logged and null is returned.
            string productPath = (string)_theDevice["ProductPath"];
            string model = (string)_theDevice["Model"];
            string productImage = productPath + "\\resources\\images\\" + model + ".bmp";

            if( !System.IO.File.Exists(productImage) )
            {
                productImage = productPath + "\\resources\\images\\" + model + ".gif";
            }

            Bitmap deviceImage = null; 
			try
			{
				// Use temporary variables until we know everything is good. The meat
				// of this code could throw exceptions
				System.IO.FileStream stream = new System.IO.FileStream(productImage, System.IO.FileMode.Open,
					System.IO.FileAccess.Read, System.IO.FileShare.Read);
				byte[] buffer = new byte[stream.Length];
				stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
				stream.Close();
				System.Drawing.ImageConverter imgconv = new  ImageConverter();
				deviceImage = (Bitmap)imgconv.ConvertFrom(buffer);
				Color cGetPixel = deviceImage.GetPixel(1, 1);
				deviceImage.MakeTransparent(cGetPixel);
			}
			catch(Exception ei)
			{
				DebugOutput.WriteLine("IncomingFaxFactory.GetDeviceImage() exception: {0}", DebugOutput.ErrorsOnly, ei.Message);
			}
			return deviceImage;
		}

        public override string ToString()
        {
            return GetType().FullName;
        }

        /// <summary>
        /// Drops the job list, the upload manager and the stored references, including the device;
        /// it does not remove the event subscription, which TurnOffFaxUpload does.
        /// </summary>
        public void CleanUp()
        {
            // Clean out the fax job identifiers list
            if( _faxJobIDs != null )
            {
                _faxJobIDs.Clear();
                _faxJobIDs = null;
            }

            if( _uploadManager != null )
            {
                _uploadManager.CleanUp();
                _uploadManager = null;
            }

            _masterHost = null;
            _faxLogProcessor = null;
            _theDevice = null;
        }

		private void OnFaxRecieveToPcEvent(string devicePort)
        {
            // Events are filtered by port, so only those for this device start a notification.
            if( devicePort.Equals(_theDevice.PortName) )
            {
                NewFaxNotification();
            }
		}
    }
}
