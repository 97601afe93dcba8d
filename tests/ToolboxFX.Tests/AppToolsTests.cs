/*
 * Exercises the shared application helpers against the simulated printer that the PrinterService
 * fixture serves from a folder of device files. Reads and writes go through AppUtilities with the
 * fixture's USB001 device, and each result is checked directly in those files. FaxTasks.xml and
 * FaxNotifications.xml are put back in finally blocks so later tests see the original trees. Other
 * tests cover fax number filtering, embedded key-value files, time conversion, error display and
 * logging, the alert state manager's polling events, the alert popup form and the external scan
 * program's page conversion.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Com.HP.App.Alerts;
using Com.HP.App.HPAppTools;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects.StaticTree;
using Xunit;

namespace ToolboxFX.Tests
{
	/// <summary>
	/// Joining the PrinterService collection gives this class the same fixture instance as the
	/// other device test classes, and xUnit runs a collection's tests one after another, which
	/// matters because they all edit the same device files.
	/// </summary>
	[Collection("PrinterService")]
	public class AppToolsTests
	{
		private readonly PrinterServiceFixture _service;

		public AppToolsTests(PrinterServiceFixture service)
		{
			_service = service;
		}

		[Fact]
		public void DeviceUtilitiesReachThePrinter()
		{
			ClientDevice device = _service.Device;
			string error;
			// The static tree is read with the default timeout; the fixture's printer reports fax
			// support there, and a successful read leaves error null.
			Phx phx = (Phx)AppUtilities.GetStaticTreeObject(device, AppUtilities.DefaultTimeout, out error);
			Assert.True(phx.FaxFunctionality);
			Assert.Null(error);
			// Passes only when the FaxUploadList object is found, because a null result becomes a
			// non-null string that fails Assert.Null.
			Assert.Null(AppUtilities.GetDynamicObject(device, "FaxUploadList", -1, out error) == null ? "missing" : null);

			// The file text is kept so the finally block can restore it after the write and delete
			// below.
			string tasksFile = File.ReadAllText(_service.DeviceFile("DevMgmt/FaxTasks.xml"));
			try
			{
				FaxTasks tasks = (FaxTasks)AppUtilities.GetDynamicObject(device, "FaxTasks", -1, out error);
				// Writing this host ID shows up as text in the device file, which proves the set
				// reached the printer.
				tasks.FaxMasterHostID = "PC_USB001";
				AppUtilities.SetDynamicXMLElements(device, tasks, -1, out error);
				Assert.Null(error);
				Assert.Contains("PC_USB001", File.ReadAllText(_service.DeviceFile("DevMgmt/FaxTasks.xml")));

				// With the file gone, the printer answers not found, so the getter returns null
				// and reports "404" through its out parameter.
				File.Delete(_service.DeviceFile("DevMgmt/FaxTasks.xml"));
				Assert.Null(AppUtilities.GetDynamicObject(device, "FaxTasks", -1, out error));
				Assert.Equal("404", error);
			}
			finally
			{
				File.WriteAllText(_service.DeviceFile("DevMgmt/FaxTasks.xml"), tasksFile);
			}

			string refError = null;
			// The string overload posts raw XML to the given path, and the file receives exactly
			// that body; this overload takes the error by ref instead of out.
			Assert.True(AppUtilities.SetDynamicXMLElements(device, "/hp/device/set_phonebook.xml", "<Entry/>", -1, ref refError));
			Assert.Equal("<Entry/>", File.ReadAllText(_service.DeviceFile("hp/device/set_phonebook.xml")));

			NameValueCollection pairs = new NameValueCollection();
			pairs["FaxUpload"] = "PML_FAX_UPLOAD_STATE_ACTIVE";
			pairs["Name"] = "a b&c";
			// Pairs are form-encoded in insertion order and sent to set_config.html by default:
			// the space becomes %20 and the ampersand %26, so "a b&c" is sent as a%20b%26c.
			Assert.True(AppUtilities.SetDynamicElements(device, pairs, -1, out error));
			Assert.Equal("FaxUpload=PML_FAX_UPLOAD_STATE_ACTIVE&Name=a%20b%26c", File.ReadAllText(_service.DeviceFile("hp/device/set_config.html")));
			Assert.True(AppUtilities.SetDynamicElements(device, pairs, "/hp/device/other.html", -1, ref refError));
			Assert.True(File.Exists(_service.DeviceFile("hp/device/other.html")));

			Directory.CreateDirectory(_service.DeviceFile("RFA/RCV_FAX/7"));
			File.WriteAllBytes(_service.DeviceFile("RFA/RCV_FAX/7/1"), new byte[] { 1, 2, 3 });
			// Raw data comes back byte for byte, while a page that does not exist gives null and
			// "404".
			Assert.Equal(new byte[] { 1, 2, 3 }, AppUtilities.GetRawDataFromUrl(device, "/RFA/RCV_FAX/7/1", -1, out error));
			Assert.Null(AppUtilities.GetRawDataFromUrl(device, "/RFA/RCV_FAX/7/9", -1, out error));
			Assert.Equal("404", error);
		}

		[Fact]
		public void SmallHelpersFilterReadAndConvert()
		{
			// Characters outside digits and + , * # are dropped, so "(555) 123-4567" gives
			// 5551234567 and "+49 ,*12# x" keeps +49,*12#. The second argument caps the length, so
			// "12345" with 3 gives 123. Text with nothing left to keep, or null, gives null.
			Assert.Equal("5551234567", AppUtilities.GetFilteredFaxNumber("(555) 123-4567", 51));
			Assert.Equal("+49,*12#", AppUtilities.GetFilteredFaxNumber("+49 ,*12# x", 51));
			Assert.Equal("123", AppUtilities.GetFilteredFaxNumber("12345", 3));
			Assert.Null(AppUtilities.GetFilteredFaxNumber("no number", 51));
			Assert.Null(AppUtilities.GetFilteredFaxNumber(null, 51));

			// The resource is named by assembly and full resource name, and the map read from it
			// holds two keys.
			NameValueCollection map = AppUtilities.ReadEmbeddedKeyValueFile("ToolboxFX.Tests", "ToolboxFX.Tests.TestStringMap.txt");
			Assert.Equal("Photo paper", map["photo"]);
			Assert.Equal(2, map.Count);

			// The argument counts seconds from the Unix epoch: 86400 seconds is one day, so the
			// local result converts back to midnight UTC on the second day of 1970.
			Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc), AppUtilities.GetTimeDate("86400").ToUniversalTime());
		}

		[Fact]
		public void DeviceStringsComeFromItsViewProcessor()
		{
			// The device's ViewProcessor supplies localized strings by resource key.
			Assert.Equal("Fax received", ((ViewProcessor)_service.Device["ViewProcessor"]).StringFactory.GetString("res_FaxReceived"));
		}

		[Fact]
		public void ErrorsAreShownAndLogged()
		{
			new Com.HP.App.HPTools.Preferences(AppDomain.CurrentDomain.BaseDirectory);
			// AnsweringMessageBox runs the call, answers the message box it raises and returns its
			// text; code 904 is shown as the printer-not-connected message, prefixed with the
			// device name passed in.
			string shown = PrinterServiceFixture.AnsweringMessageBox(delegate { ErrorManager.ShowAndLogError(904, "IXVEVO LaserJet Fax 3050"); });

			Assert.StartsWith("IXVEVO LaserJet Fax 3050: The printer is not connected.", shown);
			// The newest log line carries the component name, the code and the same message as
			// semicolon-separated fields.
			string last = File.ReadAllLines(ErrorLog.LogFile).Last();
			Assert.Contains("HPAppTools", last);
			Assert.Contains("; 904; The printer is not connected. Check that the printer", last);

			// the time is written in GMT, as it says, wherever the machine is
			string zone = Environment.GetEnvironmentVariable("TZ");
			// Setting TZ and clearing TimeZoneInfo's cached data makes the runtime pick up the new
			// local zone; both steps are repeated in finally so later tests keep the machine's
			// zone.
			Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
			TimeZoneInfo.ClearCachedData();
			try
			{
				ErrorLog.WriteEvent("Test", "00", "zone");
			}
			finally
			{
				Environment.SetEnvironmentVariable("TZ", zone);
				TimeZoneInfo.ClearCachedData();
			}
			// The first field is an RFC 1123 time; parsed as UTC, it must lie within five minutes
			// of now. Tokyo is nine hours ahead, so a local time would be 540 minutes off.
			DateTime written = DateTime.ParseExact(File.ReadAllLines(ErrorLog.LogFile).Last().Split(';')[0], "r",
				System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal);
			Assert.True(Math.Abs((DateTime.UtcNow - written).TotalMinutes) < 5, written.ToString("r"));
		}

		[Fact]
		public void StateDevicesFollowTheDevicesAndRaiseEachChange()
		{
			// The alert module's master state manager holds a state device for each printer it
			// follows.
			StateManager states = ((InitAlerts)_service.Modules["Alerts"]).GetMasterManager;
			Assert.NotNull(states.GetStateDevice("USB001"));

			// Adding and removing a printer through the fixture is picked up asynchronously, so
			// each change is awaited for up to ten seconds.
			_service.AddPrinter("USB005", "000000000005", "IXVEVO LaserJet Fax 3050 PCL 6");
			Assert.True(SpinWait.SpinUntil(() => states.GetStateDevice("USB005") != null, 10000));
			_service.Command("remove USB005");
			Assert.True(SpinWait.SpinUntil(() => states.GetStateDevice("USB005") == null, 10000));

			List<string> raised = new List<string>();
			StateDevice state = states.GetStateDevice("USB001");
			// Each handler records its event as text, so the events raised can be compared as
			// plain strings.
			StateDevice.FaxLogChangedEventHandler log = p => raised.Add("log " + p);
			StateDevice.FaxRecieveToPcEventHandler upload = p => raised.Add("upload " + p);
			StateDevice.FaxPrintedEventHandler printed = p => raised.Add("printed " + p);
			StateDevice.FaxForwardEnabledEventHandler forward = p => raised.Add("forward " + p);
			StateDevice.FaxMasterHostChangedHandler host = (p, id) => raised.Add("host " + p + " " + id);
			StateDevice.PollingSwitchHandler polling = p => raised.Add("polling " + p);
			// Handlers are attached, and later detached, on the fixture's UI thread.
			_service.Ui(delegate
			{
				state.FaxLogChangedEvent += log;
				state.FaxRecieveToPcEvent += upload;
				state.FaxPrintedEvent += printed;
				state.FaxForwardEnabledEvent += forward;
				state.FaxMasterHostChangedEvent += host;
				state.PollingSwitchEvent += polling;
			});
			string file = _service.DeviceFile("DevMgmt/FaxNotifications.xml");
			string original = File.ReadAllText(file);
			try
			{
				// changes other tests left are seen first; an unchanged tree then raises nothing
				Thread.Sleep(2 * StateDevice.PollInterval);
				raised.Clear();
				Thread.Sleep(2 * StateDevice.PollInterval);
				Assert.Empty(raised);
				// Each row holds the text to replace in the notifications file, its replacement
				// and the single event expected two poll intervals later; the edits build on one
				// another through current. Switching the receive function to Upload raises
				// nothing, and switching back to Print raises the polling event.
				string[][] changes =
				{
					new[] { "<FaxLogChangeIndicator>0<", "<FaxLogChangeIndicator>1<", "log USB001" },
					new[] { "<FaxUploadState>Idle<", "<FaxUploadState>Needed<", "upload USB001" },
					new[] { "<FaxPrinting>false<", "<FaxPrinting>true<", "printed USB001" },
					new[] { "<FaxForwardEnabled>false<", "<FaxForwardEnabled>true<", "forward USB001" },
					new[] { "<FaxMasterHostID><", "<FaxMasterHostID>OTHER_USB001<", "host USB001 OTHER_USB001" },
					new[] { "<FaxReceiveFunction>Print<", "<FaxReceiveFunction>Upload<", null },
					new[] { "<FaxReceiveFunction>Upload<", "<FaxReceiveFunction>Print<", "polling USB001" },
				};
				string current = original;
				foreach (string[] change in changes)
				{
					current = current.Replace(change[0], change[1]);
					File.WriteAllText(file, current);
					Thread.Sleep(2 * StateDevice.PollInterval);
					Assert.Equal(change[2] == null ? new string[0] : new[] { change[2] }, raised.ToArray());
					raised.Clear();
				}
			}
			finally
			{
				// The original tree goes back before the handlers are detached, so the next test
				// starts from it.
				File.WriteAllText(file, original);
				_service.Ui(delegate
				{
					state.FaxLogChangedEvent -= log;
					state.FaxRecieveToPcEvent -= upload;
					state.FaxPrintedEvent -= printed;
					state.FaxForwardEnabledEvent -= forward;
					state.FaxMasterHostChangedEvent -= host;
					state.PollingSwitchEvent -= polling;
				});
			}
		}

		[Fact]
		public void PopupShowsTheAlertTextsAndImages()
		{
			// The popup takes its caption from FriendlyName and its link text from
			// OrderSuppliesURLText, and the test expects the link to be shown.
			AlertInfo info = new AlertInfo();
			info.ShortDescription = "Fax received";
			info.LongDescription = "A fax has been received to this computer.";
			info.OrderSuppliesURL = "/tmp/faxPage.pdf";
			info.OrderSuppliesURLText = "View fax";
			info.FriendlyName = "Office fax";
			// The icon is a bitmap embedded in the Alerts assembly, and the popup must show this
			// same Image instance.
			Image icon = Image.FromStream(typeof(AlertInfo).Assembly.GetManifestResourceStream("Alerts.resources.images.msgnotific.bmp"));
			using (PopupNotification popup = new PopupNotification(info, null, icon, _service.Device))
			{
				popup.Show();
				Assert.Equal("Office fax", popup.Text);
				Assert.Equal("Fax received", popup.Controls["_shortDescription"].Text);
				Assert.Equal("View fax", popup.Controls["_link"].Text);
				Assert.True(popup.Controls["_link"].Visible);
				Assert.Same(icon, ((PictureBox)popup.Controls["_icon"]).Image);
				popup.Close();
			}
		}

		[Fact]
		public void ScanApplicationConvertsTheStoredPages()
		{
			// A unique temporary folder keeps the converted output of separate runs apart.
			string dir = Path.Combine(Path.GetTempPath(), "tbfx-fax-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Two plain-text 2×2 bitmaps named faxPage1 and faxPage2 match the faxPage prefix and
			// the input count of 2 on the command line.
			File.WriteAllText(Path.Combine(dir, "faxPage1"), "P1\n2 2\n1 0\n0 1\n");
			File.WriteAllText(Path.Combine(dir, "faxPage2"), "P1\n2 2\n0 1\n1 0\n");

			// Runs the scanapp program from the test output folder with this command line; the
			// test expects a PDF and, for the second output type, a TIFF named after the output
			// file.
			new ScanToTools().NotifyScanAppTask(_service.Device, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scanapp"),
				"/Task 8 /InFile \"faxPage\" /Dir \"" + dir + "\" /NumInFiles 2 /OutFile \"faxPage.pdf\" /MfpDtf 1 /OutType PDF /OutType2 TIFF ");

			Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(dir, "faxPage.pdf")));
			Assert.True(File.Exists(Path.Combine(dir, "faxPage.tif")));
		}
	}
}
