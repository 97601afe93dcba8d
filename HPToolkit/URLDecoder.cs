using System;
using System.Text;
using Com.HP.App.HPTools.ValdeLor;

namespace Com.HP.App.HPToolkit
{
	/// <summary> URL Decoder.</summary>
	public class URLDecoder
	{
		/// <summary>
		/// URL Decoder constructor
		/// </summary>
		public URLDecoder()
		{
		}

		#region Public Methods

		/// <summary>
		/// Decodes a string that is encoded in application/x-www-form-urlencoded 
		/// (http://www.w3.org/TR/html40/interact/forms.html#h-17.13.4.1) format.
		/// </summary>
		/// <param name="s">The string to decode</param>
		/// <returns>Decoded string</returns>
		public static string Decode(string s)
		{
			return Decode(s, "UTF-8");
		}
		/// <summary>
		/// Decodes a string that is encoded in application/x-www-form-urlencoded 
		/// format.  The bytes are always decoded as UTF-8.
		/// </summary>
		/// <param name="s">The string to decode</param>
		/// <param name="encoding">The encoding scheme</param>
		/// <returns>Decoded string</returns>
		public static string Decode(string s, string encoding)
		{
			// remove common masking of hex characters 
			s = s.Replace('+', ' ');

			// '+' is turned into a space before any escape is decoded, so "%2B" still yields '+':
			// "a+b%2B" gives "a b+". A null s throws at that Replace.
			int i;
			int start = 0;
			byte[] dataBytes = null;
			int len = s.Length;
			StringBuilder sb = new StringBuilder(len);
			while ((i = s.IndexOf('%', start)) 	>= 0)
			{
				sb.Append(s.Substring(start, i - start));
				// Each pass collects a whole run of consecutive "%XX" escapes and decodes it at
				// once, so a multi-byte UTF-8 sequence comes out as one character: "%C3%A9" gives
				// "é".
				start = i;

				// parse the hex value
				// output a byte array
				string data;

				// the next 3 characters to decode into hex (the hex chars)
				for (; i + 2 < len && s[i] == '%'; i += 3);

				// Resize the byte array as nessisary
				if (dataBytes == null || dataBytes.Length < (i - start) / 3) 
				{
					// The buffer holds one byte per escape in the run and is only ever grown, then
					// reused.
					dataBytes = new byte[(i - start) / 3];
				}

				// start decoding at the beginning of the hex chars...
				int dataLength = 0;
				try
				{
					// A bad hex pair ends the run early; bytes decoded before it are kept and
					// start stays on the bad escape.
					for (; start < i; start += 3)
					{
						// Get the hex chars (two at a time, because we have 3 since
						// the string is encoded when it goes up)
						data = s.Substring(start + 1, 2);

						// Parse the hex chararacters into an integer, then put it
						// in the decoded value.
						dataBytes[dataLength] = (byte) Int32.Parse(data, System.Globalization.NumberStyles.HexNumber);

						dataLength ++;
					}
				}
				catch (Exception e)
				{
					Console.WriteLine("Bad hex: " + e.Message);
				}

				// Encoding.UTF8 replaces invalid byte sequences with U+FFFD.
				sb.Append(Encoding.UTF8.GetChars(dataBytes, 0, dataLength));

				// Writes the '%' of a bad or incomplete escape literally and resumes after it, so
				// "%zz" and a trailing "%4" pass through unchanged while later escapes still
				// decode.
				if (start < len && s[start] == '%') 
				{
					sb.Append('%');
					start++;
				}
			}
			if (start < s.Length) 
			{
				sb.Append(s.Substring(start));
			}
			return sb.ToString();
		}

		#endregion
	}

	/// <summary>
	/// ServiceCommunicationException class
	/// </summary>
	public class ServiceCommunicationException : Exception
	{
		/// <summary>
		/// Create an exception without a msg
		/// </summary>
		public ServiceCommunicationException() : base()
		{
		}

		/// <summary>
		/// Create an exception with a msg
		/// </summary>
		/// <param name="msg">exception message</param>
		public ServiceCommunicationException(string msg) : base(msg)
		{
			try
			{
				// Logging failures are ignored so building the exception never throws from
				// logging.
				DebugOutput.WriteLine(msg, DebugOutput.ErrorsOnly);
			}
			catch(Exception)
			{
				// do nothing, continue
			}
		}

		/// <summary>
		/// Create an exception with a format msg and objects to plug
		/// into the format statement.
		/// </summary>
		/// <param name="msg">message to print</param>
		/// <param name="formatParams">the variables to print</param>
		public ServiceCommunicationException(string msg, params object[] formatParams) : this(FormatString(msg, formatParams))
		{
			// construct the parameter passing constructor
		}

		/// <summary>
		/// Create an exception with a msg, and retain information about the exception "e"
		/// so the stack trace can be preserved.
		/// </summary>
		/// <param name="e">exception causing this exception</param>
		/// <param name="msg">message to print</param>
		public ServiceCommunicationException(Exception e, string msg) : base(msg, e)
		{
			try
			{
				// A null inner exception makes e.Message throw; the catch skips the log line and
				// the exception is still created.
				DebugOutput.WriteLine("{0}\nInner Exception: {1}", DebugOutput.ErrorsOnly, msg, e.Message);
			}
			catch(Exception)
			{
				// do nothing, continue
			}
		}

		/// <summary>
		/// Create an exception with a format msg and objects to plug
		/// into the format statement.  Retain information about the exception "e"
		/// so the stack trace can be preserved.  
		/// </summary>
		/// <param name="e">exception causing this exception</param>
		/// <param name="msg">message to print</param>
		/// <param name="formatParams">the variables to pass</param>
		public ServiceCommunicationException(Exception e, string msg, params object[] formatParams) : this(e, FormatString(msg, formatParams))
		{
			// call the FormatString method, then the constructor
		}

		/// <summary>
		/// Formats the string, if it fails (throws an exception) return
		/// the format string (the msg passed in)
		/// </summary>
		/// <param name="msg">the message to format</param>
		/// <param name="formatParams">objects to format</param>
		/// <returns>the formed msg</returns>
		private static string FormatString(string msg, params object[] formatParams)
		{
			try
			{
				// Bad format text or too few parameters, for example "Port {1}" with one
				// parameter, returns msg unformatted instead of throwing.
				return string.Format(msg, formatParams);
			}
			catch(Exception)
			{
				return msg;
			}
		}
	}
}
