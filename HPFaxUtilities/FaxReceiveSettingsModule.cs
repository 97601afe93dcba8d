/*
 * Keeps a table of fax receive settings for each device, keyed by port name, and ties each
 * fax-capable device to the device-state events that can change or shut off those settings.
 * InitializeModule takes the enumeration, fax log and alerts modules from the shared module table,
 * subscribes to device add and remove, and builds settings for every device already listed. A
 * device that cannot be read yet is retried when its XML object manager reports a connection.
 * Settings merge the device's dynamic FaxTasks object with locally persisted display options.
 * Caller changes are copied into the cached object, persisted and written back to the device,
 * while state events either reconfigure fax upload, reset everything to off, or show a popup.
 */
using System;
using System.Collections;

using Com.HP.App.HPTools.ValdeLor;
using Com.HP.App.HPTools;
using Com.HP.App.HPToolkit;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPToolkit.HPXML;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects.StaticTree;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects;
using Com.HP.App.Alerts;
using Com.HP.App.HPAppTools;

using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ValdeLor = Com.HP.App.HPTools.ValdeLor;

namespace Com.HP.App.HPFaxUtilities
{
	/// <summary>
	/// This is the FaxReceiveSettingsModule, a module that lives for the life of the Host process.
	/// It caches and maintains FaxReceiveSettings data for each device.
	/// </summary>
	public class FaxReceiveSettingsModule : Hashtable, IStartupModule
	{
		/// <summary>
		/// Turns a port-name string back into a ClientDevice for the event handlers and raises the
		/// add and remove events this module listens to.
		/// </summary>
		private EnumerateClientDeviceList	_deviceList;
		/// <summary>
		/// Null if the module table has no "FaxLogProcessor" entry, which is why every use is
		/// guarded.
		/// </summary>
		private FaxLogProcessor				_flp;
		/// <summary>
		/// Its master StateManager supplies the StateDevice objects used for event subscription and
		/// is handed to the fax upload code.
		/// </summary>
		private InitAlerts					_alertsModule;

		/// <summary>
		/// Set only in the constructor and reported through ModuleDisposed.
		/// </summary>
		private bool						_disposed;
		

		public FaxReceiveSettingsModule() : base()
		{
			_disposed = false;
		}

		public bool ModuleDisposed
		{
			get
			{
				return _disposed;
			}
		}

		/// <summary>
		/// Expects the module table to hold "Enumeration" and "Alerts", since both are dereferenced
		/// right away. Subscribing before enumerating means a device added after this point arrives
		/// through OnAddDevice.
		/// </summary>
		public void InitializeModule(Hashtable modules)
		{
			ValdeLor.DebugOutput.WriteLine("FaxReceiveSettingsAttribute: entering constructor...", 3);

			_deviceList = (EnumerateClientDeviceList)modules["Enumeration"];
			_flp = (FaxLogProcessor)modules["FaxLogProcessor"];
			_alertsModule = (InitAlerts)modules["Alerts"];

			RegisterForEnumerationChanges();
			EnumerateSettings();

			ValdeLor.DebugOutput.WriteLine("FaxReceiveSettingsAttribute: ...exiting constructor", 3);
		}

		public void ShutDown()
		{
		}

		private void RegisterForEnumerationChanges()
		{
			_deviceList.ClientEnumerationAdditionEvent += new DeviceEnumAddEventHandler(OnAddDevice);
			_deviceList.ClientEnumerationRemoveEvent += new DeviceEnumRemoveEventHandler(OnRemoveDevice);
		}



		private void UnregisterForEnumChanges()
		{
			_deviceList.ClientEnumerationAdditionEvent -= new DeviceEnumAddEventHandler(OnAddDevice);
			_deviceList.ClientEnumerationRemoveEvent -= new DeviceEnumRemoveEventHandler(OnRemoveDevice);
		}

		/// <summary>
		/// Snapshots the table before Clear so the old settings objects survive long enough for
		/// ProcessDevice to copy their registration flags. At startup the table is empty, so every
		/// device takes the fresh-registration path.
		/// </summary>
		protected void EnumerateSettings()
		{
			Hashtable persistedSettingsTable = GetAllDeviceSettings();

			this.Clear();
			Hashtable ht = _deviceList.DeviceList;

			foreach( ClientDevice device in ht.Values )
			{
                // Null when this port had no cached entry, and that null is what selects the
                // fresh-registration branch in ProcessDevice.
                FaxReceiveSettings frs = (FaxReceiveSettings) persistedSettingsTable[device.PortName];

				ProcessDevice( device, frs );
			}
        }

