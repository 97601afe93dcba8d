using System;

namespace Com.HP.App.HPToolkit
{
	/// <summary>
	/// Event data for turning device polling on or off.
	/// </summary>
	public class DevicePollingEventArgs : EventArgs
	{
		/// <summary>
		/// Stays null when built with the one-argument constructor, so a null value marks an event
		/// meant for all polling rather than one device.
		/// </summary>
		private string _devRef;
		private bool _pollingOnOff;

		/// <summary>
		/// <B><I>Primarily for testing purposes.  This indicates that all 
		/// polling is to be turned on or off</I></B>
		/// </summary>
		/// <param name="onOff">true to turn polling on, false to turn it off</param>
		public DevicePollingEventArgs(bool onOff)
		{
			_pollingOnOff = onOff;
		}

		/// <summary>
		/// Indicates that polling of the given device is to be turned on or off.
		/// </summary>
		/// <param name="devRef">The DevGuid or PortName</param>
		/// <param name="onOff">true to turn polling on, false to turn it off</param>
		public DevicePollingEventArgs(string devRef, bool onOff)
		{
			_devRef = devRef;
			_pollingOnOff = onOff;
		}

		/// <summary>
		/// The polling state stored in this event.
		/// </summary>
		/// <value>bool representing continuing(true) or 
		/// stopping (false)polling.</value>
		public bool PollingState
		{
			get
			{
				return this._pollingOnOff;
			}
		}

		/// <summary>
		/// Device string for the event object.
		/// </summary>
		/// <returns>the device identifier for the target of this
		/// event</returns>
		public string DeviceRef
		{
			get
			{
				// Returns null for all-device events; check for null before matching it against a
				// DevGuid or PortName.
				return this._devRef;
			}
		}
	}
}
