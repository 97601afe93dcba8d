/*
 * Grants file system access rights on files and directories, and detects whether a process runs as
 * 64-bit. Each Add*Security method creates its target if missing, reads the current access control
 * list, adds one allow or deny rule and writes the list back. Failures are printed to the console,
 * not thrown. Two overloads take an account name; the other two always name the Everyone group
 * through the world SID. The 64-bit check binds IsWow64Process from kernel32 at run time, and
 * IsCurrentProcessx64 caches its answer in static fields after the first read.
 */
using System;
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Com.HP.App.HPTools
{
	public class OSUtils
	{
		/// <summary>
		/// Bound through GetProcAddress rather than DllImport, so Isx64Process can test for the
		/// export first: when it is absent the delegate stays null and the method returns false.
		/// </summary>
		private delegate bool IsWow64ProcessHandler(IntPtr processHandle, out bool is64Process);

		/// <summary>
		/// Query right requested from OpenProcess; it gives IsWow64Process the handle it needs.
		/// </summary>
		private const int PROCESS_QUERY_INFORMATION = 0x0400;
		/// <summary>
		/// Kept across calls: it is set whenever the export is found, and the last value is reused
		/// if a later lookup returns zero.
		/// </summary>
		private static IsWow64ProcessHandler _isWow64Process;
		private static bool _processArchitectureDiscovered;
		private static bool _is64BitProcess;

		/// <summary>
		/// ctor
		/// </summary>
		public OSUtils()
		{

		}

		#region P/Invoke definitions

		[DllImport("kernel32.dll")]
		static extern IntPtr OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);

		[DllImport("kernel32.dll")]
		static extern IntPtr GetModuleHandle(string lpModuleName);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
		static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

		[DllImport("kernel32.dll", SetLastError=true)]
		static extern bool CloseHandle(IntPtr hObject);

		#endregion

		#region Public Static Helper Methods

		/// <summary>
		/// GetAccessControl needs an existing path, so a missing file is first created empty.
		/// </summary>
		public static void AddFileSecurity(string fileName, string account, 
			FileSystemRights rights, AccessControlType controlType)
		{
			try
			{
				if (!File.Exists (fileName))
				{
					// The using block closes the handle File.Create returns right away, so it does
					// not stay open while the ACL is read and written.
					using (File.Create (fileName))
					{
					}
				}

				// Get a FileSecurity object that represents the current security settings.
				FileSecurity fSecurity = File.GetAccessControl (fileName);
					
				// Add the FileSystemAccessRule to the security settings.
				FileSystemAccessRule fsar = new FileSystemAccessRule (account, rights, controlType);
				// The rule exists only in memory until SetAccessControl writes the modified list
				// back to the file.
				fSecurity.AddAccessRule (fsar);

				// Set the new access settings.
				File.SetAccessControl (fileName, fSecurity);
			}
			catch(Exception ex)
			{
				// Any failure, such as an account name that cannot be resolved or no right to
				// change the ACL, ends here, and the caller gets no sign that the rule was not
				// applied.
				Console.WriteLine("OSUtils.AddFileSecurity exception: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Directory.CreateDirectory also creates any missing parent directories, so a nested log
		/// path can be secured in one call.
		/// </summary>
		public static void AddDirectorySecurity(string dirName, string account, 
			FileSystemRights rights, AccessControlType controlType)
		{
			try
			{
				if (!Directory.Exists (dirName))
				{
					Directory.CreateDirectory (dirName);
				}

				// Get a DirectorySecurity object that represents the current security settings.
				DirectorySecurity dSecurity = Directory.GetAccessControl (dirName);
					
				// Add the FileSystemAccessRule to the security settings.
				FileSystemAccessRule dsar = new FileSystemAccessRule (account, rights, controlType);
				dSecurity.AddAccessRule (dsar);

				// Set the new access settings.
				Directory.SetAccessControl (dirName, dSecurity);
			}
			catch(Exception ex)
			{
				Console.WriteLine("OSUtils.AddDirectorySecurity exception: {0}", ex.Message);
			}
		}
		/// <summary>
		/// Same steps as the account overload, but the rule always targets the Everyone group by
		/// its well-known SID, so no account name has to be resolved.
		/// </summary>
		public static void AddFileSecurity(string fileName, 
			FileSystemRights rights, AccessControlType controlType)
		{
			try
			{
				if (!File.Exists (fileName))
				{
					using (File.Create (fileName))
					{
					}
				}

				// Get a FileSecurity object that represents the current security settings.
				FileSecurity fSecurity = File.GetAccessControl (fileName);
					
				// Add the FileSystemAccessRule to the security settings.
				SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
				FileSystemAccessRule fsar = new FileSystemAccessRule (sid, rights, controlType);
				fSecurity.AddAccessRule (fsar);

				// Set the new access settings.
				File.SetAccessControl (fileName, fSecurity);
			}
			catch(Exception ex)
			{
				Console.WriteLine("OSUtils.AddFileSecurity exception: {0}", ex.Message);
			}
		}

		public static void AddDirectorySecurity(string dirName, 
			FileSystemRights rights, AccessControlType controlType)
		{
			try
			{
				if (!Directory.Exists (dirName))
				{
					Directory.CreateDirectory (dirName);
				}

				// Get a DirectorySecurity object that represents the current security settings.
				DirectorySecurity dSecurity = Directory.GetAccessControl (dirName);
					
				// Add the FileSystemAccessRule to the security settings.
				SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

				FileSystemAccessRule dsar = new FileSystemAccessRule (sid, rights, controlType);
				dSecurity.AddAccessRule (dsar);

				// Set the new access settings.
				Directory.SetAccessControl (dirName, dSecurity);
			}
			catch(Exception ex)
			{
				Console.WriteLine("OSUtils.AddDirectorySecurity exception: {0}", ex.Message);
			}
		}

		#endregion
		#region Public Static Properties
			
		/// <summary>
		/// Computed on the first read from the current process id and cached. Later reads return
		/// the stored answer without another native call.
		/// </summary>
		public static bool IsCurrentProcessx64
		{
			get
			{
				if(!_processArchitectureDiscovered)
				{
					_is64BitProcess = Isx64Process(new IntPtr(Process.GetCurrentProcess().Id));
					_processArchitectureDiscovered = true;
				}

				return _is64BitProcess;
			}
		}

		#endregion
		/// <summary>
		/// The argument carries a process id. It is converted to int and opened with OpenProcess to
		/// obtain a handle. The method returns false when the export is missing or the call fails.
		/// </summary>
		public static bool Isx64Process(IntPtr processId)
		{
			IntPtr moduleHandle = GetModuleHandle("kernel32");
			IntPtr isWow64Handle = GetProcAddress(moduleHandle, "IsWow64Process");

			if(isWow64Handle != IntPtr.Zero)
			{
				_isWow64Process = (IsWow64ProcessHandler)Marshal.GetDelegateForFunctionPointer(isWow64Handle, typeof(IsWow64ProcessHandler));
			}
	
			if (_isWow64Process != null)
			{
				bool wowProcess;
				int processHandle = processId.ToInt32();
				IntPtr processId_ = OpenProcess(PROCESS_QUERY_INFORMATION, false, processHandle);
				
				try
				{
					// A 32-bit process on 64-bit Windows reports wowProcess true and gives false.
					// On 32-bit Windows wowProcess is false, but the OS check gives false. Only a
					// 64-bit process on a 64-bit OS gives true.
					if (_isWow64Process(processId_, out wowProcess))
					{
						// a process outside WOW64 is 64-bit only on a 64-bit system
						return !wowProcess && Environment.Is64BitOperatingSystem;
					}
					else
					{
						// The error code is printed and control falls through to return false.
						int error = Marshal.GetLastWin32Error();
						Console.WriteLine("LastError:" + error);
					}
				}
				finally
				{
					// Runs after the early return too, so the handle from OpenProcess is released
					// on every path.
					CloseHandle(processId_);
				}
			}

			return false;
		}
	}
}
