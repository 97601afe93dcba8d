/*
 * Declares the calls made on the printer service connection: events for devices added to or
 * removed from enumeration and for the service closing, a device list query, connection-change
 * subscription, and HTTP GET, POST, PUT and DELETE requests. Each request names its device by
 * GUID, returns a bool and hands back the device's answer through a ref parameter.
 */
using System;
using System.Collections;
using HPServiceCommunicator;

namespace Com.HP.App.HPToolkit.HPDevice
{
    /// <summary>
    /// The calls the toolkit makes on the printer service connection (implemented by ServiceCommunicator).
    /// </summary>
    public interface IHPLaserJetService
    {
        event ServiceCommunicator.EnumerationAddition ClientEnumerationAdditionEvent;
        event ServiceCommunicator.EnumerationRemoval ClientEnumerationRemovalEvent;
        event ServiceCommunicator.ServiceCloseDelegate ServiceCloseEvent;

        /// <summary>
        /// Fills the caller's list through the ref parameter; the bool reports whether the query
        /// succeeded.
        /// </summary>
        bool ReturnListOfDevices(ref ArrayList ListOfPrinters);
        /// <summary>
        /// Connection changes go to the callback given here; unsubscribing takes no argument.
        /// </summary>
        bool SubscribeToConnectionChangeEvents(ServiceCommunicator.DeviceConnectionStateCallBack callBackMethod);
        void UnsubscribeFromConnectionChangeEvents();

        bool HttpGetRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response);
        /// <summary>
        /// Takes several requests for one device and hands back their responses as a list.
        /// </summary>
        bool HttpMultipleGetRequests(string DeviceGuid, ArrayList requests, ref ArrayList Responses);
        bool HttpPostRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response);
        bool HttpPutRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response);
        bool HttpDeleteRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response);
    }
}
