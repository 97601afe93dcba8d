using System;
using System.Runtime.InteropServices;

namespace ServiceCommunicationObjects
{
    /// <summary>
    /// Extra variables that are being passed back to the devices
    /// you need to remember to insert the appropriate items
    /// otherwise all the variable will be initialized to defult as null
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
    public class PRINTER_INFORMATION_TRANSPORT_STRUCT
    {
        /// <summary>
        /// Serializable, so copies of this class cross the remoting boundary by value. Sequential
        /// layout ties marshaling order to field order. Fields left unset stay null, false or zero.
        /// </summary>
        public String GUID;
        public Boolean LedmPrinter;
        public Boolean Connected;
        public Boolean IsNetworked;
        public String szPrinterName;
        public String szDriverName;
        public String szPortName;
        public String szHostName;
        public UInt32 dwPortNum;
        public UInt32 Attributes;
        public String MacAddress;
        public String[] IPv6Addresses;
        public String[] IPv4Addresses;
        public String[] AddressListFromEnumeration;
        public String ModelName;
        public String SerialNumber;
        public String Version;
        public String [] FriendlyNames;
        public String[] WSDInfo;
        public String Address;               

    }
}
