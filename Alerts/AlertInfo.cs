/*
 * Holds the texts of one alert for PopupNotification to display. Each property is a plain get/set
 * over its own field with no checks, so any of them may be null.
 */
using System;

namespace Com.HP.App.Alerts
{
	/// <summary>
	/// What a popup notification tells the user.
	/// </summary>
	public class AlertInfo
	{
		private string _shortDescription;
		private string _longDescription;
		/// <summary>
		/// A null URL hides the popup's link, so its click handler is reached only when a URL is
		/// set.
		/// </summary>
		private string _orderSuppliesURL;
		private string _orderSuppliesURLText;
		private string _severity;
		/// <summary>
		/// When this is null, PopupNotification titles its window with the device's own
		/// FriendlyName instead.
		/// </summary>
		private string _friendlyName;
		private string _eventName;

		public string ShortDescription
		{
			get { return _shortDescription; }
			set { _shortDescription = value; }
		}

		public string LongDescription
		{
			get { return _longDescription; }
			set { _longDescription = value; }
		}

		/// <summary>What the notification's link opens.</summary>
		public string OrderSuppliesURL
		{
			get { return _orderSuppliesURL; }
			set { _orderSuppliesURL = value; }
		}

		public string OrderSuppliesURLText
		{
			get { return _orderSuppliesURLText; }
			set { _orderSuppliesURLText = value; }
		}

		public string Severity
		{
			get { return _severity; }
			set { _severity = value; }
		}

		public string FriendlyName
		{
			get { return _friendlyName; }
			set { _friendlyName = value; }
		}

		public string EventName
		{
			get { return _eventName; }
			set { _eventName = value; }
		}
	}
}
