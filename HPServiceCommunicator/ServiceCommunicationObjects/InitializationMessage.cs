using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace ServiceCommunicationObjects
{
    /// <summary>
    /// This is an InitializationMessage class which is used to convey out multicast delegates to the client
    /// </summary>
    public class InitializationMessage : MarshalByRefObject
    {
        /*****************these are how you define a delegate that will be called remotely*****************/
        /// <summary>
        /// The "OnFirstRegisterDelegate" is a multicast delegate that gets distributed out
        /// to each and every client.  When the activated client gets the class
        /// it adds the call to an internal delegate chain.  This is used to deliver notifications
        /// from the service.
        /// </summary>
        /// <param name="ClientGuid">The GUID that the service uses to identify the client</param>
        /// <param name="Url">The url where the call back SAO resides on the client</param>
        public delegate void OnFirstRegisterDelegate(String ClientGuid, String URL);
        /// <summary>
        /// Backing field for the event below. The accessors are written out by hand so they can
        /// carry the synchronization attribute.
        /// </summary>
        private OnFirstRegisterDelegate _onFirstRegisterDelegate;
        public event OnFirstRegisterDelegate OnFirstRegisterEvent
        {
            // Synchronized locks on this instance while the accessor runs, so concurrent subscribe
            // and unsubscribe calls cannot lose a handler while the chain is rebuilt. Every event
            // accessor in this file follows the same pattern.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onFirstRegisterDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onFirstRegisterDelegate -= value; }
        }

        /// <summary>
        /// The unregister delegate uses the "OnFirstRegisterDelegate" signature and gets distributed out
        /// to each and every client.  When the activated client gets the class
        /// it adds the call to an internal delegate chain.  This is used to deliver notifications
        /// from the service.
        /// </summary>
        private OnFirstRegisterDelegate _onUnregisterDelegate;
        /// <summary>
        /// Shares the OnFirstRegisterDelegate signature, so one handler method can serve both
        /// registration and unregistration.
        /// </summary>
        public event OnFirstRegisterDelegate OnUnregisterEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onUnregisterDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onUnregisterDelegate -= value; }
        }

        /// <summary>
        /// The "ReturnDeviceListDelegate" is a multicast delegate that gets distributed out
        /// to each and every client.  When the client is registered with the service
        /// it will be able to ask for a new list of devices that could be filtered by program
        /// additonanlly this delegate is used for the client to receive a list of discovered for filed devices from the service
        /// </summary>
        /// <param name="ListOfDevices">Parameter that gets passed to the client containing the 
        /// list of printer information transport objects</param>
        /// <param name="ReturnValue">This is here to indicate the return value (cause we cant return things with multicast
        /// delegates</param>
        public delegate void ReturnDeviceListDelegate(ref ArrayList ListOfDevices, ref bool ReturnValue);
        /// <summary>
        /// Results travel back only through the ref parameters. With several handlers, each sees
        /// the values the previous one left, and the caller gets the last handler's values.
        /// </summary>
        private ReturnDeviceListDelegate _returnListDelegate;
        public event ReturnDeviceListDelegate ReturnDeviceListEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _returnListDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _returnListDelegate -= value; }
        }

        /// <summary>
        /// The "DeviceCommunicationCallback" is a multicast delegate that gets distributed out
        /// to each and every client.  When the client has registered with the communication service
        /// and performed a communication request with a device, the response from that device will be
        /// processed through the communication service, and distributed to all devices that have
        /// registered to receive notifications of communications with the device.  
        /// </summary>
        /// <param name="DeviceGuid">GUID of device that was contacted</param>
        /// <param name="Request">Device request copied from the original Commmunication requet</param>
        /// <param name="ReturnStuff">The response from the device</param>
        /// <param name="Success">Was the communication successful</param>
        public delegate void DeviceCommunicationCallback(String DeviceGuid, HPServiceCommunicator.DeviceRequest Request, ref HPServiceCommunicator.DeviceResponse ReturnStuff, ref Boolean Success);
        /// <summary>
        /// ReturnStuff and Success are ref so handlers can hand a response and an outcome back to
        /// the caller.
        /// </summary>
        private DeviceCommunicationCallback _entireDeviceCommunicationCallbackDelegate;
        public event DeviceCommunicationCallback DeviceCommunicationCallbackEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _entireDeviceCommunicationCallbackDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _entireDeviceCommunicationCallbackDelegate -= value; }
        }

        /// <summary>
        /// The HttpGetRequestDelegate is a mulitcast delegate that is here
        /// for the client to make a request to the communication service to initiate a GET 
        /// communication with the device specefied in the DeviceRequest object paramater.  The 
        /// Communication service stores the response internally.  To process the response
        /// you must register for notifications with the communication service.
        /// </summary>
        /// <param name="DeviceGuid">Device Guid of the device to communicate with</param>
        /// <param name="Request">Device request</param>
        /// <param name="Response">Device response</param>
        /// <param name="Success">Was the communication successful (you will never know - we manage that in our responses)</param>
        public delegate void HttpGetRequestDelegate(String DeviceGuid, HPServiceCommunicator.DeviceRequest Request, ref HPServiceCommunicator.DeviceResponse Response, ref bool Success);
        /// <summary>
        /// Response and Success are ref. Whatever the last handler writes is what the caller sees.
        /// </summary>
        private HttpGetRequestDelegate _httpGetDelegate;
        public event HttpGetRequestDelegate HttpGetRequestEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _httpGetDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _httpGetDelegate -= value; }
        }

        /// <summary>
        /// The HttpMultipleGetRequestsDelegate is a mulitcast delegate that is here
        /// for the client to make a request to the communication service to initiate several GET 
        /// communications with the device specefied by the DeviceRequest objects.  The 
        /// Communication service stores the responses internally.  To process the responses
        /// you must register for notifications with the communication service.
        /// </summary>
        /// <param name="DeviceGuid">Device Guid of the device to communicate with</param>
        /// <param name="Requests">Device requests</param>
        /// <param name="responses">Device responses</param>
        /// <param name="Success">Was the communication successful (you will never know - we manage that in our responses)</param>
        public delegate void HttpMultipleGetRequestsDelegate(String DeviceGuid, ArrayList Requests, ref ArrayList responses, ref bool Success);
        /// <summary>
        /// Requests and responses are untyped ArrayLists, so handlers must cast each element
        /// themselves.
        /// </summary>
        private HttpMultipleGetRequestsDelegate _multiGetDelegate;
        public event HttpMultipleGetRequestsDelegate HttpMultipleGetRequestsEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _multiGetDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _multiGetDelegate -= value; }
        }

        /// <summary>
        /// The HttpPostRequestDelegate is a mulitcast delegate that is here
        /// for the client to make a request to the communication service to initiate an POST
        /// communication with the device specefied in the DeviceRequest object paramater.  The 
        /// Communication service stores the response internally.  To process the response
        /// you must register for notifications with the communication service.
        /// </summary>
        /// <param name="DeviceGuid">Device Guid of the device to communicate with</param>
        /// <param name="Request">Device request</param>
        /// <param name="Response">Device response</param>
        /// <param name="Success">Was the communication successful (you will never know - we manage that in our responses)</param>

        public delegate void HttpPostRequestDelegate(String DeviceGuid, HPServiceCommunicator.DeviceRequest Request, ref HPServiceCommunicator.DeviceResponse response, ref Boolean Success);
        private HttpPostRequestDelegate _httpPostDelegate;
        public event HttpPostRequestDelegate HttpPostRequestEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _httpPostDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _httpPostDelegate -= value; }
        }

        /// <summary>
        /// The HttpPutRequestDelegate is a mulitcast delegate that is here
        /// for the client to make a request to the communication service to initiate a PUT 
        /// communication with the device specefied in the DeviceRequest object paramater.  The 
        /// Communication service stores the response internally.  To process the response
        /// you must register for notifications with the communication service.
        /// </summary>
        /// <param name="DeviceGuid">Device Guid of the device to communicate with</param>
        /// <param name="Request">Device request</param>
        /// <param name="Response">Device response</param>
        /// <param name="Success">Was the communication successful (you will never know - we manage that in our responses)</param>
        public delegate void HttpPutRequestDelegate(String DeviceGuid, HPServiceCommunicator.DeviceRequest Request, ref HPServiceCommunicator.DeviceResponse response, ref Boolean Success);
        private HttpPutRequestDelegate _httpPutDelegate;
        public event HttpPutRequestDelegate HttpPutRequestEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _httpPutDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _httpPutDelegate -= value; }
        }

        /// <summary>
        /// The HttpDeleteRequestDelegate is a mulitcast delegate that is here
        /// for the client to make a request to the communication service to initiate a DELETE 
        /// communication with the device specefied in the DeviceRequest object paramater.  The 
        /// Communication service stores the response internally.  To process the response
        /// you must register for notifications with the communication service.
        /// </summary>
        /// <param name="DeviceGuid">Device Guid of the device to communicate with</param>
        /// <param name="Request">Device request</param>
        /// <param name="Response">Device response</param>
        /// <param name="Success">Was the communication successful (you will never know - we manage that in our responses)</param>
        public delegate void HttpDeleteRequestDelegate(String DeviceGuid, HPServiceCommunicator.DeviceRequest Request, ref HPServiceCommunicator.DeviceResponse response, ref Boolean Success);
        private HttpDeleteRequestDelegate _httpDeleteDelegate;
        public event HttpDeleteRequestDelegate HttpDeleteRequestEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _httpDeleteDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _httpDeleteDelegate -= value; }
        }

        /// <summary>
        /// The ClientForceEnumeration delegate is a multcast delegate that forces the service
        /// to rerun the enumeration agent (BONJOUR enumeration)
        /// </summary>
        public delegate void ClientForcedEnumeration();
        /// <summary>
        /// Takes no arguments and returns nothing, so the caller learns nothing about whether
        /// enumeration ran.
        /// </summary>
        private ClientForcedEnumeration _httpForcedEnumerationDelegate;
        public event ClientForcedEnumeration ClientForcedEnumerationEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _httpForcedEnumerationDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _httpForcedEnumerationDelegate -= value; }
        }

        /// <summary>
        /// The ClientRegisterForEvent delegate is a multicast delegate that registers the client for an event
        /// that the service will notify the client about (callback style).  These events are limited to those
        /// available on the device
        /// </summary>
        /// <param name="DeviceGUID">GUID of the device that the client wants to get events from</param>
        /// <param name="ClientGUID">GUID of the client that is requesting the event</param>
        /// <param name="types">Enumerated list of event types that the client wants those events will
        /// be sent via the stated delegate</param>
        /// <param name="Registered">Return value, returns true or false</param>
        public delegate void ClientRegisterForEvents(String DeviceGUID, String ClientGUID, HPServiceCommunicator.ServiceCommunicator.EventTypes[] types, ref Boolean Registered);
        /// <summary>
        /// Registered is ref because the handler reports the outcome through it. RegisterForEvents
        /// starts it at false.
        /// </summary>
        private ClientRegisterForEvents _httpRegisterForEvent;
        public event ClientRegisterForEvents ClientRegisterForEventsEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _httpRegisterForEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _httpRegisterForEvent -= value; }
        }

        /// <summary>
        /// The ClientUpdateEventsForDevice delegate is a multicast delegate that registers the client for an event
        /// that the service will notify the client about (callback style).  These events are limited to those
        /// available on the device
        /// </summary>
        /// <param name="DeviceGUID">GUID of the device that the client wants to get events from</param>
        /// <param name="ClientGUID">GUID of the client that is requesting the event</param>
        /// <param name="types">Enumerated list of event types that the client wants those events will
        /// be sent via the stated delegate</param>
        /// <param name="Registered">Return value, returns true or false</param>
        public delegate void ClientUpdateEventsForDevice(String DeviceGUID, String ClientGUID, HPServiceCommunicator.ServiceCommunicator.EventTypes[] types, ref Boolean Registered);
        private ClientUpdateEventsForDevice _httpUpdateForEvent;
        public event ClientUpdateEventsForDevice ClientUpdateEventsForDeviceEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _httpUpdateForEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _httpUpdateForEvent -= value; }
        }

        /// <summary>
        /// The ClientUnregisterForEvents delegate is a multicast delegate that unregisters the client for 
        /// event notifications from the service
        /// </summary>
        /// <param name="DeviceGUID">GUID of the device that the client wants to stop getting events from</param>
        /// <param name="ClientGUID">GUID of the client that is stopping the event notificaitons</param>
        /// <param name="Registered">Return value, returns true or false</param>
        public delegate void ClientUnregisterForEvents(String DeviceGUID, String ClientGUID, ref Boolean Registered);
        /// <summary>
        /// Has no types parameter, so a handler receives only the device and client GUIDs.
        /// </summary>
        private ClientUnregisterForEvents _httpUnregisterForEvent;
        public event ClientUnregisterForEvents ClientUnregisterForEventsEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _httpUnregisterForEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _httpUnregisterForEvent -= value; }
        }

        /// <summary>
        /// The ClientRegisterForConnectionChangeEvents is a multicast delegate that is used
        /// for the client to register for connection change notifications
        /// </summary>
        /// <param name="ClientGUID">GUID of the client that is registering for the event</param>
        public delegate void ClientRegisterForConnectionChangeEvents(String ClientGUID);
        private ClientRegisterForConnectionChangeEvents _httpRegisterForConnectionEvents;
        public event ClientRegisterForConnectionChangeEvents ClientRegisterForConnectionChangeEventsEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _httpRegisterForConnectionEvents += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _httpRegisterForConnectionEvents -= value; }
        }

        /// <summary>
        /// The ClientUnregisterForConnectionChangeEvents is a multicast delegate that is used
        /// for the client to unregister from connection change notifications
        /// </summary>
        /// <param name="ClientGUID">GUID of the client that is unregistering from the event</param>
        public delegate void ClientUnregisterForConnectionChangeEvents(String ClientGUID);
        private ClientUnregisterForConnectionChangeEvents _httpUnregisterForConnectionEvents;
        public event ClientUnregisterForConnectionChangeEvents ClientUnregisterForConnectionChangeEventsEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _httpUnregisterForConnectionEvents += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _httpUnregisterForConnectionEvents -= value; }
        }



        /******these are the remote methods to invoke a given delegate******/
        /******note that this is different from just making the delegate
         * calls *******/
        /******before you where given the delegate, because MAC only allows
         * singlcast delegates, the client is not passed a delegate, but
        instead is passed a reference to this class, which allows for easy
         caling******/

        /// <summary>
        /// Given method that allows for the invocation of the OnFirstRegisterDelegate
        /// </summary>
        /// <param name="ClientGuid"></param>
        /// <param name="Url"></param>
        public void SendRegistrationRequest(String ClientGuid, String Url)
        {
            // A null field means no subscriber, and the call then does nothing. If a handler
            // throws, later handlers in the chain do not run and the exception reaches the caller
            // of this method.
            if (_onFirstRegisterDelegate != null && _onFirstRegisterDelegate.GetInvocationList().Length > 0)
                _onFirstRegisterDelegate(ClientGuid, Url);
        }

        /// <summary>
        /// Given method that allows for the invocation of the OnUnregsiterDelegate
        /// </summary>
        /// <param name="ClientGuid"></param>
        /// <param name="URL"></param>
        public void SendUnregisterRequest(String ClientGuid, String URL)
        {
            // Same no-subscriber and exception behaviour as SendRegistrationRequest.
            if (_onUnregisterDelegate != null && _onUnregisterDelegate.GetInvocationList().Length > 0)
                _onUnregisterDelegate(ClientGuid, URL);
        }

        /// <summary>
        /// Given method that allows for the invocation of the ReturnDeviceListDelegate
        /// </summary>
        /// <param name="ListOfDevices"></param>
        /// <param name="ReturnValue"></param>
        public void ReturnDeviceList(ref ArrayList ListOfDevices, ref Boolean ReturnValue)
        {
            // With no subscriber, ListOfDevices and ReturnValue come back exactly as the caller
            // passed them. With several, each handler starts from the values left by the previous
            // one.
            if (_returnListDelegate != null && _returnListDelegate.GetInvocationList().Length > 0)
                _returnListDelegate(ref ListOfDevices, ref ReturnValue);
        }

        /// <summary>
        /// Given method that allows for the invocation of the HttpGetRequest method
        /// </summary>
        /// <param name="DeviceGUID"></param>
        /// <param name="Request"></param>
        /// <param name="ReturnStuff"></param>
        /// <param name="Success"></param>
        public void HttpGetRequest(String DeviceGUID, HPServiceCommunicator.DeviceRequest Request, ref HPServiceCommunicator.DeviceResponse ReturnStuff, ref Boolean Success)
        {
            // Response and Success pass straight through by reference. With no handler both come
            // back unchanged, so callers should set Success themselves before calling.
            if (_httpGetDelegate != null && _httpGetDelegate.GetInvocationList().Length > 0)
                _httpGetDelegate(DeviceGUID, Request, ref ReturnStuff, ref Success);
        }

        /// <summary>
        /// Given method that allows for the invocation of the HttpMultipleGetRequest method
        /// </summary>
        /// <param name="DeviceGUID"></param>
        /// <param name="Requests"></param>
        /// <param name="Responses"></param>
        /// <param name="Success"></param>
        public void HttpMultipleGetRequest(String DeviceGUID, ArrayList Requests, ref ArrayList Responses, ref Boolean Success)
        {
            // Requests is handed over as the caller's own ArrayList instance. Responses may be
            // replaced or filled by the handler.
            if (_multiGetDelegate != null && _multiGetDelegate.GetInvocationList().Length > 0)
                _multiGetDelegate(DeviceGUID, Requests, ref Responses, ref Success);
        }

        /// <summary>
        /// Given method that allows for the invocation of the HttpPostRequest method
        /// </summary>
        /// <param name="DeviceGUID"></param>
        /// <param name="Request"></param>
        /// <param name="ReturnStuff"></param>
        /// <param name="Success"></param>
        public void HttpPostRequest(String DeviceGUID, HPServiceCommunicator.DeviceRequest Request, ref HPServiceCommunicator.DeviceResponse ReturnStuff, ref Boolean Success)
        {
            // Same pass-through as HttpGetRequest, routed only to the POST subscribers.
            if (_httpPostDelegate != null && _httpPostDelegate.GetInvocationList().Length > 0)
                _httpPostDelegate(DeviceGUID, Request, ref ReturnStuff, ref Success);
        }

        /// <summary>
        /// Given method that allows for the invocation of the HttpPutRequest method
        /// </summary>
        /// <param name="DeviceGUID"></param>
        /// <param name="Request"></param>
        /// <param name="ReturnStuff"></param>
        /// <param name="Success"></param>
        public void HttpPutRequest(String DeviceGUID, HPServiceCommunicator.DeviceRequest Request, ref HPServiceCommunicator.DeviceResponse ReturnStuff, ref Boolean Success)
        {
            // Same pass-through as HttpGetRequest, routed only to the PUT subscribers.
            if (_httpPutDelegate != null && _httpPutDelegate.GetInvocationList().Length > 0)
                _httpPutDelegate(DeviceGUID, Request, ref ReturnStuff, ref Success);
        }

        /// <summary>
        /// Given method that allows for the invocation of the HttpDeleteRequest method
        /// </summary>
        /// <param name="DeviceGUID"></param>
        /// <param name="Request"></param>
        /// <param name="ReturnStuff"></param>
        /// <param name="Success"></param>
        public void HttpDeleteRequest(String DeviceGUID, HPServiceCommunicator.DeviceRequest Request, ref HPServiceCommunicator.DeviceResponse ReturnStuff, ref Boolean Success)
        {
            // Same pass-through as HttpGetRequest, routed only to the DELETE subscribers.
            if (_httpDeleteDelegate != null && _httpDeleteDelegate.GetInvocationList().Length > 0)
                _httpDeleteDelegate(DeviceGUID, Request, ref ReturnStuff, ref Success);
        }


        /// <summary>
        /// Given method that allows for the invocation of the ForceDeviceEnumeration
        /// </summary>
        public void ForceDeviceEnumeration()
        {
            // Returns normally whether or not any handler was attached.
            if (_httpForcedEnumerationDelegate != null && _httpForcedEnumerationDelegate.GetInvocationList().Length > 0)
                _httpForcedEnumerationDelegate();
        }

       
        /// <summary>
        /// Given method that allows for the invocation of the RegisterForEvents method
        /// </summary>
        public Boolean RegisterForEvents(String DeviceGUID, String ClientGUID, HPServiceCommunicator.ServiceCommunicator.EventTypes[] types)
        {
            // Starts at false, so the method reports false when nobody is subscribed. With several
            // handlers, only the last one's value is returned.
            Boolean Registered = false;
            if (_httpRegisterForEvent != null && _httpRegisterForEvent.GetInvocationList().Length > 0)
                _httpRegisterForEvent(DeviceGUID, ClientGUID, types, ref Registered);
            return Registered;
        }

        /// <summary>
        /// Given method that allows for the invocation of the UpdateEventsForDevice method
        /// </summary>
        public Boolean UpdateEventSubscription(String DeviceGUID, String ClientGUID, HPServiceCommunicator.ServiceCommunicator.EventTypes[] types)
        {
            // Same rule as RegisterForEvents: false when no handler runs, otherwise the last
            // handler's value.
            Boolean Registered = false;
            if (_httpUpdateForEvent != null && _httpUpdateForEvent.GetInvocationList().Length > 0)
                _httpUpdateForEvent(DeviceGUID, ClientGUID, types, ref Registered);
            return Registered;
        }

        /// <summary>
        /// Given method that allows for the invocation of the UnregisterForEvents method
        /// </summary>
        public Boolean UnregisterForEvents(String DeviceGUID, String ClientGUID)
        {
            // Returns false when no handler is subscribed. Otherwise it returns whatever the last
            // handler left in Registered.
            Boolean Registered = false;
            if (_httpUnregisterForEvent != null && _httpUnregisterForEvent.GetInvocationList().Length > 0)
                _httpUnregisterForEvent(DeviceGUID, ClientGUID, ref Registered);
            return Registered;
        }

        /// <summary>
        /// Given method that allows for the invocation of the ClientRegisterForConnectionChangeEvents method
        /// </summary>
        /// <param name="ClientGUID"></param>
        public void RegisterForConnectionChangeEvents(String ClientGUID)
        {
            // Nothing comes back, so the caller cannot tell whether the registration took effect.
            if (_httpRegisterForConnectionEvents != null && _httpRegisterForConnectionEvents.GetInvocationList().Length > 0)
                _httpRegisterForConnectionEvents(ClientGUID);
        }

        /// <summary>
        /// Given method that allows for the invocation of the ClientUnregisterForConnectionChangeEvents method
        /// </summary>
        /// <param name="ClientGUID"></param>
        public void UnregisterForConnectionChangeEvents(String ClientGUID)
        {
            // Like registration, gives no result to the caller.
            if (_httpUnregisterForConnectionEvents != null && _httpUnregisterForConnectionEvents.GetInvocationList().Length > 0)
                _httpUnregisterForConnectionEvents(ClientGUID);
        }

        /// <summary>
        /// Returning null gives this object an infinite remoting lease. It stays reachable for the
        /// life of the hosting AppDomain instead of being disconnected after the default idle
        /// lease.
        /// </summary>
        public override Object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// Thisis the other half to the Initialization message, that allows for the service 
    /// to actually make callbacks.  This kind of takes the place of an empty Singleton 
    /// that the client creates and that the server has to connect to to return values.
    /// </summary>
    public class ClientCallBackClass : MarshalByRefObject
    {
        /// <summary>
        /// The OnServiceCallBackDelegate is an empty delegate used for a simple ping back to the
        /// client so the service can verify that the client is still alive and talking
        /// </summary>
        public delegate void OnServiceCallBackDelegate();
        private OnServiceCallBackDelegate _onPingbackDelegate;
        public event OnServiceCallBackDelegate OnServiceCallBackEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onPingbackDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onPingbackDelegate -= value; }
        }

        /// <summary>
        /// The OnServiceTerminationDelegate is a delegate that allows for the client to be notified that
        /// the device communication service is shutting down - hosting client application should not respond
        /// to this event however.
        /// </summary>
        public delegate void OnServiceTerminationDelegate();
        private OnServiceTerminationDelegate _onExitSignalDelegate;
        public event OnServiceTerminationDelegate OnServiceTerminationCallBackEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onExitSignalDelegate += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onExitSignalDelegate -= value; }
        }

        /// <summary>
        /// The OnServiceAddEnumeration is used to notify the client that one or more devices has been added to the device cache
        /// </summary>
        public delegate void OnServiceAddEnumeration();
        private OnServiceAddEnumeration _onEnumerationAdd;
        public event OnServiceAddEnumeration OnServiceAddEnumerationCallBackEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onEnumerationAdd += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onEnumerationAdd -= value; }
        }

        /// <summary>
        /// The OnServiceRemoveEnumeration is used to notify the client that one or more devices has been removed from the device cache
        /// </summary>
        /// <param name="removed">Devices to remove</param>
        public delegate void OnServiceRemoveEnumeration(String[] removed);
        private OnServiceRemoveEnumeration _onEnumerationRemove;
        public event OnServiceRemoveEnumeration OnServiceRemoveEnumerationCallBackEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onEnumerationRemove += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onEnumerationRemove -= value; }
        }

        /// <summary>
        /// The OnEventKick is a multicast delegate that is used as a bi-product of registering for events.  When an event is fired
        /// off by a registered for device this delegate will inform all registered for events those events that they have occurred
        /// </summary>
        public delegate void OnEventKick(HPServiceCommunicator.EventingPacket DevicePacket);
        private OnEventKick _onEventKick;
        public event OnEventKick OnEventKickEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onEventKick += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onEventKick -= value; }
        }

        /// <summary>
        /// The OnConnectionChangeKick is a multicast delegate that is used as a bi-product of registering for connection change events.  
        /// When a connection has changed state, this delegate will inform all registered for connection events that they have occurred
        /// </summary>
        public delegate void OnConnectionChangeKick(String DeviceGuid, HPServiceCommunicator.ServiceCommunicator.ConnectionState connectionState);
        private OnConnectionChangeKick _onConnectionChangeKick;
        public event OnConnectionChangeKick OnConnectionChangeKickEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onConnectionChangeKick += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onConnectionChangeKick -= value; }
        }

        private String _guid;

        /// <summary>
        /// A constructor that creates the client "callback" which is really a limited singleton factory
        /// that is used to store the clients GUID.
        /// </summary>
        public ClientCallBackClass()
        {
            // A fresh GUID per instance with no way to set it, so the identity never survives
            // creating a new callback object.
            _guid = System.Guid.NewGuid().ToString();
        }

        //---Functions that are used by the service to make the client----
        /// <summary>
        /// Function that makes the delegate call to do a confirmation on the client side that the client is still there.
        /// </summary>
        public void ConfirmWithClient()
        {
            // Returns silently when nothing is subscribed, so a normal return alone does not prove
            // a client handler ran.
            if (_onPingbackDelegate != null && _onPingbackDelegate.GetInvocationList().Length > 0)
                _onPingbackDelegate();
        }

        /// <summary>
        /// Method that allos for the invocation of the OnServiceTerminationDelegate
        /// </summary>
        public void NotifyClientServiceExiting()
        {
            // Same silent return when no handler is attached.
            if (_onExitSignalDelegate != null && _onExitSignalDelegate.GetInvocationList().Length > 0)
                _onExitSignalDelegate();
        }

        /// <summary>
        /// Method the allows for the invocation of the OnServiceAddEnumerationDelegate
        /// </summary>
        public void NotifyClientEnumerationAdd()
        {
            if (_onEnumerationAdd != null && _onEnumerationAdd.GetInvocationList().Length > 0)
                _onEnumerationAdd();
        }

        /// <summary>
        /// Method that allows for the invocation of the OnServiceRemoveEnumeration
        /// </summary>
        public void NotifyClientEnumerationRemove(String[] removed)
        {

            // The array goes to handlers as given. A null or empty array is passed on without
            // checks.
            if (_onEnumerationRemove != null && _onEnumerationRemove.GetInvocationList().Length > 0)
                _onEnumerationRemove(removed);
        }

        public void ConnectionChangeEventKick(String DeviceGuid, HPServiceCommunicator.ServiceCommunicator.ConnectionState connectionState)
        {

            // Passes the device GUID and state straight through. A null GUID reaches the handlers
            // as null.
            if (_onConnectionChangeKick != null && _onConnectionChangeKick.GetInvocationList().Length > 0)
                _onConnectionChangeKick(DeviceGuid, connectionState);
        }

        /// <summary>
        /// Method that allows for the invocation of the OnEventKick delegate
        /// </summary>
        /// <param name="DevicePacket">Eventing packet</param>
        public void EventKick(HPServiceCommunicator.EventingPacket DevicePacket)
        {
            // Every handler receives the same packet instance, so changes one handler makes to its
            // event list are seen by the next.
            if (_onEventKick != null && _onEventKick.GetInvocationList().Length > 0)
            {
                _onEventKick(DevicePacket);
            }

        }
        //end of Functions that are used by the service to make the client

        /// <summary>
        /// Temp for just getting the GUID for a single client for debugging
        /// </summary>
        /// <returns>The GUID of this client instance stored in the _guid variable</returns>
        public String GetGuid { get { return _guid; } }

        /// <summary>
        /// Required for delegates to work with .net remoting, otherwise your calls will timeout 
        /// after a minute or so
        /// </summary>
        /// <returns></returns>
        public override Object InitializeLifetimeService()
        {
            // Same infinite lease as InitializationMessage. Without it, a quiet period longer than
            // the default lease would disconnect the object and later callbacks would fail.
            return null;
        }

    }
}
