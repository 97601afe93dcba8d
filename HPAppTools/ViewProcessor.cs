using System;
using System.Globalization;

using Com.HP.App.HPToolkit;
using Com.HP.App.HPToolkit.HPDevice;

namespace Com.HP.App.HPAppTools
{
	/// <summary>
	/// The view side of a device: its strings, in the user's language, the device's own first.
	/// </summary>
	public class ViewProcessor
	{
		private StringFactory _stringFactory;

		public ViewProcessor(ClientDevice device)
		{
			_stringFactory = new StringFactory("GlobalStrings.properties", CultureInfo.CurrentUICulture.Name);
			_stringFactory.StringFactoryDevice = device;
		}

		public StringFactory StringFactory
		{
			get { return _stringFactory; }
		}
	}
}
