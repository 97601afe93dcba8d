/*
 * Fans debug messages out to IDebug sinks chosen by the settings in Preferences. Building an
 * instance reads DebugTypes, DebugClasses and DebugLevel, then creates one sink per class name by
 * reflection. The static Write, WriteLine and PrintStackTrace methods send a message to every sink
 * when its level is at or below the configured level. All state is static, so the latest
 * construction decides the sinks for the whole process.
 */
using System;

using Com.HP.App.HPTools;

namespace Com.HP.App.HPTools.ValdeLor
{
	public class DebugOutput
	{
		#region Public Level Constants

		public const int ErrorsOnly = 1;
		public const int Summary = 2;

		#endregion

		#region Private Static Fields

		private static IDebug[] _debugOutput;
		private static int _debugLevel;
		private static string[] _debugTypes;
		private static string[] _debugClasses;

		private static bool _debugOff;

		#endregion

		#region Constructor

		/// <summary>
		/// Any failure while reading settings or creating sinks, such as a class name Type.GetType
		/// cannot resolve, turns all output off instead of throwing.
		/// </summary>
		public DebugOutput(string title)
		{
			try
			{
				//grab the preferences
				if (!RetrievePreferences())
				{
					InstantiateModules(title);
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("DebugOutput class could not be created; turning debug off: " + e.Message);
				_debugOff = true;
			}
		}
		#endregion
		#region Private members

		/// <summary>
		/// Returns true when output is off. A first debug type of exactly "OFF" disables output
		/// whatever follows it.
		/// </summary>
		private bool RetrievePreferences()
		{
			_debugOff = false;
			_debugTypes = (string[])Preferences.GetValue("DebugTypes");

			//we should have at least one value
			if (!_debugTypes[0].Equals("OFF"))
			{
				_debugClasses = (string[])Preferences.GetValue("DebugClasses");
                _debugLevel = (int)Preferences.GetValue("DebugLevel");				
			}
			else
			{
				_debugOff = true;
			}

			return _debugOff;
		}

		/// <summary>
		/// Each name must resolve through Type.GetType to a type implementing IDebug. Every sink is
		/// titled and shown as soon as it is created.
		/// </summary>
		private void InstantiateModules(string title)
		{
			_debugOutput = new IDebug[_debugClasses.Length];

			for (int i = 0; i < _debugClasses.Length; i++)
			{
				//it'll be one of the classed set up by the user and given by the manifest
				Type newType = Type.GetType (_debugClasses[i]);
				_debugOutput [i] = (IDebug)Activator.CreateInstance(newType);
				_debugOutput [i].SetTitle (title);
				_debugOutput [i].ShowDisplay ();
			}
		}

		#endregion
		#region Public members

		public static void WriteLine(int level)
		{
			// Level filter: with DebugLevel 1, ErrorsOnly (1) messages are written and Summary (2)
			// messages are dropped.
			if (!_debugOff && ((level <= _debugLevel)))
			{
				for (int i = 0; i < _debugOutput.Length; i++)
				{
					_debugOutput[i].WriteLine ();
				}
			}
		}

		public static void WriteLine(string msg, int level)
		{
			if (!_debugOff && ((level <= _debugLevel)))
			{
				for (int i = 0; i < _debugOutput.Length; i++)
				{
					_debugOutput[i].WriteLine (msg);
				}
			}
		}

		public static void WriteLine(string msg, int level, params object[] formatParams)
		{
			if (!_debugOff && ((level <= _debugLevel)))
			{
				for (int i = 0; i < _debugOutput.Length; i++)
				{
					_debugOutput[i].WriteLine (msg, formatParams);
				}
			}
		}

		public static void Write(string msg, int level)
		{
			if (!_debugOff && ((level <= _debugLevel)))
			{
				for (int i = 0; i < _debugOutput.Length; i++)
				{
					_debugOutput[i].Write (msg);
				}
			}
		}

		public static void Write(string msg, int level, params object[] formatParams)
		{
			if (!_debugOff && ((level <= _debugLevel)))
			{
				for (int i = 0; i < _debugOutput.Length; i++)
				{
					_debugOutput[i].Write (msg, formatParams);
				}
			}
		}

		public static void PrintStackTrace(Exception e, int level)
		{
			if (!_debugOff && ((level <= _debugLevel)))
			{
                for (int i = 0; i < _debugOutput.Length; i++)
				{
					_debugOutput[i].WriteLine (e.StackTrace);
				}
			}
		}

		public static bool IsDebugEnabled()
		{
			return _debugOff ? false : true;
		}

		#endregion
	}
}
