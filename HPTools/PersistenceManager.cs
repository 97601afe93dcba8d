using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace Com.HP.App.HPTools
{
	/// <summary>
	/// Marks an object that is kept in the settings of a device.
	/// </summary>
	public interface IObjectPersistence
	{
	}

	/// <summary>
	/// Serializable so BinaryFormatter can write it into a device's settings table. SettingsBinder
	/// admits it because it implements IObjectPersistence.
	/// </summary>
	[Serializable]
	public class PersistedBoolean : IObjectPersistence
	{
		private bool _value;

		public PersistedBoolean(bool value)
		{
			_value = value;
		}

		public bool BooleanValue
		{
			get { return _value; }
		}
	}

	[Serializable]
	public class PersistedString : IObjectPersistence
	{
		private string _value;

		public PersistedString(string value)
		{
			_value = value;
		}

		public string StringValue
		{
			get { return _value; }
		}
	}

	/// <summary>
	/// Keeps settings per device and key across restarts: one file per device
	/// under the ToolboxFX settings folder.
	/// </summary>
	public class PersistenceManager
	{
		#region Public Static Methods

		/// <summary>
		/// Returns null when the device has no settings file or the key is absent.
		/// </summary>
		public static object GetObject(string devRef, string key)
		{
			// One lock for all devices, so within this process a read never overlaps a rewrite by
			// SetObject.
			lock (typeof(PersistenceManager))
			{
				return Load(devRef)[key];
			}
		}

		/// <summary>
		/// The whole table for the device is read, changed and written back under the lock, so
		/// concurrent setters do not lose each other's keys.
		/// </summary>
		public static void SetObject(string devRef, string key, object obj)
		{
			lock (typeof(PersistenceManager))
			{
				Hashtable settings = Load(devRef);
				settings[key] = obj;

				// FileMode.Create truncates any old file before the table is written.
				using (FileStream fs = new FileStream(SettingsFile(devRef), FileMode.Create, FileAccess.Write))
				{
					new BinaryFormatter().Serialize(fs, settings);
				}
			}
		}

		#endregion
		#region Private Static Methods

		private static Hashtable Load(string devRef)
		{
			string file = SettingsFile(devRef);
			if (!File.Exists(file))
			{
				return new Hashtable();
			}

			using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Binder = new SettingsBinder();
				return (Hashtable)formatter.Deserialize(fs);
			}
		}

		/// <summary>
		/// Replaces every character not allowed in a file name with '_'. For example, devRef
		/// "usb:1/2" gives "usb_1_2.settings". Two references that differ only in such characters
		/// share one file.
		/// </summary>
		private static string SettingsFile(string devRef)
		{
			StringBuilder dir = new StringBuilder(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
			dir.Append(Path.DirectorySeparatorChar).Append("Velvito-Calmelix").Append(Path.DirectorySeparatorChar)
				.Append("ToolboxFX").Append(Path.DirectorySeparatorChar).Append("Settings");
			Directory.CreateDirectory(dir.ToString());

			StringBuilder name = new StringBuilder(devRef);
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				name.Replace(c, '_');
			}
			// Also replaces backslash on platforms whose invalid set leaves it out.
			name.Replace('\\', '_');

			return Path.Combine(dir.ToString(), name.ToString() + ".settings");
		}

		#endregion

		/// <summary>
		/// Lets a settings file make only settings objects (IObjectPersistence) and the tables and versions
		/// that hold them: the settings folder is shared by every user of the machine.
		/// </summary>
		private class SettingsBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName);
				// A null type means the name did not resolve, and it is rejected like any other
				// type outside the list.
				if (type == null || !(typeof(IObjectPersistence).IsAssignableFrom(type) || type == typeof(Hashtable) || type == typeof(Version)))
				{
					throw new SerializationException("A settings file may not hold " + typeName);
				}
				return type;
			}
		}
	}
}
