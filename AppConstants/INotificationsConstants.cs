/*
 * Holds notification text keys for scan-to and fax handling as static readonly strings of one
 * struct: bare keys; dotted paths under Notifications, ScanToNotifications, FaxNotifications and
 * their support groups; polling attribute keys marked by a leading ":::"; and a versioned URI
 * string. Several members share one value, so comparing against either name gives the same result.
 * No member is computed from another, so declaration order affects no value.
 */
namespace Com.HP.App.AppConstants
{
    /// <summary> *******************************************************************************
    /// Used to hold notifications specific constants, members are set once.
    /// </summary>
    public struct INotificationsConstants_Fields
    {
        /// <summary>
        /// When compared as text, this URI must match character for character, including the scheme
        /// and the trailing 1.0 version segment.
        /// </summary>
        public static readonly string uri_Version_1_0                   = "http://www.hp.com/schemas/imaging/pls/dev/1.0";

        // <xml> keys
        public static readonly string ScanToNotificationsMasks          = "ScanToNotifications";
        /// <summary>
        /// Each of these paths is its bare key with a group prefix: ScanToNotificationsVal is
        /// "Notifications." + ScanToNotificationsMasks, and FaxNotificationsVal is "Notifications."
        /// + FaxNotificationsMasks.
        /// </summary>
        public static readonly string ScanToNotificationsVal            = "Notifications.ScanToNotifications";
        public static readonly string FaxNotificationsMasks             = "FaxNotifications";
        /// <summary>
        /// The stored text, "FaxReceiveFunctionsMasks", has a plural Functions that the member name
        /// lacks.
        /// </summary>
        public static readonly string FaxReceiveFunctionMasks           = "FaxReceiveFunctionsMasks";
        public static readonly string FaxNotificationsVal               = "Notifications.FaxNotifications";
        public static readonly string FaxForwardEnabled                 = "FaxForwardEnabled";
        public static readonly string FaxForwardPhoneNumber             = "FaxForwardPhoneNumber";
        public static readonly string FaxReceiveFunction                = "FaxReceiveFunction";
        public static readonly string FaxReceiveFunctionPrint           = "FaxReceiveFunctionPrint";
        public static readonly string FaxReceiveFunctionUpload          = "FaxReceiveFunctionUpload";
        public static readonly string FaxReceiveFunctionForward         = "FaxReceiveFunctionForward";

        public static readonly string ScanToPostURLKey                  = "scanToPostURL";

        /// <summary>
        /// ScanToScanningVal sits under Alerts.ScanToAlerts, while the next four sit under
        /// ScanToNotifications and the StartScan paths under StartScanNotifications;
        /// ScanToADFLoadedVal and StartScanADFLoadedVal share the leaf ADFLoaded.
        /// </summary>
        public static readonly string ScanToScanningVal                 = "Alerts.ScanToAlerts.Scanning";
        public static readonly string ScanToDeviceDisplayVal            = "ScanToNotifications.ScanToDeviceDisplay";
        public static readonly string ScanToHostIDVal                   = "ScanToNotifications.ScanToHostID";
        /// <summary>
        /// Both NotSetUp members hold text ending in "Setup" with a lower-case u, so a
        /// case-sensitive match must use that spelling.
        /// </summary>
        public static readonly string ScanToNotSetUpVal                 = "ScanToNotifications.ScanToNotSetup";
        public static readonly string ScanToADFLoadedVal                = "ScanToNotifications.ADFLoaded";
        public static readonly string StartScanVal                      = "StartScanNotifications.StartScan";
        public static readonly string StartScanADFLoadedVal             = "StartScanNotifications.ADFLoaded";
        public static readonly string StartScan                         = "StartScan";
        public static readonly string ScanToScanning                    = "Scanning";
        public static readonly string ScanToDeviceDisplay               = "ScanToDeviceDisplay";
        public static readonly string ScanToHostID                      = "ScanToHostID";
        public static readonly string ScanToNotSetUp                    = "ScanToNotSetup";
        public static readonly string ScanToADFLoaded                   = "ADFLoaded";

