namespace Com.HP.App.AppConstants
{
    /// <summary>
    /// Fields are static readonly rather than const, so none can serve as a switch case label or
    /// attribute argument. Each SNMP type code from 0 to 10 equals the LEDM type code at the same
    /// position, for example OCTET_REAL and REAL_TYPE are both 3. INTEGER, COUNTER, GAUGE and
    /// TIMETICKS all equal 2, and DISPLAYSTRING, PHYSADDRESS and IPADDRESS all equal 4, so a
    /// comparison on the code alone cannot tell them apart. OIDTESTSNMP and SNMP_DEVICEID_OID hold
    /// the same OID text but are separate fields, so editing one leaves the other unchanged.
    /// PML_DEVICEID_OID begins with a period and PMLOIDALERTCODE does not, which matters when
    /// either is joined to other OID text.
    /// </summary>
    public struct IDevKitConstants_Fields
    {

        /// <summary>
        /// DevKit related Constants
        /// </summary>
        public static readonly string TheManager = "theManager";
        /// <summary>
        /// DevKit related Constants
        /// </summary>
        public static readonly string DeviceAddress = "Address";
        /// <summary>
        /// DevKit related Constants
        /// </summary>
        public static readonly string DeviceModel = "Model";
        /// <summary>
        /// DevKit related Constants
        /// </summary>
        public static readonly string DevicePort = "Port";
        /// <summary>
        /// Changing a string here changes what every user of the field sends or matches, while
        /// renaming the field leaves the text intact.
        /// </summary>
        public static readonly string DeviceBaseURL = "BaseURL";
        public static readonly string DeviceConnection = "Connection";
        public static readonly string DeviceHttpStreams = "HttpStreams";
        public static readonly string DeviceThis = "ThisDevice";
        public static readonly string ClientThis = "ThisClient";
        public static readonly string MapEmbeddedAttribute = "MapEmbeddedAttribute";
        public static readonly string SynthPageName = "synthPageName";
        public static readonly string ClientName = "ClientName";
        public static readonly string PrototypeUI = "prototypeUI";
        public static readonly string DeviceThreaded = "DeviceThreaded";
        /// <summary>
        /// Every Attribute_ value below, along with Attribute_Alerts and Attribute_IdleStatus,
        /// repeats this prefix as literal text instead of building on it. Changing the prefix means
        /// editing each one. Example: ":::PollRate" is ":::" followed by "PollRate".
        /// </summary>
        public static readonly string Attribute_InternalPrefix = ":::";
        public static readonly string Attribute_PollingState = ":::PollingState";
        public static readonly string Attribute_StartPolling = ":::StartPolling";
        public static readonly string Attribute_StopPolling = ":::StopPolling";
        public static readonly string Attribute_PollRate = ":::PollRate";
        public static readonly string Attribute_PollRequest = ":::PollRequest";
        public static readonly string Attribute_PollMap = ":::PollMap";
        public static readonly string Attribute_PollChangeElement = ":::PollChangeElement";
        public static readonly string Attribute_Context = ":::Context";
        public static readonly string Attribute_ContextVersion = ":::ContextVersion";
        public static readonly string Attribute_SNMPVersionUsage = ":::SNMPVersionUsage";
        public static readonly string Attribute_ClientHandle = ":::ClientHandle";
        /// <summary>
        /// Single separators for building request text; QUESTION, "a", EQUALS and "1" joined in
        /// that order give "?a=1".
        /// </summary>
        public static readonly string CRLF = "\r\n";
        public static readonly string AMPERSAND = "&";
        public static readonly string EQUALS = "=";
        public static readonly string QUESTION = "?";
        public static readonly string FORSLASH = "/";
        public static readonly string COMMA = ",";
        public static readonly string SPACE = " ";
        public static readonly string COLON = ":";
        public static readonly string PERIOD = ".";
        public static readonly string AllAlerts = "allAlerts";
        public static readonly string Notifications = "Notifications";
        public static readonly string defaultSymbolSet = "ROMAN8";
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly string OIDTESTSNMP = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.2.0";
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly string SNMP_DEVICEID_OID = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.2.0";
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly string SNMPOIDALERTCODE = "1.3.6.1.2.1.43.18.1.1.7";
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly string SNMPConfigFile = "configXML";
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int OBJECT_IDENTIFIER = 0;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int ENUMERATION = 1;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int INTEGER = 2;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int COUNTER = 2;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int GAUGE = 2;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int TIMETICKS = 2;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int OCTET_REAL = 3;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int DISPLAYSTRING = 4;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int PHYSADDRESS = 4;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int IPADDRESS = 4;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int OCTET = 5;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int OCTET_COLLECTION = 8;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int OCTET_BYTEARRAY = 9;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly int OCTET_STRING = 10;
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly string Attribute_Alerts = ":::Alerts";
        /// <summary>
        /// SNMP related Constants
        /// </summary>
        public static readonly string Attribute_IdleStatus = ":::Idle";
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly string PML_DEVICEID_OID = ".1.1.3.2";
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly string PMLOIDALERTCODE = "2.18.1.1.7"; 
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly int OBJECT_IDENTIFIER_TYPE = 0;
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly int ENUMERATION_TYPE = 1;
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly int SIGNED_INTEGER_TYPE = 2;
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly int REAL_TYPE = 3;
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly int STRING_TYPE = 4;
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly int BINARY_TYPE = 5;
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly int COLLECTION_TYPE = 8;
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly int BINARY_BYTEARRAY_TYPE = 9;
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly int BINARY_STRING_TYPE = 10;
        /// <summary>
        /// LEDM related Constants
        /// </summary>
        public static readonly string EnumerationPMKey = "enumDataPersistenceMgrKey";
        public static readonly string DeviceManager = "DeviceManager";
        public static readonly string DocumentPath = "DocumentPath";
        public static readonly string DefinitionFile = "DefinitionFile";
        public static readonly string Substitutions = "Substitutions";
        public static readonly string Manifest = "manifest";
        public static readonly string ContentSupport = "contentSupport";
        public static readonly string ConnectionRequest = "connectionRequest";
        public static readonly string RequestMethod = "requestMethod";
        public static readonly string TrySimulator = "trySimulator";
        /// <summary>
        /// Each k-prefixed field holds its own name without the leading k, for example
        /// kPMLAttribute is "PMLAttribute".
        /// </summary>
        public static readonly string kProxyAttribute = "ProxyAttribute";
        public static readonly string kDynXMLAttribute = "DynXMLAttribute";
        public static readonly string kPMLAttribute = "PMLAttribute";
        public static readonly string kSNMPAttribute = "SNMPAttribute";
        public static readonly string RefreshName = "refresh";
        /// <summary>
        /// HomePage starts with a slash. RelativeProxyPath has none at the start but ends with one,
        /// so appending a name gives "servlet/proxy/proxy/name" with no extra separator.
        /// </summary>
        public static readonly string HomePage = "/hp/device/this.LCDispatcher";
        public static readonly string RelativeProxyPath = "servlet/proxy/proxy/";
        public static readonly string DeviceSelectionPage = "DeviceSelect.jsp";
        /// <summary>
        /// These connection names and the integer codes below are listed in different orders: the
        /// codes run DIRECTDOT4 0, NETWORK 1, DIRECTCOMPOSITE 2.
        /// </summary>
        public static readonly string DirectDot4Connected = "DirectDot4";
        public static readonly string DirectCompositeConnected = "DirectComposite";
        public static readonly string Networked = "Network";
        public static readonly string IgnoreConnection = "ignore";
        public static readonly int DIRECTDOT4 = 0;
        public static readonly int NETWORK = 1;
        public static readonly int DIRECTCOMPOSITE = 2;
        /// <summary>
        /// These codes reuse 0 to 2, the same values as the connection codes, so a bare value does
        /// not show which set it came from.
        /// </summary>
        public static readonly int PROXY_SERVES_WEB_PAGES = 0;
        public static readonly int XML_SYNTHESIS = 1;
        public static readonly int PML_SYNTHESIS = 2;
        public static readonly string HTML_CONTENT_TYPE = "text/html";
        /// <summary>
        /// File and directory names carry no path; MimetypesFile includes its extension,
        /// PropertiesFile does not.
        /// </summary>
        public static readonly string MimetypesFile = "mimetypes.txt";
        public static readonly string DefaultsDir = "defaults";
        public static readonly string PropertiesFile = "GlobalStrings";
        public static readonly string Synthesizer = "synthesizer";
        public static readonly string PMLJNI = "PMLJNI";
    }
}
