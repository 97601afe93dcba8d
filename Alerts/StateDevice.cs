using System;
using System.Windows.Forms;

using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects;

namespace Com.HP.App.Alerts
{
	/// <summary>
	/// Polls a device's fax notifications tree and raises an event for each change the
	/// application follows.
	/// </summary>
	public class StateDevice
	{
		public delegate void FaxLogChangedEventHandler(string devicePort);
		public delegate void FaxRecieveToPcEventHandler(string devicePort);
		public delegate void FaxPrintedEventHandler(string devicePort);
		public delegate void FaxForwardEnabledEventHandler(string devicePort);
		public delegate void FaxMasterHostChangedHandler(string devicePort, string hostID);
		public delegate void PollingSwitchHandler(string devicePort);

		/// <summary>The fax log indicator changed.</summary>
		public event FaxLogChangedEventHandler FaxLogChangedEvent;
		/// <summary>A received fax waits for its upload to the PC.</summary>
		public event FaxRecieveToPcEventHandler FaxRecieveToPcEvent;
		/// <summary>The device started printing a fax.</summary>
		public event FaxPrintedEventHandler FaxPrintedEvent;
		/// <summary>Fax forwarding was turned on at the device.</summary>
		public event FaxForwardEnabledEventHandler FaxForwardEnabledEvent;
		/// <summary>Another host became the fax master host.</summary>
		public event FaxMasterHostChangedHandler FaxMasterHostChangedEvent;
		/// <summary>The device's receive function turned away from the upload to the PC.</summary>
		public event PollingSwitchHandler PollingSwitchEvent;

		public static readonly int PollInterval = 1000;

		private ClientDevice _device;
		private Timer _timer;
		private FaxNotifications _last;

		public StateDevice(ClientDevice device)
		{
			_device = device;
			_timer = new Timer();
			_timer.Interval = PollInterval;
			_timer.Tick += new EventHandler(OnTimerTick);
			_timer.Start();
		}

		public void Stop()
		{
			_timer.Stop();
			_timer.Dispose();
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			XmlObjectManager manager = (XmlObjectManager)_device["XmlObjectManager"];
			FaxNotifications now = manager.GetTreeObject("FaxNotifications") as FaxNotifications;
			FaxNotifications last = _last;
			if (now == null)
			{
				return;
			}
			_last = now;
			if (last == null)
			{
				return;
			}

			string port = _device.PortName;
			if (now.FaxLogChangeIndicator != last.FaxLogChangeIndicator && FaxLogChangedEvent != null)
			{
				FaxLogChangedEvent(port);
			}
			if (now.FaxUploadState == FaxUploadStateType.Needed && last.FaxUploadState != FaxUploadStateType.Needed && FaxRecieveToPcEvent != null)
			{
				FaxRecieveToPcEvent(port);
			}
			if (now.FaxPrinting && !last.FaxPrinting && FaxPrintedEvent != null)
			{
				FaxPrintedEvent(port);
			}
			if (now.FaxForwardEnabled && !last.FaxForwardEnabled && FaxForwardEnabledEvent != null)
			{
				FaxForwardEnabledEvent(port);
			}
			if (now.FaxMasterHostID != last.FaxMasterHostID && FaxMasterHostChangedEvent != null)
			{
				FaxMasterHostChangedEvent(port, now.FaxMasterHostID);
			}
			if (now.FaxReceiveFunction != FaxReceiveFunctionType.Upload && last.FaxReceiveFunction == FaxReceiveFunctionType.Upload && PollingSwitchEvent != null)
			{
				PollingSwitchEvent(port);
			}
		}
	}
}
