using System;
using System.Diagnostics;

using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.HPTools.ValdeLor;

namespace Com.HP.App.Alerts
{
	/// <summary>
	/// Hands tasks to the scan application.
	/// </summary>
	public class ScanToTools
	{
		/// <summary>
		/// Runs the scan application with a task's command line, and waits for it to finish.
		/// </summary>
		public void NotifyScanAppTask(ClientDevice device, string scanApp, string cmdLine)
		{
			DebugOutput.WriteLine("ScanToTools: {0}, {1} {2}", 3, device.PortName, scanApp, cmdLine);

			ProcessStartInfo start = new ProcessStartInfo(scanApp, cmdLine);
			start.UseShellExecute = false;
			using (Process task = Process.Start(start))
			{
				task.WaitForExit();
				if (task.ExitCode != 0)
				{
					DebugOutput.WriteLine("ScanToTools: {0}, {1} exited with {2}", DebugOutput.ErrorsOnly, device.PortName, scanApp, task.ExitCode);
				}
			}
		}
	}
}
