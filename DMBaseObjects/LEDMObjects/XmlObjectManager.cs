/*
 * Talks to one device through an IHPLaserJetService. Subclasses implement the tree and mapper
 * lookups and call the protected GetTreeData, SetData and GetMultipleTrees, which send HTTP
 * requests keyed by the device GUID and record the last request, response body and response code
 * in shared fields. A connected flag gates these three calls; the constructor sets it, and it
 * later changes through connection-state events from the device list or any response reporting a
 * disconnect, which also raises DeviceDisconnected. UI element mappers are created by reflection,
 * either from an embedded class list or from a given type, and each receives this manager.
 */
using System;
using System.Collections;
using HPServiceCommunicator;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using System.Text;

using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPTools.ValdeLor;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
	public abstract class XmlObjectManager : IDeviceObject
	{
		public enum ConnectionType { Direct, Network, File }
        public delegate void DeviceConnectedEventHandler(object sender, EventArgs e);
        public delegate void DeviceDisconnectedEventHandler(object sender, EventArgs e);

        public event DeviceConnectedEventHandler DeviceConnected;
        public event DeviceDisconnectedEventHandler DeviceDisconnected;

        public enum SetType { New, Change, Remove }

        //CONSTRUCTORS
        protected XmlObjectManager()
        {
        }

        //used when a device has been found by the user and the toolkit is directing the requests to that device
		protected XmlObjectManager(ConnectionType connType, string connectionInfo, string port) : this()
		{			
            // This constructor leaves the service object, device and GUID unset and the service
            // flag false. As a result, GetTreeData, SetData and GetMultipleTrees return null
            // without sending anything for an instance built this way.
            _connType = connType;
			_connectionInfo = connectionInfo;
			_port = port;
			_usingServiceCommunicator = false;
		}

        //used when HPServiceCommunicator is running and the toolkit is making requests to that service
        protected XmlObjectManager(ClientDevice device, string devGuid, IHPLaserJetService hsc, bool deviceConnected, string pollingUrl) : this()
        {
            _device = device;
            _devGuid = devGuid;
            _hsc = hsc;
            _pollingUrl = pollingUrl;
            _usingServiceCommunicator = true;
            // Connection details are derived from the device. A file override wins over
            // networking. A networked device takes its first enumerated address if there is one,
            // otherwise its port name, plus its port number. Anything else is treated as a direct
            // connection on its port name. _port stays unset except in the network case.
            if (device.OverrideConnection == Com.HP.App.HPToolkit.HPDevice.Device.ConnectionOverride.File) //file saved with ZDC
            {                                                                    
                _connectionInfo = "File";
                _connType = ConnectionType.File;
            }
            else if (device.IsNetworked)
            {
                //if the enumeration info has at least 1 ip address, use it rather than the one the device says it's on.
                //this fixes bugs where the networking is only available on one nic of the device but ZDC can find it using a separate device nic
                if (device.AddressesListFromEnumeration.Count > 0)
                    _connectionInfo = (string)device.AddressesListFromEnumeration[0];
                else
                    _connectionInfo = device.PortName;

                _connType = ConnectionType.Network;
                _port = device.PortNumber.ToString();                                            
            }
            else
            {
                _connectionInfo = device.PortName;
                _connType = ConnectionType.Direct;
            }
            _deviceConnected = deviceConnected;
            // A manager created for a device that is not connected starts with the same response
            // code that the disconnect handler stores, so CurrentResponseCode shows the
            // disconnected state before any request is made.
            if (!deviceConnected)
                _currentResponseCode = "904";

            // The handler is registered on the whole device list and receives events for every
            // device on it; DeviceConnectionState filters them by GUID.
            device.DeviceList.DeviceConnectionStateEvent += new DeviceConnectionStateEventHandler(DeviceConnectionState);
        }

        //normal sets and gets have default values of -1, which will cause the manager to use its exisitng timeout behaviors.  
        public abstract XmlDataModel GetTreeObject(string treeName, int timeOut);
        public abstract XmlDataModel GetTreeObject(string treeName);
        public abstract XmlDataModel GetTreeObject(Type treeType, int timeOut);
        public abstract XmlDataModel GetTreeObject(Type treeType);

        public abstract XmlDataModel GetNewSettableLedmObject(string treeName);
        public abstract XmlDataModel GetNewSettableLedmObject(Type treeType);

        public abstract UiElementMapper GetUiElementMapper(string uiElementMapperName);
        public abstract UiElementMapper GetNewSettableUiElementMapper(string uiElementMapperName);

        public abstract byte[] SetLedmObject(string treeName, string body, SetType setMethod, int timeOut);
        public abstract byte[] SetLedmObject(string treeName, string body, SetType setMethod);
        public abstract byte[] SetLedmObject(XmlDataModel ledmObj, SetType setMethod, int timeOut);
        public abstract byte[] SetLedmObject(XmlDataModel ledmObj, SetType setMethod);

        //out
        public abstract bool GetMultipleTreeObjects(ArrayList treeNames, out Hashtable treeObjects, out Hashtable treeResponses, int timeOut);
        public abstract bool GetMultipleTreeObjects(ArrayList treeNames, out Hashtable treeObjects, out Hashtable treeResponses);
        //return
        public abstract Hashtable GetMultipleTreeObjects(ArrayList treeNames, int timeOut);
        public abstract Hashtable GetMultipleTreeObjects(ArrayList treeNames);

        // Just call the CleanUp() method to clean up any internal structures
		public abstract void CleanUp();

        public ClientDevice Device
        {
            get	{ return _device; }
        }
        public bool IsDeviceConnected
        {
            get	{ return _deviceConnected; }
        }
        public string CurrentRequest
        {
            get {   
                    // For file-based connections a fixed description replaces the stored request
                    // URL.
                    if (_connType == ConnectionType.File)
                        return "Reading from file";
                    else
                        return _currentRequest;
                }
        }
        public string CurrentResponse
        {
            get { return _currentResponse; }
        }
        public string CurrentResponseCode
        {
            get	{ return _currentResponseCode; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        //protected methods and members

		protected string LocationHeader
		{
			get { return _locationHeader; }
		}

        private bool HttpGetRequest(string requestUrl, ref DeviceResponse response, int timeOut)
        {
            // Each request carries the Password value current at the time of the call, so changing
            // Password affects only later requests.
            DeviceRequest request = new DeviceRequest(requestUrl, null, _password, timeOut);
            return _hsc.HttpGetRequest(_devGuid, request, ref response);
        }
        private bool HttpMultipleGetRequests(ArrayList requests, ref ArrayList responses)
        {
            return _hsc.HttpMultipleGetRequests(_devGuid, requests, ref responses);
        }
        private bool HttpPutRequest(string requestUrl, string body, ref DeviceResponse response, int timeOut)
        {
            DeviceRequest request = new DeviceRequest(requestUrl, body, _password, timeOut);
            return _hsc.HttpPutRequest(_devGuid, request, ref response);
        }
        private bool HttpPostRequest(string requestUrl, string body, ref DeviceResponse response, int timeOut)
        {
            DeviceRequest request = new DeviceRequest(requestUrl, body, _password, timeOut);
            return _hsc.HttpPostRequest(_devGuid, request, ref response);
        }
        private bool HttpDeleteRequest(string requestUrl, string body, ref DeviceResponse response, int timeOut)
        {
            DeviceRequest request = new DeviceRequest(requestUrl, body, _password, timeOut);
            return _hsc.HttpDeleteRequest(_devGuid, request, ref response);
        }

        /// <summary>
        /// Unlike the private helpers, this public call ignores the connected flag and leaves
        /// CurrentRequest, CurrentResponse and CurrentResponseCode unchanged. The request is built
        /// without a timeout argument.
        /// </summary>
        public bool RawHttpGetRequest(string requestUrl, ref DeviceResponse response)
        {
            DeviceRequest request = new DeviceRequest(requestUrl, null, _password);
            return _hsc.HttpGetRequest(_devGuid, request, ref response);
        }

        /// <summary>
        /// Only events whose GUID matches this manager's device change state. A disconnect sets the
        /// flag false and stores the disconnect code before raising DeviceDisconnected. A connect
        /// clears the code before raising DeviceConnected, so handlers read the updated state.
        /// Other connection states are ignored, and both events pass null as EventArgs.
        /// </summary>
        private void DeviceConnectionState(string DeviceGuid, ServiceCommunicator.ConnectionState Connection)
        {
            if (_device.DevGuid.Equals(DeviceGuid))
            {
                if (Connection == ServiceCommunicator.ConnectionState.Disconnected)
                {
                    _deviceConnected = false;
                    _currentResponseCode = "904";
                    if (DeviceDisconnected != null)
                        DeviceDisconnected(this, null);
                }
                else if (Connection == ServiceCommunicator.ConnectionState.Connected)
                {
                    _deviceConnected = true;
                    _currentResponseCode = null;
                    if (DeviceConnected != null)
                        DeviceConnected(this, null);
                }
            }
        }
		
        /// <summary>
        /// Returns the raw response body. It returns null when the service is not in use, the
        /// device is marked disconnected, or the send reports failure, and then the current
        /// request, response and code fields keep their earlier values. A body is returned for
        /// error codes too, so callers must check CurrentResponseCode, which is null only for 200,
        /// 201 or 202.
        /// </summary>
        protected byte[] SetData(string requestUrl, string body, SetType setMethod, int timeOut)
        {
            if (_usingServiceCommunicator && _deviceConnected)
            {
                        
                DeviceResponse response = null;
                bool success = SendRequest(requestUrl, body, setMethod, ref response, timeOut);

                if (success)
                {
                    _currentRequest = requestUrl;
                    // Response and code are reset before the switch, so a set never reports the
                    // body or code of an earlier request.
                    _currentResponse = null;
                    _currentResponseCode = null;

                    switch (response.ResponseCode)
                    {
                        case DeviceResponse.ResponseCodeEnum.OK200:
                        case DeviceResponse.ResponseCodeEnum.Created201: //set returned created
                        case DeviceResponse.ResponseCodeEnum.Accepted202: //set is currently running- try again later
                            _currentResponseCode = null;
                            _locationHeader =  "NOT SURE IF SERVICE WILL RETURN A LOCATION";
                            break;
                        // A disconnect reported by the service also marks this manager
                        // disconnected. Later gets and sets then return null until a Connected
                        // event arrives.
                        case DeviceResponse.ResponseCodeEnum.DeviceDisconnected: //device is disconnected
                            _currentResponseCode = ((int)response.ResponseCode).ToString();
                            _deviceConnected = false;
                            if (DeviceDisconnected != null)
                                DeviceDisconnected(this, null);
                            break;
                        default:
                            _currentResponseCode = ((int)response.ResponseCode).ToString();
                            break;
                    }
                    // CurrentResponse stays null for an empty or missing body, although the buffer
                    // itself is still returned.
                    if (response.ResponseBuffer != null && response.ResponseBuffer.Length > 0)
                        _currentResponse = Encoding.UTF8.GetString(response.ResponseBuffer);

                    return response.ResponseBuffer;
                }
            }
            return null;
        }
        protected byte[] SetData(string requestUrl, string body, SetType setMethod)
        {
            return SetData(requestUrl, body, setMethod, -1);
        }

        //Send a request using one of several methods.  The set needs to be new, change or remove
        private bool SendRequest(string requestUrl, string body, SetType setMethod, ref DeviceResponse response, int timeOut)
        {
            bool success = false;
            // Maps the set type to an HTTP verb: New posts, Change puts and Remove deletes. A
            // value cast from outside the enum reaches default and throws instead of sending
            // anything.
            switch (setMethod)
            {
                case SetType.New:
                    success = HttpPostRequest(requestUrl, body, ref response, timeOut);
                    break;
                case SetType.Change:
                    success = HttpPutRequest(requestUrl, body, ref response, timeOut);
                    break;
                case SetType.Remove:
                    success = HttpDeleteRequest(requestUrl, body, ref response, timeOut);
                    break;
                default:
                    throw new NotSupportedException("MethodFilter value not supported with this method");
            }
            return success;

        }
        /// <summary>
        /// Returns the body only when the code is 200 or 202 and the body is non-empty. A 200 or
        /// 202 with an empty body stores that code and returns null, so null with a code of "200"
        /// means an empty reply, not a failed send. CurrentResponse is overwritten only on a
        /// returned body, so after any other outcome it still holds an earlier one.
        /// </summary>
        protected byte[] GetTreeData(string treeUri, int timeOut)
        {
            if (_usingServiceCommunicator && _deviceConnected)
            {
                DeviceResponse response = null;
                bool success = HttpGetRequest(treeUri, ref response, timeOut);

                if (success)
                {
                    _currentRequest = treeUri;
                    _currentResponseCode = null;

                    switch (response.ResponseCode)
                    {
                        case DeviceResponse.ResponseCodeEnum.OK200: //URI returned ok
                        case DeviceResponse.ResponseCodeEnum.Accepted202: //job is currently running- try again later, send response back
                            if (response.ResponseBuffer != null && response.ResponseBuffer.Length > 0)
                            {
                                _currentResponseCode = null;
                                _currentResponse = Encoding.UTF8.GetString(response.ResponseBuffer);
                                return response.ResponseBuffer;
                            }
                            _currentResponseCode = ((int)response.ResponseCode).ToString();
                            break;
                        case DeviceResponse.ResponseCodeEnum.DeviceDisconnected: //device is disconnected
                            _currentResponseCode = ((int)response.ResponseCode).ToString();
                            _deviceConnected = false;
                            if (DeviceDisconnected != null)
                                DeviceDisconnected(this, null);
                            break;
                        default:
                            _currentResponseCode = ((int)response.ResponseCode).ToString();
                            break;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Takes a table mapping tree name to a prepared DeviceRequest. It returns a table mapping
        /// tree name to either the response bytes (for 200 or 202) or the numeric response code
        /// boxed as an int, so callers must check each value's type. Returns null when the service
        /// is not in use, the device is disconnected, or the batch call fails. CurrentResponseCode
        /// ends up holding the code of the last failing tree, or null if every tree succeeded.
        /// </summary>
        protected Hashtable GetMultipleTrees(Hashtable requests)
        {
            Hashtable results = null;

            if (_usingServiceCommunicator && _deviceConnected)
            {
                // Pairing relies on an unmodified Hashtable enumerating Values and Keys in the
                // same order, so responses[i] belongs to the i-th key.
                ArrayList requestList = new ArrayList(requests.Count);
                // create a temporary ArrayList to be passed to HttpMultipleGetRequests
                // must be in the same order in the Hashtable
                foreach (DeviceRequest request in requests.Values)
                    requestList.Add(request);

                ArrayList responses = null;

                if (HttpMultipleGetRequests(requestList, ref responses))
                {
                    results = new Hashtable(responses.Count);

                    int i = 0;
                    _currentResponseCode = null;

                    // store the <Tree name,Tree data> into the hash table,
                    // responses.ArrayList is in the same order as the requests.Hashtable
                    foreach (string treeName in requests.Keys)
                    {
                        DeviceResponse response = (DeviceResponse)responses[i];
                        bool disconnected = false;

                        switch (response.ResponseCode)
                        {
                            case DeviceResponse.ResponseCodeEnum.OK200: //URI returned ok
                            case DeviceResponse.ResponseCodeEnum.Accepted202: //job is currently running- try again later, send response back
                                results[treeName] = response.ResponseBuffer;
                                break;
                            case DeviceResponse.ResponseCodeEnum.DeviceDisconnected: //device is disconnected
                                _currentResponseCode = ((int)response.ResponseCode).ToString();
                                _deviceConnected = false;
                                results[treeName] = (int) response.ResponseCode;
                                if (DeviceDisconnected != null)
                                    DeviceDisconnected(this, null);
                                disconnected = true;
                                break;
                            default:
                                _currentResponseCode = ((int)response.ResponseCode).ToString();
                                results[treeName] = (int)response.ResponseCode;
                                break;
                        }
                        // For example, with trees A, B and C where B reports a disconnect, the
                        // result holds A's bytes and B's code, C is absent, and DeviceDisconnected
                        // has fired once.
                        if (disconnected)
                            break; // stop reading responses once the device is gone
                        i++; // increment to next response/request pair
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Reads the embedded UiElementMapperClasses.xml from the DMBaseObjects assembly on each
        /// call and finds the first entry whose name and data model both match. It then loads the
        /// named assembly and type and constructs the mapper with this manager and the set flag, so
        /// the mapper type needs a constructor taking those two arguments. Returns null when no
        /// entry matches. Any failure is rethrown with the flattened message chain and the original
        /// exception kept as the inner exception.
        /// </summary>
        protected UiElementMapper GetUiElementMapperDataModel(string uiElementMapperName, UiElementMapperClassDataModel dataModel, bool set)
        {
            using (Stream manifestStream = Assembly.Load("DMBaseObjects").GetManifestResourceStream("DMBaseObjects.UiElementMapperClasses.xml"))
            {
                
                try
                {
                    Type uiElementMapperClassesType = typeof(UiElementMapperClasses);
                    XmlSerializer xmlSerializerUiElementMapperClasses = new XmlSerializer(uiElementMapperClassesType);
                    UiElementMapperClasses uiElementMapperClasses = (UiElementMapperClasses)xmlSerializerUiElementMapperClasses.Deserialize(manifestStream);
                    foreach (UiElementMapperClass uiElementMapperClass in uiElementMapperClasses.UiElementMapperClass)
                    {
                        if (uiElementMapperClass.name.Equals(uiElementMapperName) && uiElementMapperClass.dataModel == dataModel)
                        {
                            // found the UiElementMapper, initialize it
                            string uiElementMapperAssemblyName = uiElementMapperClass.assembly;
                            string uiElementMapperClassName = uiElementMapperClass.ClassName;
                            Assembly uiElementMapperAssemblyDll = Assembly.Load(uiElementMapperAssemblyName);
                            // get the type of the UiElementMapper
                            Type uiElementMapperClassType = uiElementMapperAssemblyDll.GetType(uiElementMapperClassName);
                            object[] uiElementMapperArgs = new object[] { this, set };
                            // create the UiObjectMapper derived
                            return (UiElementMapper)Activator.CreateInstance(uiElementMapperClassType, uiElementMapperArgs);
                        }
                    }
                }
                catch (Exception e)
                {
                    Exception original = e;
                    StringBuilder message = new StringBuilder();
                    message.Append(e.Message);
                    while (e.InnerException != null)
                    {
                        message.Append("\r\n").Append(e.InnerException.Message);
                        e = GetInnerException(e);
                        if (e == null)
                            break;
                    }
                    throw new Exception("Error while deserializing UiElementMapperClasses.xml: " + message.ToString(), original);
                }
            }
            return null;
        }

        public UiElementMapper GetUiElementMapper(Type uiElementMapperType)
        {
            // The set flag is false here and true in GetNewSettableUiElementMapper; either way it
            // is passed unchanged to the mapper's constructor.
            return GetUiElementMapperDataModel(uiElementMapperType, false);
        }

        /// <summary>
        /// Builds the mapper directly from the given type with the same two constructor arguments,
        /// skipping the embedded list. A null type throws, and that failure, like any construction
        /// failure, is rewrapped with the original exception kept as the inner exception.
        /// </summary>
        protected UiElementMapper GetUiElementMapperDataModel(Type uiElementMapperType, bool set)
        {
            try
            {
                if (uiElementMapperType != null)
                {
                    object[] uiElementMapperArgs = new object[] { this, set };
                    // create the UiObjectMapper derived
                    return (UiElementMapper)Activator.CreateInstance(uiElementMapperType, uiElementMapperArgs);
                }
                else
                {
                    throw new InvalidOperationException("uiElementMapperType parameter is null");
                }
            }
            catch (Exception e)
            {
                Exception original = e;
                StringBuilder message = new StringBuilder();
                message.Append(e.Message);
                while (e.InnerException != null)
                {
                    message.Append("\r\n").Append(e.InnerException.Message);
                    e = GetInnerException(e);
                    if (e == null)
                        break;
                }
                throw new Exception("Error while deserializing UiElementMapperClasses.xml: " + message.ToString(), original);
            }
        }

        public UiElementMapper GetNewSettableUiElementMapper(Type uiElementMapperType)
        {
            return GetUiElementMapperDataModel(uiElementMapperType, true);
        }

        protected Exception GetInnerException(Exception e)
        {
            return e.InnerException;
        }

        /// <summary>
        /// _device, _devGuid and _hsc stay null under the direct-connection constructor.
        /// _deviceConnected is the gate checked by GetTreeData, SetData and GetMultipleTrees.
        /// </summary>
        private ClientDevice _device = null;
        private string _devGuid = null;
        private bool _deviceConnected = false;

        private string _pollingUrl = null;

        // Http stream/states

        protected ConnectionType _connType;

        private string _connectionInfo;
        private string _port;
        private bool _usingServiceCommunicator;

        /// <summary>
        /// These are updated only after successful transport calls in GetTreeData and SetData,
        /// never by GetMultipleTrees.
        /// </summary>
        private string _currentRequest;
        private string _currentResponse;
        
        private string _locationHeader;

        // HSC objects
        private IHPLaserJetService _hsc;

        protected string _password = null;
        /// <summary>
        /// Null after a successful request; otherwise the response code's integer value as a
        /// string. Subclasses can read and write it directly.
        /// </summary>
        protected string _currentResponseCode;
	}
}
