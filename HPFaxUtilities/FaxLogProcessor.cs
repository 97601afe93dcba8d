using System;
using System.Collections;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Com.HP.App.Alerts;
using Com.HP.App.AppConstants;
using Com.HP.App.HPAppTools;
using Com.HP.App.HPTools;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects.StaticTree;
using ValdeLor = Com.HP.App.HPTools.ValdeLor;



namespace Com.HP.App.HPFaxUtilities
{
	/// <summary>
	/// Table keyed by device PortName, holding one FaxLogSettings per fax-capable device. Devices
	/// without fax functionality never get an entry, so GetSettings returns null for them.
	/// </summary>
	public class FaxLogProcessor : Hashtable, IStartupModule
	{
		private bool				_displayJobNumber = true;
		protected EnumerateClientDeviceList _deviceList;
		protected InitAlerts		_alertsModule;
		protected bool				_disposed;
		protected System.Windows.Forms.Timer	_stateDevTimer;


		public FaxLogProcessor()
		{
			_disposed = false;
		}
		
		#region IStartupModule Members
		/// <summary>
		/// Requires the "Enumeration" and "Alerts" entries in modules. A missing "Enumeration"
		/// entry leaves _deviceList null, and the event subscription below then throws.
		/// </summary>
		public void InitializeModule(Hashtable modules)
		{
			ValdeLor.DebugOutput.WriteLine("FaxLogProcessor: entering constructor...", 3);

			_deviceList	= (EnumerateClientDeviceList)modules["Enumeration"];
			_alertsModule = (InitAlerts)modules["Alerts"];

			// Subscribing before walking the current list means a device added during the walk
			// still raises an add event. OnAddDevice skips ports that already have settings.
			RegisterForEnumerationChanges();
			EnumerateSettings();
			
			ValdeLor.DebugOutput.WriteLine("FaxLogProcessor: ...exiting constructor", 3);
		}

		/// <summary>
		/// Only sets the flag that ModuleDisposed reports. Subscriptions and timers are left as
		/// they are.
		/// </summary>
		public void ShutDown()
		{
			_disposed = true;
		}

		public bool ModuleDisposed
		{
			get
			{
				return _disposed;
			}
		}
		#endregion

		private void RegisterForEnumerationChanges()
		{
			_deviceList.ClientEnumerationAdditionEvent += new DeviceEnumAddEventHandler(OnAddDevice);
			_deviceList.ClientEnumerationRemoveEvent += new DeviceEnumRemoveEventHandler(OnRemoveDevice);
		}

		private void UnregisterForEnumChanges()
		{
			// Removing with a new delegate instance works because delegates compare equal by
			// target and method.
			_deviceList.ClientEnumerationAdditionEvent -= new DeviceEnumAddEventHandler(OnAddDevice);
			_deviceList.ClientEnumerationRemoveEvent -= new DeviceEnumRemoveEventHandler(OnRemoveDevice);
		}

		/// <summary>
		/// Enumerate current settings
		/// </summary>
		protected void EnumerateSettings()
		{
			// This snapshot is taken before Clear, so the lookup below sees entries that existed
			// when this method was entered.
			Hashtable savedSettings = GetAllDeviceSettings();

			//reset the devicelist - should only add devices and remove devices that are not
			//in the _deviceList
			Clear();

			Hashtable devList = _deviceList.DeviceList;
			//for each device in the devicelist hashtable
			foreach (ClientDevice device in devList.Values)
			{
				FaxLogSettings settings = (FaxLogSettings)savedSettings[device.PortName];
				if (settings == null)
				{
					//create a FaxLogSettings for the device
					ProcessDevice(device);
				}
			}
		}

		/// <summary>
		/// GetAllDeviceSettings
		/// </summary>
		/// <returns>Hashtable of all device settings</returns>
		protected Hashtable GetAllDeviceSettings()
		{
			Hashtable dst = new Hashtable();
			foreach (string deviceAddress in this.Keys)
			{
				dst[deviceAddress] = GetSettings(deviceAddress);
			}
			return dst;
		}

		/// <summary>
		/// Add the device address and FaxLogSettings to the hashtable
		/// </summary>
		/// <param name="deviceAddress"></param>
		/// <param name="faxLogSettings"></param>
		protected void AddSettings(String deviceAddress, FaxLogSettings faxLogSettings)
		{
			this[deviceAddress] = faxLogSettings;
		}

