using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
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
		public readonly ServiceCommunicator Communicator;
		private readonly Process _service;
		private readonly BlockingCollection<string> _output = new BlockingCollection<string>();

		public PrinterServiceFixture()
		{
			// a failed connection cannot be retried in the same domain (its call-back URI stays registered)
			AppDomain probeDomain = AppDomain.CreateDomain("no-service", null, AppDomain.CurrentDomain.SetupInformation);
			ConnectsWithoutService = ((Probe)probeDomain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName)).Connects();
			AppDomain.Unload(probeDomain);

			Devices = Path.Combine(Path.GetTempPath(), "tbfx-devices-" + Guid.NewGuid().ToString("N"));
			Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices"), Devices);

			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterService.exe") + "\" \"" + Devices + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			_service = Process.Start(start);
			_service.OutputDataReceived += (s, e) => { if (e.Data != null) _output.Add(e.Data); };
			_service.BeginOutputReadLine();
			Expect("ready");

			Communicator = ServiceCommunicator.Instance();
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
			Assert.Equal("ok", Expect("ok", "error"));
		}

		private string Expect(params string[] answers)
		{
			string line;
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
		public bool Connects()
		{
			return ServiceCommunicator.Instance() != null;
		}
	}

	[CollectionDefinition("PrinterService")]
	public class PrinterServiceCollection : ICollectionFixture<PrinterServiceFixture>
	{
	}
}
