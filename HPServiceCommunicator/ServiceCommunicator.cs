using System;
using System.ServiceProcess;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;

using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Runtime.Remoting.Contexts;

using System.Runtime.Serialization;
using ServiceCommunicationObjects;
using System.Collections.Generic;
using System.Security.Permissions;


namespace HPServiceCommunicator
{
    /// <summary>
    /// A Class that represents a Service Client in a Singleton configuration.
    /// This class can only be instantiated by using <i>ServiceCommunicator.Instance</i> method.
    /// This class wraps the remoting calls between the Server and the Client.
    /// </summary>
    /// <remarks>(HPMon) ServiceCommunicator class allows one to talk to the HPService and nothing outside the service. This 
    /// is what drives the Windows Service returning device information.
    /// </remarks>
    public class ServiceCommunicator: MarshalByRefObject ,IDisposable, Com.HP.App.HPToolkit.HPDevice.IHPLaserJetService
    {
        #region DataMember(s)

        /// <summary>
        /// Static, so Instance() hands out one client per process until it is cleared.
        /// </summary>
        private static ServiceController       _SC = null;
        private static ServiceCommunicator     _instance = null;
        private InitializationMessage  _im = null;
        private IpcChannel             _ipc = null;
        private string                 _guid = null;
        private string                 _url = null;
        private ClientCallBackClass    _ccbc = null;
        /// <summary>
        /// Set by the service calling back during SendRegistrationRequest. ConnectToService reads
        /// it right after that call.
        /// </summary>
        private bool                   _clientServiceInit = false;

        /// <summary>
        /// The thread that notifies 3rd parties this class is exiting
        /// </summary>
        Thread workerThread;

        // Service event hookups 
        public event EnumerationAddition             ClientEnumerationAdditionEvent;
        public event EnumerationRemoval              ClientEnumerationRemovalEvent;
        public event ServiceCloseDelegate            ServiceCloseEvent;

        #endregion

        #region Enums

        /// <summary>
        /// InvalidEvent is -1, so AlertTableChanged is 0 and ScanButtonEvent is 4. These values
        /// travel to the service in the event lists.
        /// </summary>
        public enum EventTypes
        {
            InvalidEvent = -1,
            AlertTableChanged,
            EmailButtonEvent,
            JobEvent,
            PowerUpEvent,
            ScanButtonEvent
        };  

        /// <summary>
        /// Connection connection methods (how you wish to identify a printer)
        /// </summary>

        public enum ConnectionMethod
        {
            /// <summary>
            /// Starts at 1, so the default value 0 is not a valid method.
            /// </summary>
            CONNECTIONMETHOD_PORTNAME = 1,
            CONNECTIONMETHOD_IPADDRESS,
            CONNECTIONMETHOD_MACADDRESS
        }

        /// <summary>
        /// Connection state values: unknown, disconnected and connected
        /// </summary>

        public enum ConnectionState
        {
            /// <summary>
            /// Unknown is 0 and therefore the default of an unset state.
            /// </summary>
            Unknown,
            Disconnected, 
            Connected 
        }
        #endregion		

        #region Constructor


        /// <summary>
        /// Constructor.
        /// </summary>
        private ServiceCommunicator(string Guid)
        {
           _clientServiceInit = false;
           _guid = Guid;

           // Must exist before any subscription, and before Dispose or the finalizer walk its
           // keys.
           _registeredEventingDevices = new Hashtable();
                
			// The worker thread notifies 3rd parties that the service is exiting
           workerThread = new Thread(new ThreadStart(DoWork));
        }


        private void DoWork()
        {
            // Fire the service closing event because the service has shutdown
            NotifyClientServiceExiting();
        }

