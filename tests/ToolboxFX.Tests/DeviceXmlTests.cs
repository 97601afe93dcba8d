/*
 * Checks the XML object manager that reads and writes a printer's device trees, using the USB001
 * instance taken from the fixture's device enumeration. Reads turn device XML into typed tree
 * objects and record the request path, the response body and, on failure, a response code such as
 * "404" or "904". Writes send settable objects or raw XML as a change, a new tree or a removal.
 * Further tests follow the manager's connection events, the UI element mappers it builds and the
 * string maps they load, and the alert table rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects.StaticTree;
using Xunit;

namespace ToolboxFX.Tests
{
	/// <summary>
	/// Shares the fixture and its one-at-a-time run order with the other device test classes.
	/// </summary>
	[Collection("PrinterService")]
	public class DeviceXmlTests
	{
		private readonly PrinterServiceFixture _service;

		public DeviceXmlTests(PrinterServiceFixture service)
		{
			_service = service;
		}

		/// <summary>
		/// Fetched from the enumeration on every use, so each test works with the manager the
		/// device currently holds.
		/// </summary>
		private XmlObjectManager Manager
		{
			get { return (XmlObjectManager)_service.Enumeration["USB001"]["XmlObjectManager"]; }
		}

		[Fact]
		public void DeviceTreesAreReadTyped()
		{
			XmlObjectManager manager = Manager;
			// The fixture's printer gets the Plsdm manager type.
			Assert.IsType<PlsdmXmlObjectManager>(manager);
			FaxTasks tasks = (FaxTasks)manager.GetTreeObject("FaxTasks");
			Assert.False(tasks.ReceiveToPC);
			// After a successful read, the manager keeps the request path and the response body,
			// and its response code stays null.
			Assert.Equal("/DevMgmt/FaxTasks.xml", manager.CurrentRequest);
			Assert.Contains("FaxForwarding", manager.CurrentResponse);
			Assert.Null(manager.CurrentResponseCode);

			// Trees can be requested either by name or by type.
			FaxLog log = (FaxLog)manager.GetTreeObject(typeof(FaxLog));
			Assert.Equal(3, log.FaxLogEntry.Length);
			Assert.Equal("5559876", log.FaxLogEntry[1].FaxNumber);
			Assert.True(log.FaxLogEntry[1].DisplayJobNumberSpecified);
			Phx phx = (Phx)manager.GetTreeObject("Phx");
			Assert.True(phx.FaxFunctionalitySpecified && phx.FaxFunctionality);
			Assert.Equal("PML_FAX_UPLOAD_STATE_ACTIVE", phx.FaxUploadStateSupport.Active);

			// the tree's own XML parses back to the same values
			FaxLog again = (FaxLog)new System.Xml.Serialization.XmlSerializer(typeof(FaxLog)).Deserialize(new StringReader(log.ExtractXmlData().TrimStart('\uFEFF')));
			Assert.Equal(log.FaxLogEntry[0].TimeDate, again.FaxLogEntry[0].TimeDate);
			Assert.Equal(log.FaxLogEntry[1].NumPages, again.FaxLogEntry[1].NumPages);

			// a tree that fails to parse tells every cause
			Exception failed = Assert.Throws<Exception>(() => new Tree().Read("<Failing><Value>1</Value></Failing>", typeof(Failing)));
			Assert.Contains("middle", failed.Message);
			Assert.Contains("root", failed.Message);
		}

		/// <summary>
		/// Declared public because XmlSerializer handles only public types; its setter throws a
		/// two-level exception chain whenever a Value element is read.
		/// </summary>
		public class Failing
		{
			public int Value
			{
				get { return 0; }
				set { throw new InvalidOperationException("middle", new FormatException("root")); }
			}
		}

		/// <summary>
		/// Exposes the protected deserializer and feeds it the XML as UTF-8 bytes; ExtractXmlData
		/// is stubbed only to satisfy the base class.
		/// </summary>
		private class Tree : XmlDataModel
		{
			public override string ExtractXmlData() { return null; }

			public object Read(string xml, Type type) { return DeserializeXmlIntoObject(Encoding.UTF8.GetBytes(xml), type); }
		}

		[Fact]
		public void DeviceTreesAreWrittenAndRemoved()
		{
			XmlObjectManager manager = Manager;
			// Only the phone book is saved here; FaxTasks is restored from the pristine copy in
			// the test output's devices folder.
			string original = File.ReadAllText(_service.DeviceFile("DevMgmt/FaxPhoneBook.xml"));
			try
			{
				// A settable object is filled in and sent as a change; success leaves the response
				// code null, and the next read returns the new host ID.
				FaxTasks tasks = (FaxTasks)manager.GetNewSettableLedmObject(typeof(FaxTasks));
				tasks.ReceiveToPC = true;
				tasks.FaxMasterHostID = "HOST_USB001";
				tasks.FaxForwarding = new FaxTasksFaxForwarding();
				manager.SetLedmObject(tasks, XmlObjectManager.SetType.Change);
				Assert.Null(manager.CurrentResponseCode);
				Assert.Equal("HOST_USB001", ((FaxTasks)manager.GetTreeObject("FaxTasks")).FaxMasterHostID);

				// Remove deletes the tree at the printer, after which reading it gives null with
				// code "404".
				manager.SetLedmObject("FaxPhoneBook", null, XmlObjectManager.SetType.Remove);
				Assert.False(File.Exists(_service.DeviceFile("DevMgmt/FaxPhoneBook.xml")));
				Assert.Null(manager.GetTreeObject("FaxPhoneBook"));
				Assert.Equal("404", manager.CurrentResponseCode);

				Hashtable trees, codes;
				// With the out tables, the call succeeds even though one tree is missing, and the
				// codes table stores 404 as an int. The other overload returns only the trees that
				// were found.
				Assert.True(manager.GetMultipleTreeObjects(new ArrayList { "FaxTasks", "FaxPhoneBook" }, out trees, out codes));
				Assert.IsType<FaxTasks>(trees["FaxTasks"]);
				Assert.Equal(404, codes["FaxPhoneBook"]);
				Assert.Equal(new[] { "FaxTasks" }, new List<object>(manager.GetMultipleTreeObjects(new ArrayList { "FaxTasks", "FaxPhoneBook" }).Keys.Cast()).ConvertAll(k => (string)k));

				// SetType.New recreates the tree from the saved XML, which brings back its first
				// speed dial.
				manager.SetLedmObject("FaxPhoneBook", original, XmlObjectManager.SetType.New);
				Assert.Equal("Office", ((FaxPhoneBook)manager.GetTreeObject("FaxPhoneBook")).SpeedDials[0].Name);
			}
			finally
			{
				File.WriteAllText(_service.DeviceFile("DevMgmt/FaxPhoneBook.xml"), original);
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices", "FaxPrinter", "DevMgmt", "FaxTasks.xml"), _service.DeviceFile("DevMgmt/FaxTasks.xml"), true);
			}
		}

		[Fact]
		public void ManagerFollowsTheConnectionState()
		{
			XmlObjectManager manager = Manager;
			// One auto-reset event serves both handlers; each WaitOne consumes a single signal, so
			// every step waits for its own connection change.
			AutoResetEvent changed = new AutoResetEvent(false);
			XmlObjectManager.DeviceDisconnectedEventHandler onDisconnected = (s, e) => changed.Set();
			XmlObjectManager.DeviceConnectedEventHandler onConnected = (s, e) => changed.Set();
			manager.DeviceDisconnected += onDisconnected;
			manager.DeviceConnected += onConnected;
			try
			{
				// Fixture commands toggle the simulated connection; reads made while disconnected
				// give null and "904".
				_service.Command("disconnect USB001");
				Assert.True(changed.WaitOne(10000));
				Assert.False(manager.IsDeviceConnected);
				Assert.Null(manager.GetTreeObject("FaxTasks"));
				Assert.Equal("904", manager.CurrentResponseCode);

				// a set that the printer answers as disconnected says so too
				typeof(XmlObjectManager).GetField("_deviceConnected", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, true);
				manager.SetLedmObject("FaxTasks", "<FaxTasks/>", XmlObjectManager.SetType.Change);
				Assert.Equal("904", manager.CurrentResponseCode);
				Assert.True(changed.WaitOne(10000));

				_service.Command("connect USB001");
				Assert.True(changed.WaitOne(10000));
				Assert.True(manager.IsDeviceConnected);
				Assert.NotNull(manager.GetTreeObject("FaxTasks"));
			}
			finally
			{
				// Reconnects only if the test stopped while disconnected, so later tests find the
				// printer online.
				if (!manager.IsDeviceConnected) _service.Command("connect USB001");
				manager.DeviceDisconnected -= onDisconnected;
				manager.DeviceConnected -= onConnected;
			}
		}

		/// <summary>
		/// Makes the mapper base's protected helpers callable and stubs its abstract email members.
		/// Settable records the flag the manager passes when it builds the mapper.
		/// </summary>
		public class TestMapper : EMailAlertsPageHelperElementMapper
		{
			public readonly bool Settable;

			public TestMapper(XmlObjectManager manager, bool set) : base(manager) { Settable = set; }

			/// <summary>
			/// Missing asks for a resource name the assembly lacks, and the test expects an empty
			/// map back.
			/// </summary>
			public NameValueCollection Map() { return LoadStringMap("ToolboxFX.Tests", "ToolboxFX.Tests.TestStringMap.txt"); }
			public NameValueCollection Missing() { return LoadStringMap("ToolboxFX.Tests", "ToolboxFX.Tests.Missing.txt"); }
			/// <summary>
			/// The true argument returns ordered key-value pairs instead of a name-value
			/// collection.
			/// </summary>
			public List<KeyValuePair<string, string>> Pairs() { return LoadStringMap("ToolboxFX.Tests", "ToolboxFX.Tests.TestStringMap.txt", true); }
			public string Mapped(string s) { return GetMappedString(s, Map()); }
			public string Reverse(string s) { return GetReverseMappedString(s, Map()); }
			public object Enumeration(string s) { return GetEnumeration(s, typeof(UiMediaType)); }
			public List<EnumerationListItem> Listed(Array items) { return GetMappedEnumerationList(items, Pairs(), false); }
			public ArrayList ListedByName(Array items) { return GetMappedEnumerationList(items, Map(), false); }
			public static ArrayList Raw(Array items) { return GetRawEnumerationList(items); }

			public override ArrayList EmailAddressList { get { return null; } }
			public override int EmailAddressStringLength { get { return 0; } }
			public override void SetEmailAddress(string emailAddr, UiEmailAddressIds addressPosition) { }
			public override ArrayList SupportedEmailAlertList { get { return null; } }
			public override ArrayList GetEnabledEmailAlertsList(UiEmailAddressIds emailAddressId) { return null; }
			public override void SetEnabledEmailAlertsList(UiEmailAddressIds emailAddressId, ArrayList enabledEmailAlerts) { }
			public override void WriteSettings(XmlObjectManager.SetType setMethod) { }
		}

		/// <summary>
		/// Fail throws while the base constructor's argument is evaluated, so creating this mapper
		/// always fails.
		/// </summary>
		public class FailingMapper : TestMapper
		{
			public FailingMapper(XmlObjectManager manager, bool set) : base(manager, Fail()) { }

			private static bool Fail() { throw new InvalidOperationException("middle", new FormatException("root")); }
		}

		[Fact]
		public void UiElementMappersAreCreatedAndMapStrings()
		{
			XmlObjectManager manager = Manager;
			// GetUiElementMapper builds the mapper with false and GetNewSettableUiElementMapper
			// with true; an unknown mapper name gives null.
			Assert.False(((TestMapper)manager.GetUiElementMapper(typeof(TestMapper))).Settable);
			TestMapper mapper = (TestMapper)manager.GetNewSettableUiElementMapper(typeof(TestMapper));
			Assert.True(mapper.Settable);
			Assert.Null(manager.GetUiElementMapper("NoSuchMapper"));
			// Construction by reflection wraps the throw in a TargetInvocationException, kept as
			// the inner exception, and the message ends with both messages joined by CRLF.
			Exception failed = Assert.Throws<Exception>(() => manager.GetUiElementMapper(typeof(FailingMapper)));
			Assert.EndsWith("middle\r\nroot", failed.Message);
			Assert.IsType<TargetInvocationException>(failed.InnerException);

			Assert.Equal("Plain paper", mapper.Mapped("plain"));
			// A key missing from the map becomes a "not available" message rather than null; list
			// items use the word Entry instead of String.
			Assert.Equal("String glossy not available in String Map", mapper.Mapped("glossy"));
			Assert.Equal("photo", mapper.Reverse("Photo paper"));
			// Pairs keep file order, so photo, on the second line, is at index 1.
			Assert.Equal(new KeyValuePair<string, string>("photo", "Photo paper"), mapper.Pairs()[1]);
			Assert.Equal(UiElementMapper.UiMediaType.plain, mapper.Enumeration("plain"));

			List<EnumerationListItem> listed = mapper.Listed(new[] { "photo", "glossy" });
			Assert.Equal("Photo paper", listed[0].itemString);
			Assert.Equal("Entry glossy not available in String Map", listed[1].itemString);
			ArrayList byName = mapper.ListedByName(new[] { "plain", "glossy" });
			Assert.Equal("plain", ((EnumerationListItem)byName[0]).itemData);
			Assert.Equal("Entry glossy not available in String Map", ((EnumerationListItem)byName[1]).itemString);
			Assert.Empty(mapper.Missing());
			Assert.Equal("plain", ((EnumerationListItem)TestMapper.Raw(new[] { "plain" })[0]).itemString);

			// Email settings made on one mapper are seen by a mapper created later, so these
			// values are shared beyond a single instance.
			mapper.EmailAlertsEnabled = true;
			mapper.SMTPServer = "smtp.example";
			TestMapper other = (TestMapper)manager.GetUiElementMapper(typeof(TestMapper));
			Assert.True(other.EmailAlertsEnabled);
			Assert.Equal("smtp.example", other.SMTPServer);
		}

		[Fact]
		public void AlertTableDataTellsPresenceAndSupplies()
		{
			// A default row holds no alert.
			Assert.False(new AlertTableData().isAlertPresent());
			AlertTableData low = new AlertTableData(UiElementMapper.UiProductStatusAlertID.cartridgeLow, UiElementMapper.UiAlertSeverity.warning,
				UiElementMapper.UiAlertDetailsCategory.markerColor, "black", 1);
			Assert.True(low.isAlertPresent());
			Assert.True(low.isSuppliesRelated());
			Assert.Equal("cartridgeLow warning markerColor black", low.ToString());
			// The same alert built without a category is not supplies-related.
			Assert.False(new AlertTableData(UiElementMapper.UiProductStatusAlertID.cartridgeLow, UiElementMapper.UiAlertSeverity.warning, 1).isSuppliesRelated());
		}
	}
}
