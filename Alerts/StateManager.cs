/*
 * Keeps a synchronized table that maps each port to its StateDevice. Each StateDevice is created
 * and stopped on the thread that built this manager, by way of BeginInvoke on a hidden control.
 * Devices already listed are added directly, and later additions and removals arrive through the
 * list's events. A removal takes the entry out at once and queues the stop.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Com.HP.App.HPToolkit.HPDevice;

namespace Com.HP.App.Alerts
{
	/// <summary>
	/// One StateDevice per enumerated device, following the device list's additions and removals.
	/// </summary>
	public class StateManager
	{
		private delegate void PortHandler(string port);

		private EnumerateClientDeviceList _deviceList;
		private Hashtable _stateDevices = Hashtable.Synchronized(new Hashtable());
		// state devices poll on WinForms timers, so they are made and stopped on the thread of the message loop
		private Control _messageLoop = new Control();

		public StateManager(EnumerateClientDeviceList deviceList)
		{
			_deviceList = deviceList;
			_messageLoop.CreateControl();
			// Reading Handle forces the window handle to exist on this thread, which BeginInvoke
			// needs and which ties the queued calls to this thread.
			IntPtr handle = _messageLoop.Handle;

			foreach (string port in deviceList.DeviceList.Keys)
			{
				AddDevice(port);
			}
			deviceList.ClientEnumerationAdditionEvent += new DeviceEnumAddEventHandler(OnAddDevice);
			deviceList.ClientEnumerationRemoveEvent += new DeviceEnumRemoveEventHandler(OnRemoveDevice);
		}

		public StateDevice GetStateDevice(string port)
		{
			return (StateDevice)_stateDevices[port];
		}

		public void ShutDown()
		{
			_deviceList.ClientEnumerationAdditionEvent -= new DeviceEnumAddEventHandler(OnAddDevice);
			_deviceList.ClientEnumerationRemoveEvent -= new DeviceEnumRemoveEventHandler(OnRemoveDevice);
			// Looping over a copy keeps the enumeration valid if OnRemoveDevice changes the table
			// meanwhile.
			foreach (StateDevice stateDevice in new ArrayList(_stateDevices.Values))
			{
				stateDevice.Stop();
			}
			_stateDevices.Clear();
		}

		private void AddDevice(string port)
		{
			ClientDevice device = _deviceList[port];
			// An add event for a port that is already present, such as one found at construction,
			// keeps the existing StateDevice.
			if (device != null && !_stateDevices.Contains(port))
			{
				_stateDevices[port] = new StateDevice(device);
			}
		}

		private void OnAddDevice(object sender, DevEnumEventArgs e)
		{
			_messageLoop.BeginInvoke(new PortHandler(AddDevice), e.PortName);
		}

		private void OnRemoveDevice(object sender, DevEnumEventArgs e)
		{
			StateDevice stateDevice = GetStateDevice(e.PortName);
			// The entry is removed right away, so GetStateDevice returns null before the queued
			// stop runs.
			_stateDevices.Remove(e.PortName);
			if (stateDevice != null)
			{
				_messageLoop.BeginInvoke(new MethodInvoker(stateDevice.Stop));
			}
		}
	}
}
