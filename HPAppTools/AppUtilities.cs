using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;

using Com.HP.App.AppConstants;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects;
using HPServiceCommunicator;

namespace Com.HP.App.HPAppTools
{
	/// <summary>
	/// Device calls and small helpers the application's pages share. A failed device call gives
	/// the response code of the device's XmlObjectManager as its error.
	/// </summary>
	public class AppUtilities
	{
		#region Public Static Members

		/// <summary>
		/// The timeout that leaves the XmlObjectManager its own timeout behaviour.
		/// </summary>
		public static readonly int DefaultTimeout = -1;

		public static string ComputerName
		{
			get { return Environment.MachineName; }
		}

		/// <summary>
		/// Reads the device's static tree (phx.xml).
		/// </summary>
		public static XmlDataModel GetStaticTreeObject(ClientDevice device, int timeOut, out string error)
		{
			return GetDynamicObject(device, "Phx", timeOut, out error);
		}

		public static XmlDataModel GetDynamicObject(ClientDevice device, string treeName, int timeOut, out string error)
		{
			XmlObjectManager manager = Manager(device);
			XmlDataModel tree = manager.GetTreeObject(treeName, timeOut);
			error = tree == null ? manager.CurrentResponseCode : null;
			return tree;
		}

		public static void SetDynamicXMLElements(ClientDevice device, XmlDataModel tree, int timeOut, out string error)
		{
			XmlObjectManager manager = Manager(device);
			manager.SetLedmObject(tree, XmlObjectManager.SetType.Change, timeOut);
			error = manager.CurrentResponseCode;
		}

		public static bool SetDynamicXMLElements(ClientDevice device, string url, string xml, int timeOut, ref string error)
		{
			return Post(device, url, xml, timeOut, out error);
		}

		/// <summary>
		/// Posts name=value pairs to the device's configuration URL.
		/// </summary>
		public static bool SetDynamicElements(ClientDevice device, NameValueCollection pairs, int timeOut, out string error)
		{
			error = null;
			return SetDynamicElements(device, pairs, IFaxConstants.FaxUploadConfirmLocation, timeOut, ref error);
		}

		/// <summary>
		/// Posts name=value pairs to a device URL, as a form.
		/// </summary>
		public static bool SetDynamicElements(ClientDevice device, NameValueCollection pairs, string url, int timeOut, ref string error)
		{
			StringBuilder body = new StringBuilder();
			foreach (string name in pairs.Keys)
			{
				if (body.Length > 0)
				{
					body.Append('&');
				}
				body.Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(pairs[name]));
			}
			return Post(device, url, body.ToString(), timeOut, out error);
		}

		public static byte[] GetRawDataFromUrl(ClientDevice device, string url, int timeOut, out string error)
		{
			DeviceResponse response = null;
			bool sent = Manager(device).RawHttpGetRequest(url, ref response);
			error = Failure(sent, response);
			return error == null ? response.ResponseBuffer : null;
		}

		/// <summary>
		/// Keeps the characters of a fax number that can be dialed, at most maxLength of them.
		/// </summary>
		/// <returns>the dialable number, or null when none is left</returns>
		public static string GetFilteredFaxNumber(string faxNumber, int maxLength)
		{
			if (faxNumber == null)
			{
				return null;
			}

			StringBuilder dialable = new StringBuilder();
			foreach (char c in faxNumber)
			{
				if (dialable.Length < maxLength && ((c >= '0' && c <= '9') || "*#,+".IndexOf(c) >= 0))
				{
					dialable.Append(c);
				}
			}
			return dialable.Length > 0 ? dialable.ToString() : null;
		}

		/// <summary>
		/// Reads the key=value lines of an assembly's resource ('#' starts a comment line).
		/// </summary>
		public static NameValueCollection ReadEmbeddedKeyValueFile(string assemblyName, string resourceName)
		{
			NameValueCollection values = new NameValueCollection();
			using (StreamReader reader = new StreamReader(Assembly.Load(assemblyName).GetManifestResourceStream(resourceName)))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					line = line.Trim();
					int equals = line.IndexOf('=');
					if (!line.StartsWith("#") && equals > 0)
					{
						values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
					}
				}
			}
			return values;
		}

		/// <summary>
		/// The date of a fax log time stamp: seconds since 1970-01-01 UTC.
		/// </summary>
		public static DateTime GetTimeDate(string timeDate)
		{
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(Int64.Parse(timeDate)).ToLocalTime();
		}

		#endregion
		#region Private Static Methods

		private static XmlObjectManager Manager(ClientDevice device)
		{
			return (XmlObjectManager)device["XmlObjectManager"];
		}

		private static bool Post(ClientDevice device, string url, string body, int timeOut, out string error)
		{
			IHPLaserJetService service = (IHPLaserJetService)device["HPLaserJetService"];
			DeviceResponse response = null;
			bool sent = service.HttpPostRequest(device.DevGuid, new DeviceRequest(url, body, Manager(device).Password, timeOut), ref response);
			error = Failure(sent, response);
			return error == null;
		}

		/// <returns>null when the device accepted the request, else its response code</returns>
		private static string Failure(bool sent, DeviceResponse response)
		{
			if (!sent || response == null)
			{
				return ((int)DeviceResponse.ResponseCodeEnum.DeviceDisconnected).ToString();
			}
			switch (response.ResponseCode)
			{
				case DeviceResponse.ResponseCodeEnum.OK200:
				case DeviceResponse.ResponseCodeEnum.Created201:
				case DeviceResponse.ResponseCodeEnum.Accepted202:
					return null;
				default:
					return ((int)response.ResponseCode).ToString();
			}
		}

		#endregion
	}
}
