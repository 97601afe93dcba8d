using System;
using System.Runtime.InteropServices;
using System.IO;
using Com.HP.App.HPTools;

namespace Com.HP.App.HPToolkit
{
	/// <summary>
	/// Sends raw data to printers through the Windows print spooler.
	/// </summary>
	public class RawPrinterHelper
	{
		// Structure and API declarions:
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
			public class DOCINFOA
		{
			/// <summary>
			/// The strings are marshalled as ANSI pointers to match the OpenPrinterA and
			/// StartDocPrinterA entry points; the field order is the DOC_INFO_1 layout and must not
			/// change.
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]public string pDocName;
			/// <summary>
			/// Left null by SendBytesToPrinter, so the job goes to the printer's port rather than
			/// to a file.
			/// </summary>
			[MarshalAs(UnmanagedType.LPStr)]public string pOutputFile;
			[MarshalAs(UnmanagedType.LPStr)]public string pDataType;
		}

		#region Exported Function Declarations

		/// <summary>
		/// Open the printer by sending in the printer's string name (passed in from the pInvoke method)
		/// , get back a printer handle.
		/// </summary>
		/// <param name="szPrinter">name of the printer</param>
		/// <param name="hPrinter">the returned printer handle</param>
		/// <param name="pd">printer defaults</param>
		/// <returns>true (successful) or false (unsuccessful)</returns>
		[DllImport("winspool.Drv", EntryPoint="OpenPrinterA",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)]string szPrinter, out IntPtr hPrinter, IntPtr pd);

		/// <summary>
		/// Closes the printer handle.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="ClosePrinter",SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool ClosePrinter(IntPtr hPrinter);

		/// <summary>
		/// Starts a print job document.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="StartDocPrinterA",SetLastError=true,CharSet=CharSet.Ansi,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

		/// <summary>
		/// Ends a print job document.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="EndDocPrinter",SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool EndDocPrinter(IntPtr hPrinter);

		/// <summary>
		/// Starts a page in the print job.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="StartPagePrinter",SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool StartPagePrinter(IntPtr hPrinter);

		/// <summary>
		/// Ends a page in the print job.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="EndPagePrinter",SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool EndPagePrinter(IntPtr hPrinter);

		/// <summary>
		/// Writes a block of data to the printer.
		/// </summary>
		[DllImport("winspool.Drv", EntryPoint="WritePrinter",SetLastError=true,ExactSpelling=true,CallingConvention=CallingConvention.StdCall)]
		public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

		#endregion

		/// <summary>
		/// Sends a block of data to a printer.  This method takes in the
		/// printer name, the unmanaged data, and the number of bytes you want to send.
		/// </summary>
		/// <param name="szPrinterName">The Name of the Printer that you would like
		/// to send this information to, including whitespace.</param>
		/// <param name="pBytes">The unmanaged block of data in memory to print</param>
		/// <param name="dwCount">The number of bytes to print</param>
		/// <returns>true on success, false on failure</returns>
		public static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
		{
			Int32	written = 0;
			IntPtr hPrinter = new IntPtr(0);
			DOCINFOA di = new DOCINFOA();
			bool success = false;

			di.pDocName = "My C#.NET RAW Document";
			// "RAW" makes the spooler pass the bytes to the printer unchanged, without driver
			// rendering, so printer commands such as PJL reach the device as written.
			di.pDataType = "RAW";

			// Normalize applies Unicode form C before the name is converted to ANSI. A null name
			// throws here, before anything is opened.
			if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
			{
				// Level 1 tells the spooler that di has the DOC_INFO_1 layout declared above.
				if (StartDocPrinter(hPrinter, 1, di))
				{
					if (StartPagePrinter(hPrinter))
					{
						// Only WritePrinter's result decides the return value; the written count
						// is not compared with dwCount.
						success = WritePrinter(hPrinter, pBytes, dwCount, out written);
						// Each End or Close call runs only when its matching Start or Open
						// succeeded, in reverse order: page, then document, then printer. Keep
						// this nesting when adding steps.
						EndPagePrinter(hPrinter);
					}
					EndDocPrinter(hPrinter);
				}
				ClosePrinter(hPrinter);
			}

			if (success == false)
			{
				// only check this if we failed
				Int32 dwError = Marshal.GetLastWin32Error();
			}
			return success;
		}

		/// <summary>
		/// Sends the given file to the given printer, including the byte (FF) after the header.
		/// This is used for PJL commands at this time.  The FF is left at the end of the header
		/// so LaserJet printers properly acknowledge the receipt of the PJL header.
		/// 
		/// This method makes a temporary copy of the file to send to the printer if the temporary file doesn't already
		/// exist.  The temporary file will be stored in the common application data directory.
		/// </summary>
		/// <param name="szPrinterName">string name of the printer</param>
		/// <param name="szFileName">file on the file system to send w/paths</param>
		/// <returns>true for success, false for failure.</returns>
		public static bool SendFileToPrinter(string szPrinterName, string szFileName)
		{
			// Open the file.
			bool success = false;
			try
			{
				// copy the file to a temp directory.
				string fileName = szFileName.Substring(szFileName.LastIndexOf("\\") + 1);
				// The trailing backslash lets the file name be appended by plain concatenation
				// below.
				string tempFolderName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Hewlett-Calmelix\ToolboxFX\";

				// create the directory
				if (!Directory.Exists(tempFolderName))
				{
					Directory.CreateDirectory(tempFolderName);
				}
				
				// An existing copy with the same file name is sent as it is; the source is not
				// copied again.
				if (!File.Exists(tempFolderName + fileName))
				{
					File.Copy(szFileName, tempFolderName + fileName, true);
					// The access rule is added only when the copy is created here.
					OSUtils.AddFileSecurity(tempFolderName + fileName, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
				}

				// The copy in the shared folder is read, never szFileName itself.
				using (FileStream fs = new FileStream(tempFolderName + fileName, FileMode.Open, FileAccess.Read))
				{
					using(BinaryReader br = new BinaryReader(fs))
					{
						byte [] databuf = new byte[fs.Length];
						// Create a byte array of file stream length
						IntPtr pDataTobePrinted		= new IntPtr(0);

						// A file longer than 2,147,483,647 bytes makes Convert.ToInt32 throw; the
						// catch below turns that into a false return.
						int datalen = Convert.ToInt32(fs.Length);;
						//Convert the number of bytes from stream into an int.

						databuf = br.ReadBytes(datalen);
						// Read block of bytes from stream into the byte array

						pDataTobePrinted = Marshal.AllocCoTaskMem(datalen);
						// Allocate the number of bytes necessary for the unmanaged memory block.

						Marshal.Copy(databuf, 0, pDataTobePrinted, datalen);

						success = SendBytesToPrinter(szPrinterName, pDataTobePrinted, datalen);
						// Send the entire block of bytes to the printer.

						Marshal.FreeCoTaskMem(pDataTobePrinted);
						// Free the allocated unmanaged memory block.
					}
				}
			}
			catch(Exception e)
			{
				// Any failure, such as a missing source file or a folder access error, is only
				// written to the console and reported as false.
				Console.WriteLine("RawPrinterHelper.SendFileToPrinter() exception: {0}", e.Message);
			}
			return success;
		}

		/// <summary>
		/// This method will send a string directly to the printer, using the marshalled type
		/// ANSI.
		/// </summary>
		/// <param name="szPrinterName">Name of the printer to send to</param>
		/// <param name="szString">the string to print</param>
		/// <returns>always true</returns>
		public static bool SendStringToPrinter(string szPrinterName, string szString)
		{
			IntPtr pBytes;
			// On the .NET Framework, Encoding.Default and StringToCoTaskMemAnsi both use the
			// system ANSI code page, so dwCount matches the converted bytes and leaves out the
			// terminating null that StringToCoTaskMemAnsi appends.
			int dwCount = System.Text.Encoding.Default.GetByteCount(szString);
			pBytes = Marshal.StringToCoTaskMemAnsi(szString);
			SendBytesToPrinter(szPrinterName, pBytes, dwCount);
			Marshal.FreeCoTaskMem(pBytes);
			// The send result is discarded, so this return value does not show whether the printer
			// received the data.
			return true;
		}
	}
}
