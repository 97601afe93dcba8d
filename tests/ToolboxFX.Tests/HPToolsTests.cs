/*
 * Checks debug output, persisted settings and OS helpers. Each test points Preferences at a
 * temporary root whose manifest is the program's own, with the Debug sinks and the level replaced.
 * Dispose reloads the program's own root after each test. Parallel runs are turned off for the
 * assembly, because Preferences, Console.Out and the debug log file are shared by every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Windows.Forms;
using Com.HP.App.HPTools;
using Com.HP.App.HPTools.ValdeLor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ToolboxFX.Tests
{
	public class HPToolsTests : IDisposable
	{
		public void Dispose()
		{
			// the other tests read the program's own root folder
			new Preferences(AppDomain.CurrentDomain.BaseDirectory);
		}

		/// <summary>
		/// Replace makes no change if the manifest text differs, and the defaults then stay. For
		/// example, Root("OFF") writes &lt;Debug&gt;OFF&lt;/Debug&gt; with DebugLevel 2.
		/// </summary>
		static string Root(string debug)
		{
			string root = Path.Combine(Path.GetTempPath(), "tbfx-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "defaults"));
			string manifest = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "defaults", "manifest.xml"))
				.Replace("<Debug>DebugStdOut,DebugLogFile</Debug>", "<Debug>" + debug + "</Debug>")
				.Replace("<DebugLevel>3</DebugLevel>", "<DebugLevel>2</DebugLevel>");
			File.WriteAllText(Path.Combine(root, "defaults", "manifest.xml"), manifest);
			return root;
		}

		[Fact]
		public void DebugOutputWritesToEverySinkAtOrUnderItsLevel()
		{
			string logDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MellaDor", "ToolboxFX", "Logs");
			string log = Path.Combine(logDir, "ToolboxFXDebugLog.txt"), store = Path.Combine(logDir, "ToolboxFXDebugLogStore.txt");
			// Both files are deleted first, so the checks below see only this test's writes.
			File.Delete(log);
			File.Delete(store);
			TextWriter console = Console.Out;
			StringWriter stdout = new StringWriter();
			Console.SetOut(stdout);
			try
			{
				new Preferences(Root("DebugStdOut,DebugLogFile,DebugWin"));
				// At manifest level 2, the Summary level is expected to pass, while level 3 is
				// above it and is dropped by every sink.
				DebugOutput.WriteLine("shown {0}", DebugOutput.Summary, "line");
				DebugOutput.WriteLine("hidden", 3);
			}
			finally
			{
				Console.SetOut(console);
			}

			Assert.Contains("shown line", stdout.ToString());
			Assert.DoesNotContain("hidden", stdout.ToString());
			Assert.Contains("shown line", File.ReadAllText(log));
			Assert.DoesNotContain("hidden", File.ReadAllText(log));

			// The DebugWin sink opens its own form; the last one opened belongs to this test.
			DebugWin win = Application.OpenForms.OfType<DebugWin>().Last();
			RichTextBox text = win.Controls.Find("_debugEditControl", true).OfType<RichTextBox>().Single();
			Assert.Contains("shown line", text.Text);

			// Save asks for a file and writes the lines to it
			string saved = Path.Combine(Path.GetTempPath(), "tbfx-" + Guid.NewGuid().ToString("N") + ".rtf");
			// The Save handler blocks in a modal dialog. This form timer ticks during that
			// dialog's loop, fills the unnamed plain combo box with the path and clicks Save,
			// stopping itself once it finds the dialog.
			Timer answer = new Timer();
			answer.Interval = 300;
			answer.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Save As").ToArray())
				{
					answer.Stop();
					Controls<ComboBox>(dialog).First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = saved;
					Controls<Button>(dialog).First(b => b.Text == "Save").PerformClick();
				}
			};
			answer.Start();
			typeof(DebugWin).GetMethod("_saveButton_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(win, new object[] { null, null });
			Assert.Contains("shown line", File.ReadAllText(saved));

			win.Clear();
			Assert.Equal("", text.Text);
			win.Close();

			// the log file rolls over into the store file at its maximum size
			Console.SetOut(TextWriter.Null);
			try
			{
				string line = new string('x', 10000);
				// 101 lines of 10,000 characters come to 1,010,000, just past a million, and the
				// loop stops as soon as the store file appears.
				for (int i = 0; i < 101 && !File.Exists(store); i++)
				{
					DebugOutput.WriteLine(line, DebugOutput.ErrorsOnly);
				}
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.True(File.Exists(store));
			Assert.True(new FileInfo(store).Length >= 1000000);
		}

		/// <summary>
		/// Yields every matching control, depth first, and each parent comes before its own
		/// children.
		/// </summary>
		static System.Collections.Generic.IEnumerable<T> Controls<T>(Control parent) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				if (child is T) yield return (T)child;
				foreach (T grandChild in Controls<T>(child)) yield return grandChild;
			}
		}

		[Fact]
		public void DebugOffWritesNothing()
		{
			TextWriter console = Console.Out;
			StringWriter stdout = new StringWriter();
			Console.SetOut(stdout);
			try
			{
				new Preferences(Root("OFF"));
				DebugOutput.WriteLine("silent", DebugOutput.ErrorsOnly);

				// debug settings given to Preferences stand over the manifest's
				new Preferences(Root("DebugStdOut"), new[] { "OFF" }, new string[0]);
				DebugOutput.WriteLine("silent too", DebugOutput.ErrorsOnly);
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.False(DebugOutput.IsDebugEnabled());
			Assert.Equal("", stdout.ToString());
		}

		[Fact]
		public void PersistedSettingsAreReadBackAndUnknownKeysAreNull()
		{
			string dev = "port-" + Guid.NewGuid().ToString("N");
			// Values are stored per device key and name, so the same name under another key reads
			// back as null.
			PersistenceManager.SetObject(dev, "flag", new PersistedBoolean(true));
			PersistenceManager.SetObject(dev, "name", new PersistedString("server"));

			Assert.True(((PersistedBoolean)PersistenceManager.GetObject(dev, "flag")).BooleanValue);
			Assert.Equal("server", ((PersistedString)PersistenceManager.GetObject(dev, "name")).StringValue);
			Assert.Null(PersistenceManager.GetObject(dev, "unknown"));
			Assert.Null(PersistenceManager.GetObject("other-" + dev, "flag"));

			// the shared settings file makes no object other than settings
			PersistenceManager.SetObject(dev, "builder", new System.Text.StringBuilder("x"));
			Assert.Throws<System.Runtime.Serialization.SerializationException>(() => PersistenceManager.GetObject(dev, "flag"));
		}

		[Fact]
		public void OSUtilsCreatesMissingFilesAndAnswersThroughKernel32()
		{
			string dir = Path.Combine(Path.GetTempPath(), "tbfx-" + Guid.NewGuid().ToString("N"));
			// Neither the folder nor the files exist beforehand, so these calls are expected to
			// create them.
			OSUtils.AddDirectorySecurity(dir, FileSystemRights.FullControl, AccessControlType.Allow);
			OSUtils.AddFileSecurity(Path.Combine(dir, "a.txt"), FileSystemRights.FullControl, AccessControlType.Allow);
			OSUtils.AddFileSecurity(Path.Combine(dir, "b.txt"), "Everyone", FileSystemRights.Read, AccessControlType.Allow);

			Assert.True(File.Exists(Path.Combine(dir, "a.txt")));
			Assert.True(File.Exists(Path.Combine(dir, "b.txt")));
			// The process is 64-bit exactly when a pointer is 8 bytes.
			Assert.Equal(IntPtr.Size == 8, OSUtils.IsCurrentProcessx64);
		}
	}
}
