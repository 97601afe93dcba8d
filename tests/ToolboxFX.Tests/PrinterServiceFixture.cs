using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Com.HP.App.HPTools;
using Com.HP.App.HPToolkit.HPDevice;
using HPServiceCommunicator;
using Xunit;

namespace ToolboxFX.Tests
{
	/// <summary>
	/// Starts the printer-service stand-in on a temporary copy of the sample devices folder, and
	/// connects the process's one ServiceCommunicator to it (after trying once with no service).
	/// </summary>
	public class PrinterServiceFixture : IDisposable
	{
		public readonly string Devices;
		public readonly bool ConnectsWithoutService;
		public readonly int ChannelsLeftWithoutService;
		/// <summary>
		/// ServiceCommunicator.Instance() is one per process, so every test uses this same object.
		/// </summary>
		public readonly ServiceCommunicator Communicator;
		private readonly Process _service;
		private readonly BlockingCollection<string> _output = new BlockingCollection<string>();
		/// <summary>Every line the stand-in printed.</summary>
		public readonly System.Collections.Generic.List<string> Log = new System.Collections.Generic.List<string>();

		public PrinterServiceFixture()
		{
			// service call-backs and device events queue on the thread pool while other pool threads wait on device calls
			ThreadPool.SetMinThreads(16, 16);

			// a failed connection cannot be retried in the same domain (its call-back URI stays registered)
			AppDomain probeDomain = AppDomain.CreateDomain("no-service", null, AppDomain.CurrentDomain.SetupInformation);
			// Probe is a MarshalByRefObject, so its calls run inside probeDomain. Whatever they
			// register goes away on Unload.
			Probe probe = Probe.In(probeDomain);
			ConnectsWithoutService = probe.Connects();
			ChannelsLeftWithoutService = probe.Channels();
			AppDomain.Unload(probeDomain);

			// the settings of earlier runs would change what the modules do
			if (Directory.Exists(Settings))
			{
				Directory.Delete(Settings, true);
			}

			Devices = Path.Combine(Path.GetTempPath(), "tbfx-devices-" + Guid.NewGuid().ToString("N"));
			Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices"), Devices);

			// Both paths are quoted in case they contain spaces. Standard input carries commands;
			// standard output carries answers.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterService.exe") + "\" \"" + Devices + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			_service = Process.Start(start);
			// This handler runs on another thread, so Log is locked.
			_service.OutputDataReceived += (s, e) => { if (e.Data != null) { _output.Add(e.Data); lock (Log) Log.Add(e.Data); } };
			_service.BeginOutputReadLine();
			// Connecting before "ready" would hit a service that isn't listening yet.
			Expect("ready");

			Communicator = ServiceCommunicator.Instance();
		}

		public static readonly string Settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Velvito-Calmelix", "ToolboxFX", "Settings");

		private Hashtable _modules;
		private Control _ui;

		/// <summary>
		/// The startup modules, started by the program's own start on a thread that then runs the
		/// WinForms message loop, as the program's main thread does (made on first use).
		/// </summary>
		public Hashtable Modules
		{
			get
			{
				// The lock makes concurrent first uses start a single loop.
				lock (this)
				{
					if (_modules == null)
					{
						ManualResetEvent ready = new ManualResetEvent(false);
						Thread loop = new Thread(delegate()
						{
							Hashtable modules = Com.HP.App.ToolboxFX.Program.StartModules(AppDomain.CurrentDomain.BaseDirectory);
							_ui = new Control();
							_ui.CreateControl();
							// Reading Handle creates the window on the loop thread, so Invoke from
							// other threads runs there.
							IntPtr handle = _ui.Handle;
							// Set before ready, so the waiting thread sees it after WaitOne.
							_modules = modules;
							ready.Set();
							Application.Run();
						});
						// A background thread does not keep the test process alive.
						loop.IsBackground = true;
						// Windows Forms dialogs need an STA thread.
						loop.SetApartmentState(ApartmentState.STA);
						loop.Start();
						ready.WaitOne();
					}
					return _modules;
				}
			}
		}

		/// <summary>Runs an action on the thread of the modules' message loop.</summary>
		public void Ui(MethodInvoker action)
		{
			Hashtable started = Modules; // the loop runs once the modules are made
			_ui.Invoke(action);
		}

		public EnumerateClientDeviceList Enumeration
		{
			get { return (EnumerateClientDeviceList)Modules["Enumeration"]; }
		}

