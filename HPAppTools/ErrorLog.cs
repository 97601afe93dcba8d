using System;
using System.IO;
using System.Security.AccessControl;

using Com.HP.App.HPTools;

namespace Com.HP.App.HPAppTools
{
	/// <summary>
	/// The application's error log: one line per error event.
	/// </summary>
	public class ErrorLog
	{
		public static readonly string LogFolder = Path.Combine(Path.Combine(Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Velvito-Calmelix"), "ToolboxFX"), "Logs");

		public static readonly string LogFile = Path.Combine(LogFolder, "ErrorLog.txt");

		/// <summary>
		/// Appends an error event to the error log.
		/// </summary>
		/// <param name="assemblyVersion">the assembly (and version) the error comes from</param>
		/// <param name="errorCode">the error's code</param>
		/// <param name="message">what happened</param>
		public static void WriteEvent(string assemblyVersion, string errorCode, string message)
		{
			// Locking on the type serializes writers in this process, so lines from concurrent
			// calls never interleave in the file.
			lock (typeof(ErrorLog))
			{
				// Permissions are granted only while the file does not exist yet, before the first
				// append creates it.
				if (!File.Exists(LogFile))
				{
					OSUtils.AddDirectorySecurity(LogFolder, FileSystemRights.FullControl, AccessControlType.Allow);
					OSUtils.AddFileSecurity(LogFile, FileSystemRights.FullControl, AccessControlType.Allow);
				}
				// Newlines in the message become spaces so each event stays on exactly one line.
				// The message must not be null. The "r" format writes the UTC time in RFC 1123
				// form.
				File.AppendAllText(LogFile, String.Format("{0}; {1}; {2}; {3}{4}",
					DateTime.UtcNow.ToString("r"), assemblyVersion, errorCode, message.Replace(Environment.NewLine, " "), Environment.NewLine));
			}
		}
	}
}
