#region Namespaces/Usings

using System;
using System.Xml.Serialization;
using System.Reflection;
using System.IO;
using System.Collections;
using System.Threading;
using Com.HP.App.HPTools;
using Com.HP.App.HPTools.ValdeLor;

using ServiceCommunicationObjects = HPServiceCommunicator.ServiceCommunicator;
using DeviceConnectionState = HPServiceCommunicator.ServiceCommunicator.ConnectionState;

#endregion

namespace Com.HP.App.HPToolkit.HPDevice
{
	/// <summary>
	/// Keeps the devices the service reports in a table keyed by port name, guarded by a
	/// ReaderWriterLock. A lock timeout raises ApplicationException, which each member catches and
	/// logs, leaving the table unchanged.
	/// </summary>
	public class EnumerateClientDeviceList : IStartupModule, IEnumerateClientDeviceList
	{
		#region Private Class Members

		protected IHPLaserJetService _hsc;								// the interface object
		protected Hashtable _devList;									// List of Client Device Objects created from the enumeration
		protected ReaderWriterLock _devListRWL = new ReaderWriterLock();// lock class instance
		/// <summary>
		/// One minute four seconds (64 s) for readers, against 66 s for writers below.
		/// </summary>
		protected TimeSpan _devListReaderTimeOut = new TimeSpan(0,1,04);	// reader lock timeout
		protected TimeSpan _devListWriterTimeOut = new TimeSpan(0,1,06);	// writer lock timeout

		protected ModelFinder _modelList;				// contains all device definition structures obtained from the deviceDefinition.xml
		protected string _productsDir;					// path to the devicedefinition.xml and possibly other files
		protected bool _moduleDisposed;
		protected bool _useDeviceDefinitionFile;		// true if using the device definition file, false if not.
		#endregion

		#region Events

		/// <summary>
		/// Event raised when the connection state of a device changes.
		/// </summary>
		public event DeviceConnectionStateEventHandler DeviceConnectionStateEvent;

		/// <summary>
		/// Event raised when a device is added to the device list.
		/// </summary>
		public event DeviceEnumAddEventHandler ClientEnumerationAdditionEvent;

		/// <summary>
		/// Event raised when a device is removed from the device list.
		/// </summary>
		public event DeviceEnumRemoveEventHandler ClientEnumerationRemoveEvent;
		#endregion

		#region Public Methods

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public EnumerateClientDeviceList()
		{
		}

		/// <summary>
		/// Constructor.  If the <B>useDeviceDefinitionFile</B> == true, sets the products
		/// directory and adds the OnServiceCloseEvent(), OnClientEnumerationAdditionEvent()
		/// and OnClientEnumerationRemovalEvent() handlers to the HPLaserJetServiceWrapper instance.
		/// Get's the device list from the service call, and sets the internal device list
		/// to the list returned.
		/// </summary>
		public EnumerateClientDeviceList (bool useDeviceDefinitionFile) : this()
		{
			// Without the definition file, no service events are registered, so the table is
			// filled once here and never sees additions, removals or connection changes.
			_useDeviceDefinitionFile = useDeviceDefinitionFile;

			// If we are using the device definition file to create client devices, set the preferences, and
			// register the service events so we can process them.
			if (useDeviceDefinitionFile)
			{
				string productsdir = (string) Preferences.GetValue("ProductsDirectory");
				
				SetPreferences(productsdir);
				
				RegisterServiceEvents(HPLaserJetServiceWrapper.Instance());
			}
			else
			{
				// Stored without subscribing to any event; ShutDown unsubscribes only when the
				// definition file is used, which matches.
				_hsc = HPLaserJetServiceWrapper.Instance();
			}

			// Run the device list collection regardless of if we are using the device definition file.  This way we populate
			//	the internal device list consistently.
			GetDeviceListFromService(useDeviceDefinitionFile);
		}

		/// <summary>
		/// Performs the work flow nessisary to set the preferences by
		/// calling the private methods.
		/// </summary>
		/// <param name="productsDir">the products directory to set</param>
		private void SetPreferences(string productsDir)
		{
			this._productsDir = productsDir;
			this._modelList = new ModelFinder(productsDir);
		}