		/// <summary>
		/// Get saved FaxLogSettings for specified device
		/// </summary>
		/// <param name="deviceAddress"></param>
		/// <returns></returns>
		protected FaxLogSettings GetSettings(String deviceAddress)
		{
			return (FaxLogSettings)this[deviceAddress];
		}

		/// <summary>
		/// Create FaxLogSettings for each device as appropriate
		/// </summary>
		/// <param name="device"></param>
		protected void ProcessDevice(ClientDevice device)
		{
			XmlObjectManager xmlObjManager = (XmlObjectManager)device["XmlObjectManager"];
			string status = null;
			// Only PLSDM-managed devices are handled. Any other manager type gets no settings
			// entry.
			if (xmlObjManager is PlsdmXmlObjectManager)
			{
				Phx phx = (Phx)AppUtilities.GetStaticTreeObject(device, -1, out status);
				// A non-null status means the static tree could not be read. Processing is retried
				// from OnDeviceConnected once the device connects.
				if (status != null )
				{
					xmlObjManager.DeviceConnected += new XmlObjectManager.DeviceConnectedEventHandler(OnDeviceConnected);
				}
				else if(phx != null && phx.FaxFunctionalitySpecified == true && phx.FaxFunctionality == true)
				{
					FaxLogSettings settings = (FaxLogSettings)PersistenceManager.GetObject(device.DeviceIdentifier, 
						"FaxLogSettings");
					// Only the first run for a device builds settings from device values. Later
					// runs use the persisted copy, which restores only NumMinutes,
					// FaxLogFolderAppend, Filter and Initialized.
					if (settings == null)
					{
						// Need to find appropriate file extensions
						settings = new FaxLogSettings(
								(int)device["NumMinutes"],
								(string)device["FaxLogFolderPrefix"],
								(string)device["ImageFilter"], device);

						PersistenceManager.SetObject(device.DeviceIdentifier, 
							"FaxLogSettings", settings);
					}
					// Must come before InitializeFaxLog, which looks the settings up again by
					// PortName through GetFaxLog.
					AddSettings(device.PortName, settings);
					InitializeFaxLog(device, settings);
				}
			}
		}

		/// <summary>
		/// OnDeviceConnected - event handler, this prevents creating a FaxLogSettings upon device creation, which
		/// would fail since the device used is in connect mode at the time.  After a device connects it will raise
		/// the DeviceConnected event which will call process device again
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDeviceConnected(object sender, EventArgs e)
		{
			XmlObjectManager xmlObjManager = (XmlObjectManager)sender;
			// Unsubscribing first makes each subscription fire at most once. A later failed
			// static-tree read subscribes again.
			xmlObjManager.DeviceConnected -= new XmlObjectManager.DeviceConnectedEventHandler(OnDeviceConnected);
			ProcessDevice(xmlObjManager.Device);
		}

		/// <summary>
		/// Event handler for Device Enumeration addition
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnAddDevice(object sender, DevEnumEventArgs e)
		{
			try
			{
				// Any exception here is logged and swallowed, so a device that fails stays without
				// an entry until it is added again.
				ClientDevice device = _deviceList[e.PortName];
				Hashtable savedSettings = GetAllDeviceSettings();
				FaxLogSettings settings = (FaxLogSettings)savedSettings[device.PortName];
				if (settings == null)
				{
					ProcessDevice(device);
				}
			}
			catch(Exception ex)
			{
				ValdeLor.DebugOutput.WriteLine("FaxLogProcessor.OnAddDevice() Exception occurred: {0}", 
					ValdeLor.DebugOutput.ErrorsOnly, ex.Message);
			}
		}

		/// <summary>
		/// Event handler for Device Enumeration removal
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnRemoveDevice(object sender, DevEnumEventArgs e)
		{
			try
			{
				FaxLogSettings fls = GetSettings(e.PortName);
				if (fls != null)
				{
					// the scrubber's timer would go on with no device
					StopLogDataScrubber(fls);
				}
				// Hashtable.Remove ignores a missing key, so removing a port that never had
				// settings is harmless.
				Remove(e.PortName);
				// Remove FaxLogSettings entry from hashtable
			}
			catch(Exception ex)
			{
				ValdeLor.DebugOutput.WriteLine("FaxLogProcessor.OnRemoveDevice() Exception occurred: {0}", 
					ValdeLor.DebugOutput.ErrorsOnly, ex.Message);
			}
		}