        /// <summary>
        /// Finalizer. Unregisters the device events and this client at the service
        /// and releases the channel.
        /// </summary>
        ~ServiceCommunicator()
        {
            // Any failure, including a service that is already gone or an _im cleared on
            // termination, is only traced, because an exception must not escape a finalizer.
            try
            {
                // Unregister for device events registered for
                foreach (string DeviceGuid in _registeredEventingDevices.Keys)
                {
                    _im.UnregisterForEvents(DeviceGuid, _guid);
                }

                _im.SendUnregisterRequest(_guid, _url);              // Note this is a separate call to release resources at the service
                ChannelServices.UnregisterChannel(_ipc);                
                _ccbc = null;
                _im = null;
                _clientServiceInit = false;

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

        }

        #endregion

        /// <summary>
        /// (HPMon) Instance() starts the service if it is stopped, creates this class and then calls ConnectToService.
        /// </summary>
        /// <returns>Service Communicator created if the service is running and the connection succeeded</returns>
        public static ServiceCommunicator Instance()
        {
            // Returns null when the service is not running or does not call back during
            // registration. A later call tries again from the start.
            if (_instance == null)
            {
                // Create the guid for this client
                string ClientGuid = System.Guid.NewGuid().ToString();
                bool Started = false;

                try 
                {
                     //(HPMon) Check here if windows service was installed correectly
                    _SC = new ServiceController("IXVEVO LaserJet Service");

                    // (HPMon) Start the service if it is stopped
                    if (_SC.Status.Equals(ServiceControllerStatus.Stopped))
                    { 
                        _SC.Start();
                        // WaitForStatus throws TimeoutException after 30 seconds, which is treated
                        // below as not started.
                        _SC.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                        
                        // Wait an additional second to allow the service to initialize
                        Thread.Sleep(1000);
                        // The status is checked again after the wait, so a service that stopped
                        // during its first second counts as not started.
                        if (_SC.Status.Equals(ServiceControllerStatus.Running))
                        {
                            Started = true;
                        }
                    }
                    
                    else if (_SC.Status.Equals(ServiceControllerStatus.Running))
                    {
                        Started = true;
                    }

                }
                catch (InvalidOperationException ex)
                {
                    // ServiceController throws InvalidOperationException when the service does not
                    // exist or cannot be started.
                    String sError = ex.Message;
                    Started = false;
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    // The service did not reach the running state in time
                    Started = false;
                }
                catch (NotImplementedException)
                {
                    // Mono has no Windows service controller: the service stand-in is started by hand, so go on and connect
                    Started = true;
                }

                
                // Any other status, such as StartPending or Paused, leaves Started false and null
                // is returned.
                if (Started)
                {
                    ServiceCommunicator CreatedCommunicator = new ServiceCommunicator(ClientGuid);
                    _instance = CreatedCommunicator;

                    // connect to the service and test it
                    bool bOk = CreatedCommunicator.ConnectToService();
                    if (bOk == true)
                    {
                        Trace.WriteLine("ServiceCommunicator:Instance(): Attempt was successful, returning the created object");

                        //Sleep 2 seconds
                        System.Threading.Thread.Sleep(2000);
                    }
                    else
                    {
                        Trace.WriteLine("ServiceCommunicator:Instance(): Attempt was NOT successful, returning NULL");
                        // Clearing the instance on failure makes the next call build a new
                        // communicator with a new guid.
                        _instance = null;
                    }
                }
            }
            // Return the newly created communicator or the communicator already created
            return _instance;
        }


        /// <summary>
        /// (HPMon) Registers the IPC channel used for the service call backs and then connects to the
        /// remote initialization object of the service.
        /// </summary>
        /// <returns>True if the service called us back during registration</returns>
        [SecurityPermissionAttribute(SecurityAction.Demand)]
        private bool ConnectToService()
        {
            bool bOk = false;

            Trace.WriteLine("ServiceCommunicator:ConnectToService(): Starting ConnectToService Method");

            // Construct a server provider.
            // (HPMon) This is the pipe between this client who is calling below and the Service
            try 
            {
                BinaryServerFormatterSinkProvider ServerProvider = new BinaryServerFormatterSinkProvider();
                // Full filtering lets the service pass object references and delegates in its
                // calls back to this client; the default Low level refuses them.
                ServerProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full;

                BinaryClientFormatterSinkProvider ClientProvider = new BinaryClientFormatterSinkProvider();

                // Create a hashtable of the channel properties.
                Hashtable properties = new Hashtable();
                // (HPMon) an Ipc channel is used as the communications between the hpservice and this client HPMon
                properties["portName"] = _guid;	// (HPMon) This is what allows multiple IPS channels to be created
                properties["name"] = _guid;
                // The world SID lets any account, including the service's, open this client's
                // pipe.
                properties["authorizedGroup"] = SIDProcessor.NameOfWorldSid;
                // Create an IPC server channel.
                _ipc = new IpcChannel(properties, ClientProvider, ServerProvider);

                // Mono's IpcChannel is not an ISecurableChannel: ask for security only where the channel offers it
                ChannelServices.RegisterChannel(_ipc, (object)_ipc is ISecurableChannel);

                // We also need to register the object we will support
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(ClientCallBackClass), 
                    "ClientCallBack.URI", 
                    WellKnownObjectMode.Singleton);

                // This is the url sent to the service so that the 
                // Service can call  us back
                string[] UrlsToUse = _ipc.GetUrlsForUri("ClientCallBack.URI");

                 if(UrlsToUse == null)
                {
                    _url = null;
                }
                else
                {
                    // Only the first url is sent to the service
                    _url=UrlsToUse[0];
                }

               

                // Make sure to set this prior to doing the first call to the service
               _ccbc = (ClientCallBackClass) Activator.GetObject(typeof(ClientCallBackClass), _url);

                // (HPMON) Hook into the events of our CCBC(call back comming back) so the service can notify us
                _ccbc.OnServiceCallBackEvent                += new ClientCallBackClass.OnServiceCallBackDelegate(Ccbc_OnServiceCallBackEvent);
               // Every handler must be attached before SendRegistrationRequest, because the
               // service's callback during registration sets _clientServiceInit through
               // OnServiceCallBackEvent.
               _ccbc.OnServiceTerminationCallBackEvent     += new ClientCallBackClass.OnServiceTerminationDelegate(Ccbc_OnServiceTerminationCallBackEvent);
               _ccbc.OnServiceAddEnumerationCallBackEvent  += new ClientCallBackClass.OnServiceAddEnumeration(Ccbc_OnServiceAddEnumerationCallBackEvent);
               _ccbc.OnServiceRemoveEnumerationCallBackEvent += new ClientCallBackClass.OnServiceRemoveEnumeration(Ccbc_OnServiceRemoveEnumerationCallBackEvent);
               // This kick event actually pushes a packet of information
               _ccbc.OnEventKickEvent                       += new ClientCallBackClass.OnEventKick(Ccbc_OnEventKickEvent);
               _ccbc.OnConnectionChangeKickEvent            += new ClientCallBackClass.OnConnectionChangeKick(Ccbc_OnConnectionChangeKickEvent);

               Trace.WriteLine("ServiceCommunicator:ConnectToService(): Set up clients pipe for callbacks");
               Trace.WriteLine("ServiceCommunicator:ConnectToService(): The URL for the client callback is- " + _url);

                // Now we are actually actively talking to the out of process service

                // Creates a well-known object using only the URI of the object. 
                // The URI can specify different protocols, formats, ports, and so on 
                
                _im = (InitializationMessage)Activator.GetObject(typeof(InitializationMessage), "ipc://hpmon/Main.URI");

                // If the inner object does not have a IPC URI space, then we error out
                if(_im == null)
                {
                    Trace.WriteLine("ServiceCommunicator:ConnectToService(): Failed To Communicate with remote Server.");
                    return false;
                }

                // First actual call to the service
                _im.SendRegistrationRequest(_guid, _url);
                // _clientServiceInit is tested right after this call, so the service must call
                // back before SendRegistrationRequest returns. A later callback leaves the
                // connection counted as failed.
                Trace.WriteLine("ServiceCommunicator:ConnectToService(): After first call to the service");

               // The flag is set when the service has called us back
               if (_clientServiceInit)
               {
                   Trace.WriteLine("ServiceCommunicator:ConnectToService(): Service called us back and set the flag");
                   bOk = true;			// Otherwise bOk remains false
               }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("ServiceCommunicator: ConnectToService exception: ({0}) - {1}", ex.GetType().ToString(), ex.Message));

            }
            finally
            {
                // A failed connection releases its channel, so that a later attempt does not leave another one behind
                if (!bOk && _ipc != null && ChannelServices.GetChannel(_ipc.ChannelName) == _ipc)
                {
                    // Checking the registration first avoids unregistering a channel that was
                    // never registered, which would throw.
                    ChannelServices.UnregisterChannel(_ipc);
                }
            }
            Trace.WriteLine("ServiceCommunicator:ConnectToService() exception: Returning out of ConnectToService <<");

