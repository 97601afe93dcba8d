/*
 * Drives the application's fax modules through the fixture's simulated printer: phone book import
 * from several CSV and text layouts, phone book restore, fax log merging and polling, the old-data
 * scrubber, fax receive settings, and receiving a waiting fax to the computer. Most tests edit
 * device files such as FaxNotifications.xml, which the state devices poll, then wait with SpinWait
 * for a module to react. Files and settings are put back in finally blocks. Module instances come
 * from the fixture's module table, and settings changes run on the fixture's UI thread.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Com.HP.App.Alerts;
using Com.HP.App.HPAppTools;
using Com.HP.App.HPFaxUtilities;
using Com.HP.App.HPTools;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPToolkit.HPXML.LEDMObjects;
using Xunit;

namespace ToolboxFX.Tests
{
	/// <summary>
	/// Shares the fixture and its serial run order with the other device test classes, since all of
	/// them edit the same printer files.
	/// </summary>
	[Collection("PrinterService")]
	public class FaxUtilitiesTests
	{
		private readonly PrinterServiceFixture _service;

		public FaxUtilitiesTests(PrinterServiceFixture service)
		{
			_service = service;
		}

		/// <summary>
		/// Looked up by name in the fixture on each use.
		/// </summary>
		private FaxLogProcessor LogProcessor
		{
			get { return (FaxLogProcessor)_service.Modules["FaxLogProcessor"]; }
		}

		private FaxReceiveSettingsModule ReceiveSettings
		{
			get { return (FaxReceiveSettingsModule)_service.Modules["FaxReceiveSettingsModule"]; }
		}

		/// <summary>
		/// Writes the lines to a uniquely named temporary CSV with CRLF endings, including one
		/// after the last line.
		/// </summary>
		private static string PhoneBook(params string[] lines)
		{
			string file = Path.Combine(Path.GetTempPath(), "tbfx-pb-" + Guid.NewGuid().ToString("N") + ".csv");
			File.WriteAllText(file, string.Join("\r\n", lines) + "\r\n");
			return file;
		}

		/// <summary>
		/// Parsing must succeed; entries are then flattened to name=number, with * marking groups,
		/// and joined by |.
		/// </summary>
		private static string Imported(IPhoneBookImport import, string file)
		{
			Assert.True(import.ParsePhoneBook(file));
			return string.Join("|", import.PhoneBookEntries.Select(e => e.Name + "=" + e.FaxNumber + (e.IsGroup ? "*" : "")));
		}

		[Fact]
		public void PhoneBooksAreImportedFromEachFormat()
		{
			// Forty-five empty columns have text only at 1, 3 and 30; the importer joins the two
			// names with a space and filters the number to digits.
			string[] outlook = new string[45];
			for (int i = 0; i < outlook.Length; i++) outlook[i] = "";
			outlook[1] = "John";
			outlook[3] = "Smith";
			outlook[30] = "(555) 123-4567";
			Assert.Equal("John Smith=5551234567", Imported(new ImportOutlookPhoneBook(), PhoneBook("header", string.Join(",", outlook))));

			// Columns are found by header name in any order. A quoted name keeps its comma, and
			// first, middle and last names are joined when there is no Name column.
			Assert.Equal("Doe, Jane=5550100", Imported(new ImportOutlookExpressPhoneBook(),
				PhoneBook("E-mail Address,Business Fax,Name,Notes", "jane@example.com,555-0100,\"Doe, Jane\",")));
			Assert.Equal("Ann B Lee=5550199", Imported(new ImportOutlookExpressPhoneBook(),
				PhoneBook("Home Fax,Last Name,Middle Name,First Name,Notes", "555-0199,Lee,B,Ann,")));
			Assert.Equal("Jane=5550100", Imported(new ImportOutlookExpressPhoneBook(), PhoneBook("Name,Business Fax", "Jane,555-0100")));

			ImportDeviceExportedPhoneBook device = new ImportDeviceExportedPhoneBook();
			// Rows hold speed dial, name, number and group flag, and the quoted group list 1,2
			// stays whole. This importer sets OverwriteEntries and keeps each speed dial number.
			Assert.Equal("Office=5550101|Team=1,2*", Imported(device, PhoneBook("exported", "1,Office,555-0101,false", "2,Team,\"1,2\",true")));
			Assert.True(device.OverwriteEntries);
			Assert.Equal("2", device.PhoneBookEntries[1].SpeedDialNumber);

			// This importer reads a headed CSV and also, as in the second call, key: value records
			// split by a form-feed line, with the spaces after the colon ignored; it does not
			// overwrite entries.
			ImportLotusNotesPhoneBook lotus = new ImportLotusNotesPhoneBook();
			Assert.Equal("Smith, Ann=5550102", Imported(lotus, PhoneBook("FullName,OfficeFAXPhoneNumber,HomeFAXPhoneNumber", "\"Smith, Ann\",555-0102,")));
			Assert.False(lotus.OverwriteEntries);
			Assert.Equal("Bob Brown=5550103|Carl=5550104", Imported(lotus,
				PhoneBook("FirstName:  Bob", "LastName:  Brown", "HomeFAXPhoneNumber:  555-0103", "\f", "FirstName: Carl", "OfficeFAXPhoneNumber: 555-0104")));

			// A header with no recognized fax column makes parsing fail and leaves a format
			// exception whose message is NoEntrySet.
			foreach (IPhoneBookImport import in new IPhoneBookImport[] { new ImportOutlookExpressPhoneBook(), new ImportLotusNotesPhoneBook() })
			{
				Assert.False(import.ParsePhoneBook(PhoneBook("Name,Phone", "Jane,555-0100")));
				Assert.IsType<ImportPhoneBookFormatException>(import.LastException);
				Assert.Equal("NoEntrySet", import.LastException.Message);
			}
		}

		private int PhoneBookPuts()
		{
			// Counts the phone book PUTs recorded in the fixture's request log, holding the log's
			// lock while reading it.
			lock (_service.Log) return _service.Log.Count(l => l.StartsWith("PUT USB001 /DevMgmt/FaxPhoneBook.xml"));
		}

		[Fact]
		public void PhoneBookIsRestoredEntriesThenGroups()
		{
			ClientDevice device = _service.Device;
			string original = File.ReadAllText(_service.DeviceFile("DevMgmt/FaxPhoneBook.xml"));
			// One plain entry and one group entry; a restore sends them as two PUTs, entries first
			// and then groups.
			string book = "<FaxPhoneBook xmlns=\"" + Namespaces.Pls + "\"><SpeedDials>" +
				"<SpeedDialEntry><SpeedDialNumber>1</SpeedDialNumber><Name>Office</Name><FaxNumber>5550101</FaxNumber><Group>false</Group></SpeedDialEntry>" +
				"<SpeedDialEntry><SpeedDialNumber>2</SpeedDialNumber><Name>Team</Name><FaxNumber>1,3</FaxNumber><Group>true</Group></SpeedDialEntry>" +
				"</SpeedDials></FaxPhoneBook>";
			// Cutting from the first entry's opening tag to the end of its closing tag leaves a
			// book that holds only the Team group.
			string groups = book.Remove(book.IndexOf("<SpeedDialEntry>"), book.IndexOf("</SpeedDialEntry>") + "</SpeedDialEntry>".Length - book.IndexOf("<SpeedDialEntry>"));
			FaxPhoneBookSetter setter = new FaxPhoneBookSetter();
			int puts = PhoneBookPuts();
			try
			{
				// A fresh setter returns null on success; its PUTs reach the printer
				// asynchronously, so the count is awaited.
				Assert.Null(new FaxPhoneBookSetter().SetElements(device, book));
				Assert.True(SpinWait.SpinUntil(() => PhoneBookPuts() == puts + 2, 5000));
				Assert.Contains("<Name>Team</Name>", File.ReadAllText(_service.DeviceFile("DevMgmt/FaxPhoneBook.xml")));

				// a printer error is shown, logged and returned
				XmlObjectManager manager = (XmlObjectManager)device["XmlObjectManager"];
				_service.Command("disconnect USB001");
				Assert.True(SpinWait.SpinUntil(() => !manager.IsDeviceConnected, 10000));
				string error = null;
				// While disconnected, the setter shows the error, returns "904" and logs code 03
				// with the step that failed.
				string shown = PrinterServiceFixture.AnsweringMessageBox(delegate { error = setter.SetElements(device, book); });
				Assert.Equal("904", error);
				Assert.StartsWith(device.ModelName + ": The printer is not connected.", shown);
				Assert.Contains("; 03; Error in setting individual entries", File.ReadAllLines(ErrorLog.LogFile).Last());

				// the same setter, once the printer is back, restores a book of groups alone
				_service.Command("connect USB001");
				Assert.True(SpinWait.SpinUntil(() => manager.IsDeviceConnected, 10000));
				// A book of groups alone is restored with a single PUT.
				puts = PhoneBookPuts();
				Assert.Null(setter.SetElements(device, groups));
				Assert.True(SpinWait.SpinUntil(() => PhoneBookPuts() == puts + 1, 5000));
			}
			finally
			{
				_service.Command("connect USB001");
				SpinWait.SpinUntil(() => ((XmlObjectManager)device["XmlObjectManager"]).IsDeviceConnected, 10000);
				File.WriteAllText(_service.DeviceFile("DevMgmt/FaxPhoneBook.xml"), original);
			}
		}

		[Fact]
		public void FaxLogIsMergedWithTheStoredLogAndFollowsThePrinter()
		{
			ClientDevice device = _service.Device;
			FaxLogProcessor logs = LogProcessor;
			// Fax log settings for USB001 already exist in the persistence manager before the test
			// begins.
			Assert.NotNull(PersistenceManager.GetObject("USB001", "FaxLogSettings"));
			string original = File.ReadAllText(_service.DeviceFile("DevMgmt/FaxLog.xml"));
			try
			{
				// The merged log is keyed by time stamp, while GetFaxLogEntry finds an entry by
				// the printer's entry ID, here 2 with time 1796903600.
				Hashtable log = logs.GetFaxLog(device, true);
				Assert.Equal("5559876", ((FaxLogEntry)log["1796903600"]).FaxNumber);
				Assert.Equal("5559876", logs.GetFaxLogEntry("USB001", "2").FaxNumber);
				Assert.True(logs.SetFaxLogEntryAsRead(device, "2").FaxReadFlag);
				// Marking an entry read is saved to the device's SOAP-serialized log file in the
				// settings folder.
				using (Stream stored = File.OpenRead(Path.Combine(PrinterServiceFixture.Settings, "USB001_FaxLog.bin")))
				{
					Hashtable storedLog = (Hashtable)new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Deserialize(stored);
					Assert.True(((FaxLogEntry)storedLog["1796903600"]).FaxReadFlag);
				}
				logs.UpdateFileReference("USB001", "/faxes/2/", "2");
				Assert.Equal("/faxes/2/", logs.GetFaxLogEntry("USB001", "2").FileReference);
				Assert.True(logs.DisplayJobNumber());

				// a pending entry gone from the printer is dropped; a known one is updated; equal time stamps are kept apart
				log["1700000000"] = new FaxLogEntry("9", null, null, "FaxType_1", "1700000000", 1, "5550000", "FaxResultCode_19", false, null, "0", null, null, "USB001");
				_service.Edit("DevMgmt/FaxLog.xml", "<FaxNumber>5559876</FaxNumber>", "<FaxNumber>5559999</FaxNumber>");
				_service.Edit("DevMgmt/FaxLog.xml", "</FaxLog>", "<FaxLogEntry><EntryID>4</EntryID><Type>FaxType_1</Type><TimeDate>1796900000</TimeDate>" +
					"<NumPages>1</NumPages><FaxNumber>5554444</FaxNumber><ResultCode>OK</ResultCode><SWFaxLogEntryID>0</SWFaxLogEntryID></FaxLogEntry></FaxLog>");
				log = logs.GetFaxLog(device, true);
				Assert.False(log.Contains("1700000000"));
				Assert.Equal("5559999", logs.GetFaxLogEntry("USB001", "2").FaxNumber);
				Assert.True(logs.GetFaxLogEntry("USB001", "2").FaxReadFlag);
				// Entry 4 collides with entry 1 at 1796900000, so it is stored under 1796900000000
				// while entry 1 keeps the plain key; entry 2 takes the new number but keeps its
				// read flag.
				Assert.Equal("5554444", ((FaxLogEntry)log["1796900000000"]).FaxNumber);
				Assert.Equal("1", ((FaxLogEntry)log["1796900000"]).DeviceFaxLogID);

				// with polling on, a fax log change at the printer refreshes the log
				_service.Ui(delegate { logs.SetFaxLogPollingState(device, true); });
				Assert.True(logs.IsFaxLogPollingTurnedOn("USB001"));
				_service.Edit("DevMgmt/FaxLog.xml", "<EntryID>4</EntryID>", "<EntryID>5</EntryID>");
				_service.Edit("DevMgmt/FaxNotifications.xml", "<FaxLogChangeIndicator>0<", "<FaxLogChangeIndicator>1<");
				Assert.True(SpinWait.SpinUntil(() => logs.GetFaxLogEntry("USB001", "5") != null, 10000));
			}
			finally
			{
				_service.Ui(delegate { logs.SetFaxLogPollingState(device, false); });
				File.WriteAllText(_service.DeviceFile("DevMgmt/FaxLog.xml"), original);
				_service.Edit("DevMgmt/FaxNotifications.xml", "<FaxLogChangeIndicator>1<", "<FaxLogChangeIndicator>0<");
			}
		}

		[Fact]
		public void ScrubberDeletesOldFaxData()
		{
			FaxLogProcessor logs = LogProcessor;
			// Two fax folders are made under the device's fax log folder; only old gets a write
			// time ten days back.
			string old = Path.Combine(logs.FaxLogFolder("USB001"), "old", "1");
			string fresh = Path.Combine(logs.FaxLogFolder("USB001"), "fresh", "1");
			foreach (string dir in new[] { old, fresh })
			{
				Directory.CreateDirectory(dir);
				File.WriteAllText(Path.Combine(dir, "faxPage.pdf"), "%PDF");
			}
			Directory.SetLastWriteTime(old, DateTime.Now.AddDays(-10));

			// A two-day limit makes the scrubber remove old, which is ten days past, and keep
			// fresh; the limits are set back to zero after the check.
			logs.SetScrubberLimits("USB001", 2, 0);
			Assert.Equal(2, logs.ScrubberLimits("USB001")._numDays);
			Assert.True(SpinWait.SpinUntil(() => !Directory.Exists(old), 10000));
			Assert.True(Directory.Exists(fresh));
			logs.SetScrubberLimits("USB001", 0, 0);
		}

		/// <summary>
		/// Builds the settings to apply. Receiving to the PC claims the master host as the computer
		/// name plus _USB001 and turns on the upload message.
		/// </summary>
		private FaxReceiveSettings Settings(bool receiveToPC, bool printedMessage)
		{
			FaxReceiveSettings frs = new FaxReceiveSettings(_service.Device);
			frs.ReceiveToPC = receiveToPC;
			frs.MasterHostID = receiveToPC ? AppUtilities.ComputerName + "_USB001" : null;
			frs.DisplayMsgWhenFaxUploaded = receiveToPC;
			frs.DisplayMsgWhenFaxPrinted = printedMessage;
			frs.FaxForwardNumber = "";
			return frs;
		}

		/// <summary>
		/// Applies the settings on the UI thread and returns the error from the out parameter,
		/// which is null on success.
		/// </summary>
		private string Change(FaxReceiveSettings frs)
		{
			string error = null;
			_service.Ui(delegate { ReceiveSettings.ChangeFaxSettings(_service.Device, frs, out error); });
			return error;
		}

		/// <summary>
		/// Reads the copy that the persistence manager keeps for USB001.
		/// </summary>
		private FaxReceiveSettings Persisted
		{
			get { return (FaxReceiveSettings)PersistenceManager.GetObject("USB001", "FaxReceiveSettings"); }
		}

		[Fact]
		public void FaxReceiveSettingsAreWrittenAndFollowThePrinter()
		{
			string error;
			// The fixture's printer starts with receiving to the PC turned off.
			Assert.False(ReceiveSettings.GetFaxSettings(_service.Device, out error).ReceiveToPC);
			Assert.Null(error);
			try
			{
				// A change writes ReceiveToPC to the FaxTasks tree and to the persisted settings.
				Assert.Null(Change(Settings(true, true)));
				Assert.Contains("<ReceiveToPC>true</ReceiveToPC>", File.ReadAllText(_service.DeviceFile("DevMgmt/FaxTasks.xml")));
				Assert.True(Persisted.ReceiveToPC);

				// a fax printed at the printer shows its popup
				_service.Edit("DevMgmt/FaxNotifications.xml", "<FaxPrinting>false<", "<FaxPrinting>true<");
				PopupNotification printed = null;
				// The popup is found among the open forms by its short description.
				Assert.True(SpinWait.SpinUntil(() => (printed = _service.OpenForm<PopupNotification>(p => p.Controls["_shortDescription"].Text == "Fax printed")) != null, 10000));
				_service.Ui(printed.Close);

				// another master host turns this one's fax receiving off
				_service.Edit("DevMgmt/FaxNotifications.xml", "<FaxMasterHostID><", "<FaxMasterHostID>OTHER_USB001<");
				Assert.True(SpinWait.SpinUntil(() => !Persisted.ReceiveToPC, 10000));
				Assert.Contains("<ReceiveToPC>false</ReceiveToPC>", File.ReadAllText(_service.DeviceFile("DevMgmt/FaxTasks.xml")));

				// so does fax forwarding turned on at the printer
				Change(Settings(true, false));
				_service.Edit("DevMgmt/FaxNotifications.xml", "<FaxForwardEnabled>false<", "<FaxForwardEnabled>true<");
				Assert.True(SpinWait.SpinUntil(() => !Persisted.ReceiveToPC, 10000));

				// and the receive function turned away from the upload, which also stops fax log polling
				Change(Settings(true, false));
				Assert.True(LogProcessor.IsFaxLogPollingTurnedOn("USB001"));
				// The function goes to Upload and, two poll intervals later, back to Print; only
				// the second switch raises the polling event, which stops log polling and
				// receiving.
				_service.Edit("DevMgmt/FaxNotifications.xml", "<FaxReceiveFunction>Print<", "<FaxReceiveFunction>Upload<");
				Thread.Sleep(2 * StateDevice.PollInterval);
				_service.Edit("DevMgmt/FaxNotifications.xml", "<FaxReceiveFunction>Upload<", "<FaxReceiveFunction>Print<");
				Assert.True(SpinWait.SpinUntil(() => !LogProcessor.IsFaxLogPollingTurnedOn("USB001") && !Persisted.ReceiveToPC, 10000));

				// a master host change once this host has left it, with a message still on, turns the message off
				Change(Settings(true, true));
				Change(Settings(false, true));
				_service.Edit("DevMgmt/FaxNotifications.xml", "<FaxMasterHostID>OTHER_USB001<", "<FaxMasterHostID>THIRD_USB001<");
				Assert.True(SpinWait.SpinUntil(() => !Persisted.DisplayMsgWhenFaxPrinted, 10000));
			}
			finally
			{
				Change(Settings(false, false));
				// The notifications file is copied back from the pristine device folder.
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices", "FaxPrinter", "DevMgmt", "FaxNotifications.xml"),
					_service.DeviceFile("DevMgmt/FaxNotifications.xml"), true);
			}
		}

		[Fact]
		public void PrinterThatConnectsLaterIsProcessedThen()
		{
			// The last argument adds the printer disconnected, so it is enumerated, but receive
			// settings are created only after it connects.
			string folder = _service.AddPrinter("USB006", "000000000006", "IXVEVO LaserJet Fax 3050 PCL 6", false);
			bool removed = false;
			try
			{
				Assert.True(SpinWait.SpinUntil(() => _service.Enumeration["USB006"] != null, 10000));
				// Half a second gives the module time to react, so the check that USB006 is still
				// absent means something.
				Thread.Sleep(500);
				Assert.False(ReceiveSettings.Contains("USB006"));
				_service.Command("connect USB006");
				Assert.True(SpinWait.SpinUntil(() => ReceiveSettings.Contains("USB006"), 10000));

				// a removed printer's scrubber stops with it
				Assert.True(SpinWait.SpinUntil(() => LogProcessor.Contains("USB006"), 10000));
				// The settings object is kept so its scrubber state can be checked after the
				// printer is gone.
				FaxLogSettings fls = (FaxLogSettings)LogProcessor["USB006"];
				LogProcessor.SetScrubberLimits("USB006", 30, 0);
				Assert.True(fls.ScrubberStarted);
				_service.Command("remove USB006");
				removed = true;
				Assert.True(SpinWait.SpinUntil(() => !LogProcessor.Contains("USB006"), 10000));
				Assert.False(fls.ScrubberStarted);
			}
			finally
			{
				// Removes the printer only if the test stopped before it was removed.
				if (!removed) _service.Command("remove USB006");
			}
		}

		/// <summary>
		/// Exposes the protected command-line builder with a single pdf output.
		/// </summary>
		private class Convertor : FaxImageConvertor
		{
			public Convertor() : base("faxes") { }

			public string CommandLine(bool useMfpDtf)
			{
				return ConstructFileConvertCmdLine("faxes", "faxPage", new Hashtable { { "pdf", "PDF" } }, 1, useMfpDtf);
			}
		}

		/// <summary>
		/// Exposes the protected folder move, built with no device.
		/// </summary>
		private class Factory : IncomingFaxFactory
		{
			public Factory() : base(null) { }

			public string Move(FaxLogEntry entry)
			{
				return MoveDataToNewDirectory(entry);
			}
		}

		[Fact]
		public void WaitingFaxIsReceivedToThePC()
		{
			try
			{
				Assert.Null(Change(Settings(true, false)));
				// A Needed upload state tells the state device that a fax is waiting; the whole
				// upload is given up to forty seconds.
				_service.Edit("DevMgmt/FaxNotifications.xml", "<FaxUploadState>Idle<", "<FaxUploadState>Needed<");

				PopupNotification received = null;
				Assert.True(SpinWait.SpinUntil(() => (received = _service.OpenForm<PopupNotification>(p => p.Controls["_shortDescription"].Text == "Fax received")) != null, 40000));
				Assert.Contains("From: 5550100", received.Controls["_longDescription"].Text);
				_service.Ui(received.Close);

				FaxLogEntry entry = LogProcessor.GetFaxLogEntry("USB001", "3");
				string folder = entry.FileReference;
				// The pages land under received, then the sender number, then the fax time stamp,
				// and the raw pages are kept beside the PDF and TIFF.
				Assert.EndsWith(Path.Combine("received", "5550100", "1796907200") + Path.DirectorySeparatorChar, folder);
				Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(folder, "faxPage.pdf")));
				Assert.True(File.Exists(Path.Combine(folder, "faxPage.tif")));
				Assert.True(File.Exists(Path.Combine(folder, "faxPage2")));
				// The upload is confirmed with the job and the last page uploaded.
				Assert.Equal("FaxUploaded=H3&PageUploaded=2", File.ReadAllText(_service.DeviceFile("hp/device/set_config.html")));

				// a page that could not be retrieved is not confirmed, so the printer keeps it
				FaxDocument partial = new FaxDocument(new FaxJobIdentifier("H3", 3, 1, 3, true), _service.Device);
				partial.RetrieveFaxPagesFromDevice();
				Assert.Equal(2, partial.FaxPages.Count);
				Assert.NotNull(partial.LastError);
				Assert.Equal("FaxUploaded=H3&PageUploaded=2", File.ReadAllText(_service.DeviceFile("hp/device/set_config.html")));

				// the pages are said to be MFP-DTF only when they are
				Assert.Contains(" /MfpDtf 1", new Convertor().CommandLine(true));
				Assert.DoesNotContain("/MfpDtf", new Convertor().CommandLine(false));

				// a fax whose number cannot name a folder goes to OtherFaxes
				string root = Path.Combine(Path.GetTempPath(), "tbfx-received-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(Path.Combine(root, "4"));
				// A file already named after the number blocks a folder of that name, so the move
				// falls back to OtherFaxes and the time stamp.
				File.WriteAllText(Path.Combine(root, "5550104"), "");
				FaxLogEntry other = new FaxLogEntry("4", Path.Combine(root, "4") + Path.DirectorySeparatorChar, null, "FaxType_1", "1796907300", 1, "5550104", "OK", false, null, "0", null, null, "USB001");
				string moved = Path.Combine(root, "OtherFaxes", "1796907300") + Path.DirectorySeparatorChar;
				Assert.Equal(moved, new Factory().Move(other));
				Assert.True(Directory.Exists(moved));
			}
			finally
			{
				// Turns receiving off and sets the upload state back to Idle for the tests that
				// follow.
				Change(Settings(false, false));
				_service.Edit("DevMgmt/FaxNotifications.xml", "<FaxUploadState>Needed<", "<FaxUploadState>Idle<");
			}
		}
	}
}
