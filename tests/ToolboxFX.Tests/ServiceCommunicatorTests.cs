using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using HPServiceCommunicator;
using ServiceCommunicationObjects;
using Xunit;

namespace ToolboxFX.Tests
{
	/// <summary>
	/// Tests in one xUnit collection share a single fixture instance and are not run in parallel
	/// with each other, which the shared printer state needs.
	/// </summary>
	[Collection("PrinterService")]
	public class ServiceCommunicatorTests
	{
		/// <summary>
		/// The sample printer's GUID; AddPrinter swaps only the trailing "000000000001", so guidEnd
		/// "000000000002" yields the GUID expected in the removal test.
		/// </summary>
		private const string Guid = "6f1c7e0a-3d2b-4c55-9a0e-000000000001";
		private readonly PrinterServiceFixture _service;

		public ServiceCommunicatorTests(PrinterServiceFixture service)
		{
			_service = service;
		}

		private DeviceResponse Send(Func<string, DeviceRequest, DeviceResponse> call, string uri, string body)
		{
			return call(Guid, new DeviceRequest(uri, body, null));
		}

		/// <summary>
		/// The response starts as null and is filled through the ref argument; the call's bool
		/// result is ignored, so callers check ResponseCode instead.
		/// </summary>
		private DeviceResponse Get(string uri)
		{
			DeviceResponse response = null;
			_service.Communicator.HttpGetRequest(Guid, new DeviceRequest(uri, null, null), ref response);
			return response;
		}