		/// <summary>
		/// Perform any initialization of fax log and persistence for fax log
		/// folder for a device-specific fax log
		/// </summary>
		/// <param name="device"></param>
		/// <param name="fls"></param>
		private void InitializeFaxLog(ClientDevice device, FaxLogSettings fls)
		{
			// Attempt to retrieve a fax log from storage
			fls.LocalFaxLog = GetLocalFaxLog(device.DeviceIdentifier, fls, true);

			// With no persisted log, the log is fetched from the device. With update true, it is
			// also synchronized and stored.
			if (fls.LocalFaxLog == null)
			{
				fls.LocalFaxLog = Hashtable.Synchronized(new Hashtable());
				fls.LocalFaxLog = GetFaxLog(device, true);
			}
			
			// Must be set before CreateFaxLogDataScrubber, which hands FaxDataFolder to the
			// scrubber.
			fls.FaxDataFolder = GetFaxDataPath(device.DeviceIdentifier,
				fls.FaxLogFolderAppend);

			CreateFaxLogDataScrubber (device.PortName, fls, null);

			if (IsFaxLogPollingTurnedOn(device.DeviceIdentifier))
			{
				RegisterForFaxLogNotifications(device);
			}
		}

		/// <summary>
		/// Get path to fax data folder.  Create prefixes persistence folder location.
		/// </summary>
		/// <param name="devRef"></param>
		/// <param name="pathElement"></param>
		/// <returns></returns>
		private String GetFaxDataPath(String devRef, String pathElement)
		{
			String path = GetPersistenceDirectory().ToString();
			// The folder name is pathElement, '_' and devRef, for example "Fax" and "dev1" give
			// "Fax_dev1". CreateDirectory is a no-op when the folder already exists.
			DirectoryInfo di = Directory.CreateDirectory(path
				+ Path.DirectorySeparatorChar + pathElement + '_' + devRef);
			OSUtils.AddDirectorySecurity(di.FullName, 
				FileSystemRights.FullControl, AccessControlType.Allow);
			return di.FullName;
		}

		/// <summary>
		/// Register for job events for the specified device
		/// </summary>
		/// <param name="device"></param>
		public void RegisterForFaxLogNotifications(ClientDevice device)
		{
			FaxLogSettings fls = GetSettings(device.PortName);
			// The flag prevents subscribing twice to the same state device.
			if (fls.RegisteredForFaxLogNotifications == false)
			{
				StateManager sm = _alertsModule.GetMasterManager;
				StateDevice stateDev = sm.GetStateDevice(device.PortName);
				// The state device may not exist yet. A one-second GUI timer polls for it and
				// calls this method again once it appears.
				if (stateDev == null)
				{
					fls.CreateStateDeviceTimer(this, sm);
				}
				else
				{
					stateDev.FaxLogChangedEvent += new StateDevice.FaxLogChangedEventHandler(OnFaxLogChangedEvent);
					PersistedBoolean isPolling = new PersistedBoolean(true);
					// Polling is persisted as on only after the subscription actually succeeded.
					PersistenceManager.SetObject(device.DeviceIdentifier, IFaxConstants.FaxLogPolling, isPolling);
					fls.RegisteredForFaxLogNotifications = true;
				}
			}
		}

		/// <summary>
		/// Unregister for job events for the specified device
		/// </summary>
		/// <param name="device"></param>
		protected void UnregisterForFaxLogNotifications(ClientDevice device)
		{
			FaxLogSettings fls = GetSettings(device.PortName);
			if (fls.RegisteredForFaxLogNotifications == true)
			{
				StateManager sm = _alertsModule.GetMasterManager;
				StateDevice stateDev = sm.GetStateDevice(device.PortName);
				stateDev.FaxLogChangedEvent -= new StateDevice.FaxLogChangedEventHandler(OnFaxLogChangedEvent);
				PersistedBoolean isPolling = new PersistedBoolean(false);
				PersistenceManager.SetObject(device.DeviceIdentifier,
					IFaxConstants.FaxLogPolling, isPolling);
				fls.RegisteredForFaxLogNotifications = false;
			}
		}

