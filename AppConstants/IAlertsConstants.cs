/*
 * Gathers the text keys, setting values and path strings used for alert handling as static
 * readonly members of one struct, so callers read them through the type and never need an
 * instance. Plain keys such as errorAlerts sit beside dotted paths such as
 * Alerts.ScanToAlerts.ADFJam, and beside prefixes that end in a dot and take a further segment
 * appended directly. Only the two email-address paths are built from another member, NumberChar,
 * so static initialization order matters only there. Several names share one value, so comparing
 * against either name gives the same result.
 */
namespace Com.HP.App.AppConstants
{
    /// <summary>
    /// *******************************************************************************
    /// Used to hold alerts specific constants, members are set once so they can be accessed
    /// directly.
    /// </summary>
    public struct IAlertsConstants_Fields
    {
        /// <summary>
        /// Each of these four prefixes ends in a dot, so appending a name yields a full path with
        /// no added separator: PrinterAlertsDevStatus + "PrinterErrorAlerts" gives
        /// "AlertDeviceStatusSupport.PrinterAlerts.PrinterErrorAlerts".
        /// </summary>
        public static readonly string PrinterAlertsDevStatus             = "AlertDeviceStatusSupport.PrinterAlerts.";
        public static readonly string PrinterWarningsDevStatus           = "AlertDeviceStatusSupport.PrinterWarnings.";
        public static readonly string SuppliesAlertsDevStatus            = "AlertDeviceStatusSupport.SuppliesAlerts.";
        public static readonly string SuppliesWarningsDevStatus          = "AlertDeviceStatusSupport.SuppliesWarnings.";
        public static readonly string AllAlertsVal                       = "AllAlertsValues";
        public static readonly string PrinterErrorAlerts                 = "PrinterErrorAlerts";
        public static readonly string PrinterWarningAlerts               = "PrinterWarningAlerts";
        public static readonly string SuppliesErrorAlerts                = "SuppliesErrorAlerts";
        public static readonly string SuppliesWarningAlerts              = "SuppliesWarningAlerts";
        /// <summary>
        /// PrinterAlerts through SuppliesWarnings repeat the middle segment of the four prefixes
        /// above, without the leading path or the trailing dot; PrinterAlertsDevStatus ends in
        /// PrinterAlerts + ".".
        /// </summary>
        public static readonly string PrinterAlerts                      = "PrinterAlerts";
        public static readonly string PrinterWarnings                    = "PrinterWarnings";
        public static readonly string SuppliesAlerts                     = "SuppliesAlerts";
        public static readonly string SuppliesWarnings                   = "SuppliesWarnings";
        public static readonly string CartridgeLow                       = "CartridgeLow";
        public static readonly string CartridgeOut                       = "CartridgeOut";
        public static readonly string DrumLow                            = "DrumLow";
        public static readonly string DrumOut                            = "DrumOut";
        /// <summary>
        /// NonHP and Unauthorized are leading substrings of NonHPSupplyDetected and
        /// UnauthorizedSupply, so a StartsWith or Contains test with the short form also matches
        /// the longer one.
        /// </summary>
        public static readonly string NonHPSupplyDetected                = "NonHPSupplyDetected";
        public static readonly string UnauthorizedSupply                 = "UnauthorizedSupply";
        public static readonly string Unauthorized                       = "Unauthorized";
        public static readonly string Replace                            = "Replace";
        public static readonly string NonHP                              = "NonHP";

        /// <summary>
        /// DevAlertsHandler holds the longer text DeviceAlertsHandler, so a search for the stored
        /// text must use that full form rather than the member name.
        /// </summary>
        public static readonly string AlertsSettingsAttrib               = "AlertsSettingsAttrib";
        public static readonly string DevAlertsHandler                   = "DeviceAlertsHandler";
        /// <summary>
        /// KeyValSep is a single caret and KeyValEnd is two dollar signs; being static readonly
        /// rather than const, neither can appear in a switch case label or an attribute argument.
        /// </summary>
        public static readonly string KeyValSep                          = "^";
        public static readonly string KeyValEnd                          = "$$";
        public static readonly string DevStatusReady                     = "DevStatusReady";
        public static readonly string DevScanning                        = "Scanning";
        public static readonly string ADFLoaded                          = "ADFLoaded";
        public static readonly string AlertsDeviceSelected               = "alertsDevice";
        public static readonly string UserDevicesMap                     = "userDevices";
        public static readonly string DevIndexDevAddrMap                 = "devIndexDevAddr";

