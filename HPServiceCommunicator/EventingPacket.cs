/*
 * Collects the events reported for one device under its GUID, as a list of SubPacket records that
 * each hold an event type, an aging stamp, a URL and a resource type. It derives from
 * MarshalByRefObject, and ClientCallBackClass.EventKick hands it to the OnEventKick subscribers.
 * Records are added through StoreEventInfo or supplied whole to the second constructor.
 */
using System;
using System.Collections.Generic;

namespace HPServiceCommunicator
{
    public class EventingPacket : System.MarshalByRefObject
    {
        public class SubPacket : MarshalByRefObject
        {
            private ServiceCommunicator.EventTypes _eventType;
            private String _age;
            private String _url;
            private String _resourceType;


            public SubPacket(ServiceCommunicator.EventTypes MainType, String age, String url, String resourceType)
            {
                _eventType = MainType;
                _age = age;
                _url = url;
                _resourceType = resourceType;

            }

            public ServiceCommunicator.EventTypes EventType
            {
                get { return _eventType; }
            }

            public String AgingStamp
            {
                get { return _age; }

            }

            public String URL
            {
                get { return _url; }

            }

            public String ResourceType
            {
                get { return _resourceType; }
            }
        }

        private String _deviceGuid;
        private List<SubPacket> _myPackets;

        public EventingPacket(String guid)
        {
            _deviceGuid = guid;
            _myPackets = new List<SubPacket>();

        }

        /// <summary>
        /// Keeps the caller's list reference itself, so StoreEventInfo and the caller work on one
        /// shared list; a null list makes a later StoreEventInfo call throw.
        /// </summary>
        public EventingPacket(String guid, List<SubPacket> packetList)
        {
            _deviceGuid = guid;
            _myPackets = packetList;

        }

        /// <summary>
        /// Appends to the end, so ListOfEvents stays in insertion order; repeated events are not
        /// filtered out.
        /// </summary>
        public void StoreEventInfo(ServiceCommunicator.EventTypes eType, String age, String url, String type)
        {
            SubPacket p = new SubPacket(eType, age, url, type);
            _myPackets.Add(p);
        }

        public String DeviceGuid { get { return _deviceGuid; } }

        /// <summary>
        /// Returns the live list rather than a copy, so callers can add to or remove from this
        /// packet's events.
        /// </summary>
        public List<SubPacket> ListOfEvents { get { return _myPackets; } }

    }
}
