/*
 * Writes debug messages straight to the console as an IDebug sink that DebugOutput can create by
 * type name. The title, display and clear calls do nothing here.
 */
using System;

namespace Com.HP.App.HPTools.ValdeLor
{	
	public class DebugStdOut : IDebug
	{
		#region Constructor

		public DebugStdOut()
		{
		}

		#endregion
		#region IDebug members

		public void WriteLine()
		{
			Console.WriteLine ();
		}
	
		public void WriteLine(string msg)
		{
			Console.WriteLine(msg);
		}
		public void Write(string msg)
		{
			Console.Write(msg);
		}

		/// <summary>
		/// msg follows String.Format rules, so its placeholders must match formatParams.
		/// </summary>
		public void WriteLine(string msg, params object[] formatParams)
		{
			Console.WriteLine(msg, formatParams);
		}

		public void Write(string msg, params object[] formatParams)
		{
			Console.Write(msg, formatParams);
		}

		public void SetTitle(string title)
		{
			//do nothing
		}

		public void ShowDisplay()
		{
			//do nothing
		}
	
		public void Clear()
		{
			//do nothing
		}

		#endregion
	}
}
