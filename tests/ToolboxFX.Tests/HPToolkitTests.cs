/*
 * Checks the toolkit's device enumeration, model lookup, string lookup, URL decoding and raw
 * printing against a shared printer service fixture and against temporary folders. The enumeration
 * test drives a live list through the fixture's commands and waits on its events. It then builds a
 * Listing over an in-memory Service, which reaches private steps of the list by reflection.
 * Products and Model write a temporary tree of a parent and a child model, which the device,
 * listing and string tests read through ModelFinder and Device. Tests that create Preferences over
 * the base directory load the program's own settings before they use these classes.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using Com.HP.App.HPTools;
using Com.HP.App.HPToolkit;
using Com.HP.App.HPToolkit.HPDevice;
using HPServiceCommunicator;
using ServiceCommunicationObjects;
using Xunit;

namespace ToolboxFX.Tests
{
	/// <summary>
	/// Every class in this collection shares one PrinterServiceFixture, and xUnit runs the tests of
	/// a collection one after another.
	/// </summary>
	[Collection("PrinterService")]
	public class HPToolkitTests
	{
		private readonly PrinterServiceFixture _service;

		public HPToolkitTests(PrinterServiceFixture service)
		{
			_service = service;
		}

		[Fact]
		public void EnumerationFollowsThePrintersOfTheService()
		{
			// The fixture's list is shared, and it must already hold USB001 before this test
			// starts.
			EnumerateClientDeviceList list = _service.Enumeration;
			ClientDevice device = list["USB001"];
			Assert.Equal("6f1c7e0a-3d2b-4c55-9a0e-000000000001", device.DevGuid);
			Assert.Equal("IXVEVO LaserJet Fax 3050", device["Model"]);
			Assert.Equal(60, device["NumMinutes"]);
			Assert.Same(list, device.DeviceList);
			// Keys is a non-generic ICollection, so the local Cast extension turns it into
			// IEnumerable<object> for Assert.Contains.
			Assert.Contains("USB001", list.DeviceList.Keys.Cast());

			// One auto-reset event serves both the add handler and the remove handler. Each
			// WaitOne takes one signal, so port holds the port of the latest event, with a leading
			// "-" for a removal.
			AutoResetEvent raised = new AutoResetEvent(false);
			string port = null;
			DeviceEnumAddEventHandler onAdd = (s, e) => { port = e.PortName; raised.Set(); };
			DeviceEnumRemoveEventHandler onRemove = (s, e) => { port = "-" + e.PortName; raised.Set(); };
			System.Collections.Generic.List<string> states = new System.Collections.Generic.List<string>();
			// Connection states arrive on another thread, so every access to states takes its
			// lock. Each entry is the device GUID followed directly by the state name.
			DeviceConnectionStateEventHandler onState = (guid, state) => { lock (states) states.Add(guid + state); };
			list.ClientEnumerationAdditionEvent += onAdd;
			list.ClientEnumerationRemoveEvent += onRemove;
			list.DeviceConnectionStateEvent += onState;
			try
			{
				_service.AddPrinter("USB003", "000000000003", "IXVEVO LaserJet Fax 3050 PCL 6");
				Assert.True(raised.WaitOne(10000), "event 1");
				Assert.Equal("USB003", port);
				Assert.NotNull(list["USB003"]);

				_service.Command("remove USB003");
				Assert.True(raised.WaitOne(10000), "event 2");
				Assert.Equal("-USB003", port);
				Assert.Null(list["USB003"]);

				_service.AddPrinter("USB004", "000000000004", "Some Other Driver");
				// The driver belongs to no known model, so no addition event is expected. The test
				// waits 1.5 seconds to show that none comes.
				Assert.False(raised.WaitOne(1500));
				Assert.Null(list["USB004"]);

				// The model name is cleared first, so the last assertion shows that the reconnect
				// filled it in again.
				device.ModelName = null;
				_service.Command("disconnect USB001");
				// SpinUntil polls the count under the same lock for up to ten seconds.
				Assert.True(SpinWait.SpinUntil(() => { lock (states) return states.Count == 1; }, 10000));
				_service.Command("connect USB001");
				Assert.True(SpinWait.SpinUntil(() => { lock (states) return states.Count == 2; }, 10000));
				Assert.Equal(new[] { "6f1c7e0a-3d2b-4c55-9a0e-000000000001Disconnected", "6f1c7e0a-3d2b-4c55-9a0e-000000000001Connected" }, states);
				Assert.Equal("IXVEVO LaserJet Fax 3050", device.ModelName);
			}
			finally
			{
				// Removing the handlers keeps the shared list from calling into this test after it
				// ends.
				list.ClientEnumerationAdditionEvent -= onAdd;
				list.ClientEnumerationRemoveEvent -= onRemove;
				list.DeviceConnectionStateEvent -= onState;
			}

			// every printer of an addition after an empty first listing is added, each with its event
			Service service = new Service();
			// The service is still empty here, so the constructor's first listing finds no
			// printers. Products() makes "Child Model Driver" a known driver.
			Listing listing = new Listing(true, Products(), service);
			System.Collections.Generic.List<string> added = new System.Collections.Generic.List<string>();
			listing.ClientEnumerationAdditionEvent += (s, e) => added.Add(e.PortName);
			// P1 has one enumerated address and P2 has none; both are expected to be added, in
			// this order.
			service.Add("P1", "Child Model Driver", new[] { "P1" });
			service.Add("P2", "Child Model Driver", null);
			// The private handler is invoked directly because Service's events keep no handlers
			// and so can never be raised.
			listing.Call("OnClientEnumerationAdditionEvent");
			Assert.Equal(new[] { "P1", "P2" }, added);
			Assert.NotNull(listing["P2"]);

			// a list shut down lets go of the service's events and connection call-back
			listing.Call("RegisterServiceEvents", service);
			// Three service events plus the connection call-back make four registrations, and
			// ShutDown is expected to undo each one.
			Assert.Equal(4, service.Handlers);
			listing.ShutDown();
			Assert.Equal(0, service.Handlers);
		}

		/// <summary>A printer service that lists the printers a test gives it.</summary>
		private class Service : IHPLaserJetService
		{
			/// <summary>
			/// Handlers counts live registrations: each event add, and each connection
			/// subscription, adds one, and each removal takes one away.
			/// </summary>
			private ArrayList _printers = new ArrayList();
			public int Handlers;

			public event ServiceCommunicator.EnumerationAddition ClientEnumerationAdditionEvent { add { Handlers++; } remove { Handlers--; } }
			public event ServiceCommunicator.EnumerationRemoval ClientEnumerationRemovalEvent { add { Handlers++; } remove { Handlers--; } }
			public event ServiceCommunicator.ServiceCloseDelegate ServiceCloseEvent { add { Handlers++; } remove { Handlers--; } }

			public void Add(string port, string driver, string[] addresses)
			{
				PRINTER_INFORMATION_TRANSPORT_STRUCT printer = new PRINTER_INFORMATION_TRANSPORT_STRUCT();
				// The GUID and the port name are set to the same string, so a test can look a
				// printer up by either one.
				printer.GUID = printer.szPortName = port;
				printer.szDriverName = driver;
				printer.FriendlyNames = new string[0];
				printer.AddressListFromEnumeration = addresses;
				_printers.Add(printer);
			}

			public bool ReturnListOfDevices(ref ArrayList ListOfPrinters)
			{
				// With no printers the method hands back null and returns false, as it does for an
				// empty first listing. Otherwise it hands back a copy, so later Add calls don't
				// change a list that was already returned.
				ListOfPrinters = _printers.Count == 0 ? null : new ArrayList(_printers);
				return ListOfPrinters != null;
			}

			public bool SubscribeToConnectionChangeEvents(ServiceCommunicator.DeviceConnectionStateCallBack callBackMethod) { Handlers++; return true; }
			public void UnsubscribeFromConnectionChangeEvents() { Handlers--; }
			/// <summary>
			/// Every HTTP request reports failure, so devices built on this service get no answer
			/// from them.
			/// </summary>
			public bool HttpGetRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response) { return false; }
			public bool HttpMultipleGetRequests(string DeviceGuid, ArrayList requests, ref ArrayList Responses) { return false; }
			public bool HttpPostRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response) { return false; }
			public bool HttpPutRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response) { return false; }
			public bool HttpDeleteRequest(string DeviceGuid, DeviceRequest Request, ref DeviceResponse Response) { return false; }
		}

		/// <summary>A device list on a given service, listed first as the list's constructor lists it.</summary>
		private class Listing : EnumerateClientDeviceList
		{
			/// <summary>
			/// Sets the protected fields, then runs the base type's private steps in order. The
			/// preferences are read with the products folder first. The service goes into _hsc
			/// before GetDeviceListFromService runs, so the first listing comes from it.
			/// </summary>
			public Listing(bool useDeviceDefinitionFile, string products, IHPLaserJetService service)
			{
				_useDeviceDefinitionFile = useDeviceDefinitionFile;
				Call("SetPreferences", products);
				_hsc = service;
				Call("GetDeviceListFromService", useDeviceDefinitionFile);
			}

			public void Call(string method, params object[] args)
			{
				// Private steps are looked up on the base type. GetMethod returns null for a name
				// it can't find, and Invoke wraps any exception the step throws in a
				// TargetInvocationException.
				typeof(EnumerateClientDeviceList).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, args);
			}
		}

		[Fact]
		public void EnumerationWithoutDefinitionFilesUsesTheResourceTable()
		{
			new Preferences(AppDomain.CurrentDomain.BaseDirectory);
			// Passing false means no definition files are read, so the model's values come from
			// the resource table instead.
			ClientDevice device = new EnumerateClientDeviceList(false)["USB001"];
			Assert.Equal("IXVEVO LaserJet Fax 3050", device["Model"]);
			Assert.Equal("FaxLog", device["FaxLogFolderPrefix"]);

			// a printer listed with no enumerated address is listed all the same
			Service service = new Service();
			// This printer has a null address list.
			service.Add("P3", "IXVEVO LaserJet Fax 3050 PCL 6", null);
			Assert.NotNull(new Listing(false, Products(), service)["P3"]);
		}

		/// <summary>
		/// Writes a DriverList.xml that maps "&lt;name&gt; Driver" to the model, with an optional
		/// inherits attribute, and a DeviceDefinition.xml holding the given constructor entries.
		/// For example, "Child Model" gets the driver "Child Model Driver" and inherits from
		/// "Parent Model".
		/// </summary>
		private static string Model(string products, string name, string inherits, string values)
		{
			string dir = Path.Combine(products, name);
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "DriverList.xml"), "<DriverList><Model name='" + name + "'" +
				(inherits == null ? "" : " inherits='" + inherits + "'") + "><Driver>" + name + " Driver</Driver></Model></DriverList>");
			File.WriteAllText(Path.Combine(dir, "DeviceDefinition.xml"), "<DeviceDefinition><ConstructorList>" + values + "</ConstructorList></DeviceDefinition>");
			return dir;
		}

		private static string Products()
		{
			// A fresh folder on every call keeps tests from seeing each other's models. The parent
			// defines A=1 and B=1, plus a Builder object made from the model value and a capacity
			// of 10. The child overrides B with the string "two".
			string products = Path.Combine(Path.GetTempPath(), "tbfx-products-" + Guid.NewGuid().ToString("N"));
			Model(products, "Parent Model", null, "<ValueList><Value name='A' dataType='integer'>1</Value><Value name='B' dataType='integer'>1</Value></ValueList>" +
				"<ObjectList><Object name='Builder' assembly='mscorlib'><ClassName>System.Text.StringBuilder</ClassName><ParameterList>" +
				"<UseObject>Model</UseObject><Value name='capacity' dataType='integer'>10</Value></ParameterList></Object></ObjectList>");
			Model(products, "Child Model", "Parent Model", "<ValueList><Value name='B' dataType='string'>two</Value></ValueList>");
			return products;
		}

		private static ClientDevice Device(string products, string model)
		{
			ModelFinder models = new ModelFinder(products);
			// Builds a device for the model the finder maps from "<model> Driver". It gets the
			// friendly name "Friendly", port PORT, 9100 and the finder's map of parents.
			return new ClientDevice(null, "guid", null, models[model + " Driver"], new ArrayList { "Friendly" }, "PORT", null, 9100, null,
				null, null, model, products, false, true, true, "1", models.Parents, null);
		}

		[Fact]
		public void DevicesAreBuiltFromTheirModelAndItsAncestors()
		{
			string products = Products();
			ModelFinder models = new ModelFinder(products);
			Assert.Equal("Child Model", models["Child Model Driver"].name);
			Assert.Equal("Parent Model", models.Parents["Child Model"]);
			Assert.Null(models["Unknown Driver"]);

			ClientDevice device = Device(products, "Child Model");
			// The inheritance list names the device's own model first and its ancestors after it.
			Assert.Equal(new ArrayList { "Child Model", "Parent Model" }, device.InheritanceList);
			// A comes only from the parent; B from the child overrides the parent's integer 1.
			Assert.Equal(1, device["A"]);
			Assert.Equal("two", device["B"]);
			// The Builder's ToString equals the model name, which shows that the UseObject
			// parameter handed it the model name.
			Assert.Equal("Child Model", device["Builder"].ToString());
			Assert.Equal("Child_Model", device["FixedName"]);
			Assert.Equal("Friendly", device.FriendlyName);

			// A cut-off DriverList.xml is expected to make ModelFinder throw
			// InvalidOperationException.
			File.WriteAllText(Path.Combine(products, "Parent Model", "DriverList.xml"), "<DriverList><Model");
			Assert.Throws<InvalidOperationException>(() => new ModelFinder(products));
		}

		private static void Strings(string dir, string name, string culture, params string[] pairs)
		{
			Directory.CreateDirectory(dir);
			// The file is named "<name>.resources", or "<name>.<culture>.resources" when a culture
			// is given. For example, the fr-FR call writes TestStrings.properties.fr-FR.resources.
			using (ResourceWriter writer = new ResourceWriter(Path.Combine(dir, name + (culture == null ? "" : "." + culture) + ".resources")))
			{
				// The arguments alternate between key and value.
				for (int i = 0; i < pairs.Length; i += 2)
				{
					writer.AddResource(pairs[i], pairs[i + 1]);
				}
			}
		}

		[Fact]
		public void StringsComeFromTheDeviceItsAncestorsThenTheGlobalFile()
		{
			new Preferences(AppDomain.CurrentDomain.BaseDirectory);
			string global = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "resources", "strings");
			Strings(global, "TestStrings.properties", null, "res_Hello", "Hello $", "res_Own", "global own", "res_Parent", "global parent");
			Strings(global, "TestStrings.properties", "fr-FR", "res_Hello", "Bonjour $");
			string products = Products();
			Strings(Path.Combine(products, "Child Model", "resources", "strings"), "Child_Model", null, "res_Own", "child own");
			Strings(Path.Combine(products, "Parent Model", "resources", "strings"), "Parent_Model", null, "res_Parent", "parent");

			// The locale list is read by quality, so fr-fr with q=1.0 is chosen over en-us, and
			// the fr-FR file answers. The $ in a string is replaced by the argument.
			StringFactory strings = new StringFactory("TestStrings.properties", "fr-fr;q=1.0, en-us;q=0.3");
			Assert.Equal("Bonjour Marie", strings.GetString("res_Hello", "Marie"));
			Assert.Equal("Key res_None not found.", strings.GetString("res_None"));
			Assert.Equal("ltr", strings.TextDirection);

			// ProductsDirectory is a shared setting, so it is saved here and put back in the
			// finally block.
			object productsDir = Preferences.GetValue("ProductsDirectory");
			Preferences.SetElement("ProductsDirectory", products);
			try
			{
				// Device strings come from a file named after the model with underscores, looked
				// up in the model's own folder first and then in its ancestors' folders.
				strings.StringFactoryDevice = Device(products, "Child Model");
				Assert.Equal("child own", strings.GetString("res_Own"));
				StringFactory byModel = new StringFactory("TestStrings.properties", "en-us");
				byModel.StringFactoryDeviceModel = "Child Model";
				Assert.Equal("child own", byModel.GetString("res_Own"));
				Assert.Equal("parent", strings.GetString("res_Parent"));
				// a key in no file of the device's models is looked for in the global file, with no error logged
				TextWriter console = Console.Out;
				// Console output is captured to show that the lookup falls back to the global file
				// without writing an "out of range" message.
				StringWriter stdout = new StringWriter();
				Console.SetOut(stdout);
				try
				{
					Assert.Equal("Bonjour Marie", strings.GetString("res_Hello", "Marie"));
				}
				finally
				{
					Console.SetOut(console);
				}
				Assert.DoesNotContain("out of range", stdout.ToString());
			}
			finally
			{
				Preferences.SetElement("ProductsDirectory", productsDir);
			}

			// Arabic is expected to give right-to-left text.
			Assert.Equal("rtl", new StringFactory("TestStrings.properties", "ar-sa;q=1.0").TextDirection);
			// an unknown first locale gives way to the next; none at all means U.S. English
			Assert.Equal("fr-FR", new StringFactory("TestStrings.properties", "*, fr-fr;q=0.5").CurrentCulture.Name);
			Assert.Equal("en-US", new StringFactory("TestStrings.properties", null).CurrentCulture.Name);

			// the legacy Chinese culture names keep their language and country
			StringFactory chinese = new StringFactory("TestStrings.properties", "zh-CHT;q=1.0");
			Assert.Equal("zh-CHT", chinese.CurrentCulture.Name);
			Assert.Equal("tw", chinese.Country);
		}

		[Fact]
		public void URLDecoderDecodesUtf8AndKeepsBadEscapes()
		{
			// "+" and "%20" both become spaces, and multi-byte UTF-8 escapes become one character
			// each.
			Assert.Equal("a b cé€", URLDecoder.Decode("a+b%20c%C3%A9%E2%82%AC"));
			// "%zz" has no hex digits, so it stays in the output as written.
			Assert.Equal("100%zz", URLDecoder.Decode("100%zz"));
		}

		[Fact]
		public void RawPrintingWritesTheDocumentToThePrinterSpool()
		{
			string spool = Path.Combine(Path.GetTempPath(), "tbfx-spool-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(spool, "Fax Printer"));
			// WINSPOOL_DIR points the spool at a temporary folder, where each printer is a
			// subfolder and each job becomes a file in it.
			Environment.SetEnvironmentVariable("WINSPOOL_DIR", spool);
			// a Windows path, as the program names its files
			string file = spool + "\\job-" + Guid.NewGuid().ToString("N") + ".pjl";
			File.WriteAllText(file, "@PJL FILE");

			Assert.True(RawPrinterHelper.SendStringToPrinter("Fax Printer", "@PJL STRING é"));
			Assert.True(RawPrinterHelper.SendFileToPrinter("Fax Printer", file));
			// This passes if the send fails or if it creates no folder for the unknown printer.
			Assert.False(RawPrinterHelper.SendStringToPrinter("No Printer", "x") && Directory.Exists(Path.Combine(spool, "No Printer")));
			Assert.False(RawPrinterHelper.SendFileToPrinter("No Printer", file));

			string[] documents = Directory.GetFiles(Path.Combine(spool, "Fax Printer"));
			// Sorting the file names is expected to put the string job before the file job.
			Array.Sort(documents);
			Assert.Equal(new[] { "@PJL STRING é", "@PJL FILE" }, Array.ConvertAll(documents, File.ReadAllText));
		}
	}

	/// <summary>
	/// No System.Linq import is in scope in this file, so list.DeviceList.Keys.Cast() binds to this
	/// non-generic method. The generic Cast&lt;Form&gt;() in the other file still binds to LINQ's
	/// method.
	/// </summary>
	static class Enumerables
	{
		public static System.Collections.Generic.IEnumerable<object> Cast(this ICollection items)
		{
			foreach (object item in items) yield return item;
		}
	}
}