            return bOk;
        }

        /// <summary>
        /// The GUID of this instance
        /// </summary>
        public string GUID{   get{  return _guid;  } }

        /// <summary>
        /// Retrieves a list of available printers for this client
        /// </summary>
        /// <param name="ListOfPrinters">An array reference which on call needs to be null but contains a list of printers</param>
        /// <returns>True on success. False on failure or no printers</returns>
        public bool ReturnListOfDevices(ref ArrayList ListOfPrinters)
        {
            // A non-null list is left untouched, and false is returned without asking the service.
            // Otherwise the service's result is returned, and an empty list becomes null.
            bool bRetVal = false;
			
            if(ListOfPrinters == null)
            {
                ListOfPrinters = new ArrayList();
                _im.ReturnDeviceList(ref ListOfPrinters, ref bRetVal);

                if(ListOfPrinters.Count == 0)
                {
                    ListOfPrinters = null;
                }
            }

            return bRetVal;
        }

        // (HPMon)ConnectionMethod can have three fields PORTNAME, IPADDRESS, MACADDRESS
        public bool GetHttpDevice(string addr, ConnectionMethod connMethod, ref string deviceGuid)
        {

            return true;
        }

        #region Device Communication Methods

        /// <summary>
        /// <para>This does a Http GET request by passing a SOAP request to a IXVEVO device through the service.
        /// The service needs to be running to send this kind of request.</para>
        /// </summary>
        /// <param name="DeviceGuid">The identifier for the device. The caller retrieved this earlier. It's problably valid but not necessarily</param>
        /// <param name="Request">A formated HTTP Request containing the SOAP message</param>
        /// <param name="Response">The HTTP Response from the server</param>
        /// <returns>True means the request was successful.</returns>
        public bool HttpGetRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response)
        {
            // These calls need a connected instance: _im is null after Dispose or after the
            // service ended. The service reports success through bRetVal.
            bool bRetVal = false;
            _im.HttpGetRequest(DeviceGuid, Request, ref Response, ref bRetVal);
            return bRetVal;
        }

        public bool HttpMultipleGetRequests(string DeviceGuid, ArrayList requests, ref ArrayList Responses)
        {
            bool bRetVal = false;
            _im.HttpMultipleGetRequest(DeviceGuid, requests, ref Responses, ref bRetVal);
            return bRetVal;
        }


        /// <summary>
        /// <para>This does a Http POST request by passing a SOAP request to a IXVEVO device through the service.
        /// The service needs to be running to send this kind of request.</para>
        /// </summary>
        /// <param name="DeviceGuid">The identifier for the device. The caller retrieved this earlier. It's problably valid but not necessarily</param>
        /// <param name="Request">A formated HTTP Request containing the SOAP message</param>
        /// <param name="Response">The HTTP Response from the server</param>
        /// <returns>True means the request was successful.</returns>

        public bool HttpPostRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response)
        {
            bool bRetVal = false;
            _im.HttpPostRequest(DeviceGuid, Request, ref Response, ref bRetVal);
            return bRetVal;
        }

        /// <summary>
        /// <para>This does a Http PUT request by passing a SOAP request to a IXVEVO device through the service.
        /// The service needs to be running to send this kind of request.</para>
        /// </summary>
        /// <param name="DeviceGuid">The identifier for the device. The caller retrieved this earlier. It's problably valid but not necessarily</param>
        /// <param name="Request">A formated HTTP Request containing the SOAP message</param>
        /// <param name="Response">The HTTP Response from the server</param>
        /// <returns>True means the request was successful.</returns>

        public bool HttpPutRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response)
        {
            bool bRetVal = false;
            _im.HttpPutRequest(DeviceGuid, Request, ref Response, ref bRetVal);
            return bRetVal;
        }

        /// <summary>
        /// <para>This does a Http DELETE request by passing a SOAP request to a IXVEVO device through the service.
        /// The service needs to be running to send this kind of request.</para>
        /// </summary>
        /// <param name="DeviceGuid">The identifier for the device. The caller retrieved this earlier. It's problably valid but not necessarily</param>
        /// <param name="Request">A formated HTTP Request containing the SOAP message</param>
        /// <param name="Response">The HTTP Response from the server</param>
        /// <returns>True means the request was successful.</returns>

        public bool HttpDeleteRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response)
        {
            bool bRetVal = false;
            _im.HttpDeleteRequest(DeviceGuid, Request, ref Response, ref bRetVal);
            return bRetVal;
        }


        #endregion

        #region Device connection state methods

        /// <summary>
        /// <para>This informs the service to refresh the list of enumerated devices as if new devices came online or printers were taken offline.
        /// The service needs to be running to send this kind of request.</para>
        /// </summary>
        /// <returns>There is no return value.</returns>
        public void ForceDeviceEnumerationInService()
        {
            _im.ForceDeviceEnumeration();
        }

        /// <summary>
        /// <para>This registers a callback for connection state changes of the devices.
        /// Only one callback can be registered.
        /// The service needs to be running to send this kind of request.</para>
        /// </summary>
        /// <returns>True if successful</returns>
        public bool SubscribeToConnectionChangeEvents(DeviceConnectionStateCallBack callBackMethod)
        {

            bool IsSuccessful = false;
            // Only one callback is held at a time; a second one throws instead of returning false,
            // so unsubscribe first to replace it. The callback is stored before the service is
            // told, so a change reported at once finds it.
            if (_clientCallBackForConnection == null)
            {
                _clientCallBackForConnection = callBackMethod;
                _im.RegisterForConnectionChangeEvents(_guid);
                IsSuccessful = true;
            }
            else
            {
                throw (new System.Exception("Already registered for Connection Callback"));
            }

            return IsSuccessful;
        }

        /// <summary>
        /// <para>This removes the callback registered for connection state changes of the devices,
        /// so that another one can be registered.</para>
        /// </summary>
        public void UnsubscribeFromConnectionChangeEvents()
        {
            // The callback is cleared first, so kicks already queued are dropped by
            // FireDeviceConnected.
            _clientCallBackForConnection = null;
            _im.UnregisterForConnectionChangeEvents(_guid);
        }


        #endregion

        #region Event Eventing methods

        private Hashtable _registeredEventingDevices;
        private DeviceConnectionStateCallBack _clientCallBackForConnection;

        // Note that callbacks recieved from the service may not be on the receiving class's main thread. User interface updates
        // must occur in the main thread. This can be achieved by using the BeginInvoke() call on a form.

        /// <summary>
        /// Subscription for an event from the device.
        /// </summary>
        /// <param name="deviceGuid">The device id from one of the enumerations in the service.</param>
        /// <param name="eventList">A list of events to filter</param>
        /// <param name="callBackMethod">The callback method.</param>
        /// <returns>True if the service registered the events</returns>
        public bool SubscribeToEvents(string deviceGuid, EventTypes[] eventList, EventingCallBack callBackMethod)
        {
            bool bRetVal = false;

            // A device that is already subscribed returns false without contacting the service;
            // UpdateEventSubscription changes its events.
            if (!_registeredEventingDevices.Contains(deviceGuid))
            {
                // Bundle up the printer Guid and the callback so we can invoke it later on.
                DeviceEventingConfig DevicePacket = new DeviceEventingConfig(deviceGuid, eventList, callBackMethod);

                // The entry is added before the service is asked, so an event kicked during
                // registration finds its callback.
                _registeredEventingDevices.Add(deviceGuid, DevicePacket);

                // Message the service.
                bRetVal = _im.RegisterForEvents(deviceGuid, _guid, eventList);

                // A refused subscription is not kept, so that it can be asked for again
                if (!bRetVal)
                {
                    _registeredEventingDevices.Remove(deviceGuid);
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Updates subscription for an event from the device.
        /// </summary>
        /// <param name="deviceGuid">The device id from one of the enumerations in the service.</param>
        /// <param name="eventList">A list of events to filter</param>
        /// <returns>True if the service updated the subscription</returns>
        public bool UpdateEventSubscription(string deviceGuid, EventTypes[] eventList)
        {
            bool bRetVal = false;

            // Only the service's filter changes. The stored DeviceEventingConfig keeps the event
            // list given at subscription.
            if (_registeredEventingDevices.Contains(deviceGuid))
            {
                // Message the service.
                bRetVal = _im.UpdateEventSubscription(deviceGuid, _guid, eventList);
            }

            return bRetVal;
        }

        /// <summary>
        /// Removes a subscription for an event. Once removed the callback will no longer be fired.
        /// </summary>
        /// <param name="deviceGuid">The device id from one of the enumerations in the service.</param>
        /// <returns>True if the service removed the subscription</returns>
        public bool RemoveEventSubscription(string deviceGuid)
        {
            bool bRetVal = false;

            if (_registeredEventingDevices.Contains(deviceGuid))
            {
                // Message the service.
                bRetVal = _im.UnregisterForEvents(deviceGuid, _guid);

                // A failed unregister keeps the entry, so events still reach the callback, and
                // Dispose or the finalizer will try to unregister it again.
                if (bRetVal)
                {
                    _registeredEventingDevices.Remove(deviceGuid);
                }
            }

            return bRetVal;
        }

        #region Callback hookup routines

        // These are the callbacks from the service. They are forwarded onto the thread pool.

        private void Ccbc_OnConnectionChangeKickEvent(string DeviceGuid, ConnectionState connectionState)
        {

            // WARNING WARNING WARNING - Device kicks may not come from the main thread of the client.  In order to
            // avoid any threading issues use BeginInvoke in a form. Anywhere else in user code should be threadsafe.

            ArrayList ArgsList = new ArrayList();
            // FireDeviceConnected reads index 0 as the guid and index 1 as the state, so this
            // order must match.
            ArgsList.Add(DeviceGuid);
            ArgsList.Add(connectionState);
            // (HPMon) queues the delegate method and ArgList on the thread pool.
          
            ThreadPool.QueueUserWorkItem(new WaitCallback(FireDeviceConnected), ArgsList);
        }

        private void Ccbc_OnEventKickEvent(EventingPacket DevicePacket)
        {

            // WARNING WARNING WARNING - Device kicks may not come from the main thread of the client.  In order to
            // avoid any threading issues use BeginInvoke in a form. Anywhere else in user code should be threadsafe.


            // Pump the event onto the thread pool so events don't get trampled but yet we don't hold up the main thread.
            ThreadPool.QueueUserWorkItem(new WaitCallback(FireEventKick), DevicePacket);
        }

        private void Ccbc_OnServiceRemoveEnumerationCallBackEvent(string[] removed)
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(FireEnumerationRemoval), removed);
        }

        private void Ccbc_OnServiceAddEnumerationCallBackEvent()
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(FireEnumerationAddition));
            
        }

        private void Ccbc_OnServiceTerminationCallBackEvent()
        {
            // The service is going away, so release our side as well. 
            Trace.WriteLine("OK Service is letting itself go. We need to do stuff as well.");

            // Clearing _im makes Dispose skip its unregister calls. Clearing _instance lets the
            // next Instance() connect afresh.
            ChannelServices.UnregisterChannel(_ipc);
            _ccbc = null;
            _im = null;
             _clientServiceInit = false;
            ServiceCommunicator._instance = null;

            Trace.WriteLine("Firing worker thread");
            // The exit event is raised on workerThread rather than inside the service's callback.
            // A Thread can be started only once.
            workerThread.Start();

        }

        private void Ccbc_OnServiceCallBackEvent()
        {
            Trace.WriteLine("This client is: " + _guid);
            Trace.WriteLine("_ccbc is: " + _ccbc.GetGuid);

            Trace.WriteLine("Client: Service Called us back in Ccbc_OnServiceCallBackEvent");
            
            // The "ConnectToService" method checks this flag.
            _clientServiceInit = true;

        }





        #endregion

        #region Event Firing Methods

        // Note that callbacks recieved from the service may not be on the receiving class's main thread. User interface updates
        // must occur in the main thread. This can be achieved by using the BeginInvoke() call on a form.

        /// <summary>
        /// This is the event called when the list of enumerated devices increases.
        /// </summary>
        public delegate void EnumerationAddition();

        /// <summary>
        /// This is the event called when the list of enumerated devices decreases.
        /// </summary>
        public delegate void EnumerationRemoval(string[] removed);


        /// <summary>
        /// This is the event called when the connection state of a device changes.
        /// </summary>
        public delegate void DeviceConnectionStateCallBack(string DeviceGuid, ConnectionState Connection);

        // Client fan-occuring deleegates and events
        /// <summary>
        /// This is the event called when a device sends an asynchronous eventing packet.
        /// </summary>
        public delegate bool EventingCallBack(EventingPacket eventingInfo);

        // Client fan-occuring deleegates and events
        /// <summary>
        /// This is the event called when the service is recycled.
        /// </summary>
        public delegate void ServiceCloseDelegate();

        // These are the internal methods which invoke the user application's event callback. These methods are 
        // called from the thread pool so we don't trample over anything when multiple devices do
        // asynchronous callbacks at the same time. 

        private void FireEnumerationAddition(Object stateInfo)
        {


            // Fire the event callback if there are listeners
            if (ClientEnumerationAdditionEvent != null)
            {
                if (ClientEnumerationAdditionEvent.GetInvocationList().Length > 0)
                {
                    ClientEnumerationAdditionEvent();
                }
            }
        }

        private void FireEnumerationRemoval(Object stateInfo)
        {


            // Fire the event callback if there are listeners
            if (ClientEnumerationRemovalEvent != null)
            {
                if (ClientEnumerationRemovalEvent.GetInvocationList().Length > 0)
                {
                    string[] removedPrinters = (string[])stateInfo;
                    ClientEnumerationRemovalEvent(removedPrinters);
                }
            }
        }

        private void FireDeviceConnected(Object stateInfo)
        {
            string deviceGuid;
            ConnectionState connection;


            ArrayList args = (ArrayList)stateInfo;
            deviceGuid = (string)args[0];
            connection = (ConnectionState)(args[1]);

            // Only fire if we are registered with the callback.
            if (_clientCallBackForConnection != null)
            {
                _clientCallBackForConnection(deviceGuid, connection);
            }
        }

        private void FireEventKick(Object stateInfo)
        {


            //  stateInfo is really the EventPacket the service sent

            EventingPacket DevicePacket = (EventingPacket)stateInfo;

            // The Hashtable indexer returns null for an unknown key, so a packet for a device
            // removed in the meantime is dropped.
            DeviceEventingConfig EventInfo = (DeviceEventingConfig)_registeredEventingDevices[DevicePacket.DeviceGuid];

            // Only fire if the device is still registered.
            if (EventInfo != null)
            {
                // let the client Screen-Scraper take control  
                EventInfo.CallBack(DevicePacket);
            }
           

        }

        private void NotifyClientServiceExiting()
        {
            // Fire the event callback if there are listeners
            if (ServiceCloseEvent != null)
            {
                if (ServiceCloseEvent.GetInvocationList().Length > 0)
                {
                    ServiceCloseEvent();
                }
            }
        }


        #endregion

        /// <summary>
        /// Saves the eventing call back information for a device. When events with matching device guids come in the
        /// service kickers the references passed back are used.
        /// </summary>
        public class DeviceEventingConfig
        {
            /// <summary>
            /// The event list is the one given at subscription and is never updated.
            /// </summary>
            EventTypes[] registeredEvents;
            string deviceGuid;
            EventingCallBack myCallback;

            public DeviceEventingConfig(string GUID, EventTypes[] firstTypes, EventingCallBack firstCallback)
            {
                registeredEvents = firstTypes;
                deviceGuid = GUID;
                myCallback = firstCallback;
            }

            public string DeviceGuid
            {
                get { return deviceGuid; }
            }

            public EventingCallBack CallBack
            {
                get { return myCallback; }
            }

            public EventTypes[] FilterEventTypes
            {
                get { return registeredEvents; }
            }
        }
        #endregion


        #region IDisposable Members

        /// <summary>
        /// Dispose this instance
        /// </summary>
        public void Dispose()
        {
            if(_SC != null)
            {
                try
                {
                    // Closing releases the controller handle only; it does not stop the service.
                    _SC.Close();
                }
                catch (NotImplementedException)
                {
                    // Mono has no Windows service controller to close
                }
            }

            // Unregister the device events and this client at the service and release the channel now,
            // rather than leave it to the finalizer
            if (_im != null)
            {
                foreach (string DeviceGuid in _registeredEventingDevices.Keys)
                {
                    _im.UnregisterForEvents(DeviceGuid, _guid);
                }

                _im.SendUnregisterRequest(_guid, _url);
                ChannelServices.UnregisterChannel(_ipc);
                _ccbc = null;
                _im = null;
                _clientServiceInit = false;
            }
            // The unregister work is done above, so the finalizer is suppressed rather than left
            // to repeat it.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