		/// <summary>
		/// Only devices whose object manager is a PlsdmXmlObjectManager and whose static tree
		/// reports fax functionality get an entry. Any other device is left out of the table, so
		/// later lookups by its port return null.
		/// </summary>
		public void ProcessDevice( ClientDevice device, FaxReceiveSettings savedSettings)
		{
			XmlObjectManager xom = ((Device)device)["XmlObjectManager" ] as XmlObjectManager;
			string error=null;

			if (xom is PlsdmXmlObjectManager)
			{
				Phx staticTree = AppUtilities.GetStaticTreeObject( device, AppUtilities.DefaultTimeout, out error) as Phx;

				// The static tree could not be read, so processing is deferred: DeviceConnected
				// removes itself and re-enters here with that port's cached settings.
				if ( error != null )
				{
					xom.DeviceConnected += new XmlObjectManager.DeviceConnectedEventHandler(DeviceConnected);
					return;
				}
				
				// Both flags must be true, because FaxFunctionality alone means nothing unless it
				// is marked as specified.
				if( staticTree != null && staticTree.FaxFunctionalitySpecified && staticTree.FaxFunctionality )
				{
					// Creates and stores a default entry when the port has none, then overlays
					// device values or the persisted fallback. The returned error is not used
					// here, because the fallback was already applied inside.
					FaxReceiveSettings frs = GetFaxSettings(device, out error);

					// Event wiring happens only if at least one feature is on; otherwise the entry
					// is still stored but nothing is subscribed.
					if ( frs.ReceiveToPC || frs.DisplayMsgWhenFaxPrinted || frs.DisplayMsgWhenFaxUploaded || frs.DisplayMsgWhenFaxActivity)
					{
						SetFaxUploadPollingState(device, frs); 
						RegisterForMsgDisplayWhenFaxPrinted(device.PortName, frs);
					
						// Copying the earlier object's flags makes later Register calls see them
						// set and skip a second subscription of the same handler.
						if ( savedSettings != null )
						{
							frs.RegisteredToShutOffPolling = savedSettings.RegisteredToShutOffPolling;
							frs.RegisteredForFaxMasterHostChange = savedSettings.RegisteredForFaxMasterHostChange;
                            frs.RegisteredToDisplayMsgWhenFaxPrinted = savedSettings.RegisteredToDisplayMsgWhenFaxPrinted;
						}
						else
						{
							// For a fresh device, polling shut-off is always registered, but
							// master-host change is registered only when this computer is the
							// master host.
							RegisterForPollingShutOff(device.PortName, frs);

							if ( IsMasterHost(device.PortName, frs) == true )
							{
								RegisterForFaxMasterHostChanged(device.PortName, frs);
							}
						}

						// Not covered by the copied flags, so it relies on its own
						// RegisteredForFaxForwardEnabled check.
						RegisterForFaxForwardEnabled(device.PortName, frs);
					}

					// Stored even when every feature is off, so ChangeFaxSettings can later find
					// it by port name.
					this.AddSettings(device.PortName, frs);
				}
			}
		}

        /// <summary>
        /// Like the other Register methods: if the StateManager has no StateDevice for the port
        /// yet, a timer is created on the settings object and the flag stays false, so a later call
        /// can retry.
        /// </summary>
        private void RegisterForMsgDisplayWhenFaxPrinted(string devRef, FaxReceiveSettings frs)
        {
            if ( frs.DisplayMsgWhenFaxPrinted == true && frs.RegisteredToDisplayMsgWhenFaxPrinted == false )
            {
				StateManager		stateManager	= _alertsModule.GetMasterManager;
                StateDevice			stateDevice		= stateManager.GetStateDevice(devRef);
				
				if ( stateDevice == null )
				{
					frs.CreateStateDeviceTimer(this, stateManager);
				}
				else
				{
					stateDevice.FaxPrintedEvent +=new StateDevice.FaxPrintedEventHandler(OnFaxPrintedEvent);

					frs.RegisteredToDisplayMsgWhenFaxPrinted = true;
				}
            }
        }