		/// <summary>
		/// Stores the service object and registers the service events.
		/// </summary>
		/// <param name="hsc">the service object to set as the local _hsc</param>
		private void RegisterServiceEvents(IHPLaserJetService hsc)
		{
			this._hsc = hsc;
			// subscribe to this event
			_hsc.ServiceCloseEvent += new HPServiceCommunicator.ServiceCommunicator.ServiceCloseDelegate(OnServiceCloseEvent);
			_hsc.ClientEnumerationAdditionEvent += new HPServiceCommunicator.ServiceCommunicator.EnumerationAddition(OnClientEnumerationAdditionEvent);
			_hsc.ClientEnumerationRemovalEvent += new HPServiceCommunicator.ServiceCommunicator.EnumerationRemoval(OnClientEnumerationRemovalEvent);
			_hsc.SubscribeToConnectionChangeEvents(new HPServiceCommunicator.ServiceCommunicator.DeviceConnectionStateCallBack(DeviceConnectionState));
		}

		/// <summary>
		/// Handles the service close event by logging it and throwing a
		/// ServiceCommunicationException.
		/// </summary>
		protected virtual void OnServiceCloseEvent()
		{
			DebugOutput.WriteLine("Caught a Service Close event.  Outputting any exception the Service passed back.", 3);
			// Raised inside the service's close notification, so it leaves through whatever code
			// raised that event. Subclasses can override this handler.
			throw new ServiceCommunicationException();
		}

		/// <summary>
		/// Calls the get list call back method on the _hsc object, and creates
		/// the device list with the returned list.
		/// </summary>
		private void GetDeviceListFromService(bool useDeviceDefinitionFile)
		{
			ArrayList devListFromService = null;
			// The service fills the list by reference; when it stays null the current table is
			// kept as it was.
			_hsc.ReturnListOfDevices(ref devListFromService);
			if (devListFromService != null)
			{
				try
				{
					_devListRWL.AcquireWriterLock(_devListWriterTimeOut);
					try
					{
						if (useDeviceDefinitionFile)
						{
							// With an empty service list, this path gives an empty table, while
							// DeviceEnumeration gives null.
							_devList = DeviceDefinitionFileEnumeration(devListFromService);
						}
						else
						{
							_devList = DeviceEnumeration(devListFromService);
						}
					}
					finally
					{
						// Ensure that the lock is released.
						if (_devListRWL.IsWriterLockHeld) 
						{
							_devListRWL.ReleaseWriterLock();
						}
					}
				}
				catch (ApplicationException)
				{
					DebugOutput.WriteLine("EnumerateDeviceList.GetDeviceListFromService() ApplicationException, writer lock timed out.", DebugOutput.ErrorsOnly);
				}
			}
		}

		/// <summary>
		/// Set the ConnectionState on the device object that the DeviceGuid
		/// refers to.
		/// </summary>
		/// <param name="DeviceGuid">the device associated with the Connection state</param>
		/// <param name="Connection">Active or Not Active</param>
		private void DeviceConnectionState(string DeviceGuid, DeviceConnectionState Connection)
		{
			// The writer lock is taken, not a reader lock, because the printer details on matching
			// devices are written below.
			if (_devList != null)
			{
				try
				{
					_devListRWL.AcquireWriterLock(_devListWriterTimeOut);
					try
					{
						// Get the device associated from DeviceGuid
						foreach(ClientDevice cd in _devList.Values)
						{
							// The loop does not stop at a match, so every entry with this guid is
							// refreshed and raises the event.
							if (cd.DevGuid.Equals(DeviceGuid))
							{
								// if the printer info (modelname, serial number, and version)
								// object is null, update it by making a call back to the service
								if (cd.ModelName == null || cd.ProductSerialNumber == null || cd.FirmwareVersion == null)
								{
									ArrayList listFromService = null;
									_hsc.ReturnListOfDevices(ref listFromService);
									if (listFromService != null)
									{
										foreach (global::ServiceCommunicationObjects.PRINTER_INFORMATION_TRANSPORT_STRUCT pitsFromService in listFromService)
										{
											if (pitsFromService.GUID.Equals(cd.DevGuid))
											{
												cd.ModelName = pitsFromService.ModelName;
												cd.ProductSerialNumber = pitsFromService.SerialNumber;
												cd.FirmwareVersion = pitsFromService.Version;
												break;
											}
										}
									}
								}
								// raise the event
								if (DeviceConnectionStateEvent != null)
								{
									// Handlers run with the writer lock held; other threads
									// reading the table wait until they return.
									DeviceConnectionStateEvent(DeviceGuid, Connection);
								}
							}
						}
					}
					finally
					{
						// Ensure that the lock is released.
						if (_devListRWL.IsWriterLockHeld) 
						{
							_devListRWL.ReleaseWriterLock();
						}
					}
				}
				catch (ApplicationException)
				{
					DebugOutput.WriteLine("EnumerateDeviceList.DeviceConnectionState() ApplicationException, writer lock timed out.", DebugOutput.ErrorsOnly);
				}
			}
		}

