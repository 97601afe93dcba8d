/*
 * Holds one device's fax log settings (a minutes count, a folder suffix and a filter) and saves
 * only those three values plus the initialized flag, through versioned ISerializable code.
 * Alongside them it keeps runtime state that callers set through properties: the data folder, the
 * scrubber and its timer, the local and device log tables, the last error and a notification flag.
 * None of that runtime state is written or restored. CreateStateDeviceTimer starts a one-second UI
 * timer whose tick asks the StateManager for the device's port until a state device exists. It
 * then stops the timer and has the FaxLogProcessor register the device for fax log notifications.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.Serialization ;

using Com.HP.App.HPTools.ValdeLor;
using Com.HP.App.HPTools;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.Alerts;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// With the attribute and ISerializable together, the formatter calls GetObjectData when saving
    /// and the protected constructor when loading, so the keys those two members use must stay in
    /// step.
    /// </summary>
    [Serializable]
    public class FaxLogSettings : IObjectPersistence, ISerializable
    {
        #region Fields and Constructor

        // Fields
        private int _numMinutes;
        private string _faxLogFolderAppend;
        private string _filter;
                                        
        private string _faxDataFolder;

        private bool _scrubberStarted;
        private LogDataScrubber _logDataScrubber;
        private System.Threading.Timer _scrubberTimer;

        private bool _objectInitialized;
        private Hashtable _localFaxLog;
        private Hashtable _deviceFaxLog;                       
        private string _lastError = null;
        private bool _registeredForFaxLogNotifications;

        private System.Windows.Forms.Timer _stateDevTimer;
        /// <summary>
        /// The timer tick reads this device's PortName; _flp and _sm are stored by
        /// CreateStateDeviceTimer only so the tick can use them.
        /// </summary>
        private ClientDevice _device;
        private FaxLogProcessor _flp;
        private StateManager _sm;
        // since we're serializing this object, we need to prefix it w/ protected in order to maintain
        // version compatibility during de-serializations.
        protected Version _version = new Version("1.0.0.0");

        // Constructor
        public FaxLogSettings(int numMinutes, string faxLogFolderAppend, string filter ,ClientDevice device)
        {
            _device = device;
            _numMinutes = numMinutes;
            _faxLogFolderAppend = faxLogFolderAppend;
            _filter = filter;
            // Starts false; callers flip it through Initialized, and unlike most fields it is
            // saved and restored.
            _objectInitialized = false;
        }
        #endregion Fields and Constructor

        #region Serialization- Base/Sub Class Implementation

        /// <summary>
        /// The ISerializable constructor is used to build the object from a byte stream.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected FaxLogSettings(SerializationInfo info, StreamingContext context)
        {
            Version version;
            string v;

            // Deserialize in proper version
            //
            version = (Version)info.GetValue("Version", Version.GetType());
            v = version.ToString(2);
            switch (v)
            {
                case "1.0":

                    // Only these four values are read back; every runtime field keeps its default
                    // (null tables, timers and device, false flags) on a loaded instance.
                    _objectInitialized = info.GetBoolean("Initialized");
                    _numMinutes = info.GetInt32("NumMinutes");
                    _faxLogFolderAppend = info.GetString("FaxLogFolderAppend");
                    _filter = info.GetString("Filter");
                    break;

                // Tell the user that the version is not supported.
                //
                default:
                     string msg;
                     msg = String.Format("FaxLogSettings: Version {0} is not supported.", version.ToString(2));
                    throw new SerializationException(msg);
            }
        }
        #endregion Serialization- Base/Sub Class Implementation

        #region Properties

        public bool Initialized
        {
            get { return _objectInitialized; }
            set { _objectInitialized = value; }
        }

        public int NumMinutes
        {
            get { return _numMinutes; }
        }

        public string FaxLogFolderAppend
        {
            get { return _faxLogFolderAppend; }
        }

        public string Filter
        {
            get	{ return _filter; }
        }

        public string FaxDataFolder
        {
            get { return _faxDataFolder; }
            set { _faxDataFolder = value; }
        }

        public bool ScrubberStarted
        {
            get { return _scrubberStarted; }
            set { _scrubberStarted = value; }
        }

        public LogDataScrubber FaxLogDataScrubber
        {
            get { return _logDataScrubber; }
            set { _logDataScrubber = value; }
        }

        public System.Threading.Timer ScrubberTimer
        {
            get { return _scrubberTimer; }
            set { _scrubberTimer = value; }
        }

        public Hashtable LocalFaxLog
        {
            get { return _localFaxLog; }
            set { _localFaxLog = value; }
        }

        public Hashtable DeviceFaxLog
        {
            get { return _deviceFaxLog; }
            set { _deviceFaxLog = value; }
        }

        public string LastError
        {
            get { return _lastError; }
            set { _lastError = value; }
        }

        public bool RegisteredForFaxLogNotifications
        {
            get { return _registeredForFaxLogNotifications; }
            set { _registeredForFaxLogNotifications = value; }
        }

        public System.Windows.Forms.Timer StateDeviceTimer
        {
            get { return _stateDevTimer; }
            set { _stateDevTimer = value; }
        }
        #endregion Properties

        #region Functions - State Device Timer Processing

        /// <summary>
        /// Create GUI timer notification so we can add our state device when it shows up.
        /// </summary>
        /// <param name="flp"></param>
        /// <param name="sm"></param>
        public void CreateStateDeviceTimer(FaxLogProcessor flp, StateManager sm)
        {
            // The null check stops a second timer from starting while one is pending; once a tick
            // finds the device it clears the field, so a later call starts a fresh poll.
            if (_stateDevTimer == null)
            {
                _flp = flp;
                _sm = sm;

                DebugOutput.WriteLine("FaxLogSettings.CreateStateDeviceTimer()", 4);

                // Start the GUI timer thread
                _stateDevTimer = new System.Windows.Forms.Timer();
                _stateDevTimer.Tick += new EventHandler(OnStateDeviceTimerTick);
                // A Windows Forms timer raises Tick on the thread that runs the message loop, so
                // the check runs on the UI thread and only while that thread is pumping messages.
                _stateDevTimer.Interval = 1000; /*1 sec*/
                _stateDevTimer.Start();
            }
        }

        private void OnStateDeviceTimerTick(object sender, System.EventArgs e)
        {
            // Checks once per second with no limit on attempts; while the StateManager returns
            // null for this port, the timer simply keeps running.
            if (_sm.GetStateDevice(_device.PortName) != null)
            {
                _stateDevTimer.Stop();
                _stateDevTimer.Dispose();
                // The timer is stopped, disposed and cleared before registration, so each timer
                // triggers registration at most once, and a CreateStateDeviceTimer call made
                // during registration would not be skipped.
                _stateDevTimer = null;
                _flp.RegisterForFaxLogNotifications(_device);
            }
        }

        #endregion Functions - State Device Timer Processing

        public override string ToString()
        {
            // Appending a null string adds nothing, so an unset folder suffix or filter shows as
            // an empty value.
            string str = new StringBuilder().Append("FaxLogSettings => ").Append("numMinutes = ").Append(_numMinutes).
                Append("; faxLogFolderAppend = ") .Append(_faxLogFolderAppend).Append("; filter = ").Append(_filter).
                ToString();
            return str;
        }

        #region Serialization - Base/Sub-class Implementation

        // Use this to upversion the object later
        public Version Version
        {
            get { return _version; }
            // GetObjectData writes whatever version is set here, and loading accepts only
            // major.minor 1.0.
            set { _version = value; }
        }

        /// <summary>
        /// The GetObjectData function is used to serialize the object into a byte stream
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData (SerializationInfo info, StreamingContext context)
        {
            // Add Version as the FIRST value
            info.AddValue("Version", this.Version);

            // Key names and value types must match the GetBoolean, GetInt32 and GetString calls in
            // the loading constructor, or stored data will no longer load.
            info.AddValue("Initialized", _objectInitialized);
            info.AddValue("NumMinutes", _numMinutes);
            info.AddValue("FaxLogFolderAppend", _faxLogFolderAppend);
            info.AddValue("Filter", _filter);
        }
        #endregion Serialization - Base/Sub-class Implementation
    }
}