        /// <summary>
        /// FaxPrintingVal ends in FaxPrinting, but the FaxPrinting member further down holds
        /// "FaxPrinted", the same text as FaxPrinted.
        /// </summary>
        public static readonly string FaxPrintingVal                    = "FaxNotifications.FaxPrinting";
        public static readonly string FaxMasterHostIDVal                = "FaxNotifications.FaxMasterHostID";
        public static readonly string FaxUploadStateVal                 = "FaxNotifications.FaxUploadState";
        /// <summary>
        /// FaxLogChangedVal, FaxLogChangeIndicatorVal and FaxLogIndicatorVal below hold one
        /// identical path, and FaxMasterHostID below equals FaxMasterHostIDVal.
        /// </summary>
        public static readonly string FaxLogChangedVal                  = "FaxNotifications.FaxLogChangeIndicator";
        public static readonly string FaxLogChangeIndicatorVal          = "FaxNotifications.FaxLogChangeIndicator";
        public static readonly string FaxForwardEnabledVal              = "FaxNotifications.FaxForwardEnabled";
        /// <summary>
        /// The last segment here is FaxForwardNumber, not the text of the bare
        /// FaxForwardPhoneNumber key, so this path can't be built by prefixing that key.
        /// </summary>
        public static readonly string FaxForwardPhoneNumberVal          = "FaxNotifications.FaxForwardNumber";
        public static readonly string FaxReceiveFunctionVal             = "FaxNotifications.FaxReceiveFunction";
        /// <summary>
        /// The receive-function options use the short leaves Print, Upload and Forward under
        /// FaxReceiveFunctionSupport, and the upload states use Needed, Idle and Done under
        /// FaxUploadStateSupport.
        /// </summary>
        public static readonly string FaxReceiveFunctionPrintVal        = "FaxReceiveFunctionSupport.Print";
        public static readonly string FaxReceiveFunctionUploadVal       = "FaxReceiveFunctionSupport.Upload";
        public static readonly string FaxReceiveFunctionForwardVal      = "FaxReceiveFunctionSupport.Forward";
        public static readonly string FaxUploadStateNeededVal           = "FaxUploadStateSupport.Needed";
        public static readonly string FaxUploadStateIdleVal             = "FaxUploadStateSupport.Idle";
        public static readonly string FaxUploadStateDoneVal             = "FaxUploadStateSupport.Done";

        public static readonly string FaxLogChanged                     = "FaxLogChangeIndicator";
        public static readonly string FaxLogChangeIndicator             = "FaxLogChangeIndicator";
        public static readonly string FaxLogIndicatorVal                = "FaxNotifications.FaxLogChangeIndicator";
        public static readonly string FaxUploadStateNeeded              = "FaxUploadStateNeeded";
        public static readonly string FaxMasterHostIDChanged            = "FaxMasterHostIDChanged";
        public static readonly string FaxMasterHostID                   = "FaxNotifications.FaxMasterHostID";

        /// <summary>
        /// DeviceNotificationsHandlerObject and DevNotificationsHandler hold the same text.
        /// </summary>
        public static readonly string DeviceNotificationsHandlerObject  = "DeviceNotificationsHandler";
        public static readonly string DevNotificationsHandler           = "DeviceNotificationsHandler";
        public static readonly string ScanToDeviceSetupObject           = "ScanToDeviceSetup";
        public static readonly string DisplayMsgWhenFaxPrinted          = "displayMsgWhenFaxPrinted";
        public static readonly string DisplayMsgWhenFaxUploaded         = "displayMsgWhenFaxUploaded";
        public static readonly string DisplayMsgWhenFaxSentReceived     = "displayMsgWhenFaxSentReceived";
        public static readonly string ScanToDestProcessDataKey          = "ScanToDestProcessDataKey";
        public static readonly string ScanToInfoMapKey                  = "ScanToInfoMapObject";
        public static readonly string MonitorDeviceScanToKey            = "monitorDeviceScanToKey";
        public static readonly string PrefixedDisplayNameKey            = "PrefixedDisplayNameKey";
        public static readonly string TurnOnScanToDestinations          = "TurnOnScanToDests";
        public static readonly string SupportsFax                       = "supportsFax";
        public static readonly string SupportsScanTo                    = "supportsScanTo";
        public static readonly string SupportsNotifications             = "supportsNotifications";
        /// <summary>
        /// These two keys are upper case, unlike the camel-case keys around them.
        /// </summary>
        public static readonly string ScanToEmailKey                    = "SCANTOEMAIL";
        public static readonly string ScanToArchiveKey                  = "SCANTOARCHIVE";

        // Notification polling attribute keys
        public static readonly string Attribute_NotificationPollingState = ":::NotificationPollingState";
        /// <summary>
        /// No other key in this struct starts with a colon, so a StartsWith test on ":::" picks out
        /// only these polling attribute keys.
        /// </summary>
        public static readonly string Attribute_NotificationStartPolling = ":::NotificationStartPolling";
        public static readonly string Attribute_NotificationStopPolling  = ":::NotificationStopPolling";
        public static readonly string Attribute_NotificationPollRate     = ":::NotificationPollRate";
        public static readonly string Attribute_NotificationPollRequest  = ":::NotificationPollRequest";
        public static readonly string Attribute_NotificationPollMap      = ":::NotificationPollMap";

        // channels
        public static readonly string FaxUploadStateDone                = "Notifications.FaxNotifications.FaxUploadStateDone";
        public static readonly string FaxUploaded                       = "FaxUploaded";
        public static readonly string FaxPrinted                        = "FaxPrinted";
        /// <summary>
        /// FaxPrinting holds "FaxPrinted", so it and FaxPrinted compare equal.
        /// </summary>
        public static readonly string FaxPrinting                       = "FaxPrinted";

        public static readonly string FaxNotifications                  = "FaxNotifications";
        /// <summary>
        /// NOTIFICATION uses the same upper-case style as ErrorSeverity and WarningSeverity in
        /// IAlertsConstants_Fields.
        /// </summary>
        public static readonly string NotificationSeverity              = "NOTIFICATION";
    }
}