		/// <summary>
		/// Create a Hashtable from the data passed by the service.
		/// </summary>
		/// <param name="devListFromService">The data from the service containing device information</param>
		/// <returns>a hashtable of ClientDevice objects</returns>
		private Hashtable DeviceEnumeration (ArrayList devListFromService)
		{
			// An empty service list gives null, not an empty table;
			// OnClientEnumerationAdditionEvent creates a table when it later finds none.
			if (devListFromService.Count > 0)
			{
				DeviceDefinition deviceDefinition = RetrieveDeviceDefinitionResource;
				// Capacity matches the service count, but devices with no matching constructor
				// entry are left out.
				Hashtable devList = Hashtable.Synchronized(new Hashtable(devListFromService.Count));
				foreach (global::ServiceCommunicationObjects.PRINTER_INFORMATION_TRANSPORT_STRUCT structPrt in devListFromService)
				{
					// FriendlyNames is read without a null check and must be present; the two
					// address lists below stay null when the service sends none.
					ArrayList friendlyNameList = new ArrayList(structPrt.FriendlyNames.Length);
					foreach (string name in structPrt.FriendlyNames)
					{
						friendlyNameList.Add(name);
					}

					ArrayList addrsFromEnum = null;
					if (structPrt.AddressListFromEnumeration != null)
					{
						addrsFromEnum = new ArrayList(structPrt.AddressListFromEnumeration.Length);
						foreach (string addr in structPrt.AddressListFromEnumeration)
						{
							addrsFromEnum.Add(addr);
						}
					}

					ArrayList ipv6Addresses = null;
					if (structPrt.IPv6Addresses != null)
					{
						ipv6Addresses = new ArrayList(structPrt.IPv6Addresses.Length);
						foreach (string addr in structPrt.IPv6Addresses)
						{
							ipv6Addresses.Add(addr);
						}
					}
					
					PrinterInfo printInfo = new PrinterInfo();
					printInfo.driverName = structPrt.szDriverName;
					printInfo.friendlyNames = friendlyNameList;
					printInfo.guid = structPrt.GUID;
					printInfo.hostName = structPrt.szHostName;
					printInfo.addrsFromEnum = addrsFromEnum;
					printInfo.ipv6Addresses = ipv6Addresses;
					printInfo.isConnected = structPrt.Connected;
					printInfo.isNetworked = structPrt.IsNetworked;
					printInfo.ledmPrinter = structPrt.LedmPrinter;
					printInfo.macAddress = structPrt.MacAddress;
					printInfo.modelName = structPrt.ModelName;
					printInfo.portName = structPrt.szPortName;
					printInfo.portNum = structPrt.dwPortNum;
					printInfo.printerName = structPrt.szPrinterName;
					printInfo.serialNumber = structPrt.SerialNumber;
					printInfo.version = structPrt.Version;
					printInfo.wsdInfo = structPrt.WSDInfo;

					// The first entry whose name equals the driver name wins; a device with a null
					// or unmatched driver name is not added.
					foreach (ValueType entry in deviceDefinition.ConstructorList.ValueList)
					{
						if (structPrt.szDriverName != null && entry.name.Equals(structPrt.szDriverName))
						{
							// Keyed by port name, so a later device on the same port replaces an
							// earlier one.
							devList[structPrt.szPortName] = new ClientDevice(this, printInfo, entry.Value, _hsc);
							break;
						}
					}
				}
				return devList;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Provides a way to map the Device's DeviceDefinitionResource data fields from
		/// the DeviceDefinitionResource.xml to the DeviceDefinition structure.
		/// </summary>
		private DeviceDefinition RetrieveDeviceDefinitionResource
		{
			get
			{
				// The resource is parsed again on every read of this property.
				Stream inStream = Assembly.Load("HPToolkit").GetManifestResourceStream("HPToolkit.DeviceDefinitionResource.xml");
				using(inStream)
				{
					try
					{
						Type deviceDefinitionType = typeof(DeviceDefinition);
						XmlSerializer deviceDefinitionSerializer = new XmlSerializer(deviceDefinitionType);
						return (DeviceDefinition) deviceDefinitionSerializer.Deserialize(inStream);
					}
					catch (Exception e)
					{
						// Logged and passed on; it is not an ApplicationException, so
						// GetDeviceListFromService does not catch it.
						DebugOutput.WriteLine("EnumerateDeviceList.RetrieveDeviceDefinitionResource exception: {0}", DebugOutput.ErrorsOnly, e.Message);
						throw e;
					}
				}
			}
		}

		/// <summary>
		/// Create a Hashtable from the data passed by the service.
		/// </summary>
		/// <param name="devListFromService">The data from the service containing device information</param>
		/// <returns>a hashtable of ClientDevice objects</returns>
		private Hashtable DeviceDefinitionFileEnumeration (ArrayList devListFromService)
		{
			// No empty check here, so an empty service list yields an empty table.
			Hashtable devList = Hashtable.Synchronized(new Hashtable(devListFromService.Count));
			foreach (global::ServiceCommunicationObjects.PRINTER_INFORMATION_TRANSPORT_STRUCT structPrt in devListFromService)
			{
				ArrayList friendlyNameList = new ArrayList(structPrt.FriendlyNames.Length);
				foreach (string name in structPrt.FriendlyNames)
				{
					friendlyNameList.Add(name);
				}

				ArrayList addrsFromEnum = null;
				if (structPrt.AddressListFromEnumeration != null)
				{
					addrsFromEnum = new ArrayList(structPrt.AddressListFromEnumeration.Length);
					foreach (string addr in structPrt.AddressListFromEnumeration)
					{
						addrsFromEnum.Add(addr);
					}
				}

				ArrayList ipv6Addresses = null;
				if (structPrt.IPv6Addresses != null)
				{
					ipv6Addresses = new ArrayList(structPrt.IPv6Addresses.Length);
					foreach (string addr in structPrt.IPv6Addresses)
					{
						ipv6Addresses.Add(addr);
					}
				}

				// checks the device list for a DRIVER_NM == to the device's
				// szDriverName which comes from the service class.
				DriverListModel modInfo = this._modelList[structPrt.szDriverName];
					
				// Devices whose driver is in no DriverList.xml are skipped without notice.
				if (modInfo != null)
				{
					// Make new device here
					ClientDevice newClientDevice = new ClientDevice (this, structPrt.GUID,
						_hsc, modInfo, friendlyNameList, structPrt.szPortName,
						addrsFromEnum, structPrt.dwPortNum, ipv6Addresses, structPrt.MacAddress, structPrt.SerialNumber,
						structPrt.ModelName, _productsDir, structPrt.IsNetworked, structPrt.Connected, structPrt.LedmPrinter,
						structPrt.Version, this._modelList.Parents, null);
					// write the new cd to the devices list
					devList[structPrt.szPortName] = (newClientDevice);
				}
			}
			return devList;
		}

		/// <summary>
		/// Accessor to the devList member.
		/// Since the user may create this lists IEnumerator, we clone it
		/// to preserve the map.
		/// </summary>
		public Hashtable DeviceList
		{
			get
			{
				try
				{
					_devListRWL.AcquireReaderLock(_devListReaderTimeOut);
					try
					{
						if(_devList != null)
						{
							// A shallow copy: callers can enumerate it without the lock while the
							// table changes, but the ClientDevice objects are shared.
							return (Hashtable) _devList.Clone();
						}
					}
					finally
					{
						// Ensure that the lock is released.
						if (_devListRWL.IsReaderLockHeld) 
						{
							_devListRWL.ReleaseReaderLock();
						}
					}
				}
				catch (ApplicationException)
				{
					DebugOutput.WriteLine("EnumerateDeviceList.DeviceList ApplicationException, reader lock timed out.", DebugOutput.ErrorsOnly);
				}
				// Never null: a missing table or a reader timeout both give a new empty table.
				return new Hashtable();
			}
		}

		/// <summary>
		/// Indexer method that will return a ClientDevice object based on a 
		/// primary key.  This key can be DevGuid, PortName, etc.
		/// </summary>
		public ClientDevice this[string devRef]
		{
			// Entries are stored only under port names, so any other key finds nothing and gives
			// null.
			get 
			{
				try
				{
					_devListRWL.AcquireReaderLock(_devListReaderTimeOut);
					try
					{
						if (_devList != null)
						{
							// attempt to return a device
							return (ClientDevice) _devList[devRef];
						}
					}
					finally
					{
						// Ensure that the lock is released.
						if (_devListRWL.IsReaderLockHeld) 
						{
							_devListRWL.ReleaseReaderLock();
						}
					}
				}
				catch (ApplicationException)
				{
					DebugOutput.WriteLine("EnumerateDeviceList.this[] ApplicationException, reader lock timed out.", DebugOutput.ErrorsOnly);
				}
				// Also reached when the table is null or the reader lock timed out.
				return null;
			} 
		}

		#endregion Public Methods

		#region Private Event Handlers

		/// <summary>
		/// This is a call back method use by the HPLaserJetService.
		/// data returned is a enumeration of printer information.
		/// We call GetListOfDevices on the HSC and go through 
		/// the list, parse out the stuff we care about, then 
		/// write the result to the devList member.
		/// </summary>
		private void OnClientEnumerationAdditionEvent()
		{
			// The service sends its whole list again; only port names not yet in the table are
			// added, and existing entries are not refreshed.
			ArrayList devListFromService = null;
			_hsc.ReturnListOfDevices(ref devListFromService);
			if (devListFromService != null)
			{
				// Collected so the addition events can be raised after the writer lock is
				// released, and only for devices actually added.
				ArrayList portNames = new ArrayList();
				try
				{
					_devListRWL.AcquireWriterLock(_devListWriterTimeOut);
					try
					{
						// a first listing that gave no list leaves none to add to
						if (_devList == null)
						{
							_devList = Hashtable.Synchronized(new Hashtable());
						}

						// Go through all the devices in the list
						foreach (global::ServiceCommunicationObjects.PRINTER_INFORMATION_TRANSPORT_STRUCT structPrt in devListFromService)
						{
							// Only process devices that are new
							if (_devList != null && !_devList.ContainsKey(structPrt.szPortName))
							{
								ArrayList friendlyNameList = new ArrayList(structPrt.FriendlyNames.Length);
								foreach (string name in structPrt.FriendlyNames)
								{
									friendlyNameList.Add(name);
								}

								ArrayList addrsFromEnum = null;
								if (structPrt.AddressListFromEnumeration != null)
								{
									addrsFromEnum = new ArrayList(structPrt.AddressListFromEnumeration.Length);
									foreach (string addr in structPrt.AddressListFromEnumeration)
									{
										addrsFromEnum.Add(addr);
									}
								}
								
								ArrayList ipv6Addresses = null;
								if (structPrt.IPv6Addresses != null)
								{
									ipv6Addresses = new ArrayList(structPrt.IPv6Addresses.Length);
									foreach (string addr in structPrt.IPv6Addresses)
									{
										ipv6Addresses.Add(addr);
									}
								}
								if (_useDeviceDefinitionFile)
								{
									// checks the device list for a DRIVER_NM == to the device's
									// szDriverName which comes from the service class.
									DriverListModel modInfo = this._modelList[structPrt.szDriverName];
					
									if (modInfo != null)
									{
										// Make new device here
										ClientDevice newClientDevice = new ClientDevice (this, structPrt.GUID,
											_hsc, modInfo, friendlyNameList, structPrt.szPortName,
											addrsFromEnum, structPrt.dwPortNum, ipv6Addresses, structPrt.MacAddress, structPrt.SerialNumber,
											structPrt.ModelName, _productsDir, structPrt.IsNetworked, structPrt.Connected, structPrt.LedmPrinter,
											structPrt.Version, this._modelList.Parents, null);
										// write the new nd to the devices list
										_devList[structPrt.szPortName] = newClientDevice;
										// remember the port name for the event
										portNames.Add(structPrt.szPortName);
									}
								}
								else
								{
									PrinterInfo printInfo = new PrinterInfo();
									printInfo.driverName = structPrt.szDriverName;
									printInfo.friendlyNames = friendlyNameList;
									printInfo.guid = structPrt.GUID;
									printInfo.hostName = structPrt.szHostName;
									printInfo.addrsFromEnum = addrsFromEnum;
									printInfo.ipv6Addresses = ipv6Addresses;
									printInfo.isConnected = structPrt.Connected;
									printInfo.isNetworked = structPrt.IsNetworked;
									printInfo.ledmPrinter = structPrt.LedmPrinter;
									printInfo.macAddress = structPrt.MacAddress;
									printInfo.modelName = structPrt.ModelName;
									printInfo.portName = structPrt.szPortName;
									printInfo.portNum = structPrt.dwPortNum;
									printInfo.printerName = structPrt.szPrinterName;
									printInfo.serialNumber = structPrt.SerialNumber;
									printInfo.version = structPrt.Version;
									printInfo.wsdInfo = structPrt.WSDInfo;
									
									// The resource is parsed once for every new device on this
									// path.
									DeviceDefinition deviceDefinition = RetrieveDeviceDefinitionResource;
									foreach (ValueType entry in deviceDefinition.ConstructorList.ValueList)
									{
										if (structPrt.szDriverName != null && entry.name.Equals(structPrt.szDriverName))
										{
											this._devList[structPrt.szPortName] = new ClientDevice(this, printInfo, entry.Value, _hsc);
											portNames.Add(structPrt.szPortName);
											break;
										}
									}
								}
							}
						}
					}
					finally
					{
						// Ensure that the lock is released.
						if (_devListRWL.IsWriterLockHeld) 
						{
							_devListRWL.ReleaseWriterLock();
						}
					}
				}
				catch (ApplicationException)
				{
					DebugOutput.WriteLine("EnumerateDeviceList.OnClientEnumerationAdditionEvent() ApplicationException, writer lock timed out.", DebugOutput.ErrorsOnly);
				}

				// raise the external event for each new device
				foreach (string portName in portNames)
				{
					if (ClientEnumerationAdditionEvent != null)
					{
						ClientEnumerationAdditionEvent(this, new DevEnumEventArgs(portName));
					}
				}
			}
		}

		/// <summary>
		/// Removes the specified devices from our device list.
		/// </summary>
		/// <param name="removeDevGuidList">an array of device guids that need to be removed</param>
		private void OnClientEnumerationRemovalEvent(string[] removeDevGuidList)
		{
			// A null list is ignored.
			if (removeDevGuidList != null)
			{
				// Two phases: port names are found under a reader lock, then removed under a
				// writer lock. The lock is not held between them; removing a port name that is
				// already gone does nothing.
				ArrayList devPortNameList = GetRemovedPortNames(removeDevGuidList);
				RemoveDevicesFromList(devPortNameList);
			}
		}

		/// <summary>
		/// Create a list of port names for the devices in the removedDevGuidList
		/// </summary>
		/// <param name="removeDevGuidList">List of devices that were removed from the
		/// printer enumeration</param>
		/// <returns>List of Portnames corresponding to the removed device guid's</returns>
		private ArrayList GetRemovedPortNames(string[] removeDevGuidList)
		{
			ArrayList portNameList = new ArrayList(removeDevGuidList.Length);
			try
			{
				_devListRWL.AcquireReaderLock(_devListReaderTimeOut);
				try
				{
					if (_devList != null)
					{
						foreach (ClientDevice device in _devList.Values)
						{
							// check for the match
							string devGuid = (string) device["DeviceGuid"];
							bool match = DoesGuidMatchRemoveList(devGuid, removeDevGuidList);
							if (match)
							{
								portNameList.Add(device.PortName);
							}
						}
					}
				}
				finally
				{
					// Ensure that the lock is released.
					if (_devListRWL.IsReaderLockHeld) 
					{
						_devListRWL.ReleaseReaderLock();
					}
				}
			}
			catch (ApplicationException)
			{
				DebugOutput.WriteLine("EnumerateDeviceList.GetRemovedPortNames() ApplicationException, reader lock timed out.", DebugOutput.ErrorsOnly);
			}
			return portNameList;
		}

		/// <summary>
		/// Removes all the devices from the deviceList that match the portNames list.
		/// </summary>
		/// <param name="portNames">A list of port names from the removed devices</param>
		private void RemoveDevicesFromList(ArrayList portNames)
		{
			try
			{
				_devListRWL.AcquireWriterLock(_devListWriterTimeOut);
				try
				{
					// The removal event is raised before the entry is removed, so the device can
					// still be found by port name while the handler runs; other threads wait on
					// the writer lock.
					foreach (string portName in portNames)
					{
						// raise event here, send the string
						if (ClientEnumerationRemoveEvent != null)
						{
							ClientEnumerationRemoveEvent(this, new DevEnumEventArgs(portName));
						}
						_devList.Remove(portName);
					}
				}
				finally
				{
					// Ensure that the lock is released.
					if (_devListRWL.IsWriterLockHeld) 
					{
						_devListRWL.ReleaseWriterLock();
					}
				}
			}
			catch (ApplicationException)
			{
				DebugOutput.WriteLine("EnumerateDeviceList.RemoveDevicesFromList() ApplicationException, writer lock timed out.", DebugOutput.ErrorsOnly);
			}
		}

		/// <summary>
		/// Check the given device GUID against the list of removed device guids.
		/// </summary>
		/// <param name="devGuid">The device guid to check against the remove list</param>
		/// <param name="removeDevGuidList">The list of removed device guids.</param>
		/// <returns>true if the given device guid is in the removed list, 
		/// false if not</returns>
		private bool DoesGuidMatchRemoveList(string devGuid, string[] removeDevGuidList)
		{
			foreach (string removedGuid in removeDevGuidList)
			{
				// Case-sensitive ordinal comparison; entries of the remove list must not be null.
				if (removedGuid.Equals(devGuid))
				{
					return true;
				}
			}
			return false;
		}

		#endregion Private Event Handlers

		#region IStartupModule Members

		/// <summary>
		/// Implmented from IStartupModule
		/// </summary>
		/// <param name="modules">the loaded startup modules</param>
		public void InitializeModule(Hashtable modules)
		{
			// Always the definition-file path, the same as the constructor called with true.
			this._useDeviceDefinitionFile = true;
			// read productsdirectory from the preferences
			string productsdir = (string) Preferences.GetValue("ProductsDirectory");
				
			// set the preferences
			SetPreferences(productsdir);
				
			// register with the HPLaserJetService instance
			RegisterServiceEvents(HPLaserJetServiceWrapper.Instance());
				
			// get the initial device list from the service
			GetDeviceListFromService(this._useDeviceDefinitionFile);
		}

		/// <summary>
		/// Implmented from IStartupModule
		/// </summary>
		public bool ModuleDisposed
		{
			get
			{
				return _moduleDisposed;
			}
		}

		/// <summary>
		/// Implmented from IStartupModule
		/// </summary>
		public void ShutDown()
		{
			// release what RegisterServiceEvents registered on the service object
			if (_useDeviceDefinitionFile && _hsc != null)
			{
				// A new delegate removes the earlier one because delegates compare equal by target
				// and method.
				_hsc.ServiceCloseEvent -= new HPServiceCommunicator.ServiceCommunicator.ServiceCloseDelegate(OnServiceCloseEvent);
				_hsc.ClientEnumerationAdditionEvent -= new HPServiceCommunicator.ServiceCommunicator.EnumerationAddition(OnClientEnumerationAdditionEvent);
				_hsc.ClientEnumerationRemovalEvent -= new HPServiceCommunicator.ServiceCommunicator.EnumerationRemoval(OnClientEnumerationRemovalEvent);
				try
				{
					_hsc.UnsubscribeFromConnectionChangeEvents();
				}
				catch (Exception e)
				{
					// the service may have gone first
					DebugOutput.WriteLine("EnumerateClientDeviceList.ShutDown(): {0}", DebugOutput.ErrorsOnly, e.Message);
				}
			}
			// Set even when nothing was registered.
			_moduleDisposed = true;
		}

		#endregion
	}
}