        /// <summary>
        /// From here the keys use lower camel case, unlike the Pascal-case keys above; string
        /// equality is case-sensitive by default, so each key must be used with exactly this
        /// casing.
        /// </summary>
        public static readonly string ScanErrorAlerts                    = "scanErrorAlerts";
        public static readonly string ScanToErrorAlerts                  = "scanToErrorAlerts";
        public static readonly string ErrorAlerts                        = "errorAlerts";
        public static readonly string WarningAlerts                      = "warningAlerts";
        public static readonly string SupplyAlerts                       = "supplyAlerts";
        public static readonly string EmailAlerts                        = "emailAlerts";
        public static readonly string TonerLowAlerts                     = "tonerLowAlerts";
        public static readonly string NonHPDetectedAlerts                = "nonHPDetectedAlerts";
        public static readonly string SysTrayIcon                        = "sysTrayIcon";
        public static readonly string AlertsNotifyErrors                 = "alertsNotifyErrors";
        public static readonly string AlertsNotifyWarnings               = "alertsNotifyWarnings";
        public static readonly string AlertsNotifyPopUp                  = "alertsNotifyPopUp";
        public static readonly string AlertsNotifySysTrayIcon            = "alertsNotifySysTrayIcon";
        public static readonly string AlertsNotifySysTrayPopUp           = "alertsNotifySysTrayPopUp";
        public static readonly string AlertsOnOff                        = "alertsOnOff";
        public static readonly string TurnOffAlerts                      = "turnOffAlerts";
        public static readonly string TurnOffAlertsDir                   = "turnOffAlertsDir";
        public static readonly string TurnOffAlertsNet                   = "turnOffAlertsNet";
        /// <summary>
        /// AlertDeviceLinks holds "tableAlertLinks", which differs from its member name, while
        /// AlertLinks holds "alertLinks".
        /// </summary>
        public static readonly string AlertDeviceLinks                   = "tableAlertLinks";
        public static readonly string AlertLinks                         = "alertLinks";
        /// <summary>
        /// Both of these are key strings, not numeric rates.
        /// </summary>
        public static readonly string AlertsPollRate                     = "alertsPollRate";
        public static readonly string DefaultPollRate                    = "defaultPollRate";
        public static readonly string SupportsAlertsSettings             = "supportsAlertsSettings";
        /// <summary>
        /// SettingOn and SettingYes both hold "Yes", and SettingOff and SettingNo both hold "No",
        /// so a stored Yes or No value compares equal to either member of its pair.
        /// </summary>
        public static readonly string SettingOn                          = "Yes";
        public static readonly string SettingOff                         = "No";
        public static readonly string SettingYes                         = "Yes";
        public static readonly string SettingNo                          = "No";
        public static readonly string ClientAlertsElement                = "ClientAlerts";
        /// <summary>
        /// ErrorSeverity and WarningSeverity are upper case, while Error and Warning further down
        /// use mixed case; an ordinal comparison treats "ERROR" and "Error" as different strings.
        /// </summary>
        public static readonly string ErrorSeverity                      = "ERROR";
        public static readonly string WarningSeverity                    = "WARNING";

        /// <summary>
        /// AlertOn and AlertOff are int flags, 1 and 0, and AlertOnStr and AlertOffStr are their
        /// text forms; as readonly fields they can't be used where C# requires a compile-time
        /// constant, such as a case label.
        /// </summary>
        public static readonly int    AlertOn                            = 1;
        public static readonly int    AlertOff                           = 0;
        public static readonly string AlertOnStr                         = "On";
        public static readonly string AlertOffStr                        = "Off";
        public static readonly string Not_Supported                      = "Not_Supported";

