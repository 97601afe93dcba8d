/*
 * Restores a fax phone book on a device from an XML string. SetElements clears the error,
 * deserializes the XML, and then sends its entries in two posts: individual entries first, then
 * group entries. The group post happens only if the individual post reported no error. _lastError
 * carries each device error code back to the caller. A second path, based on XPath, splits the
 * document into nodes and posts each one to a fixed device page.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Resources;

using System.IO;

using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPToolkit.HPXML;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects;

using Com.HP.App.HPAppTools;
using Com.HP.App.AppConstants;
using HPTools = Com.HP.App.HPTools;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// Summary description for FaxPhoneBookSetter.
    /// </summary>
    public class FaxPhoneBookSetter : ISetXmlElements
    {
        /// <summary>
        /// This namespace URI is bound to the prefix "ns". Each XPath template receives that prefix
        /// through its {0} placeholder.
        /// </summary>
        private static readonly string NAMESPACE = "http://schemas.printer-vendor.example/schemas/imaging/pls/dev/1.0";
        /// <summary>
        /// This matches every entry that has no Group child equal to "0", so entries without any
        /// Group element match too.
        /// </summary>
        private static readonly string XPATH_INDIVIDUALS = "/{0}:FaxPhoneBook/{0}:SpeedDials/{0}:SpeedDialEntry[not({0}:Group=\"0\")]";
        /// <summary>
        /// This selects the FaxPhoneBook root itself when any entry has Group=1. The whole document
        /// is therefore posted as a single node.
        /// </summary>
        private static readonly string XPATH_GROUPS = "/{0}:FaxPhoneBook[/{0}:FaxPhoneBook/{0}:SpeedDials/{0}:SpeedDialEntry[{0}:Group=1]]";

		private string _lastError;

        public FaxPhoneBookSetter()
        {
        }
        #region ISetXmlStringElement Members

        /// <summary>
        /// SetXmlElements - sets FaxPhoneBook element(s)
        /// </summary>
        /// <param name="device"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public string SetElements(ClientDevice device, string elements)
        {
            // The error is cleared first, so a null return means neither post reported an error.
            _lastError = null;
            SetPhoneBookObject(device, elements);

            return _lastError;
        }

        public string LastError
        {
            get{ return _lastError; }
        }

        #endregion

        private void SetPhoneBookDocument(ClientDevice device, string pbXml)
        {
            XmlDocument pbDoc = new XmlDocument();
            // With the resolver set to null, loading does not fetch external DTDs or entities.
            pbDoc.XmlResolver = null;
            pbDoc.LoadXml(pbXml);

            XmlNamespaceManager nsManager = new XmlNamespaceManager(pbDoc.NameTable);
            nsManager.AddNamespace("ns", NAMESPACE);

            string groupXPath = string.Format(XPATH_INDIVIDUALS, "ns");
            string individualXPath = string.Format("/child::{0}:FaxPhoneBook/" +
                "child::{0}:SpeedDials/child::{0}:SpeedDialEntry[{0}:Group[position()=1]]", "ns");

            // SelectSingleNode returns null when no entry has a Group child, and the OuterXml read
            // that follows would then throw.
            XmlElement groupNodes = (XmlElement) pbDoc.SelectSingleNode(individualXPath, nsManager);
            string groupNodeXml = groupNodes.OuterXml;
            //process individual nodes
            XmlNodeList nodes = pbDoc.SelectNodes(groupXPath, nsManager);
            foreach (XmlElement node in nodes)
            {
                SendXmlValues(device, node.OuterXml);
            }

            //now process group entries
            string groupGroupXPath = string.Format(XPATH_GROUPS, "ns");

            nodes = pbDoc.SelectNodes(groupGroupXPath, nsManager);
            foreach (XmlElement node in nodes)
            {
                SendXmlValues(device, node.OuterXml);
            }
        }

        /// <summary>
        /// This should be the final code...the one that can restore a phonebook not overwriting existing entries
        /// </summary>
        /// <param name="device"></param>
        /// <param name="pbXml"></param>
        private void SetPhoneBookObject(ClientDevice device, string pbXml)
        {
            // This reader also has its resolver set to null, for the same reason as the
            // XmlDocument path.
            XmlTextReader reader = new XmlTextReader(new StringReader(pbXml));
            reader.XmlResolver = null;

            // The phone book type is loaded by name from the assembly, with throwOnError and
            // ignoreCase both true. A missing type throws instead of returning null.
            Assembly assembly = Assembly.Load("PLSDMXMLObjects");
            Type type = assembly.GetType("Com.HP.App.HPToolkit.HPXML.LEDMObjects.FaxPhoneBook", true, true);
            
            XmlSerializer serializer = new XmlSerializer(type);
            FaxPhoneBook pb = (FaxPhoneBook) serializer.Deserialize(reader);
            
            ArrayList individualEntries = new ArrayList(), groupEntries = new ArrayList();
            
            if (pb != null)
            {
                foreach (SpeedDialEntryType entry in pb.SpeedDials)
                {
                    // Each entry goes to exactly one list, according to its Group flag.
                    if (entry.Group)
                        groupEntries.Add(entry);
                    else
                        individualEntries.Add(entry);
                }
            }

            //Send Individual Entries
            if (individualEntries.Count > 0)
            {
                FaxPhoneBook phoneBook = new FaxPhoneBook();
                // SpeedDials needs a typed SpeedDialEntryType array, so the ArrayList objects are
                // copied over one by one.
                object[] entryData = individualEntries.ToArray();
                SpeedDialEntryType[] sdArray = new SpeedDialEntryType[entryData.Length];

                int index = 0;
                foreach (SpeedDialEntryType sde in entryData)
                {
                    sdArray[index] = sde;
                    index++;
                }

                phoneBook.SpeedDials = sdArray;

                // The preference must hold a boxed int, or this unboxing cast throws.
                int timeOut = (int)HPTools.Preferences.GetValue("PhoneBookConnectionTimeout");
                AppUtilities.SetDynamicXMLElements(device, phoneBook, timeOut, out _lastError);
                if (_lastError != null)
                {
                    // Any error text must be a numeric code, because Int32.Parse throws on
                    // anything else.
                    ErrorManager.ShowAndLogError(Int32.Parse(_lastError), device.ModelName);
                    ErrorLog.WriteEvent(IAssembly_Errors.HPFaxUtilities_ErrorVer, IHPFaxUtilities_ErrorConstants.Restore_PhoneBook_Error, "Error in setting individual entries");
                }
            }
            
            //Send Group Entries
            if (_lastError == null && groupEntries.Count > 0)
            {
                FaxPhoneBook phoneBook = new FaxPhoneBook();
                object[] entryData = groupEntries.ToArray();
                SpeedDialEntryType[] sdArray = new SpeedDialEntryType[entryData.Length];

                int index = 0;
                foreach (SpeedDialEntryType sde in entryData)
                {
                    sdArray[index] = sde;
                    index++;
                }

                phoneBook.SpeedDials = sdArray;

                int timeOut = (int)HPTools.Preferences.GetValue("PhoneBookConnectionTimeout");
                // The out argument replaces _lastError with this call's own result.
                AppUtilities.SetDynamicXMLElements(device, phoneBook, timeOut, out _lastError);
                if (_lastError != null)
                {
                    ErrorManager.ShowAndLogError(Int32.Parse(_lastError), device.ModelName);
                    ErrorLog.WriteEvent(IAssembly_Errors.HPFaxUtilities_ErrorVer, IHPFaxUtilities_ErrorConstants.Restore_PhoneBook_Error, "Error in setting group entries");
                }
            }
        }

        /// <summary>
        /// This is no longer used...
        /// </summary>
        /// <param name="device"></param>
        /// <param name="xmlContent"></param>
        private void SendXmlValues(ClientDevice device, string xmlContent)
        {
            try
            {
                _lastError = null;
                int timeOut = (int)HPTools.Preferences.GetValue("PhoneBookConnectionTimeout");
                // The device reports errors through the ref argument rather than by throwing.
                AppUtilities.SetDynamicXMLElements(device, "/hp/device/set_phonebook.xml", xmlContent, 
                    timeOut, ref _lastError);

                if (_lastError != null)
                {
                    ErrorManager.ShowAndLogError(Int32.Parse(_lastError), device.ModelName);
                    ErrorLog.WriteEvent(IAssembly_Errors.HPFaxUtilities_ErrorVer, IHPFaxUtilities_ErrorConstants.Restore_PhoneBook_Error, "Error Posting to device in SendXmlValues");
                }

            }
            catch (Exception e)
            {
                throw new Exception(string.Format("Exception Posting to device in HandleXmlValues - {0}", e.Message));
            }
        }
	}
}