        /// <summary>
        /// Runs only when the display option was switched off while a subscription is still
        /// recorded.
        /// </summary>
        private void UnRegisterForMsgDisplayWhenFaxPrinted(string devRef, FaxReceiveSettings frs)
        {
            if ( frs.DisplayMsgWhenFaxPrinted == false && frs.RegisteredToDisplayMsgWhenFaxPrinted == true )
            {
				StateManager	stateManager = _alertsModule.GetMasterManager;
				StateDevice		stateDevice = stateManager.GetStateDevice(devRef);
				stateDevice.FaxPrintedEvent -=new StateDevice.FaxPrintedEventHandler(OnFaxPrintedEvent);

				frs.RegisteredToDisplayMsgWhenFaxPrinted = false;
            }
        }

		/// <summary>
		/// One-shot handler: it unsubscribes first so a later reconnect does not process the device
		/// twice.
		/// </summary>
		private void DeviceConnected( object sender, EventArgs e )
		{
			XmlObjectManager xom = (XmlObjectManager) sender;

			xom.DeviceConnected -= new XmlObjectManager.DeviceConnectedEventHandler(DeviceConnected);

			Hashtable persistedSettingsTable = GetAllDeviceSettings();
			FaxReceiveSettings frs = (FaxReceiveSettings) persistedSettingsTable[xom.Device.PortName];

            ProcessDevice( xom.Device, frs );
		}

		/// <summary>
		/// Builds a new table holding the same settings object references, so clearing or changing
		/// this table's keys leaves the copy intact.
		/// </summary>
		protected Hashtable GetAllDeviceSettings()
		{
			Hashtable ht = new Hashtable();

			foreach (string key in this.Keys)
			{
				ht[key] = this.GetSettings(key);
			}

			return ht;
		}

		protected void AddSettings( string deviceAddress, FaxReceiveSettings faxRecSettings)
		{
			this[deviceAddress] = faxRecSettings;
		}

		protected FaxReceiveSettings GetSettings( string deviceAddress)
		{
			return  (FaxReceiveSettings) this[deviceAddress];
		}

		/// <summary>
		/// Sends only forwarding, receive-to-PC and master host ID to the device; the display
		/// options live only in local persistence.
		/// </summary>
		protected void SetDeviceSettings( ClientDevice theDevice, FaxReceiveSettings frs, out string error)
		{
			FaxTasks	faxTasks = new FaxTasks();
			faxTasks.FaxForwarding = new FaxTasksFaxForwarding();

			faxTasks.FaxForwarding.FaxForwardEnabled = frs.FaxForward;
			faxTasks.FaxForwarding.FaxForwardNumber = frs.FaxForwardNumber;
			faxTasks.ReceiveToPC = frs.ReceiveToPC;
			faxTasks.FaxMasterHostID = frs.MasterHostID;

			AppUtilities.SetDynamicXMLElements(theDevice, faxTasks, AppUtilities.DefaultTimeout ,out error);
		}

		/// <summary>
		/// The port must already have a cached entry, since the merge dereferences it. Example:
		/// ReceiveToPC true, MasterHostID "PC1_USB001" and no display flags takes the first branch.
		/// ReceiveToPC true with a null MasterHostID and no display flags takes neither branch and
		/// only writes to the device. Everything false takes the turn-off branch.
		/// </summary>
		public void ChangeFaxSettings( ClientDevice device, FaxReceiveSettings changedFrs, out string error)
		{
			error = null;
			FaxReceiveSettings frs = GetSettings(device.PortName);
			
			// Updates the cached object in place, because the table and any pending timers hold
			// that same reference.
			SynchronizeFaxReceiveSettings(frs, changedFrs);

			if ( (frs.ReceiveToPC == true && frs.MasterHostID != null ) || (frs.DisplayMsgWhenFaxPrinted || frs.DisplayMsgWhenFaxUploaded || frs.DisplayMsgWhenFaxActivity) )
			{
                RegisterForMsgDisplayWhenFaxPrinted(device.PortName, frs);

				if ( IsMasterHost(device.PortName, frs ) == true )
				{
					RegisterForFaxMasterHostChanged(device.PortName, frs);
				}
				if ( this._flp != null )
				{
					_flp.SetFaxLogPollingState(device, true);
				}
                
				SetFaxUploadPollingState(device, frs); 
				RegisterForPollingShutOff(device.PortName, frs);
				RegisterForFaxForwardEnabled(device.PortName, frs);

				// Persisted only on this path; the turn-off path persists inside
				// TurnOffDevicePolling.
				PersistenceManager.SetObject(device.PortName, "FaxReceiveSettings", frs);
			}
			else if( frs.ReceiveToPC == false && frs.DisplayMsgWhenFaxPrinted == false && frs.DisplayMsgWhenFaxUploaded == false && frs.DisplayMsgWhenFaxActivity == false)
			{
				TurnOffDevicePolling(device.PortName, false, false);
			}

			// Sends the caller's object, not the cached one. For example, a FaxForward of true
			// survives the turn-off branch even though that branch had just written false.
			SetDeviceSettings(device,changedFrs, out error );
		}