        public static readonly string Error                              = "Error";
        public static readonly string Warning                            = "Warning";
        public static readonly string TonerLow                           = "TonerLow";
        public static readonly string NonHPDetected                      = "NonHPDetected";
        /// <summary>
        /// These notify-method values are upper case with hyphens or underscores; PopUpSystrayIcon
        /// is PopUp and SystrayIcon joined by an underscore, with the hyphen kept:
        /// "POP-UP_SYSTRAY".
        /// </summary>
        public static readonly string PopUp                              = "POP-UP";
        public static readonly string TaskbarIcon                        = "TASKBAR-ICON";
        /// <summary>
        /// SystrayIcon here and SysTrayIcon above differ only by the case of one letter in their
        /// names, yet hold different text, "SYSTRAY" and "sysTrayIcon".
        /// </summary>
        public static readonly string SystrayIcon                        = "SYSTRAY";
        public static readonly string PopUpSystrayIcon                   = "POP-UP_SYSTRAY";
        public static readonly string EnumerationChanged                 = "ENUMERATION_CHANGED";

        /// <summary>
        /// Errors holds lower-case "errors", while ErrorDocTitle in IErrorConstants holds "Errors",
        /// so a case-sensitive match does not treat the two as the same.
        /// </summary>
        public static readonly string Errors                             = "errors";

        public static readonly string SupplyLowAlert                     = "supplyLowAlert";

        /// <summary>
        /// "alertsNotify" is a leading substring of all five alertsNotify keys above, so a
        /// StartsWith test on it matches each of them.
        /// </summary>
        public static readonly string AlertsNotifyMethod                 = "alertsNotify";
        /// <summary>
        /// Each of these keys is lower-case "supports" followed by a Pascal-case feature name, the
        /// same pattern as SupportsAlertsSettings above.
        /// </summary>
        public static readonly string SupportsSPSAlerts                  = "supportsSPSAlerts";
        public static readonly string SupportsWarningAlerts              = "supportsWarningAlerts";
        public static readonly string SupportsScanErrorAlerts            = "supportsScanErrorAlerts";
        public static readonly string SupportsEmailAlerts                = "supportsEmailAlerts";
        public static readonly string SupportsPrinterErrorAlerts         = "supportsPrinterErrorAlerts";
        public static readonly string SupportsPrinterWarningAlerts       = "supportsPrinterWarningAlerts";
        public static readonly string SupportsSuppliesErrorAlerts        = "supportsSuppliesErrorAlerts";
        public static readonly string SupportsSuppliesWarningAlerts      = "supportsSuppliesWarningAlerts";
        public static readonly string AlertsSystemState                  = "AlertsSystemState";
        /// <summary>
        /// Not_Initialized and No_Elements hold upper-case text with underscores, the same style as
        /// EnumerationChanged.
        /// </summary>
        public static readonly string Not_Initialized                    = "NOT_INITIALIZED";
        public static readonly string No_Elements                        = "NO_ELEMENTS";
        /// <summary>
        /// From ID through Caption, each value is identical to its member name.
        /// </summary>
        public static readonly string ID                                 = "ID";
        public static readonly string Status                             = "Status";
        public static readonly string Severity                           = "Severity";
        public static readonly string SeverityText                       = "SeverityText";
        public static readonly string NotifyBy                           = "NotifyBy";
        public static readonly string PrinterName                        = "PrinterName";
        public static readonly string DriverName                         = "DriverName";
        public static readonly string PortName                           = "PortName";
        public static readonly string LongDescription                    = "LongDescription";
        public static readonly string ExtraLongDescription               = "ExtraLongDescription";
        public static readonly string ShortDescription                   = "ShortDescription";
        public static readonly string OrderSuppliesURL                   = "OrderSuppliesURL";
        public static readonly string OrderSuppliesURLText               = "OrderSuppliesURLText";
        public static readonly string DeviceStatusURL                    = "DeviceStatusURL";
        public static readonly string DeviceStatusURLText                = "DeviceStatusURLText";
        public static readonly string SuppliesStatusURL                  = "SuppliesStatusURL";
        public static readonly string SuppliesStatusURLText              = "SuppliesStatusURLText";
        public static readonly string AlertURL                           = "AlertURL";
        public static readonly string AlertURLText                       = "AlertURLText";
        public static readonly string HelpURL                            = "HelpURL";
        public static readonly string HelpURLText                        = "HelpURLText";
        public static readonly string Caption                            = "Caption";
        /// <summary>
        /// DevStatusVal and DeviceStatus both hold "DeviceStatus", and DeviceReady and DevReadyVal
        /// both hold "DeviceReady"; DevStatusReady near the top is a separate key with the text
        /// "DevStatusReady".
        /// </summary>
        public static readonly string DevStatusVal                       = "DeviceStatus";
        public static readonly string DeviceStatus                       = "DeviceStatus";
        public static readonly string DeviceReady                        = "DeviceReady";
        public static readonly string DevReadyVal                        = "DeviceReady";
        public static readonly string EmailAddr1                         = "EmailAddr1";
        public static readonly string EmailAddr2                         = "EmailAddr2";