		[Fact]
		public void InstanceConnectsOnlyWhenTheServiceRuns()
		{
			Assert.False(_service.ConnectsWithoutService);
			Assert.Equal(0, _service.ChannelsLeftWithoutService);
			Assert.NotNull(_service.Communicator);
			Assert.Same(_service.Communicator, ServiceCommunicator.Instance());

			// Disposing is tried in a fresh domain, so the channel it releases is not the one the
			// shared communicator uses.
			AppDomain domain = AppDomain.CreateDomain("dispose", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				Assert.True(Probe.In(domain).ReleasesOnDispose());
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		[Fact]
		public void ReturnListOfDevicesGivesTheFolderPrinters()
		{
			ArrayList printers = null;
			Assert.True(_service.Communicator.ReturnListOfDevices(ref printers));
			PRINTER_INFORMATION_TRANSPORT_STRUCT printer = (PRINTER_INFORMATION_TRANSPORT_STRUCT)Assert.Single(printers);
			Assert.Equal(Guid, printer.GUID);
			Assert.Equal("USB001", printer.szPortName);
			Assert.Equal("IXVEVO LaserJet Fax 3050 PCL 6", printer.szDriverName);
			Assert.Equal(new[] { "USB001" }, printer.AddressListFromEnumeration);
		}

		[Fact]
		public void DeviceRequestsReadAndWriteThePrinterFiles()
		{
			ServiceCommunicator c = _service.Communicator;
			DeviceResponse response = Get("/DevMgmt/FaxTasks.xml");
			Assert.Equal(DeviceResponse.ResponseCodeEnum.OK200, response.ResponseCode);
			Assert.Contains("<ReceiveToPC>false</ReceiveToPC>", Encoding.UTF8.GetString(response.ResponseBuffer));
			Assert.Equal(DeviceResponse.ResponseCodeEnum.NotFound404, Get("/DevMgmt/Missing.xml").ResponseCode);

			response = null;
			// A PUT followed by a GET of the same path shows the body lands in the printer's
			// folder and is read back unchanged.
			Assert.True(c.HttpPutRequest(Guid, new DeviceRequest("/DevMgmt/Put.xml", "<Put/>", null), ref response));
			Assert.Equal("<Put/>", Encoding.UTF8.GetString(Get("/DevMgmt/Put.xml").ResponseBuffer));
			Assert.True(c.HttpPostRequest(Guid, new DeviceRequest("/DevMgmt/Posted.xml", "<Posted/>", null), ref response));
			Assert.Equal(DeviceResponse.ResponseCodeEnum.Created201, response.ResponseCode);
			Assert.True(c.HttpDeleteRequest(Guid, new DeviceRequest("/DevMgmt/Posted.xml", null, null), ref response));
			Assert.False(File.Exists(Path.Combine(_service.Devices, "FaxPrinter", "DevMgmt", "Posted.xml")));
			// Deleting an absent file still returns true: the bool reports that the call went
			// through, and the 404 is carried in ResponseCode.
			Assert.True(c.HttpDeleteRequest(Guid, new DeviceRequest("/DevMgmt/Posted.xml", null, null), ref response));
			Assert.Equal(DeviceResponse.ResponseCodeEnum.NotFound404, response.ResponseCode);

			ArrayList responses = null;
			// Responses come back in request order, so index 0 is the existing file and index 1
			// the missing path.
			c.HttpMultipleGetRequests(Guid, new ArrayList { new DeviceRequest("/DevMgmt/FaxTasks.xml", null, null), new DeviceRequest("/nothing", null, null) }, ref responses);
			Assert.Equal(DeviceResponse.ResponseCodeEnum.OK200, ((DeviceResponse)responses[0]).ResponseCode);
			Assert.Equal(DeviceResponse.ResponseCodeEnum.NotFound404, ((DeviceResponse)responses[1]).ResponseCode);

			// Reconnecting in finally keeps later tests from seeing a disconnected sample printer
			// even if the assertion fails.
			_service.Command("disconnect USB001");
			try
			{
				Assert.Equal(DeviceResponse.ResponseCodeEnum.DeviceDisconnected, Get("/DevMgmt/FaxTasks.xml").ResponseCode);
			}
			finally
			{
				_service.Command("connect USB001");
			}
		}

		[Fact]
		public void EnumerationAndConnectionChangesReachTheClient()
		{
			ServiceCommunicator c = _service.Communicator;
			// Addition and removal both signal the same event; each WaitOne consumes one signal,
			// so the two waits below match the add and then the remove.
			AutoResetEvent added = new AutoResetEvent(false), connection = new AutoResetEvent(false);
			string[] removed = null;
			ServiceCommunicator.ConnectionState state = ServiceCommunicator.ConnectionState.Unknown;
			ServiceCommunicator.EnumerationAddition onAdd = () => added.Set();
			ServiceCommunicator.EnumerationRemoval onRemove = r => { removed = r; added.Set(); };
			c.ClientEnumerationAdditionEvent += onAdd;
			c.ClientEnumerationRemovalEvent += onRemove;
			// only one connection callback may be registered: lend the slot the device list may hold
			FieldInfo slot = typeof(ServiceCommunicator).GetField("_clientCallBackForConnection", BindingFlags.NonPublic | BindingFlags.Instance);
			object held = slot.GetValue(c);
			slot.SetValue(c, null);
			// Only call-backs for the sample GUID are recorded, so notifications about the added
			// USB002 printer do not disturb the state checks.
			c.SubscribeToConnectionChangeEvents((guid, s) => { if (guid == Guid) { state = s; connection.Set(); } });
			try
			{
				_service.AddPrinter("USB002", "000000000002", "IXVEVO LaserJet Fax 3050 PCL 6");
				Assert.True(added.WaitOne(10000));
				ArrayList printers = null;
				c.ReturnListOfDevices(ref printers);
				// The sample printer plus USB002 give two entries.
				Assert.Equal(2, printers.Count);

				_service.Command("remove USB002");
				Assert.True(added.WaitOne(10000));
				Assert.Equal(new[] { "6f1c7e0a-3d2b-4c55-9a0e-000000000002" }, removed);

				_service.Command("disconnect USB001");
				Assert.True(connection.WaitOne(10000));
				Assert.Equal(ServiceCommunicator.ConnectionState.Disconnected, state);
				_service.Command("connect USB001");
				Assert.True(connection.WaitOne(10000));
				Assert.Equal(ServiceCommunicator.ConnectionState.Connected, state);
			}
			finally
			{
				c.ClientEnumerationAdditionEvent -= onAdd;
				c.ClientEnumerationRemovalEvent -= onRemove;
				// Putting the held value back returns the connection slot to whatever the device
				// list had registered.
				slot.SetValue(c, held);
			}
		}

		[Fact]
		public void DeviceEventsFollowTheSubscription()
		{
			ServiceCommunicator c = _service.Communicator;
			AutoResetEvent kicked = new AutoResetEvent(false);
			EventingPacket packet = null;
			// The handler stores the packet and signals, so each WaitOne below checks for one
			// delivered event.
			Assert.True(c.SubscribeToEvents(Guid, new[] { ServiceCommunicator.EventTypes.JobEvent }, p => { packet = p; kicked.Set(); return true; }));

			_service.Command("event USB001 JobEvent /DevMgmt/Job.xml Job");
			Assert.True(kicked.WaitOne(10000));
			Assert.Equal(Guid, packet.DeviceGuid);
			Assert.Equal(ServiceCommunicator.EventTypes.JobEvent, packet.ListOfEvents[0].EventType);
			Assert.Equal("/DevMgmt/Job.xml", packet.ListOfEvents[0].URL);

			Assert.True(c.UpdateEventSubscription(Guid, new[] { ServiceCommunicator.EventTypes.AlertTableChanged }));
			_service.Command("event USB001 JobEvent /DevMgmt/Job.xml");
			// A one-second wait that times out shows the JobEvent was filtered once the
			// subscription changed to AlertTableChanged only.
			Assert.False(kicked.WaitOne(1000));
			_service.Command("event USB001 AlertTableChanged /DevMgmt/Alerts.xml");
			Assert.True(kicked.WaitOne(10000));
			Assert.Equal(ServiceCommunicator.EventTypes.AlertTableChanged, packet.ListOfEvents[0].EventType);

			Assert.True(c.RemoveEventSubscription(Guid));
			_service.Command("event USB001 AlertTableChanged /DevMgmt/Alerts.xml");
			Assert.False(kicked.WaitOne(1000));
			// After removal there is no subscription left for this GUID, so an update is refused
			// instead of creating one.
			Assert.False(c.UpdateEventSubscription(Guid, new[] { ServiceCommunicator.EventTypes.JobEvent }));

			// a subscription the service refuses (no such printer yet) is not kept, so it can be made later
			string later = "6f1c7e0a-3d2b-4c55-9a0e-000000000009";
			ServiceCommunicator.EventTypes[] jobs = { ServiceCommunicator.EventTypes.JobEvent };
			// The service does not know this GUID yet, so the subscribe fails until AddPrinter
			// registers USB009.
			Assert.False(c.SubscribeToEvents(later, jobs, p => true));
			_service.AddPrinter("USB009", "000000000009", "Some Other Driver");
			try
			{
				Assert.True(c.SubscribeToEvents(later, jobs, p => true));
				Assert.True(c.RemoveEventSubscription(later));
			}
			finally
			{
				_service.Command("remove USB009");
			}
		}
	}
}