		/// <summary>
		/// Copies only user-editable fields, so registration flags stay with the cached object that
		/// owns the subscriptions.
		/// </summary>
		protected void SynchronizeFaxReceiveSettings( FaxReceiveSettings localFrs, FaxReceiveSettings changedFrs )
		{
			localFrs.ReceiveToPC = changedFrs.ReceiveToPC;
			localFrs.FaxForward = changedFrs.FaxForward;
			localFrs.FaxForwardNumber = changedFrs.FaxForwardNumber;
            localFrs.MasterHostID = changedFrs.MasterHostID;
			localFrs.DisplayMsgWhenFaxActivity = changedFrs.DisplayMsgWhenFaxActivity;
			localFrs.DisplayMsgWhenFaxPrinted = changedFrs.DisplayMsgWhenFaxPrinted;
			localFrs.DisplayMsgWhenFaxUploaded = changedFrs.DisplayMsgWhenFaxUploaded;
			localFrs.DisplayMsgWhenFaxReceived = changedFrs.DisplayMsgWhenFaxReceived;
            localFrs.Initialized = changedFrs.Initialized;
		}

		public FaxReceiveSettings GetFaxSettings(ClientDevice theDevice, out string error)
		{
			FaxReceiveSettings frs = GetSettings(theDevice.PortName);

			if (frs == null)
			{
				// Default settings
				frs = new FaxReceiveSettings(theDevice);
				AddSettings(theDevice.PortName, frs);

				// With false, only the display options come from persistence; the device-side
				// fields are filled by GetDeviceSettings right after.
				GetLocalStoredSettings( theDevice, frs, false );
			}

			GetDeviceSettings( theDevice, frs, out error );
			return frs;
		}

		protected void GetDeviceSettings(ClientDevice theDevice, 
                                         FaxReceiveSettings frs,
                                         out string error)
		{
			// A non-null error means the device read failed, and persisted values are used
			// instead.
			FaxTasks faxTasks = AppUtilities.GetDynamicObject(theDevice, "FaxTasks", AppUtilities.DefaultTimeout,out error) as FaxTasks;

			if ( error == null)
			{
				frs.ReceiveToPC = faxTasks.ReceiveToPC;
				frs.FaxForward = faxTasks.FaxForwarding.FaxForwardEnabled;
				frs.FaxForwardNumber = faxTasks.FaxForwarding.FaxForwardNumber;
                frs.MasterHostID = faxTasks.FaxMasterHostID;
			}
			else
            {
				// remote fetch failed, make sure persisted data is there since hostID stays around during connection bounces
				GetLocalStoredSettings( theDevice, frs, true );
			}
		}

