using System;
using System.Collections;

using Com.HP.App.HPTools;
using Com.HP.App.HPToolkit.HPDevice;

namespace Com.HP.App.Alerts
{
	/// <summary>
	/// The alerts startup module: keeps the state manager of the enumerated devices.
	/// </summary>
	public class InitAlerts : IStartupModule
	{
		private StateManager _masterManager;
		private bool _moduleDisposed;

		public void InitializeModule(Hashtable modules)
		{
			_masterManager = new StateManager((EnumerateClientDeviceList)modules["Enumeration"]);
		}

		public StateManager GetMasterManager
		{
			get { return _masterManager; }
		}

		public void ShutDown()
		{
			_masterManager.ShutDown();
			_moduleDisposed = true;
		}

		public bool ModuleDisposed
		{
			get { return _moduleDisposed; }
		}
	}
}