        /// <summary>
        /// "Scanning" is held under four names (DevScanning, DevScanningVal, Scanning, ScnScanning)
        /// and "ADFLoaded" under three (ADFLoaded, ADFLoadedVal, ScnADFLoaded), so any of them
        /// matches the same text.
        /// </summary>
        public static readonly string DevScanningVal                     = "Scanning";
        public static readonly string Scanning                           = "Scanning";
        public static readonly string ADFLoadedVal                       = "ADFLoaded";
        /// <summary>
        /// PrinterAlertsVal and EmailAlertsVal are two-segment paths under Alerts; their last
        /// segments are Pascal case, while EmailAlerts above holds lower-case "emailAlerts".
        /// </summary>
        public static readonly string PrinterAlertsVal                   = "Alerts.PrinterAlerts";
        public static readonly string EmailAlertsVal                     = "Alerts.EmailAlerts";
        /// <summary>
        /// These two paths sit under AlertsEnabled and name addresses 1 and 2 in the segment text,
        /// while EmailAddressAlertsVal further down uses an AlertTree root and puts NumberChar
        /// after EmailAddress.
        /// </summary>
        public static readonly string AlertsEnabledEmailAddr1Alerts      = "AlertsEnabled.EmailAddr1Alerts";
        public static readonly string AlertsEnabledEmailAddr2Alerts      = "AlertsEnabled.EmailAddr2Alerts";
        /// <summary>
        /// These values are the first segment of the PrtX and ScnX paths further down:
        /// PrtEnginePaperJam is "PrinterAlertsSupport" + ".PrintEnginePaperJam".
        /// </summary>
        public static readonly string PrinterAlertsSupportMasks          = "PrinterAlertsSupport";
        public static readonly string ScanToAlertsSupportMasks           = "ScanToAlertsSupport";

        /// <summary>
        /// Each SPS pair is a group path and that same path extended by one black-cartridge
        /// segment: SPSCartridgeLowMasks + ".BlackCartridgeLow" equals SPSBlackCartridgeLow.
        /// </summary>
        public static readonly string SPSCartridgeLowMasks               = "SPS_AlertsSupport.CartridgeLow";
        public static readonly string SPSBlackCartridgeLow               = "SPS_AlertsSupport.CartridgeLow.BlackCartridgeLow";
        public static readonly string SPSNonHPDetectedMasks              = "SPS_AlertsSupport.NonHPCartridgeDetected";
        public static readonly string SPSNonHPBlackCartridgeDetected     = "SPS_AlertsSupport.NonHPCartridgeDetected.NonHPBlackCartridgeDetected";
        public static readonly string SPSMemoryErrorMasks                = "SPS_AlertsSupport.SupplyMemoryError";
        public static readonly string SPSBlackCartridgeMemoryError       = "SPS_AlertsSupport.SupplyMemoryError.BlackCartridgeMemoryError";
        public static readonly string SPSMemoryMissingMasks              = "SPS_AlertsSupport.SupplyMemoryMissing";
        public static readonly string SPSBlackCartridgeMemoryMissing     = "SPS_AlertsSupport.SupplyMemoryMissing.BlackCartridgeMemoryMissing";