		/// <summary>
		/// Initialized ends up true whatever path is taken, even after a persisted value was copied
		/// in.
		/// </summary>
		protected void GetLocalStoredSettings(ClientDevice theDevice, FaxReceiveSettings frs,
                                              bool usePersistedDeviceSettings)
		{
			FaxReceiveSettings persistedFrs = (FaxReceiveSettings) PersistenceManager.GetObject(theDevice.PortName, "FaxReceiveSettings");

			if (persistedFrs != null)
			{
				frs.DisplayMsgWhenFaxPrinted = persistedFrs.DisplayMsgWhenFaxPrinted;
                frs.DisplayMsgWhenFaxUploaded = persistedFrs.DisplayMsgWhenFaxUploaded;
				frs.DisplayMsgWhenFaxActivity = persistedFrs.DisplayMsgWhenFaxActivity;
                frs.DisplayMsgWhenFaxReceived = persistedFrs.DisplayMsgWhenFaxReceived;

				if ( usePersistedDeviceSettings == true )
				{
					frs.FaxForward = persistedFrs.FaxForward;
					frs.FaxForwardNumber = persistedFrs.FaxForwardNumber;
					frs.ReceiveToPC = persistedFrs.ReceiveToPC;
					frs.MasterHostID = persistedFrs.MasterHostID;
					frs.Initialized = persistedFrs.Initialized;
				}
			}
			else
			{
				frs.DisplayMsgWhenFaxPrinted = false;
				frs.DisplayMsgWhenFaxUploaded = false;
				frs.DisplayMsgWhenFaxActivity = false;
				frs.DisplayMsgWhenFaxReceived = false;
			}

			frs.Initialized = true;
		}