		/// <summary>
		/// Is Fax Log Polling turned on for a ToolboxFX device
		/// and set flag to be default to false if not found
		/// </summary>
		/// <param name="devRef"></param>
		/// <returns></returns>
		public bool IsFaxLogPollingTurnedOn(String devRef)
		{
			// A first query persists false as the default, so later queries find a stored value.
			PersistedBoolean isPolling = (PersistedBoolean)PersistenceManager.GetObject(
				devRef, IFaxConstants.FaxLogPolling);
			if (isPolling == null)
			{
				isPolling = new PersistedBoolean(false);
				PersistenceManager.SetObject(devRef, IFaxConstants.FaxLogPolling,
					isPolling);
				return false;
			}
			else if (isPolling.BooleanValue)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True only when receive-to-PC is on and the master host ID matches computer name, '_' and
		/// devRef, ignoring case. For example, "PC1_dev" matches "pc1_DEV".
		/// </summary>
		bool IsMasterHost(String devRef, FaxTasks faxTasks)
		{
			if (faxTasks.ReceiveToPC == true 
				&& faxTasks.FaxMasterHostID != null)
			{
				String compID = AppUtilities.ComputerName
					+ '_' + devRef;
				String mstrID = faxTasks.FaxMasterHostID;
				if (String.Compare(compID, mstrID, true) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Set Fax Log Polling state for specified ToolboxFX device
		/// </summary>
		/// <param name="device"></param>
		/// <param name="onOff"></param>
		public void SetFaxLogPollingState(ClientDevice device, bool onOff)
		{
			if (onOff == true)
			{
				RegisterForFaxLogNotifications(device);
			}
			else
			{
				UnregisterForFaxLogNotifications(device);
			}
		}

		/// <summary>
		/// Return list of image type extensions for device
		/// </summary>
		/// <param name="devRef"></param>
		/// <returns></returns>
		public String SupportedImgTypes(String devRef)
		{
			FaxLogSettings fls = GetSettings(devRef);
			return fls.Filter;
		}

		/// <summary>
		/// Add a new Hashtable containing (Time/Date of fax, FaxLogEntry) to the
		/// local Hashtable for the specified device
		/// </summary>
		/// <param name="device"></param>
		/// <param name="logEntry"></param>
		/// <returns></returns>
		public Hashtable AddFaxLogEntry(ClientDevice device, FaxLogEntry logEntry)
		{
			// The device log is always fetched fresh here. The entry is stored only if the device
			// still has an entry with the same DeviceFaxLogID; otherwise null is returned and
			// nothing is persisted.
			FaxLogSettings fls = GetSettings(device.PortName);
			fls.DeviceFaxLog = GetDeviceFaxLog(device, fls, true);
			FaxLogEntry faxLogEntry = GetDeviceFaxLogEntryByID(fls, logEntry.DeviceFaxLogID);

			if (faxLogEntry != null)
			{
				SynchronizeFaxLogEntryFields(faxLogEntry, logEntry);

				// Keyed by logEntry.TimeDate after the device's TimeDate has been copied into it.
				fls.LocalFaxLog[logEntry.TimeDate] = logEntry;

				StoreFaxLogLocally(device.DeviceIdentifier, fls.LocalFaxLog);
				return fls.LocalFaxLog;
			}
			return null;
		}

		/// <summary>
		/// Get the FaxLogEntry from the local FaxLog based on its DeviceFaxLogID
		/// </summary>
		/// <param name="fls"></param>
		/// <param name="logID"></param>
		/// <returns></returns>
		private FaxLogEntry GetLocalFaxLogEntryByID(FaxLogSettings fls, String logID)
		{
			foreach (FaxLogEntry faxLogEntry in fls.LocalFaxLog.Values)
			{
				if (faxLogEntry.DeviceFaxLogID.Equals(logID))
				{
					return faxLogEntry;
				}
			}
			return null;
		}

		/// <summary>
		/// Get the FaxLogEntry from the Device FaxLog based on its DeviceFaxLogID
		/// </summary>
		/// <param name="fls"></param>
		/// <param name="logID"></param>
		/// <returns></returns>
		private FaxLogEntry GetDeviceFaxLogEntryByID(FaxLogSettings fls, String logID)
		{
			foreach (FaxLogEntry faxLogEntry in fls.DeviceFaxLog.Values)
			{
				if (faxLogEntry.DeviceFaxLogID.Equals(logID))
				{
					return faxLogEntry;
				}
			}
			return null;
		}

		public FaxLogEntry SetFaxLogEntryAsRead(ClientDevice device, String faxLogTimeDate)
		{
			FaxLogSettings fls = GetSettings(device.PortName);
			// The second argument is matched against DeviceFaxLogID, not against a key. An unknown
			// ID yields null and the next line throws.
			FaxLogEntry fLogEntry = GetFaxLogEntry(device.PortName, faxLogTimeDate);
			fLogEntry.FaxReadFlag = true;

			StoreFaxLogLocally(device.DeviceIdentifier, fls.LocalFaxLog);
			return fLogEntry;
		}

		public FaxLogEntry GetFaxLogEntry(String devRef, String faxLogTimeDate)
		{
			FaxLogSettings fls = GetSettings(devRef);
			FaxLogEntry fLogEntry = GetLocalFaxLogEntryByID(fls, faxLogTimeDate);
			return fLogEntry;
		}

		public void UpdateFileReference(String devRef, String fileReference, String faxLogID)
		{
			FaxLogSettings fls = GetSettings(devRef);
			// Changes only the in-memory entry. It reaches disk with the next StoreFaxLogLocally.
			FaxLogEntry faxLogEntry = GetLocalFaxLogEntryByID(fls, faxLogID);
			faxLogEntry.FileReference = fileReference;
		}

		public String FaxLogFolder(String devRef)
		{
			FaxLogSettings fls = GetSettings(devRef);
			return fls.FaxDataFolder;
		}

		/// <summary>
		/// Retrieve fax log from toolbox service
		/// </summary>
		/// <param name="device"></param>
		/// <returns></returns>
		public Hashtable GetFaxLog(ClientDevice device, bool update)
		{
			FaxLogSettings fls = GetSettings(device.PortName);
			fls.DeviceFaxLog = GetDeviceFaxLog(device, fls, update);

			// Synchronization runs only after a successful fresh fetch. Otherwise the existing
			// local log is returned unchanged.
			if ((update == true) && (fls.DeviceFaxLog != null)
				&& (fls.LastError == null))
			{
				SynchronizeLocalDeviceFaxLogs(device, fls);
			}
			return fls.LocalFaxLog;
		}

		protected Hashtable GetLocalFaxLog(String devRef, FaxLogSettings fls, bool update)
		{
			Hashtable fLog = fls.LocalFaxLog;

			if (update == true)
			{
				IFormatter formatter = new SoapFormatter();
				Stream strmFaxLog = null;

				try
				{
					StringBuilder sbFaxLogPersistFile = GetPersistenceDirectory();
					// This file name must stay identical to the one in StoreFaxLogLocally. Dots in
					// devRef become underscores, for example "a.b.c" gives "a_b_c_FaxLog.bin".
					sbFaxLogPersistFile.Append( "\\" + devRef.Replace('.', '_') + "_FaxLog.bin" );
					OSUtils.AddFileSecurity(sbFaxLogPersistFile.ToString(), FileSystemRights.FullControl, AccessControlType.Allow);
					strmFaxLog = new FileStream(sbFaxLogPersistFile.ToString(), FileMode.Open, FileAccess.Read, FileShare.Read);
					fLog = (Hashtable)formatter.Deserialize(strmFaxLog);
				}
				catch (Exception e)
				{
					// A missing or unreadable file is only logged. The method then returns the
					// current LocalFaxLog, which is null on first initialization.
					ValdeLor.DebugOutput.WriteLine("Persistence file not found: {0}", ValdeLor.DebugOutput.ErrorsOnly, e.Message);
				}
				finally
				{
					if (strmFaxLog != null)
					{
						strmFaxLog.Close();
					}
				}
			}
			return fLog;
		}

		protected Hashtable GetDeviceFaxLog(ClientDevice device, FaxLogSettings fls, bool update)
		{
			Hashtable fLog = fls.DeviceFaxLog;
			// Reset so that LastError reflects only this call.
			fls.LastError = null;
			string status = null;
			// With update false, the device is queried only when nothing is cached yet.
			if (update == true || fLog == null)
			{
				FaxLog faxLog = null;
				try
				{
					faxLog = (FaxLog)AppUtilities.GetDynamicObject(device, "FaxLog", -1, out status);
				}
				catch (Exception e)
				{
					// A thrown fetch is treated like a failed status: logged and recorded in
					// LastError, with an empty table returned.
					fLog = Hashtable.Synchronized(new Hashtable());
					status = e.Message;
				}

				if (status == null)
				{
					fLog = Hashtable.Synchronized(new Hashtable());
					if (faxLog.FaxLogEntry != null)
					{
						FaxLogFaxLogEntry[] faxLogEntrys = faxLog.FaxLogEntry;
						foreach (FaxLogFaxLogEntry flfle in faxLogEntrys)
						{
							FaxLogEntry faxLogEntry = new FaxLogEntry(flfle.EntryID.ToString(),
								null,
								null,
								flfle.Type,
								flfle.TimeDate,
								flfle.NumPages,
								flfle.FaxNumber,
								flfle.ResultCode,
								false,
								null,
								flfle.SWFaxLogEntryID.ToString(),
								null,
								null,
								device.PortName);
							
							// Two device entries with the same TimeDate would overwrite each
							// other. The later one gets a derived key, while its TimeDate field
							// keeps the original value.
							if (fLog.Contains(faxLogEntry.TimeDate))
							{
								fLog[this.NextTimeDate( fLog, faxLogEntry.TimeDate )] = faxLogEntry;
							}
							else
							{
								fLog[faxLogEntry.TimeDate] = faxLogEntry;
							}
							// One flag is shared by all devices. The last entry that specifies it
							// decides.
							if (flfle.DisplayJobNumberSpecified)
							{
								if (flfle.DisplayJobNumber == 0)
								{
									_displayJobNumber = false;
								}
								else
								{
									_displayJobNumber = true;
								}
							}

						}
					}
				}
				else
				{
					ValdeLor.DebugOutput.WriteLine("FaxLogProcessor: GetDeviceFaxLog(), could not obtain device fax log: {0}",
						ValdeLor.DebugOutput.ErrorsOnly, status);
					fls.LastError = status;
				}
			}
			return fLog;
		}

		/// <summary>
		/// Increment the timedate one millisecond, 
		/// </summary>
		/// <param name="deviceFaxLog">Current fax log to scan for increments</param>
		/// <param name="timeDate">Current timedate that contains a conflict</param>
		/// <returns>new timedate that does not conflict with current fax entries</returns>
		private String NextTimeDate( Hashtable deviceFaxLog, String timeDate )
		{
			// TimeDate must be numeric, or long.Parse throws outside any catch. Example: "1234"
			// collides, so 1234000 is tried, then 1234001, until a free key is found.
			long td = long.Parse( timeDate );
			td = td * 1000;
			while (deviceFaxLog.Contains( td.ToString()))
			{
				td++;
			}
			return td.ToString();
		}

		protected void SynchronizeLocalDeviceFaxLogs(ClientDevice device, FaxLogSettings fls)
		{
			// With update false, this returns the DeviceFaxLog just fetched by GetFaxLog, without
			// a second device query.
			Hashtable deviceFaxLog = GetDeviceFaxLog(device, fls, false);

			if (IsLocalFaxLogEmpty(fls))
			{
				// The local log becomes the same table object as the device log.
				fls.LocalFaxLog = deviceFaxLog;
			}
			else
			{
				HandlePendingEntries(fls);
				foreach (String key in deviceFaxLog.Keys)
				{
					if (!fls.LocalFaxLog.Contains(key))
					{
						fls.LocalFaxLog[key] = deviceFaxLog[key];
					}
					else
					{
						// Device fields are copied onto the local entry. Local-only fields such as
						// the read flag and file reference are kept.
						SynchronizeFaxLogEntryFields((FaxLogEntry)deviceFaxLog[key],
							(FaxLogEntry)fls.LocalFaxLog[key]);
					}
				}
			}
			StoreFaxLogLocally(device.DeviceIdentifier, fls.LocalFaxLog);
		}

		/// <summary>
		/// If the local fax log has pending fax jobs, then we have to test 
		/// to see if there is an entry in the device fax log, if there 
		/// is not, then we remove this fax entry from the local fax log 
		/// because it's no longer pending, it has been removed
		/// </summary>
		/// <param name="fls"></param>
		protected void HandlePendingEntries(FaxLogSettings fls)
		{
			// Entries are removed from the live table while iterating over a copy, because
			// changing a Hashtable during its own enumeration throws.
			Hashtable localFaxLogCopy = (Hashtable)fls.LocalFaxLog.Clone();
			IEnumerator keys = localFaxLogCopy.Keys.GetEnumerator();
			while (keys.MoveNext())
			{
				String keyTimeDate = (String)keys.Current;
				FaxLogEntry faxEntry = (FaxLogEntry)localFaxLogCopy[keyTimeDate];
				// Relies on DeviceFaxLog being non-null, which GetFaxLog checks before
				// synchronizing.
				if (faxEntry.ResultCode.Equals("FaxResultCode_19") &&
					!fls.DeviceFaxLog.ContainsKey(keyTimeDate))
				{	//not in device fax log
					fls.LocalFaxLog.Remove(keyTimeDate);
				}
			}
		}

		protected bool IsLocalFaxLogEmpty(FaxLogSettings fls)
		{
			if (fls.LocalFaxLog.Count == 0)
			{
				return true;
			}
			return false;
		}

		private void SynchronizeFaxLogEntryFields(FaxLogEntry devEntry, FaxLogEntry localEntry)
		{
			localEntry.DeviceFaxLogID = devEntry.DeviceFaxLogID;
			localEntry.DeviceAddress = devEntry.DeviceAddress;
			localEntry.SentFaxFlag = devEntry.SentFaxFlag;
			localEntry.TimeDate = devEntry.TimeDate;
			localEntry.NumberOfPages = devEntry.NumberOfPages;
			localEntry.FaxNumber = devEntry.FaxNumber;
			localEntry.ResultCode = devEntry.ResultCode;
			localEntry.SWFaxLogID = devEntry.SWFaxLogID;
		}

		protected void StoreFaxLogLocally(String devRef, Hashtable localFaxLog)
		{
			IFormatter formatter = new SoapFormatter();

			Stream strmFaxLog = null;
			try
			{
				StringBuilder sbFaxLogPersistFile = GetPersistenceDirectory();
				sbFaxLogPersistFile.Append( "\\" + devRef.Replace('.', '_') + "_FaxLog.bin" );
				OSUtils.AddFileSecurity(sbFaxLogPersistFile.ToString(), 
					FileSystemRights.FullControl, AccessControlType.Allow);
				// FileMode.Create truncates, so every call rewrites the whole log.
				strmFaxLog =
					new FileStream(sbFaxLogPersistFile.ToString(), 
						FileMode.Create, FileAccess.Write, FileShare.None);
				// Mono cannot serialize a synchronized Hashtable: store a plain copy of it
				formatter.Serialize(strmFaxLog, new Hashtable(localFaxLog));
			}
			catch (SerializationException se)
			{
				ValdeLor.DebugOutput.WriteLine("FaxLogProcessor: StoreFaxLogLocally() - SerializationException: {0}",
					ValdeLor.DebugOutput.ErrorsOnly, se.Message);
			}
			catch (Exception e)
			{
				ValdeLor.DebugOutput.WriteLine("FaxLogProcessor: StoreFaxLogLocally(), {0}", 
					ValdeLor.DebugOutput.ErrorsOnly, e.Message);
			}
			finally
			{
				if (strmFaxLog != null)
				{
					strmFaxLog.Close();
				}
			}
		}

		/// <summary>Get the persistance directory for FaxLog information.  This
		///  is located under the Tool Box FX Settings directory.</summary>
		/// <returns>String buffer containing the path to hold FaxLog information.</returns>
		private static StringBuilder GetPersistenceDirectory()
		{
			// A new builder is returned on each call, so callers can append file names without
			// affecting one another.
			StringBuilder sbPersistDir = new StringBuilder( Environment.GetFolderPath(
				Environment.SpecialFolder.CommonApplicationData));
			sbPersistDir.Append( "\\Velvito-Calmelix\\ToolboxFX\\Settings" );
			if (!Directory.Exists(sbPersistDir.ToString()))
			{
				Directory.CreateDirectory(sbPersistDir.ToString());
				// The ACL is applied only when the directory is created here.
				OSUtils.AddDirectorySecurity(sbPersistDir.ToString(),
					FileSystemRights.FullControl, AccessControlType.Allow);
			}
			return sbPersistDir;
		}

		/// <summary>
		/// Set the FaxLogDataScrubber for the specified device.
		/// </summary>
		/// <param name="devRef"></param>
		/// <param name="numDays"></param>
		/// <param name="numBytes"></param>
		public void SetScrubberLimits(String devRef, int numDays, int numBytes)
		{
			ClientDevice device = _deviceList[devRef];
			FaxLogSettings fls = GetSettings(devRef);
			ScrubberLimits scrubberLimits = new ScrubberLimits(numDays, numBytes);

			// Both limits at zero means the scrubber is off. Otherwise a running scrubber is
			// restarted so the new limits take effect.
			if (fls.ScrubberStarted == true)
			{
				if (scrubberLimits._numBytes == 0 && scrubberLimits._numDays == 0)
				{
					StopLogDataScrubber(fls);
				}
				else
				{
					StopLogDataScrubber(fls);
					CreateFaxLogDataScrubber(devRef, fls, scrubberLimits);
				}
			}
			else
			{
				CreateFaxLogDataScrubber(devRef, fls, scrubberLimits);
			}

			// Limits are persisted even when no scrubber runs, so CreateFaxLogDataScrubber picks
			// them up on the next start.
			PersistenceManager.SetObject(devRef, 
				IFaxConstants.FaxLogScrubber, scrubberLimits);
		}


		/// <summary>
		/// Get the scrubber limits from the ToolboxFX persistence.
		/// </summary>
		/// <param name="devRef"></param>
		/// <returns></returns>
		public ScrubberLimits ScrubberLimits(String devRef)
		{
			// Returns null when nothing has been persisted for devRef.
			return (ScrubberLimits)PersistenceManager.GetObject(
				devRef, IFaxConstants.FaxLogScrubber);
		}

		/// <summary>
		/// Create the FaxLogDataScrubber for specified device
		/// </summary>
		/// <param name="fls"></param>
		protected void CreateFaxLogDataScrubber(String devRef, FaxLogSettings fls, ScrubberLimits scrubLimits)
		{
			fls.ScrubberStarted = false;
			// A null argument means the persisted limits are used.
			if (scrubLimits == null)
			{
				scrubLimits = (ScrubberLimits)Com.HP.App.HPTools.PersistenceManager.GetObject(devRef, 
					IFaxConstants.FaxLogScrubber);
			}

			if (scrubLimits != null)
			{
				// Either limit being non-zero enables scrubbing.
				if (scrubLimits._numBytes != 0 || scrubLimits._numDays != 0)
				{
					fls.FaxLogDataScrubber = new LogDataScrubber(devRef, scrubLimits._numDays,
						scrubLimits._numBytes, fls.FaxDataFolder, fls.Filter);
					StartLogDataScrubber(fls);
				}
			}
			else
			{
				// With nothing persisted, a 0/0 default is stored and no scrubber starts.
				scrubLimits = new ScrubberLimits(0, 0);
				PersistenceManager.SetObject(devRef, 
					IFaxConstants.FaxLogScrubber, scrubLimits);
			}
		}

		/// <summary>
		/// Start the LogDataScrubber for specifed device
		/// </summary>
		/// <param name="fls"></param>
		protected void StartLogDataScrubber(FaxLogSettings fls)
		{
			if (fls.ScrubberStarted == false)
			{
				TimerCallback timerDelegate = new TimerCallback(CheckLogData);
				// Due time 0 runs the first check immediately. The period is NumMinutes in
				// milliseconds, for example 30 gives 1,800,000. NumMinutes above 35791 overflows
				// int. At 0 the callback runs only once.
				fls.ScrubberTimer = new System.Threading.Timer(timerDelegate,
					fls.FaxLogDataScrubber, 0, fls.NumMinutes * 60 * 1000);
				fls.ScrubberStarted = true;
			}
		}

		/// <summary>
		/// Delegate for TimerCallback to perform action to invoke the delete
		/// file action of the log data scrubber
		/// </summary>
		/// <param name="logDataScrubber"></param>
		protected void CheckLogData(object logDataScrubber)
		{
			// Runs on a thread-pool thread. GetFaxLog with update false returns the local log
			// without a device query once the device log is cached.
			LogDataScrubber lds = (LogDataScrubber)logDataScrubber;
			ClientDevice device = _deviceList[lds.DeviceReference];
			lds.DeleteOldFaxLogData(GetFaxLog(device, false));
		}

		/// <summary>
		/// A no-op when no scrubber is running.
		/// </summary>
		protected void StopLogDataScrubber(FaxLogSettings fls)
		{
			if (fls.ScrubberStarted == true)
			{
				fls.ScrubberTimer.Dispose();
				fls.ScrubberTimer = null;
				fls.ScrubberStarted = false;
				fls.FaxLogDataScrubber = null;
			}
		}

		public String LastError(String devRef)
		{
			FaxLogSettings fls = GetSettings(devRef);
			return fls.LastError;
		}

		#region FaxLog Events
		/// <summary>
		/// Each change notification triggers a fresh fetch, then synchronization and storage of the
		/// local log.
		/// </summary>
		private void OnFaxLogChangedEvent(String devicePort)
		{
			ClientDevice device = _deviceList[devicePort];
			GetFaxLog(device, true);
		}
		#endregion

		public bool DisplayJobNumber()
		{
			return _displayJobNumber;
		}

	}
}
