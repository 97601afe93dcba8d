/*
 * Builds devices as hashtables keyed by name. A ClientDevice records its enumeration details,
 * stores itself, its service connection and some model values under fixed keys, then loads the
 * values and objects declared in the DeviceDefinition.xml of its model and of each model it
 * inherits from. Definitions are read ancestor first, so a more specific model overwrites an entry
 * of the same name. Objects are created only after all values are loaded, so their constructor
 * parameters can name entries of this table.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Com.HP.App.HPTools;

namespace Com.HP.App.HPToolkit.HPDevice
{
	/// <summary>
	/// A device: a table of the values and objects its model's definition gives it.
	/// </summary>
	public class Device : Hashtable
	{
		public enum ConnectionOverride
		{
			None,
			File
		}

		/// <summary>
		/// Becomes File only when the full constructor is given a connection file.
		/// </summary>
		protected ConnectionOverride _overrideConnection = ConnectionOverride.None;

		/// <summary>
		/// How the device is reached when not through its port (a file saved for it).
		/// </summary>
		public ConnectionOverride OverrideConnection
		{
			get { return _overrideConnection; }
		}
	}

	/// <summary>
	/// A printer the service enumerated, built from its model's DeviceDefinition.xml and those of
	/// the models it inherits from (ancestors first, so that a model overrides what it inherits).
	/// </summary>
	public class ClientDevice : Device
	{
		#region Private Fields

		private IEnumerateClientDeviceList _deviceList;
		private string _devGuid;
		private string _portName;
		private uint _portNumber;
		private ArrayList _friendlyNames;
		private ArrayList _addressesFromEnumeration;
		private bool _isNetworked;
		private string _modelName;
		private string _serialNumber;
		private string _firmwareVersion;
		private ArrayList _inheritanceList = new ArrayList();

		#endregion
		#region Constructors

		/// <summary>
		/// A device whose model is named by the DeviceDefinitionResource.xml entry of its driver.
		/// </summary>
		public ClientDevice(IEnumerateClientDeviceList deviceList, PrinterInfo info, string model, IHPLaserJetService hsc)
			: this(deviceList, info.guid, hsc, NamedModel(model), info.friendlyNames, info.portName, info.addrsFromEnum,
				info.portNum, info.ipv6Addresses, info.macAddress, info.serialNumber, info.modelName,
				(string)Preferences.GetValue("ProductsDirectory"), info.isNetworked, info.isConnected, info.ledmPrinter,
				info.version, new ModelFinder((string)Preferences.GetValue("ProductsDirectory")).Parents, null)
		{
		}

		/// <summary>
		/// Both constructors end here; the first passes a null connection file, so devices built
		/// from enumeration keep ConnectionOverride.None.
		/// </summary>
		public ClientDevice(IEnumerateClientDeviceList deviceList, string guid, IHPLaserJetService hsc, DriverListModel model,
			ArrayList friendlyNames, string portName, ArrayList addrsFromEnum, uint portNum, ArrayList ipv6Addresses,
			string macAddress, string serialNumber, string modelName, string productsDir, bool isNetworked, bool isConnected,
			bool ledmPrinter, string version, NameValueCollection parents, string connectionFile)
		{
			_deviceList = deviceList;
			_devGuid = guid;
			_friendlyNames = friendlyNames;
			_portName = portName;
			// A null address list becomes empty, so AddressesListFromEnumeration never returns
			// null; friendlyNames may stay null, which FriendlyName allows for.
			_addressesFromEnumeration = addrsFromEnum != null ? addrsFromEnum : new ArrayList();
			_portNumber = portNum;
			_serialNumber = serialNumber;
			_modelName = modelName;
			_isNetworked = isNetworked;
			_firmwareVersion = version;
			if (connectionFile != null)
			{
				_overrideConnection = ConnectionOverride.File;
			}

			// Follows parents until a name has no entry, since NameValueCollection gives null for
			// a missing key: model A with parent B, B with parent C, C absent gives A, B, C.
			for (string ancestor = model.name; ancestor != null; ancestor = parents[ancestor])
			{
				_inheritanceList.Add(ancestor);
			}

			// These entries are set before the definitions load, so a definition value or object
			// of the same name replaces them; "Device" lets a definition object take the device
			// itself as a constructor parameter.
			this["Device"] = this;
			this["HPLaserJetService"] = hsc;
			this["DeviceConnected"] = isConnected;
			this["DeviceGuid"] = guid;
			this["Model"] = model.name;
			// Spaces become underscores: "Model X 1" gives "Model_X_1".
			this["FixedName"] = model.name.Replace(' ', '_');
			this["ProductPath"] = productsDir + Path.DirectorySeparatorChar + model.name;

			LoadDefinitions(productsDir);
		}

		#endregion
		#region Public Properties

		public string PortName
		{
			get { return _portName; }
		}

		public string DeviceIdentifier
		{
			get { return _portName; }
		}

		public string DevGuid
		{
			get { return _devGuid; }
		}

		public string ModelName
		{
			get { return _modelName; }
			set { _modelName = value; }
		}

		public string ProductSerialNumber
		{
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}

		public string FirmwareVersion
		{
			get { return _firmwareVersion; }
			set { _firmwareVersion = value; }
		}

		public string FriendlyName
		{
			// The first enumerated friendly name, or null when none were given.
			get { return _friendlyNames != null && _friendlyNames.Count > 0 ? (string)_friendlyNames[0] : null; }
		}

		public uint PortNumber
		{
			get { return _portNumber; }
		}

		public bool IsNetworked
		{
			get { return _isNetworked; }
		}

		public ArrayList AddressesListFromEnumeration
		{
			get { return _addressesFromEnumeration; }
		}

		/// <summary>
		/// The model of the device, then the models it inherits from.
		/// </summary>
		public ArrayList InheritanceList
		{
			get { return _inheritanceList; }
		}

		public IEnumerateClientDeviceList DeviceList
		{
			get { return _deviceList; }
		}

		#endregion
		#region Private Methods

		private static DriverListModel NamedModel(string model)
		{
			DriverListModel named = new DriverListModel();
			named.name = model;
			return named;
		}

		private void LoadDefinitions(string productsDir)
		{
			OrderedDictionary objects = new OrderedDictionary();
			XmlSerializer serializer = new XmlSerializer(typeof(DeviceDefinition));

			// Walks the inheritance list backwards: for A, B, C it reads C, then B, then A, so A's
			// declarations win.
			for (int i = _inheritanceList.Count - 1; i >= 0; i--)
			{
				string file = productsDir + Path.DirectorySeparatorChar + _inheritanceList[i] + Path.DirectorySeparatorChar + "DeviceDefinition.xml";
				// A model without its own definition file is skipped and adds nothing.
				if (!File.Exists(file))
				{
					continue;
				}

				DeviceDefinition definition;
				using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					definition = (DeviceDefinition)serializer.Deserialize(fs);
				}

				if (definition.ConstructorList != null)
				{
					// Values are converted and stored at once, so a later model's value replaces
					// an earlier one of the same name; a missing list iterates nothing.
					foreach (ValueType value in definition.ConstructorList.ValueList ?? new ValueType[0])
					{
						this[value.name] = TypedValue(value);
					}
					foreach (ObjectListTypeObject obj in definition.ConstructorList.ObjectList ?? new ObjectListTypeObject[0])
					{
						// Objects are only collected here; setting an existing OrderedDictionary
						// key keeps its first position, so objects are created in the order their
						// names first appeared, each from its most specific declaration.
						objects[obj.name] = obj;
					}
				}
			}

			// Running after every value is loaded lets a parameter name any value, or an object
			// created earlier in this loop.
			foreach (ObjectListTypeObject obj in objects.Values)
			{
				this[obj.name] = CreateObject(obj);
			}
		}

		private static object TypedValue(ValueType value)
		{
			ManifestValue typed = new ManifestValue();
			typed.name = value.name;
			typed.dataType = value.dataType;
			typed.Value = value.Value;
			// The name, data type and text are copied into a ManifestValue for
			// Preferences.GetValueType to convert.
			return Preferences.GetValueType(typed);
		}

		private object CreateObject(ObjectListTypeObject obj)
		{
			object[] parameters = obj.ParameterList ?? new object[0];
			object[] args = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				ValueType value = parameters[i] as ValueType;
				// A ValueType parameter is converted like a definition value; any other is cast to
				// string and looked up as a key of this table, giving null when no entry has that
				// name.
				args[i] = value != null ? TypedValue(value) : this[(string)parameters[i]];
			}

			// With true, GetType throws when the class is not in the loaded assembly;
			// CreateInstance then picks the constructor matching the argument list.
			Type type = Assembly.Load(obj.assembly).GetType(obj.ClassName, true);
			return Activator.CreateInstance(type, args);
		}

		#endregion
	}
}
