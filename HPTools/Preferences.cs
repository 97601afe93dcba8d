/*
 * Loads application settings into one process-wide Hashtable and starts debug output from them.
 * Construction records the root, defaults and products directories, deserializes
 * defaults\manifest.xml into a Manifest, copies each typed value into the table, derives the debug
 * types, level and class names, then creates a DebugOutput that reads those keys back. _prefs and
 * _manifest are static, so all instances share them, and a later construction overwrites earlier
 * values key by key.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;
using System.Text;

using Com.HP.App.HPTools.ValdeLor;

namespace Com.HP.App.HPTools
{
	public class Preferences
	{
		//these accessors will be used throughout the world
		//to get the preferences
		//they return objects to be cast by the caller
		
		protected static Hashtable _prefs;
		protected Type _dynXmlType;
		protected static Manifest _manifest;


		/// <summary>
		/// Order matters: DefaultsDirectory must be in the table before DynamicObj opens the
		/// manifest, and DynXmlType must be set before DynamicObj reads it.
		/// </summary>
		public Preferences(string initialPath)
		{
			InitializePrefs(initialPath);
			DynXmlType = typeof(Manifest);
			_manifest = (Manifest)DynamicObj;
			LoadPreferences();
		}

		/// <summary>
		/// Runs the full load first, so this argument replaces any manifest value named
		/// EnumerateFromFile.
		/// </summary>
		public Preferences(string initialPath, bool enumFromFile):this(initialPath)
		{
			SetElement("EnumerateFromFile", enumFromFile);
		}

		public Preferences(string initialPath, bool enumFromFile, string channelName, string channelUri, string objectUri):this(initialPath, enumFromFile)
		{
			SetElement("ChannelName", channelName);
			SetElement("ChannelURI", channelUri);
			SetElement("ObjectURI",objectUri);
		}

		public Preferences(string initialPath, string[] debugType, string[] debugClasses):this(initialPath)
		{
			SetElement("DebugTypes", debugType);
			SetElement("DebugClasses", debugClasses);
			// the debug outputs were opened with the manifest's settings: open them with these
			OpenDebugOutputSources();
		}

		/// <summary>
		/// Only one trailing backslash is removed. C:\App\ gives RootDirectory C:\App and
		/// DefaultsDirectory C:\App\defaults. A manifest entry with one of these three names
		/// replaces the value, since the manifest loads afterwards.
		/// </summary>
		protected void InitializePrefs(string path)
		{
			//strip slash, if we find it
			StringBuilder sb = new StringBuilder(path);
			string tmp = sb.ToString();			

			if (tmp.EndsWith("\\"))
			{
				int slash = tmp.LastIndexOf("\\");
				sb.Remove(slash, 1);				
			}

			SetElement("RootDirectory", sb.ToString());
			SetElement("DefaultsDirectory", sb.ToString() + "\\defaults");
			SetElement("ProductsDirectory", sb.ToString() + "\\products");
		}

		protected Type DynXmlType
		{
			get
			{
				if (_dynXmlType == null)
				{
					throw new NullReferenceException("---> Preferences.DynXmlType: Dynamic XML Type is null.");
				}

				return _dynXmlType;
			}

			set
			{
				_dynXmlType = value;
			}
		}

		/// <summary>
		/// Each read reopens and deserializes the manifest, and the stream is closed in every case.
		/// Errors are logged at ErrorsOnly and rethrown. During a first load DebugOutput's level is
		/// still 0, so that message is dropped.
		/// </summary>
		protected object DynamicObj
		{
			get
			{
				Stream DynXmlStream = XmlStream;
				try
				{
					XmlSerializer serializer = new XmlSerializer(DynXmlType);
					object dynObj = serializer.Deserialize(DynXmlStream);					
					return dynObj;
				}
				catch(Exception e)
				{
					DebugOutput.WriteLine("---> Preferences.DynamicObj:  Error: " + e.Message, DebugOutput.ErrorsOnly);
					throw e;
				}
				finally
				{
					DynXmlStream.Close ();
				}
			}
		}

		protected Stream XmlStream
		{
			get
			{
				return new FileStream (GetValue("DefaultsDirectory") + "\\"
					+ "manifest.xml", FileMode.Open, FileAccess.Read, FileShare.Read);
			}
		}

		public static void SetElement(object key, object val)
		{
			if (_prefs == null)
			{
				_prefs = new Hashtable();
			}
			
			_prefs[key] = val;
		}

		public static bool DoesKeyExist(object key)
		{

			return key != null && _prefs.ContainsKey(key);
        }

		/// <summary>
		/// A key that was never set returns null. Only a table with no entries at all throws.
		/// </summary>
		public static object GetValue (object key)
		{
			if (_prefs == null)
			{
				throw new NullReferenceException ("-> Preferences.GetValue(): Cannot get an element until at least one is set.");
			}			

			return _prefs[key];			
		}

		/// <summary>
		/// Debug settings must be stored before OpenDebugOutputSources, because DebugOutput reads
		/// DebugTypes, DebugClasses and DebugLevel from the table.
		/// </summary>
		protected static void LoadPreferences()
		{
			SetManifestValuesToContainer();
			SetDebugOptions();
			OpenDebugOutputSources();			
		}

		/// <summary>
		/// Each value is stored under its name attribute. If a name repeats, the last entry wins.
		/// </summary>
		protected static void SetManifestValuesToContainer()
		{
			foreach (ManifestValue manValue in _manifest.ValueList)
			{
				object keyType = GetValueType(manValue);
				SetElement(manValue.name, keyType);
			}
		}

		/// <summary>
		/// dataType is matched case-sensitively. For example, "integer" with text 42 yields a boxed
		/// int 42. Parse errors reach the caller, and an unknown type keeps the text as a string.
		/// </summary>
		public static object GetValueType(ManifestValue manValue)
		{
			object objToKeep = null;

			//let's look:
			if (manValue.dataType.Equals("boolean"))
			{
				bool boolVal = Boolean.Parse(manValue.Value);
				objToKeep = boolVal;
			}
			else if (manValue.dataType.Equals("double"))
			{
				double doubVal = Double.Parse(manValue.Value);
				objToKeep = doubVal;
			}
			else if (manValue.dataType.Equals("integer"))
			{
				int intVal = int.Parse(manValue.Value);
				objToKeep = intVal;
			}
			else if (manValue.dataType.Equals("intPtr"))
			{
				int intPtrVal1 = int.Parse(manValue.Value);
				IntPtr intPtrVal2 = (IntPtr)intPtrVal1;
			
				objToKeep = intPtrVal2;
			}
			else if (manValue.dataType.Equals("short"))
			{
				short shortVal = short.Parse(manValue.Value);
				objToKeep = shortVal;
			}
			else if (manValue.dataType.Equals("byte"))
			{
				byte byteValue = byte.Parse(manValue.Value);
				objToKeep = byteValue;
			}
			else if (manValue.dataType.Equals("string"))
			{
				string stringVal;

				stringVal = manValue.Value;
				objToKeep = stringVal;
			}
			else
			{				
				objToKeep = manValue.Value.ToString ();
			}

			return objToKeep;
		}

		/// <summary>
		/// Pairs each comma-separated name in Debug with the text of the first DebugClass whose
		/// type equals it, keeping Debug's order. Names are not trimmed, so " B" matches nothing
		/// and leaves a null entry.
		/// </summary>
		protected static void SetDebugOptions()
		{
			ManifestDebuggingDebugDefaults debugDefaults = _manifest.Debugging.DebugDefaults;
			ManifestDebuggingDebugClasses debugClasses = _manifest.Debugging.DebugClasses;
			ManifestDebuggingDebugClassesDebugClass[] debugClass = debugClasses.DebugClass;

			string debugVal = debugDefaults.Debug;
			string[] debugType = debugVal.Split(new char[] {','});
			// Widened to int so the boxed value unboxes with DebugOutput's (int) cast. A boxed
			// sbyte would fail that cast.
			int debugLevel = debugDefaults.DebugLevel;

			string[] debugClassesArr = new String[debugType.Length];

			for (int i = 0; i < debugType.Length; i++)
			{
				string currType = debugType[i];

				for(int j = 0; j < debugClass.Length; j++)
				{
					string type = debugClass[j].type;
					string val = debugClass[j].Value;

					if (currType.Equals(type))
					{
						debugClassesArr[i] = val;
						break;
					}
				}
			}

			SetElement("DebugTypes", debugType);
			SetElement("DebugLevel", debugLevel);
			SetElement("DebugClasses", debugClassesArr);
		}

		/// <summary>
		/// The instance is discarded: its constructor fills DebugOutput's static fields, which the
		/// static write methods then use.
		/// </summary>
		protected static void OpenDebugOutputSources()
		{
			DebugOutput _out = new DebugOutput("Debug Output");
		}
	}
}