        /// <summary>
        /// ScanToAlertsElements is the leading path of the four Alerts.ScanToAlerts members further
        /// down, and the other two hold the same text as ScanToNotificationsMasks and
        /// FaxNotificationsMasks in INotificationsConstants_Fields.
        /// </summary>
        public static readonly string ScanToAlertsElements               = "Alerts.ScanToAlerts";
        public static readonly string ScanToNotificationsElements        = "ScanToNotifications";
        public static readonly string FaxNotificationsElements           = "FaxNotifications";

        /// <summary>
        /// The _Dot prefix ends in a dot, but the E-prefixed paths below join the same first
        /// segment with a slash, so _Dot + "PrintEnginePaperJam" gives
        /// "EmailAddressAlertsSupport.PrintEnginePaperJam", which is not the same text as
        /// EPrtEnginePaperJam.
        /// </summary>
        public static readonly string EmailAddressAlertsSupport_Dot      = "EmailAddressAlertsSupport.";
        public static readonly string EmailAddressAlertsSupport_Status   = "EmailAddressAlertsSupport_Status";
        public static readonly string NumberEmailAddresses               = "AlertTree.NumberEmailAddresses.dataRangeEnd";
        /// <summary>
        /// NumberChar must stay above EmailAddressVal and EmailAddressAlertsVal: static field
        /// initializers run in textual order, so if it moved below them it would still be '\0' when
        /// they are built, and that character would be inserted in its place.
        /// </summary>
        public static readonly char NumberChar                           = '~';
        /// <summary>
        /// Concatenating a string with a char appends that single character, so this is
        /// "AlertTree.AlertsEnabled.EmailAddress~" and the next value is
        /// "AlertTree.AlertsEnabled.EmailAddress~Alerts".
        /// </summary>
        public static readonly string EmailAddressVal                    = "AlertTree.AlertsEnabled.EmailAddress" + NumberChar;
        public static readonly string EmailAddressAlertsVal              = "AlertTree.AlertsEnabled.EmailAddress" + NumberChar + "Alerts";
        /// <summary>
        /// These AlertTree paths carry a root segment that the Alerts paths above lack;
        /// SPSCartridgeLowPercentageMasks + ".BlackCartridgeLowPercentage" equals
        /// SPSBlackCartridgeLowPercentage.
        /// </summary>
        public static readonly string DevStatusReadyMask                 = "AlertTree.DeviceReady";
        public static readonly string SPSCartridgeLowPercentageMasks     = "AlertTree.Alerts.SPS_CartridgeLowPercentage";
        public static readonly string SPSBlackCartridgeLowPercentage     = "AlertTree.Alerts.SPS_CartridgeLowPercentage.BlackCartridgeLowPercentage";

        /// <summary>
        /// The seven PrtX paths and the seven EPrtX paths below end in the same seven leaf names,
        /// one pair per leaf, but use different first segments and separators.
        /// </summary>
        public static readonly string PrtInsufficientMemory              = "PrinterAlertsSupport.PrintInsufficientMemory";
        public static readonly string PrtManualFeedMode                  = "PrinterAlertsSupport.PrintManualFeedMode";
        public static readonly string PrtEngineMispick                   = "PrinterAlertsSupport.PrintEngineMispick";
        public static readonly string PrtEnginePaperJam                  = "PrinterAlertsSupport.PrintEnginePaperJam";
        public static readonly string PrtEngineDoorOpen                  = "PrinterAlertsSupport.PrintEngineDoorOpen";
        public static readonly string PrtEnginePaperOut                  = "PrinterAlertsSupport.PrintEnginePaperOut";
        public static readonly string PrtEngineCartridgeMissing          = "PrinterAlertsSupport.PrintEngineCartridgeMissing";

