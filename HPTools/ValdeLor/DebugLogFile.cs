using System;
using System.IO;
using System.Text;
using System.Security.AccessControl;

namespace Com.HP.App.HPTools.ValdeLor
{
	/// <summary>
	/// Debug output that appends time-stamped text to appName + "DebugLog.txt" in the Logs folder,
	/// keeping one older file as the store.
	/// </summary>
	public class DebugLogFile : IDebug
	{
		#region Private Class Variables

		private string m_logFile = "LogFile.txt";
		private string m_logFileStore = "LogFileStore.txt";

		private enum WriteOptions
		{
			WriteLine1,
			WriteLine2,
			WriteLine3,
			Write1,
			Write2
		}

		#endregion
		#region Public Class Static Variables

		/// <summary>
		/// Size in bytes at which the log is moved to the store file. It is shared by all
		/// instances.
		/// </summary>
		protected internal static long m_maxSize = 1000000;

		#endregion

		#region Constructors and Finalizer

		public DebugLogFile ()
		{
			//Construct the Log file location using LocalMachine
			StringBuilder sb = new StringBuilder(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
			// Preferences must hold at least one element, or GetValue throws. Without AppName the
			// files are named DebugLog.txt and DebugLogStore.txt.
			string appName = (string)HPTools.Preferences.GetValue("AppName");
			if (appName == null) appName = String.Empty;

			sb.Append("\\MellaDor").Append("\\").Append(appName).Append("\\" ).Append("Logs");

			//Create Path for Log file if it does not exist			
			if ( !System.IO.Directory.Exists( sb.ToString() ) )
			{
				// Access is added only when this call creates the folder. An existing folder keeps
				// its rules.
				System.IO.Directory.CreateDirectory( sb.ToString() );

				//Give everyone read/write access to the log directory so that non-privileged users can log
				OSUtils.AddDirectorySecurity( sb.ToString(), FileSystemRights.FullControl, AccessControlType.Allow);
			}

			m_logFile = sb.ToString() + "\\" + appName + "DebugLog.txt";
			m_logFileStore = sb.ToString() + "\\" + appName + "DebugLogStore.txt";			

		} 
		#endregion
		#region IDebug methods

		public void WriteLine()
		{
			this.WriteData (WriteOptions.WriteLine1, null, null);
		}

		public void WriteLine(string msg)
		{
			this.WriteData (WriteOptions.WriteLine2, msg, null);
		}

		public void Write(string msg)
		{
			this.WriteData (WriteOptions.Write1, msg, null);
		}

		public void WriteLine(string msg, params object[] formatParams)
		{
			this.WriteData (WriteOptions.WriteLine3, msg, formatParams);
		}

		public void Write(string msg, params object[] formatParams)
		{
			this.WriteData (WriteOptions.Write2, msg, formatParams);
		}

		private void WriteData(WriteOptions type, string msg, params object[] formatParams)
		{
			// Locks on the type, so all instances writing the same file take turns within the
			// process.
			lock (typeof (DebugLogFile))
			{
				//give everyone read/write access to the log file
				if (!File.Exists (m_logFile))
				{
                    OSUtils.AddFileSecurity(m_logFile, FileSystemRights.FullControl, AccessControlType.Allow);
				}

				DateTime myDate = DateTime.Now;
				string oleDate = myDate.ToString ("r") + "; ";
				
				// Length is first read after the write, so it includes this entry.
				FileInfo fi = new FileInfo(m_logFile);

				StreamWriter outFile = null;
				try
				{
					outFile = File.AppendText (m_logFile);
				
					switch (type)
					{
						case WriteOptions.WriteLine1:

							//write the date + msg
							outFile.Write (oleDate);
							outFile.WriteLine ();
							break;

						case WriteOptions.WriteLine2:

							//write the date + msg
							outFile.Write (oleDate);
							outFile.WriteLine (msg);
							break;

						case WriteOptions.WriteLine3:

							//write the date + msg
							outFile.Write (oleDate);
							outFile.WriteLine (msg, formatParams);

							break;

						case WriteOptions.Write1:

							//write the msg
							outFile.Write (oleDate);
							outFile.Write (msg);
							break;

						case WriteOptions.Write2:

							//write the msg
							outFile.Write (oleDate);
							outFile.Write (msg, formatParams);
							break;
					}
					
					// Closed before the size check so the file can be moved.
					outFile.Close ();

					//max size.  If max size is exceeded, close the file and move it to the log file store 
					//An exception is thrown when the MoveTo function is called and the destination already exists.
					//In this instance, we're going to get rid of the existing file and move the new one there.
					if (fi.Length >= m_maxSize)
					{
						try
						{
							fi.MoveTo (m_logFileStore);

							//give everyone read/write access to the log file
							OSUtils.AddFileSecurity(m_logFileStore, FileSystemRights.FullControl , AccessControlType.Allow);
						}
						catch
						{
							// The store is deleted before the retry. A folder of that name goes
							// only if it is empty. If the retry fails too, the outer handler
							// catches it.
							if (File.Exists (m_logFileStore))
							{
								File.Delete(m_logFileStore);
							}
							else if (Directory.Exists (m_logFileStore))
							{
								Directory.Delete (m_logFileStore);
							}

							fi.MoveTo (m_logFileStore);

							//give everyone read/write access to the log file
							OSUtils.AddFileSecurity(m_logFileStore, FileSystemRights.FullControl , AccessControlType.Allow);
						}
					}
				}
				catch (Exception e)
				{
					// Logging failures never reach the caller; they are written to the console.
					Console.WriteLine ("Problem with log file: {0}", e.Message);
					
					if (outFile != null)
						outFile.Close();
					
				}
				finally
				{
					fi = null;
				}
			}
		}

		public void SetTitle(string title)
		{
			//do nothing
		}

		public void ShowDisplay()
		{
			//do nothing
		}

		/// <summary>
		/// File.Delete does nothing when the file does not exist.
		/// </summary>
		public void Clear()
		{
			// delete the log file
			File.Delete (m_logFile);
		}

		#endregion
	}
}
