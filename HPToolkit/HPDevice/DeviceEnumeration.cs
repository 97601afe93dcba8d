using System;
using System.Collections;
using HPServiceCommunicator;

namespace Com.HP.App.HPToolkit.HPDevice
{
	/// <summary>
	/// Event data naming the port of a device added to or removed from the device list.
	/// </summary>
	public class DevEnumEventArgs : EventArgs
	{
		private string _portName;

		public DevEnumEventArgs(string portName)
		{
			_portName = portName;
		}

		public string PortName
		{
			get { return _portName; }
		}
	}

	public delegate void DeviceEnumAddEventHandler(object sender, DevEnumEventArgs e);
	public delegate void DeviceEnumRemoveEventHandler(object sender, DevEnumEventArgs e);
	/// <summary>
	/// Handlers receive the device's guid and its connection state instead of a sender.
	/// </summary>
	public delegate void DeviceConnectionStateEventHandler(string DeviceGuid, ServiceCommunicator.ConnectionState Connection);

	/// <summary>
	/// The device list a ClientDevice belongs to.
	/// </summary>
	public interface IEnumerateClientDeviceList
	{
		event DeviceConnectionStateEventHandler DeviceConnectionStateEvent;
	}

	/// <summary>
	/// An object a device definition creates for its device.
	/// </summary>
	public interface IDeviceObject
	{
		void CleanUp();
	}

	/// <summary>
	/// The printer service the device list enumerates.
	/// </summary>
	public class HPLaserJetServiceWrapper
	{
		/// <summary>
		/// Hands out ServiceCommunicator.Instance() through the IHPLaserJetService interface that
		/// devices are given.
		/// </summary>
		public static IHPLaserJetService Instance()
		{
			return ServiceCommunicator.Instance();
		}
	}

	/// <summary>
	/// The fields of an enumerated printer, as the service reported them.
	/// </summary>
	public class PrinterInfo
	{
		public string driverName;
		public ArrayList friendlyNames;
		public string guid;
		public string hostName;
		public ArrayList addrsFromEnum;
		public ArrayList ipv6Addresses;
		public bool isConnected;
		public bool isNetworked;
		public bool ledmPrinter;
		public string macAddress;
		public string modelName;
		public string portName;
		public uint portNum;
		public string printerName;
		public string serialNumber;
		public string version;
		public string[] wsdInfo;
	}
}