		/// <summary>Adds a copy of the sample printer under another port, GUID and driver.</summary>
		public string AddPrinter(string port, string guidEnd, string driver, bool connected = true)
		{
			// A sibling of Devices named after the port. A folder already there is overwritten.
			string folder = Path.Combine(Devices, "..", Path.GetFileName(Devices) + "-" + port);
			Copy(Path.Combine(Devices, "FaxPrinter"), folder);
			// Each search string must appear literally in the sample printer.xml; otherwise the
			// sample value stays.
			File.WriteAllText(Path.Combine(folder, "printer.xml"), File.ReadAllText(Path.Combine(folder, "printer.xml"))
				.Replace("USB001", port).Replace("000000000001", guidEnd).Replace("IXVEVO LaserJet Fax 3050 PCL 6", driver)
				.Replace("<Connected>true</Connected>", "<Connected>" + (connected ? "true" : "false") + "</Connected>"));
			Command("add " + folder);
			return folder;
		}

		/// <summary>The sample printer, as the program's device list holds it.</summary>
		public ClientDevice Device
		{
			get { return Enumeration["USB001"]; }
		}

		/// <summary>A file of the sample printer in the stand-in's devices folder.</summary>
		public string DeviceFile(string path)
		{
			return Path.Combine(Devices, "FaxPrinter", path);
		}

		/// <summary>Changes a file of the sample printer, the way its firmware would.</summary>
		public void Edit(string path, string from, string to)
		{
			string file = DeviceFile(path);
			File.WriteAllText(file, File.ReadAllText(file).Replace(from, to));
		}

		/// <summary>The first open window of a type that passes a test, looked for on the message loop's thread.</summary>
		public T OpenForm<T>(Func<T, bool> test) where T : Form
		{
			T found = null;
			Ui(delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (found == null && form is T && test((T)form)) found = (T)form;
				}
			});
			return found;
		}

		/// <summary>
		/// Runs an action that shows an OOVMessageBox on this thread, answers the box once it is up,
		/// and returns its title and message.
		/// </summary>
		public static string AnsweringMessageBox(MethodInvoker action)
		{
			string shown = null;
			// This timer only ticks while this thread pumps messages, as a modal box does. If no
			// box appears, the result is null.
			System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
			answer.Interval = 200;
			answer.Tick += delegate
			{
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (form is Com.HP.App.HPAppTools.OOVMessageBox && form.Visible)
					{
						// Expects a control named _message. With several boxes up, the text of the
						// last one is kept.
						shown = form.Text + ": " + form.Controls.Find("_message", false)[0].Text;
						form.DialogResult = DialogResult.OK;
					}
				}
			};
			answer.Start();
			try
			{
				action();
			}
			finally
			{
				answer.Stop();
				answer.Dispose();
			}
			return shown;
		}

		public static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from))
			{
				File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
			}
			foreach (string dir in Directory.GetDirectories(from))
			{
				Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
			}
		}

		/// <summary>Types a command at the stand-in and waits for its answer.</summary>
		public void Command(string command)
		{
			_service.StandardInput.WriteLine(command);
			// An "error" answer fails the assertion and shows the line.
			Assert.Equal("ok", Expect("ok", "error"));
		}

		private string Expect(params string[] answers)
		{
			string line;
			// Lines matching no answer are dropped. The timeout applies only after 20 s with no
			// output at all.
			while (_output.TryTake(out line, 20000))
			{
				foreach (string answer in answers)
				{
					if (line.StartsWith(answer)) return line;
				}
			}
			throw new TimeoutException("the printer service did not answer " + answers[0]);
		}

		public void Dispose()
		{
			if (!_service.HasExited)
			{
				_service.Kill();
			}
		}
	}

	public class Probe : MarshalByRefObject
	{
		public static Probe In(AppDomain domain)
		{
			return (Probe)domain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName);
		}

		public bool Connects()
		{
			// Null when no service answers.
			return ServiceCommunicator.Instance() != null;
		}

		public int Channels()
		{
			return Array.FindAll(System.Runtime.Remoting.Channels.ChannelServices.RegisteredChannels, c => c is System.Runtime.Remoting.Channels.Ipc.IpcChannel).Length;
		}

		/// <summary>Disposes a connected communicator: its channel goes with it.</summary>
		public bool ReleasesOnDispose()
		{
			ServiceCommunicator.Instance().Dispose();
			return Channels() == 0;
		}
	}

	/// <summary>
	/// Ties the fixture to the name used in [Collection("PrinterService")].
	/// </summary>
	[CollectionDefinition("PrinterService")]
	public class PrinterServiceCollection : ICollectionFixture<PrinterServiceFixture>
	{
	}
}
