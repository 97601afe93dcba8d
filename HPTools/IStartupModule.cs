using System;
using System.Collections;

namespace Com.HP.App.HPTools
{
	/// <summary>
	/// A module that the program creates at start up, initializes with the table
	/// of all modules and shuts down on exit.
	/// </summary>
	public interface IStartupModule
	{
		/// <summary>
		/// Receives the table of every module, so a module can find the others.
		/// </summary>
		void InitializeModule(Hashtable modules);
		void ShutDown();
		bool ModuleDisposed { get; }
	}
}
