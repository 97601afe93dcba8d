/*
 * Shows the user the error text for a code and then logs it. The text comes from the matching
 * entry's two text elements, joined by a newline, or is "Error N" when no entry matches. The
 * message box is modal, so the event log entry is written only after the user closes it. The XML
 * file is loaded again on each call.
 */
using System;
using System.IO;
using System.Xml;

using Com.HP.App.AppConstants;
using Com.HP.App.HPTools;

namespace Com.HP.App.HPAppTools
{
	/// <summary>
	/// Shows the user the text of an error from errorlist.xml (in the defaults folder), and logs it.
	/// </summary>
	public class ErrorManager
	{
		public static void ShowAndLogError(int errorCode, string model)
		{
			string message = ErrorText(errorCode);
			OOVMessageBox.Show(model, message, OOVMessageBoxButtons.OK, OOVMessageBoxImageType.Error);
			ErrorLog.WriteEvent(typeof(ErrorManager).Assembly.GetName().ToString(), errorCode.ToString(), message);
		}

		private static string ErrorText(int errorCode)
		{
			XmlDocument errors = new XmlDocument();
			// A null resolver keeps the loader from fetching any external DTD or entity that the
			// file names.
			errors.XmlResolver = null;
			errors.Load(Preferences.GetValue("DefaultsDirectory") + "\\" + IErrorConstants.ErrorListXMLFile);

			// Selects the entry whose id attribute equals the code, for example [@id='42'] for
			// code 42, where id stands for the configured attribute name.
			XmlElement entry = (XmlElement)errors.SelectSingleNode(String.Format("/{0}/{1}/{2}[@{3}='{4}']",
				IErrorConstants.ErrorDocTitle, IErrorConstants.ErrorListTitle, IErrorConstants.ErrorEntry,
				IErrorConstants.ErrorIDAtribName, errorCode));
			if (entry == null)
			{
				return "Error " + errorCode;
			}
			return entry[IErrorConstants.ErrorText1Tag].InnerText + Environment.NewLine + entry[IErrorConstants.ErrorText2Tag].InnerText;
		}
	}
}
