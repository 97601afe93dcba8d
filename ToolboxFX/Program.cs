using System;
using System.Collections;
using System.Windows.Forms;

using Com.HP.App.Alerts;
using Com.HP.App.HPFaxUtilities;
using Com.HP.App.HPTools;
using Com.HP.App.HPToolkit.HPDevice;

namespace Com.HP.App.ToolboxFX
{
	/// <summary>
	/// The start of ToolboxFX: its preferences, its startup modules, and the message loop.
	/// </summary>
	public class Program
	{
		/// <summary>
		/// The startup modules, in the order they are initialized.
		/// </summary>
		public static readonly string[] ModuleNames = { "Enumeration", "Alerts", "FaxLogProcessor", "FaxReceiveSettingsModule" };

		/// <summary>
		/// Loads the preferences of the program's root folder, then creates and initializes the startup
		/// modules on this thread, which runs the message loop.
		/// </summary>
		public static Hashtable StartModules(string root)
		{
			Environment.CurrentDirectory = root;
			new Preferences(root);

			Hashtable modules = new Hashtable();
			modules["Enumeration"] = new EnumerateClientDeviceList();
			modules["Alerts"] = new InitAlerts();
			modules["FaxLogProcessor"] = new FaxLogProcessor();
			modules["FaxReceiveSettingsModule"] = new FaxReceiveSettingsModule();
			foreach (string name in ModuleNames)
			{
				((IStartupModule)modules[name]).InitializeModule(modules);
			}
			return modules;
		}

		[STAThread]
		public static void Main()
		{
			Hashtable modules = StartModules(AppDomain.CurrentDomain.BaseDirectory);
			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
			{
				e.Cancel = true;
				Application.Exit();
			};

			Application.Run();

			foreach (string name in ModuleNames)
			{
				((IStartupModule)modules[name]).ShutDown();
			}
		}
	}
}
