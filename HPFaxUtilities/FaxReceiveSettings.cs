/*
 * Holds one device's fax receive options: receive-to-PC, forwarding and its number, a master host
 * ID and four message-display flags. These are saved with the initialized flag through versioned
 * ISerializable code. Four Registered flags and the state device timer exist only at run time and
 * are neither written nor read. The FaxForwardNumber setter ties the number to FaxForward, so
 * callers must enable forwarding before setting the number. CreateStateDeviceTimer starts a
 * one-second UI timer that polls the StateManager until a state device for the port appears. It
 * then stops itself and passes the device and these settings to
 * FaxReceiveSettingsModule.ProcessDevice.
 */
using System;
using System.Text;
using System.Runtime.Serialization ;

using Com.HP.App.HPTools.ValdeLor;
using Com.HP.App.HPTools;
using Com.HP.App.HPToolkit.HPDevice;
using Com.HP.App.Alerts;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// The formatter uses GetObjectData to save and the protected constructor to load, so both must
    /// use the same key names.
    /// </summary>
    [Serializable]
    public class FaxReceiveSettings : IObjectPersistence, ISerializable
    {
        #region Fields and Constructor

        // Fields
        private bool _receiveToPC;
        private bool _faxForward;
        private string _faxForwardNumber;
        private string _masterHostID;
        private bool _displayMsgWhenFaxPrinted;
        private bool _displayMsgWhenFaxReceived;
        private bool _displayMsgWhenFaxActivity;
        private bool _displayMsgWhenFaxUploaded;
        private bool _objectInitialized;
        /// <summary>
        /// These registration flags appear only as properties and are never serialized, so they
        /// read false on both new and loaded instances.
        /// </summary>
        private bool _registeredToDisplayMsgWhenFaxPrinted;
        private bool _registeredToShutOffPolling;
        private bool _registeredForFaxForwardEnabled;
        private bool _registeredForFaxMasterHostChange;

        private System.Windows.Forms.Timer _stateDevTimer;
        private FaxReceiveSettingsModule _frsm;
        private ClientDevice _device;
        private StateManager _sm;
        // since we're serializing this object, we need to prefix it w/ protected in order to maintain
        // version compatibility during de-serializations.
        protected Version _version = new Version("1.0.0.0");

        // Constructor
        public FaxReceiveSettings(ClientDevice device)
        {
            // Everything else starts off or null, so a new instance has forwarding and all message
            // displays disabled until its properties are set.
            _device = device;

            _receiveToPC = false;
            _faxForward = false;
            _faxForwardNumber = null;
            _masterHostID = null;
            _displayMsgWhenFaxPrinted = false;
            _displayMsgWhenFaxReceived = false;
            _displayMsgWhenFaxActivity = false;
            _displayMsgWhenFaxUploaded = false;
            _objectInitialized = false;
            _registeredToShutOffPolling = false;
            _registeredForFaxMasterHostChange = false;
        }

        #endregion Fields and Constructor

        #region Serialization - Base/Sub-class Implementation

        /// <summary>
        /// The ISerializable constructor is used to build the object from a byte stream.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected FaxReceiveSettings(SerializationInfo info, StreamingContext context)
        {

            Version version;
            string v;

            // Deserialize in proper version
            version = (Version)info.GetValue("Version", Version.GetType()) ;
            v = version.ToString(2);
            switch (v)
            {
                case "1.0":

                    // Fields are assigned directly here and bypass the FaxForwardNumber setter, so
                    // a stored number comes back as it was even if FaxForward was stored false.
                    _objectInitialized = info.GetBoolean("Initialized");
                    _receiveToPC = info.GetBoolean("ReceiveToPC");
                    _faxForward = info.GetBoolean("FaxForward");

                    _displayMsgWhenFaxPrinted = info.GetBoolean("DisplayMsgWhenFaxPrinted");
                    _displayMsgWhenFaxReceived = info.GetBoolean("DisplayMsgWhenFaxReceived");
                    _displayMsgWhenFaxActivity = info.GetBoolean("DisplayMsgWhenFaxActivity");
                    _displayMsgWhenFaxUploaded = info.GetBoolean("DisplayMsgWhenFaxUploaded");

                    _faxForwardNumber = info.GetString("FaxForwardNumber");
                    _masterHostID = info.GetString("MasterHostID");
                    break;

                // Any major.minor other than 1.0 stops loading with a SerializationException that
                // includes the version text.
                default:

                    string msg;
                    msg = String.Format("PersistedBoolean: Version {0} is not supported.", version.ToString(2));
                    throw new SerializationException(msg);
            }
        }


        public bool Initialized
        {
            get { return _objectInitialized; }
            set { _objectInitialized = value; }
        }

        public bool RegisteredToShutOffPolling
        {
            get { return _registeredToShutOffPolling; }
            set { _registeredToShutOffPolling = value; }
        }

        public bool RegisteredForFaxMasterHostChange
        {
            get { return _registeredForFaxMasterHostChange; }
            set { _registeredForFaxMasterHostChange = value; }
        }

        public bool RegisteredToDisplayMsgWhenFaxPrinted
        {
            get { return _registeredToDisplayMsgWhenFaxPrinted; }
            set { _registeredToDisplayMsgWhenFaxPrinted = value; }
        }

        public bool RegisteredForFaxForwardEnabled
        {
            get { return _registeredForFaxForwardEnabled; }
            set { _registeredForFaxForwardEnabled = value; }
        }

            
        #endregion Serialization - Base/Sub-class Implementation

        #region Properties

        public bool ReceiveToPC
        {
            get { return _receiveToPC; }
            set { _receiveToPC = value; }
        }

        public bool FaxForward
        {
            get { return _faxForward; }
            set { _faxForward = value; }
        }

        public string FaxForwardNumber
        {
            get { return _faxForwardNumber; }
            set
            {
                // With FaxForward true, "5551234" is stored, while null or "" turns FaxForward off
                // and leaves the previous number in place. With FaxForward false, any value clears
                // the number to null. So a number set before forwarding is enabled is lost.
                if (FaxForward)
                {
                    if ((value != null) && !value.Equals(String.Empty))
                        _faxForwardNumber = value;
                    else
                        FaxForward = false;
                }
                else
                    _faxForwardNumber = null;
            }
        }

        // Master Host ID
        public string MasterHostID
        {
            get { return _masterHostID; }
            set { _masterHostID = value; }
        }

        public bool DisplayMsgWhenFaxPrinted
        {
            get { return _displayMsgWhenFaxPrinted; }
            set { _displayMsgWhenFaxPrinted = value; }
        }

        // Display a message on the client when the fax is received 
        public bool DisplayMsgWhenFaxReceived
        {
            get { return _displayMsgWhenFaxReceived; }
            set { _displayMsgWhenFaxReceived = value; }
        }

        // Display a message on the client when fax activity has occurred 
        public bool DisplayMsgWhenFaxActivity
        {
            get { return _displayMsgWhenFaxActivity; }
            set { _displayMsgWhenFaxActivity = value; }
        }

        // Display a message on the client when the fax is uploaded/sent 
        public bool DisplayMsgWhenFaxUploaded
        {
            get { return _displayMsgWhenFaxUploaded; }
            set { _displayMsgWhenFaxUploaded = value; }
        }

        #endregion Properties

        #region Functions - State Device Timer Processing

        /// <summary>
        /// Create GUI timer notification so we can add our state device when it shows up.
        /// </summary>
        /// <param name="frsm"></param>
        /// <param name="sm"></param>
        public void CreateStateDeviceTimer(FaxReceiveSettingsModule frsm, StateManager sm)
        {
            // Repeated calls while a poll is pending are ignored; the tick clears the field once
            // it finds the device, so a later call starts a new poll.
            if (_stateDevTimer == null)
            {
                _sm = sm;
                _frsm = frsm;

                DebugOutput.WriteLine("FaxReceiveSettings.CreateStateDeviceTimer()", 4);

                // Start the GUI timer thread
                _stateDevTimer = new System.Windows.Forms.Timer();
                _stateDevTimer.Tick += new EventHandler(OnStateDeviceTimerTick);
                // A Windows Forms timer ticks on the thread running the message loop, so polling
                // happens on the UI thread and only while messages are pumped.
                _stateDevTimer.Interval = 1000; /*1 sec*/
                _stateDevTimer.Start();
            }
        }

        private void OnStateDeviceTimerTick(object sender, System.EventArgs e)
        {
            // There is no retry limit; the timer keeps ticking each second for as long as no state
            // device exists for this port.
            if (_sm.GetStateDevice(_device.PortName) != null)
            {
                _stateDevTimer.Stop();
                _stateDevTimer.Dispose();
                // The timer is stopped, disposed and cleared before ProcessDevice runs, so
                // processing happens at most once per timer, and a new CreateStateDeviceTimer call
                // made from inside it is not skipped.
                _stateDevTimer = null;
                // Passes this same settings instance, so ProcessDevice works with the object that
                // owns the timer rather than a copy.
                _frsm.ProcessDevice(_device, this);
            }
        }

        #endregion Functions - State Device Timer Processing

        public override string ToString()
        {
            // bool.ToString yields "True" or "False", while a null forward number or host ID
            // appends nothing to the result.
            string r = _receiveToPC.ToString();
            string f = _faxForward.ToString();
            string p = _displayMsgWhenFaxPrinted.ToString();
            string rf = _displayMsgWhenFaxReceived.ToString();
            string af = _displayMsgWhenFaxActivity.ToString();
            string u = _displayMsgWhenFaxUploaded.ToString();
            return new StringBuilder().Append("FaxReceiveSettings => ").Append("receiveToPC = ").
                Append(r).Append("; faxForward = ").Append(f).Append("; faxForwardNumber = ").
                Append(_faxForwardNumber).Append("; masterHostID = ").Append(_masterHostID).
                Append("; displayMsgWhenFaxPrinted = ").Append(p).Append("; displayMsgWhenFaxReceived = ").
                Append(rf).Append("; displayMsgWhenFaxActivity = ").Append(af).
                Append("; displayMsgWhenFaxUploaded = ").Append(u).ToString();
        }


        #region More Serialization - Base/Sub-class Implementation

        // Use this to upversion the object later
        public Version Version
        {
            get { return _version; }
            // GetObjectData writes whatever version is set here, and the loading constructor
            // accepts only major.minor 1.0.
            set { _version = value; }
        }

        /// <summary>
        /// The GetObjectData function is used to serialize the object into a byte stream
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Add Version as the FIRST value
            info.AddValue("Version", this.Version);

            // Each key and value type must match its GetBoolean or GetString call in the loading
            // constructor, or stored settings will no longer load.
            info.AddValue("Initialized", _objectInitialized);
            info.AddValue("ReceiveToPC", _receiveToPC);
            info.AddValue("FaxForward", _faxForward);

            info.AddValue("DisplayMsgWhenFaxPrinted", _displayMsgWhenFaxPrinted);
            info.AddValue("DisplayMsgWhenFaxReceived", _displayMsgWhenFaxReceived);
            info.AddValue("DisplayMsgWhenFaxActivity", _displayMsgWhenFaxActivity);
            info.AddValue("DisplayMsgWhenFaxUploaded", _displayMsgWhenFaxUploaded);

            // Values are looked up by name when loading, so the order in which they are added here
            // need not match the order in which the constructor reads them.
            info.AddValue("FaxForwardNumber", _faxForwardNumber);
            info.AddValue("MasterHostID", _masterHostID);
        }
        #endregion More Serialization - Base/Sub-class Implementation
    }
}