		/// <summary>
		/// Illegal when receive-to-PC is combined with forwarding, or when receive-to-PC has no
		/// master host ID. Example: ReceiveToPC true, FaxForward false, MasterHostID "" returns
		/// false.
		/// </summary>
		protected bool IsLegalFaxReceiveState( FaxReceiveSettings frs )
		{
			if ( ( frs.ReceiveToPC == true && frs.FaxForward == true ) ||
				( frs.ReceiveToPC == true && ( frs.MasterHostID == null || frs.MasterHostID.Equals(String.Empty) ) )
				)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The master ID is compared case-insensitively with computer name plus "_" plus port.
		/// Example: computer "OFFICEPC" on "USB001" gives "OFFICEPC_USB001", which matches a stored
		/// "officepc_usb001".
		/// </summary>
		private bool IsMasterHost( string devAddress, FaxReceiveSettings frs )
		{
            if ( frs.ReceiveToPC == true && null != frs.MasterHostID )
			{
				string clientHostName = AppUtilities.ComputerName + "_" + devAddress;
				string masterHostID = frs.MasterHostID;
				
				if ( String.Compare(clientHostName, masterHostID, true) == 0 )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The device's "FaxReceive" entry drives upload: it starts for the master host with the
		/// stored ID and uploaded-message flag, and is turned off for every other case, including a
		/// cleared ID.
		/// </summary>
		private void SetFaxUploadPollingState( ClientDevice theDevice, FaxReceiveSettings frs )
        {
			IncomingFaxFactory Ifac = (IncomingFaxFactory) ((Device) theDevice)["FaxReceive"];

			StateManager Alerts = _alertsModule.GetMasterManager;

			if( IsMasterHost( theDevice.PortName, frs ) == true )
			{
				Ifac.InitializeFaxUpload(frs.MasterHostID, Alerts, _flp, frs.DisplayMsgWhenFaxUploaded);
			}
			else
			{
				Ifac.TurnOffFaxUpload(Alerts);
			}
        }

		/// <summary>
		/// Guarded by its own flag, so repeated calls subscribe at most once while the flag stays
		/// true.
		/// </summary>
		private void RegisterForFaxForwardEnabled( string devName, FaxReceiveSettings frs )
		{
			if ( frs.RegisteredForFaxForwardEnabled == false )
			{
				StateManager		stateManager	= _alertsModule.GetMasterManager;
				StateDevice			stateDevice		= stateManager.GetStateDevice(devName);

				if ( stateDevice == null )
				{
					frs.CreateStateDeviceTimer(this, stateManager);
				}
				else
				{
					stateDevice.FaxForwardEnabledEvent +=new StateDevice.FaxForwardEnabledEventHandler(OnFaxForwardEnabledEvent);

					frs.RegisteredForFaxForwardEnabled = true;
				}
			}
		}

		private void UnRegisterForFaxForwardEnabled( string devName, FaxReceiveSettings frs )
		{
			if ( frs.RegisteredForFaxForwardEnabled == true )
			{
				StateManager	stateManager	= _alertsModule.GetMasterManager;
				StateDevice		stateDevice		= stateManager.GetStateDevice(devName);
				stateDevice.FaxForwardEnabledEvent -=new StateDevice.FaxForwardEnabledEventHandler(OnFaxForwardEnabledEvent);

				frs.RegisteredForFaxForwardEnabled = false;
			}
		}

		/// <summary>
		/// Same retry-by-timer pattern when the StateDevice is not yet available.
		/// </summary>
		private void RegisterForFaxMasterHostChanged( string devName, FaxReceiveSettings frs )
		{
			if ( frs.RegisteredForFaxMasterHostChange == false )
			{
				StateManager		stateManager	= _alertsModule.GetMasterManager;
				StateDevice			stateDevice		= stateManager.GetStateDevice(devName);
				
				if ( stateDevice == null )
				{
					frs.CreateStateDeviceTimer(this, stateManager);
				}
				else
				{
					stateDevice.FaxMasterHostChangedEvent +=new StateDevice.FaxMasterHostChangedHandler(OnFaxMasterHostChanged);

					frs.RegisteredForFaxMasterHostChange = true;
				}
			}
		}

		private void UnRegisterForFaxMasterHostChanged( string devName, FaxReceiveSettings frs )
		{
			if ( frs.RegisteredForFaxMasterHostChange == true )
			{
				StateManager	stateManager	= _alertsModule.GetMasterManager;
				StateDevice		stateDevice		= stateManager.GetStateDevice(devName);
				stateDevice.FaxMasterHostChangedEvent -=new StateDevice.FaxMasterHostChangedHandler(OnFaxMasterHostChanged);

				frs.RegisteredForFaxMasterHostChange = false;
			}
		}

		/// <summary>
		/// Same retry-by-timer pattern; the event it subscribes to triggers a full turn-off that
		/// includes fax log polling.
		/// </summary>
		private void RegisterForPollingShutOff( string deviceRef, FaxReceiveSettings frs )
		{
			if ( frs.RegisteredToShutOffPolling == false )
			{
				StateManager		stateManager = _alertsModule.GetMasterManager;
				StateDevice			stateDevice		= stateManager.GetStateDevice(deviceRef);

				if ( stateDevice == null )
				{
					frs.CreateStateDeviceTimer(this, stateManager);
				}
				else
				{
					stateDevice.PollingSwitchEvent += new StateDevice.PollingSwitchHandler(OnPollingSwitchEvent);

					frs.RegisteredToShutOffPolling = true;
				}
			}
		}

		private void UnRegisterForPollingShutOff( string deviceRef, FaxReceiveSettings frs)
		{
			if ( frs.RegisteredToShutOffPolling == true )
			{
				StateManager	stateManager	= _alertsModule.GetMasterManager;
				StateDevice		stateDevice		= stateManager.GetStateDevice(deviceRef);
				stateDevice.PollingSwitchEvent -=new StateDevice.PollingSwitchHandler(OnPollingSwitchEvent);

				frs.RegisteredToShutOffPolling = false;
			}
		}
	
		/// <summary>
		/// Passes true to also stop fax log polling, and false so the cleared settings are written
		/// back to the device.
		/// </summary>
		private void OnPollingSwitchEvent( string devicePort )
		{
			TurnOffDevicePolling(devicePort, true, false);
		}

        /// <summary>
        /// Errors are logged rather than rethrown, so a failing device cannot escape into the
        /// enumeration module's event.
        /// </summary>
        private void OnAddDevice(object sender, DevEnumEventArgs e)
        {
			try
			{
                ClientDevice device = _deviceList[e.PortName];
				Hashtable persistedSettingsTable = GetAllDeviceSettings();
				FaxReceiveSettings frs = (FaxReceiveSettings) persistedSettingsTable[device.PortName];

                ProcessDevice( device, frs );
			}
			catch (Exception exception)
			{
				ValdeLor.DebugOutput.WriteLine("FaxReceiveSettingsModule.OnAddDevice() Exception occurred: {0}", ValdeLor.DebugOutput.ErrorsOnly, exception.Message);
			}
        }
        
        /// <summary>
        /// Drops only the cached entry; Hashtable.Remove does nothing for a missing key.
        /// </summary>
        private void OnRemoveDevice(object sender, DevEnumEventArgs e)
        {
			try
			{
				Remove( e.PortName );
			}
			catch (Exception exception)
			{
				ValdeLor.DebugOutput.WriteLine("FaxReceiveSettingsModule.OnRemoveDevice() Exception occurred: {0}", ValdeLor.DebugOutput.ErrorsOnly, exception.Message);
			}
        }

        /// <summary>
        /// String.Equals accepts nulls, so null to "X" counts as a change. Example: cached
        /// "PC1_USB001" and new "PC2_USB001" recompute upload and then reset the settings while
        /// leaving fax log polling on. An unchanged ID only recomputes upload.
        /// </summary>
        private void ProcessMasterHostIDChange(string deviceAddress, 
                                               string newMasterHostID)
        {
			ValdeLor.DebugOutput.WriteLine("FaxReceiveSettingsAttribute ProcessMasterHostIDChange() called: masterHostID = " + newMasterHostID, 3);

			FaxReceiveSettings frs = GetSettings(deviceAddress);
			if ( frs == null )
				return;	// the device is gone

			bool newValue = false;
			
            if ( !String.Equals(frs.MasterHostID, newMasterHostID))
				newValue = true;
				//changes from destination host declaration to not being destination host

            frs.MasterHostID = newMasterHostID;
            
            SetFaxUploadPollingState(_deviceList[deviceAddress], frs);
            
            if ( newValue )
            {
				TurnOffDevicePolling(deviceAddress,false,false);	//don't turn off fax log polling
            }
        }

		/// <summary>
		/// Does nothing for an unknown address. Otherwise it clears every option, drops the print
		/// and master-host subscriptions, and recomputes upload, which turns off because the ID is
		/// now empty. It then optionally writes to the device and stops fax log polling, always
		/// drops the forwarding subscription, and persists the cleared object.
		/// </summary>
		protected void TurnOffDevicePolling( string deviceAddress, bool turnOffFaxLogPolling, bool faxForwardEnabled)
		{
			ValdeLor.DebugOutput.WriteLine("FaxReceiveSettingsAttribute TurnOffDevicePolling() called: ", 3);

			if (this.Contains(deviceAddress) )
			{
				FaxReceiveSettings frs = this.GetSettings(deviceAddress);

				frs.ReceiveToPC = false;
				frs.FaxForward = false;
                frs.FaxForwardNumber = String.Empty;
                frs.MasterHostID = String.Empty;
				frs.DisplayMsgWhenFaxActivity = false;
				frs.DisplayMsgWhenFaxPrinted = false;
				frs.DisplayMsgWhenFaxUploaded = false;
				frs.DisplayMsgWhenFaxReceived = false;
                frs.Initialized = false;

                UnRegisterForMsgDisplayWhenFaxPrinted(deviceAddress, frs);
				UnRegisterForFaxMasterHostChanged(deviceAddress, frs);
                
                SetFaxUploadPollingState(_deviceList[deviceAddress], frs); 

				// When forwarding was just enabled on the device, writing FaxForward false back
				// would undo that change.
				if(! faxForwardEnabled)
				{
					string str;
					SetDeviceSettings(_deviceList[deviceAddress], frs, out str);
				}

				if( turnOffFaxLogPolling)
				{
					UnRegisterForPollingShutOff(deviceAddress, frs);

					if ( this._flp != null )
					{
						_flp.SetFaxLogPollingState(_deviceList[deviceAddress], false);
					}
				}

				// Dropped on every turn-off; the next enabling change registers it again.
				UnRegisterForFaxForwardEnabled(deviceAddress, frs);
				PersistenceManager.SetObject(deviceAddress, "FaxReceiveSettings", frs);
			}
		}
		
		/// <summary>
		/// Returns the full type name instead of Hashtable's default text.
		/// </summary>
		public override string ToString()
		{
			return this.GetType().FullName;
		}

		private void OnFaxMasterHostChanged( string devicePort, string hostID )
        {
            ValdeLor.DebugOutput.WriteLine("FaxReceiveSettingsModule: OnFaxMasterHostChanged() Called. NewValue hostID = " + hostID, 3);
            ProcessMasterHostIDChange(devicePort, hostID);
        }

		/// <summary>
		/// Forwarding turned on at the device counts as a conflict with receive-to-PC, so local
		/// features are reset without rewriting the device.
		/// </summary>
		private void OnFaxForwardEnabledEvent( String devicePort )
		{
			ValdeLor.DebugOutput.WriteLine("FaxReceiveSettingsModule: OnFaxForwardEnabled() Called", 3);

			TurnOffDevicePolling(devicePort, false, true);
		}

		/// <summary>
		/// Uses the device's ViewProcessor strings for the text. TopMost is raised only around
		/// Show, which brings the popup to the front once without pinning it above other windows.
		/// </summary>
		private void OnFaxPrintedEvent(string devicePort)
		{
			//NOTE:  Hard coded image references are used since we're getting them from an assembly

			ClientDevice dev = _deviceList[devicePort];
			ViewProcessor vp = (ViewProcessor)((Device)dev)["ViewProcessor"];
			
			StringFactory sf = vp.StringFactory;
			
			AlertInfo ai = new AlertInfo();
			ai.LongDescription = sf.GetString("res_FaxPrintedAtDevice");
			ai.ShortDescription = sf.GetString("res_FaxPrinted");

			ai.FriendlyName = dev.FriendlyName;
			ai.Severity = "Notification";
            
			PopupNotification UserMessage = new PopupNotification(ai, GetDeviceImage(dev), GetBMP("Alerts.resources.images.msgnotific.bmp"), dev);
			UserMessage.TopMost = true;
			UserMessage.Show();
            UserMessage.TopMost = false;
		}

		/// <summary>
		/// Reads an embedded resource from the assembly that defines AlertInfo and makes the color
		/// at pixel (1,1) transparent, so the image must be at least 2 by 2. There is no catch
		/// here, so any failure reaches the caller.
		/// </summary>
		private Image GetBMP(String BMPName)
		{
			Bitmap bitmap;
                
			AlertInfo ai = new AlertInfo();
			
            Stream MyStream = ai.GetType().Assembly.GetManifestResourceStream(BMPName);
            
            Byte[] MyByte = new Byte[MyStream.Length]; 
            MyStream.Read(MyByte, 0, Convert.ToInt32(MyStream.Length));
            
            ImageConverter myConverter = new ImageConverter();
            myConverter.CanConvertFrom( MyByte.GetType() );
            bitmap = (Bitmap) myConverter.ConvertFrom(MyByte);
            Color MyColor = bitmap.GetPixel(1,1);
            
            bitmap.MakeTransparent(MyColor);
            MyStream.Close();
            
            return bitmap;
        }

		/// <summary>
		/// Looks for "&lt;ProductPath&gt;\resources\images\&lt;Model&gt;.bmp" first and falls back
		/// to ".gif". Errors are logged and null is returned, which PopupNotification then receives
		/// as the device image.
		/// </summary>
		private Image GetDeviceImage(ClientDevice TheDevice)
		{
			string ProductPath = (string)((Device)TheDevice)["ProductPath"];
			string Model = (string)((Device)TheDevice)["Model"];

			// try to load up the device image, BMP first, then GIF
			string ImgPath = ProductPath + @"\resources\images\" + Model + ".bmp";
			// The GIF path is not checked; if it is also missing, the FileStream throws and the
			// catch below handles it.
			if( File.Exists( ImgPath ) == false )
				ImgPath = ProductPath + @"\resources\images\" + Model + ".gif";

			Bitmap bitmap = null;

			try
			{
				FileStream MyStream = new FileStream(ImgPath, FileMode.Open, FileAccess.Read, FileShare.Read);

				Byte[] MyByte = new Byte[MyStream.Length]; 
				MyStream.Read(MyByte, 0, Convert.ToInt32(MyStream.Length));
				MyStream.Close();
            
				ImageConverter myConverter = new ImageConverter();
				bitmap = (Bitmap) myConverter.ConvertFrom(MyByte);
				Color MyColor = bitmap.GetPixel(1,1);
            
				bitmap.MakeTransparent(MyColor);
			}
			catch (Exception exception)
			{
				ValdeLor.DebugOutput.WriteLine("IncomingFaxFactory.GetDeviceImage() exception: {0}", 5, exception.Message);
			}

			return bitmap;
		}
	}
}