        public static readonly string EPrtInsufficientMemory             = "EmailAddressAlertsSupport/PrintInsufficientMemory";
        public static readonly string EPrtManualFeedMode                 = "EmailAddressAlertsSupport/PrintManualFeedMode";
        public static readonly string EPrtEngineMispick                  = "EmailAddressAlertsSupport/PrintEngineMispick";
        public static readonly string EPrtEnginePaperJam                 = "EmailAddressAlertsSupport/PrintEnginePaperJam";
        public static readonly string EPrtEngineDoorOpen                 = "EmailAddressAlertsSupport/PrintEngineDoorOpen";
        public static readonly string EPrtEnginePaperOut                 = "EmailAddressAlertsSupport/PrintEnginePaperOut";
        public static readonly string EPrtEngineCartridgeMissing         = "EmailAddressAlertsSupport/PrintEngineCartridgeMissing";

        /// <summary>
        /// ENonHPBlackSupplyDetected's text ends in NonHPBlackCartridgeDetected, the same leaf as
        /// SPSNonHPBlackCartridgeDetected, even though its member name says Supply;
        /// EBlackCartridgeLow likewise shares its leaf with SPSBlackCartridgeLow.
        /// </summary>
        public static readonly string EBlackCartridgeLow                 = "EmailAddressAlertsSupport/BlackCartridgeLow";
        public static readonly string ENonHPBlackSupplyDetected          = "EmailAddressAlertsSupport/NonHPBlackCartridgeDetected";
        public static readonly string EUnauthorizedBlackSupplyDetected   = "EmailAddressAlertsSupport/UnauthorizedBlackCartridgeDetected";
        public static readonly string EBlackSupplyUnauthorized           = "EmailAddressAlertsSupport/BlackCartridgeUnauthorized";
        /// <summary>
        /// Unlike its slash-joined neighbours, this value is dotted and rooted at AlertsEnabled; it
        /// ends in the same two segments as SPSBlackCartridgeLowPercentage.
        /// </summary>
        public static readonly string EBlackCartridgeLowPercentage       = "AlertsEnabled.SPS_CartridgeLowPercentage.BlackCartridgeLowPercentage";

        // scanto
        public static readonly string ScanToADFDoorOpen                  = "Alerts.ScanToAlerts.ADFDoorOpen";
        public static readonly string ScanToADFJam                       = "Alerts.ScanToAlerts.ADFJam";
        public static readonly string ScanToADFMispick                   = "Alerts.ScanToAlerts.ADFMispick";
        public static readonly string ScanCanceled                       = "Alerts.ScanToAlerts.ScanCanceled";
        /// <summary>
        /// The ScnX paths use the same four leaves as the ScanToX paths above, ADFDoorOpen, ADFJam,
        /// ADFMispick and ScanCanceled, but sit under ScanToAlertsSupport instead of
        /// Alerts.ScanToAlerts.
        /// </summary>
        public static readonly string ScnADFDoorOpen                     = "ScanToAlertsSupport.ADFDoorOpen";
        public static readonly string ScnADFJam                          = "ScanToAlertsSupport.ADFJam";
        /// <summary>
        /// Unlike the other Scn members, ScnADFLoaded and ScnScanning carry no path prefix; they
        /// equal ADFLoaded and Scanning above.
        /// </summary>
        public static readonly string ScnADFLoaded                       = "ADFLoaded";
        public static readonly string ScnADFMispick                      = "ScanToAlertsSupport.ADFMispick";
        public static readonly string ScnScanCanceled                    = "ScanToAlertsSupport.ScanCanceled";
        public static readonly string ScnScanning                        = "Scanning";

        /// <summary>
        /// These model names are stored with spaces and a lower-case first word, so an exact,
        /// case-sensitive comparison succeeds only when the compared name has this very form.
        /// </summary>
        public static readonly string hpLaserJet1300                     = "hp LaserJet 1300";
        public static readonly string hpLaserJet1150                     = "hp LaserJet 1150";
        public static readonly string hpLaserJetMongoose                 = "hp LaserJet Mongoose";
        public static readonly string hpLaserJetBFI                      = "hp LaserJet bfi";
        public static readonly string hpLaserJet3380                     = "hp LaserJet 3380 all in one";
        public static readonly string hpLaserJet3020_3030                = "hp LaserJet 3020 3030 all in one";
        public static readonly string hpLaserJet3015                     = "hp LaserJet 3015 all in one";
        public static readonly string hpColorLaserJet2500                = "hp Color LaserJet 2500";
    }
}
