using System;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    /// <summary>
    /// This element mapper contain the raw Xml data for all the alerts on the Alerts UI Page can
    /// display and a list of UiElementMapper.UiAlertID values pointing to this value(s).
    /// </summary>
    [Serializable()]
    public class AlertTableData
    {
        /// <summary>
        /// Holds one row of the alert table. Nothing is validated when it is set: the enums may
        /// stay notSet and the details array may be null, and the methods below handle those states
        /// instead of throwing. Because the class is [Serializable], these private fields and the
        /// hidden field behind the Priority property are what gets serialized.
        /// </summary>
        private UiElementMapper.UiProductStatusAlertID _productStatusAlertID;
        private UiElementMapper.UiAlertSeverity _alertSeverity;
        /// <summary>
        /// Null means no details. Otherwise it holds an array built by a constructor, or an array
        /// passed in by the caller and kept by reference.
        /// </summary>
        private UiAlertsDetails[] _alertDetails;
        /// <summary>
        /// Zero Parameter Constructor to initialize values to 0 (Which is the NotSet state of all enums).
        /// </summary>
        public AlertTableData()
        {
            // Both enums start at notSet, so a default instance reports isAlertPresent() as false
            // and its ToString() is an empty string.
            this._productStatusAlertID = UiElementMapper.UiProductStatusAlertID.notSet;
            this._alertSeverity = UiElementMapper.UiAlertSeverity.notSet;
            // Details stay null rather than an empty array. isSuppliesRelated and ToString both
            // check for null before looping.
            this._alertDetails = null;
            // Every constructor must assign Priority, because its setter is private and nothing
            // can change it after construction. A default instance gets 22, not 0.
            Priority = 22;
        }
        /// <summary>
        /// Constructor to set the productStatusAlertID and alertSeverity values.
        /// </summary>
        /// <param name="productStatusAlertID">productStatusAlertID.</param>
        /// <param name="alertSeverity">alertSeverity</param>
        public AlertTableData(UiElementMapper.UiProductStatusAlertID productStatusAlertID, UiElementMapper.UiAlertSeverity alertSeverity, int priority)
        {
            this._productStatusAlertID = productStatusAlertID;
            this._alertSeverity = alertSeverity;
            // With no details, isSuppliesRelated returns false for this row even for a cartridge
            // alert, because that check needs a markerColor detail.
            this._alertDetails = null;
            // Priority is stored as given. There is no range or uniqueness check, so two rows can
            // share the same priority.
            Priority = priority;
        }
        /// <summary>
        /// Constructor to set the productStatusAlertID, alertSeverity and alertDetails values.
        /// </summary>
        /// <param name="productStatusAlertID">productStatusAlertID</param>
        /// <param name="alertSeverity">alertSeverity</param>
        /// <param name="alertDetails">alertDetails</param>
        public AlertTableData(UiElementMapper.UiProductStatusAlertID productStatusAlertID, UiElementMapper.UiAlertSeverity alertSeverity, UiAlertsDetails alertDetails, int priority)
        {
            this._productStatusAlertID = productStatusAlertID;
            this._alertSeverity = alertSeverity;
            // The single detail is wrapped in a one-element array so the rest of the class only
            // deals with arrays. alertDetails should not be null here: it would become the only
            // element, and isSuppliesRelated and ToString read the fields of every element.
            this._alertDetails = new UiAlertsDetails[1];
            this._alertDetails[0] = alertDetails;
            Priority = priority;
        }
        /// <summary>
        /// Constructor to set the productStatusAlertID, alertSeverity and alertDetails values.
        /// </summary> 
        /// <param name="productStatusAlertID">productStatusAlertID</param>
        /// <param name="alertSeverity">alertSeverity</param>
        /// <param name="alertDetailsCategory">alertDetailsCategory</param>
        /// <param name="alertDetailsData">alertDetailsData</param>
        public AlertTableData(UiElementMapper.UiProductStatusAlertID productStatusAlertID, UiElementMapper.UiAlertSeverity alertSeverity, UiElementMapper.UiAlertDetailsCategory alertDetailsCategory, string alertDetailsData, int priority)
        {
            this._productStatusAlertID = productStatusAlertID;
            this._alertSeverity = alertSeverity;
            // Builds the single detail from its two parts. The string goes into the object-typed
            // data field and is read back through its ToString() when formatting. A null
            // alertDetailsData is allowed and is simply left out of ToString.
            UiAlertsDetails alertsDetails = new UiAlertsDetails();
            alertsDetails._alertDetailsCategory = alertDetailsCategory;
            alertsDetails._alertDetailsData = alertDetailsData;
            // This gives the same one-element shape as the constructor that takes a single detail.
            this._alertDetails = new UiAlertsDetails[1];
            this._alertDetails[0] = alertsDetails;
            Priority = priority;
        }

        /// <summary>
        /// Constructor to set the productStatusAlertID, alertSeverity and alertDetails values.
        /// </summary>
        /// <param name="productStatusAlertID">productStatusAlertID</param>
        /// <param name="alertSeverity">alertSeverity</param>
        /// <param name="alertDetails">alertDetails</param>
        public AlertTableData(UiElementMapper.UiProductStatusAlertID productStatusAlertID, UiElementMapper.UiAlertSeverity alertSeverity, UiAlertsDetails[] alertDetails, int priority)
        {
            this._productStatusAlertID = productStatusAlertID;
            this._alertSeverity = alertSeverity;
            // The caller's array is kept by reference, not copied, so later changes to its
            // elements show up in this row. Null is accepted and means no details, as in the
            // constructor without details. Its elements should not be null, for the same reason as
            // in the single-detail constructor.
            this._alertDetails = alertDetails;
            Priority = priority;
        }

        /// <summary>
        /// Priority value used when Sorting. The First item in the list will have priority 0 and it will
        /// increment from there.
        /// </summary>
        public int Priority { get; private set; }

        /// <summary>
        /// Event Code.
        /// </summary>
        public UiElementMapper.UiProductStatusAlertID productStatusAlertID
        {
            get { return _productStatusAlertID; }
            // The value is not checked. Assigning notSet makes isAlertPresent() return false and
            // makes ToString() return an empty string.
            set { _productStatusAlertID = value; }
        }

        /// <summary>
        /// The severity of the alert.
        /// </summary>
        public UiElementMapper.UiAlertSeverity alertSeverity
        {
            get { return _alertSeverity; }
            // Assigning notSet here makes isAlertPresent() return false. ToString() still prints
            // the row, with notSet as the severity name.
            set { _alertSeverity = value; }
        }

        /// <summary>
        /// Additional details for alert.
        /// </summary>
        public UiAlertsDetails[] alertDetails
        {
            // Returns the stored array itself, so changing its elements changes this row.
            get { return _alertDetails; }
            // Null is accepted and means no details.
            set { _alertDetails = value; }
        }

        /// <summary>
        /// This method checks whether an alert is present.
        /// </summary>
        /// <returns>true when alert exists</returns>
        public bool isAlertPresent()
        {
            // A row counts as present only when both the ID and the severity are set. If either is
            // notSet the result is false, whatever the details hold.
            if (((this._productStatusAlertID.Equals(UiElementMapper.UiProductStatusAlertID.notSet)) ||
                 (this._alertSeverity.Equals(UiElementMapper.UiAlertSeverity.notSet))))
                return false;
            else
                return true;
        }

        /// <summary>
        /// This method checks whether an alert is related to supplies.  
        /// </summary>
        /// <returns>true when alert is supplies related</returns>
        public bool isSuppliesRelated()
        {
            bool suppliesAlert = false;
            // Two conditions must both hold: the ID is one of these four, and at least one detail
            // has category markerColor. For example, a cartridgeLow row whose details are null,
            // empty, or hold only other categories returns false.
            if ((this._productStatusAlertID.Equals(UiElementMapper.UiProductStatusAlertID.cartridgeLow)) ||
                 (this._productStatusAlertID.Equals(UiElementMapper.UiProductStatusAlertID.cartridgeVeryLow)) ||
                 (this._productStatusAlertID.Equals(UiElementMapper.UiProductStatusAlertID.replaceCartridgeOut)) ||
                 (this._productStatusAlertID.Equals(UiElementMapper.UiProductStatusAlertID.mpaccoActive))
               )
            {
                // Null details mean there is no markerColor entry, so the result stays false.
                if (this._alertDetails != null)
                {
                    foreach (UiAlertsDetails details in this._alertDetails)
                    {
                        if (details._alertDetailsCategory.Equals(UiElementMapper.UiAlertDetailsCategory.markerColor))
                        {
                            suppliesAlert = true;
                            // One markerColor entry is enough, so later entries are not examined.
                            break;
                        }
                    }
                }
            }
            // The result is false unless both the ID check and the markerColor check succeeded.
            return suppliesAlert;
        }

        /// <summary>
        /// Method to get the string content.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            System.Text.StringBuilder pstAlertTableData = new System.Text.StringBuilder();
            // Only the ID decides whether anything is printed. With ID notSet the result is an
            // empty string, even when the severity and details are set.
            if (!this._productStatusAlertID.Equals(UiElementMapper.UiProductStatusAlertID.notSet))
            {
                // Fields are joined by single spaces in this order: ID, severity, then for each
                // detail its category and, if present, its data. For example, ID cartridgeLow with
                // one markerColor detail whose data is "K" gives "cartridgeLow " + severity name +
                // " markerColor K".
                pstAlertTableData.Append(_productStatusAlertID.ToString()).Append(" ").Append(_alertSeverity.ToString());
                // A null or empty details array prints only the ID and the severity.
                if ((_alertDetails != null) && (_alertDetails.Length > 0))
                {
                    foreach (UiAlertsDetails details in _alertDetails)
                    {
                        pstAlertTableData.Append(" ").Append(details._alertDetailsCategory.ToString());
                        // A detail without data still adds its category name, so the output can
                        // end with a category that has no value after it.
                        if (details._alertDetailsData != null)
                        {
                            // The data is an object, so its own ToString() decides the text. For a
                            // string, that is the string itself.
                            pstAlertTableData.Append(" ").Append(details._alertDetailsData.ToString());
                        }
                    }
                }
            }
            return pstAlertTableData.ToString();
        }

        /// <summary>
        /// This element mapper contain the raw Xml data for additional details on a Product Status Alert entry.
        /// It contains a list of UiElementMapper.UiAlertDetailsCategory values pointing to this value(s).
        /// </summary>
        [Serializable()]
        public class UiAlertsDetails
        {
            /// <summary>
            /// Category and data are public fields with no checks on them. The category is always
            /// printed by AlertTableData.ToString. isSuppliesRelated only looks for markerColor.
            /// </summary>
            public UiElementMapper.UiAlertDetailsCategory _alertDetailsCategory;
            /// <summary>
            /// Typed as object, so any value can be stored. Under binary serialization of the
            /// enclosing row, the runtime type of this value must itself be serializable, or
            /// serialization throws.
            /// </summary>
            public object _alertDetailsData;
        }
    }

    /// <summary>
    /// Base Event Log Page Helper Mappers.
    /// The object in this element mappers will allow access to the event log data depending on UI implementation.
    /// </summary>
    public abstract class EventLogPageElementHelperMapper : EventLogPageElementMapper
    {
        /// <summary>
        /// Protected, so only derived mappers create it. A derived class must override the three
        /// abstract members below, and those overrides also serve as its implementation of
        /// EventLogPageElementMapper.
        /// </summary>
        protected EventLogPageElementHelperMapper(XmlObjectManager xmlObjManager)
        {
        }
        /// <summary>
        /// List of Events in the Event Log.
        /// </summary>
        public abstract EventLogEntry[] EventLogEntryList { get; }

        /// <summary>
        /// Maximum number of events that could be logged.
        /// </summary>
        public abstract int MaximumNumberOfEntries { get; }

        /// <summary>
        /// The number of events logged.
        /// </summary>
        public abstract int NumberEntriesInUse { get; }


    }

    /// <summary>
    /// Base Event Log Entry.
    /// </summary>
    public abstract class EventLogEntry
    {
        /// <summary>
        /// A Numeral ID for the Event.
        /// </summary>
        public abstract int Id { get; }

        /// <summary>
        /// Event Code.
        /// </summary>
        public abstract string Code { get; }

        /// <summary>
        /// The Amount of Pages printed who this event was logged.
        /// </summary>
        public abstract int PageCount { get; }
    }

    /// <summary>
    /// This interface contains all the methods that are required to get the Alerts UI Page data.
    /// </summary>
    public interface AlertsElementMapper
    {
        /// <summary>
        /// This value contains a list of Status Category messages from the Device.
        /// </summary>
        UiElementMapper.UiStatusCategory[] StatusMessages { get;}

        /// <summary>
        /// This value contains a list of AlertTableData objects, the AlertTableData object contains
        /// a list of UiProductStatusAlertID values, the idication severity and an optional
        /// list of AlertDetails.
        /// </summary>
        AlertTableData[] AlertTable { get;}

        /// <summary>
        /// This value contains a list of SuppliesStatusData objects, each element in the list contains
        /// a list of UiSuppliesAlertCodes values corresponding with printer supply labels and values.
        /// </summary>
        SuppliesStatusData[] SuppliesStatus { get;}

        /// <summary>
        /// This method will return a list of supported UiConsumableLabelCodes values we could use to
        /// include in the SupllicesTable data.
        /// </summary>
        /// <returns>UiConsumableLabelCodes[]</returns>
        UiElementMapper.UiConsumableLabelCodes[] getSupportedConsumableLabelCodes(); 
    }

    /// <summary>
    /// This interface contains all the methods that are required to get the Color Usage Log
    /// UI Page data.
    /// </summary>
    public interface ColorUsageLogElementMapper
    {
        /// <summary>
        /// Product Name.
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// Product Serial Number.
        /// </summary>
        string ProductSerialNumber { get; }

        /// <summary>
        /// ColorUsageJobLogEntry[] object containing all of the Color Usage Job Log Entries.
        /// </summary>
        ColorUsageJobLogEntry[] ColorUsageJobLogList { get; }

        /// <summary>
        /// LogTotalEntries value that contains the number of Color Usage Job Log entries.
        /// </summary>
        int LogTotalEntries { get; }

        /// <summary>
        /// LogTotalMonoSides value that contains the Sum of Black Pages for the Color Usage Job Log.
        /// </summary>
        int LogTotalMonoSides { get; }

        /// <summary>
        /// LogTotalColorSides value that contains the Sum of Color Pages for the Color Usage Job Log.
        /// </summary>
        int LogTotalColorSides { get; }

        /// <summary>
        /// LogTotalSides value that contains the Sum of Color and Black Sides for the Color Usage Job Log.
        /// </summary>
        int LogTotalSides { get; }
        
        void ClearColorUsageJobLog();

    }

    /// <summary>
    /// This interface contains all of the methods to store and retrieve the Device Configuration
    /// UI page data.
    /// </summary>
    public interface DeviceConfigPageElementMapper
    {
        /// <summary>
        /// product Name.
        /// </summary>
        string ProductName { get; }

        /// <summary>
        /// Formatter Number.
        /// </summary>
        string FormatterNumber { get; }

        /// <summary>
        /// Product Serial Number.
        /// </summary>
        string ProductSerialNumber { get; }

        /// <summary>
        /// Service Id.
        /// </summary>
        string ServiceId { get; }

        /// <summary>
        /// Firmware Date code.
        /// </summary>
        string FirmwareDatecode { get; }

        /// <summary>
        /// Telecom firmware version.
        /// </summary>
        string TelecomVersion { get; }

        /// <summary>
        /// This element indicates if the ADF feature is supported by the Device.
        /// </summary>
        bool AdfSupported { get; }

        /// <summary>
        /// This element indicates if the ADF feature is installed on Device.
        /// </summary>
        bool AdfInstalled { get; }

        /// <summary>
        /// The Device support for color.
        /// </summary>
        bool ColorSupported { get; }

        /// <summary>
        /// The Device color support is enabled.
        /// </summary>
        bool ColorEnabled { get; }

        /// <summary>
        /// The Device supports the maximum print resolution feature.
        /// </summary>
        bool MaxMonoPrintResolutionSupported { get; }

        /// <summary>
        /// The maximum black print resolution supported by the Device.
        /// </summary>
        string MaxMonoPrintResolution { get; }

        /// <summary>
        /// The Device supports the maximum print resolution feature.
        /// </summary>
        bool MaxColorPrintResolutionSupported { get; }

        /// <summary>
        /// The maximum color print resolution supported by the Device.
        /// </summary>
        string MaxColorPrintResolution { get; }

        /// <summary>
        /// Device Controller Number.
        /// </summary>
        string ControllerNumber { get; }

        /// <summary>
        /// The Device description.
        /// </summary>
        string DeviceDescription { get; }

        /// <summary>
        /// The Device current language.
        /// </summary>
        string DeviceLanguage { get; }

        /// <summary>
        /// Device Language support.
        /// </summary>
        System.Collections.ArrayList DeviceLanguageSupport { get; }

        /// <summary>
        /// The Device Asset Number.
        /// </summary>
        string AssetNumber { get; }

        /// <summary>
        /// Device Company Name.
        /// </summary>
        string CompanyName { get; }

        /// <summary>
        /// Device Contact Person.
        /// </summary>
        string ContactPerson { get; }

        /// <summary>
        /// Device Password.
        /// </summary>
        bool PasswordSet { get; }

        /// <summary>
        /// The Device support of the embedded Web Server password.
        /// </summary>
        bool PasswordSetSupported { get; }

        /// <summary>
        /// Ethernet hardware address.
        /// </summary>
        string HardwareAddress { get; }

        ///<summary>
        /// The default Ethernet host name.
        ///</summary>
        string DefaultHostName { get; }

        ///<summary>
        /// Device IP address.
        ///</summary>
        string IpAddress { get; }

        ///<summary>
        /// Device IPv6 address.
        ///</summary>
        string Ipv6Address { get; }

        /// <summary>
        /// Obtaining the Device IPv4 status.
        /// </summary>
        string Ipv4Status { get; }

        /// <summary>
        /// Obtaining the Device IPv6 status.
        /// </summary>
        string Ipv6Status { get; }

        /// <summary>
        /// Device IPv4 Status support.
        /// </summary>
        System.Collections.ArrayList Ipv4StatusSupport { get; }

        /// <summary>
        /// Device IPv6 Status support.
        /// </summary>
        System.Collections.ArrayList Ipv6StatusSupport { get; }

        /// <summary>
        /// Device support for displaying the IP Address on the control panel.
        /// </summary>
        bool ShowIpOnCpSupported { get; }

        /// <summary>
        /// The setting to display or not the IP address on the control panel.
        /// </summary>
        bool ShowIpOnCp { get; }

        /// <summary>
        /// The Device Total Memory.
        /// </summary>
        string TotalMemory { get; }

        /// <summary>
        /// The Device memory still available.
        /// </summary>
        string AvailableMemory { get; }

        /// <summary>
        /// The Device support for PCL.
        /// </summary>
        bool PclSupported { get; }
    
        /// <summary>
        /// The device support for PCL5C.
        /// </summary>
        bool Pcl5cSupported { get; }
    
        /// <summary>
        /// The Device support for PCL5E.
        /// </summary>
        bool Pcl5eSupported { get; }

        /// <summary>
        /// The Device support for Postscript.
        /// </summary>
        bool PsSupported { get; }

        /// <summary>
        /// Deivce support for PCL-XL.
        /// </summary>
        bool PclXlSupported { get; }

        /// <summary>
        /// The Device DIMM1 enabled status.
        /// </summary>
        bool DIMM1Enabled { get; }

        /// <summary>
        /// The Device DIMM2 enabled status.
        /// </summary>
        bool DIMM2Enabled { get; }

        /// <summary>
        /// The Device DIMM1 Side 1 size.
        /// </summary>
        string DIMM1_Side1Size { get; }

        /// <summary>
        /// The Device DIMM1 Side 1 Type.
        /// </summary>
        string DIMM1_Side1Type { get; }

        /// <summary>
        /// The Device DIMM1 Side 2 Size
        /// </summary>
        string DIMM1_Side2Size { get; }

        /// <summary>
        /// The Device DIMM1 Side 2 Type.
        /// </summary>
        string DIMM1_Side2Type { get; }

        /// <summary>
        /// Deivce DIMM1 Type support.
        /// </summary>
        System.Collections.ArrayList DIMM1_TypeSupport { get; }

        /// <summary>
        /// The Device Total Pages Printed.
        /// </summary>
        int TotalPagesPrinted { get; }

        /// <summary>
        /// Device support for Total pages printed.
        /// </summary>
        bool TotalPagesPrintedSupported { get; }

        /// <summary>
        /// The Device Total Color Pages Printed.
        /// </summary>
        int TotalColorPagesPrinted { get; }

        /// <summary>
        /// Device support for Total Color pages printed.
        /// </summary>
        bool TotalColorPagesPrintedSupported { get; }

        /// <summary>
        /// The Device Total Monochrome Pages Printed.
        /// </summary>
        int TotalMonoPagesPrinted { get; }

        /// <summary>
        /// Device support for Total Monochrome Pages Printed.
        /// </summary>
        bool TotalMonoPagesPrintedSupported { get; }

        /// <summary>
        /// The Device Total Duplex Pages Printed.
        /// </summary>
        int TotalDuplexPagesPrinted { get; }

        /// <summary>
        /// Deivce support for Total Duplex Pages Printed.
        /// </summary>
        bool TotalDuplexPagesPrintedSupported { get; }

        /// <summary>
        /// The Device total of Pages Mispicked.
        /// </summary>
        int TotalPagesMispicked { get; }

        /// <summary>
        /// Device support for total of Pages Mispicked.
        /// </summary>
        bool TotalPagesMispickedSupported { get; }

        /// <summary>
        /// The Device total of Pages Jammed.
        /// </summary>
        int TotalPagesJammed { get; }

        /// <summary>
        /// Device support for total of Pages Jammed.
        /// </summary>
        bool TotalPagesJammedSupported { get; }

        /// <summary>
        /// The Device total of pages printed using Economode.
        /// </summary>
        int TotalPagesEconomode { get; }

        /// <summary>
        /// Device support for Economode page count.
        /// </summary>
        bool TotalPagesEconomodeSupported { get; }

        /// <summary>
        /// The Device Pages Printed using PCL6.
        /// </summary>
        int TotalPCL6PagesPrinted { get; }

        /// <summary>
        /// Device support for verifying Total of Pages printed using PCL6.
        /// </summary>
        bool TotalPCL6PagesPrintedSupported { get; }

        /// <summary>
        /// The Device total Pages printed using Postscript.
        /// </summary>
        int TotalPSPagesPrinted { get; }

        /// <summary>
        /// Device support for Postscript page count.
        /// </summary>
        bool TotalPSPagesPrintedSupported { get; }

        /// <summary>
        /// The total Pages printed using PCL.
        /// </summary>
        int TotalPCLPagesPrinted { get; }

        /// <summary>
        /// The Device support for PCL total page count.
        /// </summary>
        bool TotalPCLPagesPrintedSupported { get; }

        /// <summary>
        /// The Device total of Photo Color Pages printed.
        /// </summary>
        int PhotoColorPagesPrinted { get; }

        /// <summary>
        /// Device support for total Photo Color Pages printed.
        /// </summary>
        bool PhotoColorPagesPrintedSupported { get; }

        /// <summary>
        /// The Device total of Photo Monochrome Pages printed.
        /// </summary>
        int PhotoMonoPagesPrinted { get; }

        /// <summary>
        /// Device support for total of Photo Monochrome Pages printed.
        /// </summary>
        bool PhotoMonoPagesPrintedSupported { get; }

        /// <summary>
        /// The Device total of Compact Flash card insertions.
        /// </summary>
        int PhotoCompactFlashInsertCount { get; }

        /// <summary>
        /// Device support for Compact Flash card insert count.
        /// </summary>
        bool PhotoCompactFlashInsertCountSupported { get; }

        /// <summary>
        /// The Device Total Memory Stick card inserts.
        /// </summary>
        int PhotoMemoryStickInsertCount { get; }

        /// <summary>
        /// Device support for Memory Stick card insertion counts.
        /// </summary>
        bool PhotoMemoryStickInsertCountSupported { get; }

        /// <summary>
        /// The Device total insertion count for Memory Stick Pro.
        /// </summary>
        int PhotoMemoryStickProInsertCount { get; }

        /// <summary>
        /// Device support for Memory Stick Pro insertion count.
        /// </summary>
        bool PhotoMemoryStickProInsertCountSupported { get; }

        /// <summary>
        /// The Device total insertion count for SmartMedia.
        /// </summary>
        int PhotoSmartMediaInsertCount { get; }

        /// <summary>
        /// Device support for SmartMedia Insert count.
        /// </summary>
        bool PhotoSmartMediaInsertCountSupported { get; }

        /// <summary>
        /// The Device total insertion counts for Secure Digital cards.
        /// </summary>
        int PhotoSecureDigitalInsertCount { get; }

        /// <summary>
        /// Device support for Secure Digital insertion counts.
        /// </summary>
        bool PhotoSecureDigitalInsertCountSupported { get; }

        /// <summary>
        /// The Device total insertion counts for MMC cards.
        /// </summary>
        int PhotoMMCInsertCount { get; }

        /// <summary>
        /// Device support for monitoring MMC card insertion counts.
        /// </summary>
        bool PhotoMMCInsertCountSupported { get; }

        /// <summary>
        /// The Device total insertion counts for XD cards.
        /// </summary>
        int PhotoXDInsertCount { get; }

        /// <summary>
        /// Device support for monitoring XD card insertion counts.
        /// </summary>
        bool PhotoXDInsertCountSupported { get; }

        /// <summary>
        /// The Device total of pages printed using the PictBridge interface.
        /// </summary>
        int PictBridgePagesPrinted { get; }

        /// <summary>
        /// Device support for monitoring PictBridge pages printed.
        /// </summary>
        bool PictBridgePagesPrintedSupported { get; }

        /// <summary>
        /// The Device total of PictBridge connections.
        /// </summary>
        int PictBridgeConnections { get; }

        /// <summary>
        /// Device support for monitoring PictBridge connections.
        /// </summary>
        bool PictBridgeConnectionsSupported { get; }

        /// <summary>
        /// The Device total of pages scanned using the flatbed.
        /// </summary>
        int CopyFlatbedPagesScanned { get; }

        /// <summary>
        /// Device support for monitoring Flatbed pages scanned count.
        /// </summary>
        bool CopyFlatbedPagesScannedSupported { get; }

        /// <summary>
        /// The Device total of pages scanned using the ADF.
        /// </summary>
        int CopyADFPagesScanned { get; }

        /// <summary>
        /// Device support for monitoring ADF pages scanned count.
        /// </summary>
        bool CopyADFPagesScannedSupported { get; }

        /// <summary>
        /// The Device total of Monochrome Pages Printed in Copy mode.
        /// </summary>
        int CopyMonoPagesPrinted { get; }

        /// <summary>
        /// Device support for Copy mode monochrome page count.
        /// </summary>
        bool CopyMonoPagesPrintedSupported { get; }

        /// <summary>
        /// The Device total of Color Pages Printed in Copy mode.
        /// </summary>
        int CopyColorPagesPrinted { get; }

        /// <summary>
        /// Device support for Copy mode color page count.
        /// </summary>
        bool CopyColorPagesPrintedSupported { get; }

        /// <summary>
        /// The Device total of pages scanned to the host via the ADF.
        /// </summary>
        int ScanADFPagesToHost { get; }

        /// <summary>
        /// Device support for ADF pages scanned to the host.
        /// </summary>
        bool ScanADFPagesToHostSupported { get; }

        /// <summary>
        /// The Device total of pages scanned to the host via the Flatbed.
        /// </summary>
        int ScanFlatbedPagesToHost { get; }

        /// <summary>
        /// Device support for Flatbed page counts.
        /// </summary>
        bool ScanFlatbedPagesToHostSupported { get; }

        /// <summary>
        /// The Device Fax feature enabled state.
        /// </summary>
        bool FaxEnabled { get; }

        /// <summary>
        /// The Device Fax feature is supported.
        /// </summary>
        bool FaxSupported { get; }

        /// <summary>
        /// The Device total of Fax pages scanned through the ADF.
        /// </summary>
        int FaxADFPagesScanned { get; }

        /// <summary>
        /// Device support for Fax ADF Pages Scanned.
        /// </summary>
        bool FaxADFPagesScannedSupported { get; }

        /// <summary>
        /// The Device total of Fax pages scanned through the Flatbed.
        /// </summary>
        int FaxFlatbedPagesScanned { get; }

        /// <summary>
        /// Device support for Fax Flatbed Pages Scanned.
        /// </summary>
        bool FaxFlatbedPagesScannedSupported { get; }

        /// <summary>
        /// The Device total of Fax pages printed.
        /// </summary>
        int FaxPagesPrinted { get; }

        /// <summary>
        /// Device support for Fax Pages Printed.
        /// </summary>
        bool FaxPagesPrintedSupported { get; }

        /// <summary>
        /// The Device total of Fax pages sent from a PC.
        /// </summary>
        int FaxPagesSentFromPC { get; }

        /// <summary>
        /// Device support for Fax Pages Sent.
        /// </summary>
        bool FaxPagesSentFromPCSupported { get; }

        /// <summary>
        /// The Device total of Fax pages received to a PC.
        /// </summary>
        int FaxPagesReceivedToPC { get; }

        /// <summary>
        /// Device support for Fax Pages received.
        /// </summary>
        bool FaxPagesReceivedToPCSupported { get; }

        /// <summary>
        /// The Device total of ADF Scanner Engine pages.
        /// </summary>
        int ScannerEngineTotalADFPages { get; }

        /// <summary>
        /// Device support for ADF Scanner Engine Page counts.
        /// </summary>
        bool ScannerEngineTotalADFPagesSupported { get; }

        /// <summary>
        /// The Device total of Flatbed Scanner Engine pages.
        /// </summary>
        int ScannerEngineTotalFlatbedPages { get; }

        /// <summary>
        /// Device support for Flatbed Scanner Engine page counts.
        /// </summary>
        bool ScannerEngineTotalFlatbedPagesSupported { get; }

        /// <summary>
        /// The Device total of pages jammed in ADF.
        /// </summary>
        int ScannerEnginePagesJammed { get; }

        /// <summary>
        /// Device support for Scanner Engine Pages Jammed.
        /// </summary>
        bool ScannerEnginePagesJammedSupported { get; }

        /// <summary>
        /// The Device default paper size.
        /// </summary>
        string DefaultPaperSize { get; }

        /// <summary>
        /// The Device paper size support list.
        /// </summary>
        System.Collections.ArrayList DefaultPaperSizeSupport { get; }

        /// <summary>
        /// Device default paper type.
        /// </summary>
        string DefaultPaperType { get; }

        /// <summary>
        /// Device paper type support list.
        /// </summary>
        System.Collections.ArrayList DefaultPaperTypeSupport { get; }

        /// <summary>
        /// The Device support for Tray 1 paper size.
        /// </summary>
        bool Tray1SizeSupported { get; }

        /// <summary>
        /// The Device Tray 1 paper size.
        /// </summary>
        string Tray1Size { get; }

        /// <summary>
        /// The Device Tray 1 paper size list.
        /// </summary>
        System.Collections.ArrayList Tray1SizeSupport { get; }

        /// <summary>
        /// The Device support for Tray 1 paper type.
        /// </summary>
        bool Tray1TypeSupported { get; }

        /// <summary>
        /// The Device Tray 1 paper type.
        /// </summary>
        string Tray1Type { get; }

        /// <summary>
        /// The Device Tray 1 paper type list.
        /// </summary>
        System.Collections.ArrayList Tray1TypeSupport { get; }

        /// <summary>
        /// The Device support for Tray 2 paper size.
        /// </summary>
        bool Tray2SizeSupported { get; }

        /// <summary>
        /// The Device Tray 2 paper size.
        /// </summary>
        string Tray2Size { get; }

        /// <summary>
        /// The Device Tray 2 paper size list.
        /// </summary>
        System.Collections.ArrayList Tray2SizeSupport { get; }

        /// <summary>
        /// The Device support for Tray 2 paper type.
        /// </summary>
        bool Tray2TypeSupported { get; }

        /// <summary>
        /// The Device Tray 2 paper type.
        /// </summary>
        string Tray2Type { get; }

        /// <summary>
        /// The Device Tray 2 paper type list.
        /// </summary>
        System.Collections.ArrayList Tray2TypeSupport { get; }

        /// <summary>
        /// The Device support for Tray 3 paper size.
        /// </summary>
        bool Tray3SizeSupported { get; }

        /// <summary>
        /// The Device Tray 3 paper size.
        /// </summary>
        string Tray3Size { get; }

        /// <summary>
        /// The Device Tray 3 paper size list.
        /// </summary>
        System.Collections.ArrayList Tray3SizeSupport { get; }

        /// <summary>
        /// The Device support for Tray 3 paper type.
        /// </summary>
        bool Tray3TypeSupported { get; }

        /// <summary>
        /// The Device Tray 3 paper type.
        /// </summary>
        string Tray3Type { get; }

        /// <summary>
        /// The Device Tray 3 paper type list.
        /// </summary>
        System.Collections.ArrayList Tray3TypeSupport { get; }

        /// <summary>
        /// The Device paper Timeout time setting.
        /// </summary>
        int PaperOutTime { get; }

        /// <summary>
        /// The Device action when paper runs out during a print job.
        /// </summary>
        string PaperOutAction { get; }

        /// <summary>
        /// The Device Take media from manually feed path.
        /// </summary>
        bool ManualFeed { get; }

        /// <summary>
        /// The Device Enabled feature Enabling/disabling Manual feed.
        /// </summary>
        bool ManualFeedSupported { get; }

        /// <summary>
        /// The device duplex state used by default.
        /// </summary>
        bool Duplex { get; }

        /// <summary>
        /// The device support to override the duplex settings for a job.
        /// </summary>
        bool DuplexSupported { get; }

        /// <summary>
        /// The attribute controlling how the pages on a duplexed page should be 
        /// bound together. Bind along the long side of the page (long edge), or
        /// along the short side of the page (short edge).
        /// </summary>
        string DuplexBind { get; }

        /// <summary>
        /// The Device support for specifying how the pages are bound together.
        /// </summary>
        System.Collections.ArrayList DuplexBindSupport { get; }

        /// <summary>
        /// The Device Media Mode mode support.
        /// </summary>
        System.Collections.ArrayList MediaTypeModeSupport { get; }

        /// <summary>
        /// The Media type support for Plain media type.
        /// </summary>
        string PlainMediaType { get; }

        /// <summary>
        /// The Media type support for HP Matte 90g media type.
        /// </summary>
        string HPMatte90gMediaType { get; }

        /// <summary>
        /// The Media type support for HP Matte 105g media type.
        /// </summary>
        string HPMatte105gMediaType { get; }

        /// <summary>
        /// The Media type support for HP Matte 120g media type.
        /// </summary>
        string HPMatte120gMediaType { get; }

        /// <summary>
        /// The Media type support for HP Matte 160g media type.
        /// </summary>
        string HPMatte160gMediaType { get; }

        /// <summary>
        /// The Media type support for HP Cover media type.
        /// </summary>
        string HPCoverMediaType { get; }

        /// <summary>
        /// The Media type support for HP Matte Photo media type.
        /// </summary>
        string HPMattePhotoMediaType { get; }

        /// <summary>
        /// The Media type support for HP Glossy 130g media type.
        /// </summary>
        string HPGlossy130gMediaType { get; }

        /// <summary>
        /// The Media type support for HP Glossy 120g media type.
        /// </summary>
        string HPGlossy120gMediaType { get; }

        /// <summary>
        /// The Media type support for HP Glossy 160g media type.
        /// </summary>
        string HPGlossy160gMediaType { get; }

        /// <summary>
        /// The Media type support for HP Tri-Glossy 160g media type.
        /// </summary>
        string HPTriGlossy160gMediaType { get; }

        /// <summary>
        /// The Media type support for HP Glossy Photo media type.
        /// </summary>
        string HPGlossyPhotoMediaType { get; }

        /// <summary>
        /// The Media type support for HP Photo media type.
        /// </summary>
        string HPPhotoMediaType { get; }

        /// <summary>
        /// The Media type support for HP Photo Plus media type.
        /// </summary>
        string HPPhotoPlusMediaType { get; }

        /// <summary>
        /// The Media type support for HP Premium Cover media type.
        /// </summary>
        string HPPremiumCoverMediaType { get; }

        /// <summary>
        /// The Media type support for HP Premium Plus Photo media type.
        /// </summary>
        string HPPremiumPlusPhotoMediaType { get; }

        /// <summary>
        /// The Media type support for Light media type.
        /// </summary>
        string LightMediaType { get; }

        /// <summary>
        /// The Media type support for Mid-Weight media type.
        /// </summary>
        string MidWeightMediaType { get; }

        /// <summary>
        /// The Media type support for Heavy media type.
        /// </summary>
        string HeavyMediaType { get; }

        /// <summary>
        /// The Media type support for Extra Heavy media type.
        /// </summary>
        string ExtraHeavyMediaType { get; }

        /// <summary>
        /// The Media type support for Cardstock media type.
        /// </summary>
        string CardStockMediaType { get; }

        /// <summary>
        /// The Media type support for Light Glossy media type.
        /// </summary>
        string LightGlossyMediaType { get; }

        /// <summary>
        /// The Media type support for Gloss media type.
        /// </summary>
        string GlossMediaType { get; }

        /// <summary>
        /// The Media type support for Heavy Gloss media type.
        /// </summary>
        string HeavyGlossMediaType { get; }

        /// <summary>
        /// The Media type support for Extra Heavy Gloss media type.
        /// </summary>
        string XHeavyGlossyMediaType { get; }

        /// <summary>
        /// The Media type support for Card Glossy media type.
        /// </summary>
        string CardGlossyMediaType { get; }

        /// <summary>
        /// The Media type support for Transparency media type.
        /// </summary>
        string TransparencyMediaType { get; }

        /// <summary>
        /// The Media type support for Labels media type.
        /// </summary>
        string LabelsMediaType { get; }

        /// <summary>
        /// The Media type support for LetterHead media type.
        /// </summary>
        string LetterheadMediaType { get; }

        /// <summary>
        /// The Media type support for Envelope media type.
        /// </summary>
        string EnvelopeMediaType { get; }

        /// <summary>
        /// The Media type support for Heavy Envelope media type.
        /// </summary>
        string HeavyEnvelopeMediaType { get; }

        /// <summary>
        /// The Media type support for PrePrinted media type.
        /// </summary>
        string PreprintedMediaType { get; }

        /// <summary>
        /// The Media type support for PrePunched media type.
        /// </summary>
        string PrepunchedMediaType { get; }

        /// <summary>
        /// The Media type support for Color media type.
        /// </summary>
        string ColoredMediaType { get; }   

        /// <summary>
        /// The Media type support for Bond media type.
        /// </summary>
        string BondMediaType { get; }

        /// <summary>
        /// The Media type support for Recycled media type.
        /// </summary>
        string RecycledMediaType { get; }

        /// <summary>
        /// The Media type support for Rough media type.
        /// </summary>
        string RoughMediaType { get; }
    
        /// <summary>
        /// The Media type support for Heavy/Rough media.
        /// </summary>
        string HeavyRoughMediaType { get; }

        /// <summary>
        /// The Media type support for Tough media type.
        /// </summary>
        string ToughMediaType { get; }

        /// <summary>
        /// The Media type support for Opaque Film media type.
        /// </summary>
        string OpaqueFilmMediaType { get; }

        /// <summary>
        /// The Device Auto Continue feature enabled state.
        /// </summary>
        bool AutoContinue { get; }

        /// <summary>
        /// The Device Enabling/disabling Auto Continue feature support.
        /// </summary>
        bool AutoContinueSupported { get; }

        /// <summary>
        /// Device nunber of Copies.
        /// </summary>
        int Copies { get; }

        /// <summary>
        /// The Device support for number of copies.
        /// </summary>
        bool CopiesSupported { get; }

        /// <summary>
        /// Device support for a PCL font command.
        /// </summary>
        string Courier { get; }

        /// <summary>
        /// The Device Orientation type.
        /// </summary>
        string Orientation { get; }

        /// <summary>
        /// The Device RET printing state.
        /// </summary>
        bool Ret { get; }

        /// <summary>
        /// The Device support for RET printing.
        /// </summary>
        bool RetSupported { get; }

        /// <summary>
        /// The Device Wide A4 printing mode state.
        /// </summary>
        bool WideA4 { get; }

        /// <summary>
        /// The Device support for Wide A4 printing mode.
        /// </summary>
        bool WideA4Supported { get; }

        /// <summary>
        /// The Device Economode state.
        /// </summary>
        bool Economode { get; }

        /// <summary>
        /// The Device support for Economode.
        /// </summary>
        bool EconomodeSupported { get; }

        /// <summary>
        /// The Device Black Print density value.
        /// </summary>
        int BlackPrintDensity { get; }

        /// <summary>
        /// The Device support for Black Print density.
        /// </summary>
        bool BlackPrintDensitySupported { get; }

        /// <summary>
        /// The Device Fast First Page Out enabled state.
        /// </summary>
        bool FastFirstPageOut { get; }

        /// <summary>
        /// The Device support for Fast First Print Out enabled feature.
        /// </summary>
        bool FastFirstPageOutSupported { get; }

        /// <summary>
        /// Device time out timer value.
        /// </summary>
        int ConnectionTimeout { get; }

        /// <summary>
        ///  The Device support for Device timeout timer.
        /// </summary>
        bool ConnectionTimeoutSupported { get; }

        /// <summary>
        /// The Device jam recovery type.
        /// </summary>
        string JamRecovery { get; }

        /// <summary>
        /// The Device jam recovery Support.
        /// </summary>
        System.Collections.ArrayList JamRecoverySupport { get; }

        /// <summary>
        /// The Device PCL5 Font Source.
        /// </summary>
        string Pcl5FontSource { get; }

        /// <summary>
        /// The Device PCL5 Font Number.
        /// </summary>
        string Pcl5FontNumber { get; }

        /// <summary>
        /// The Device Pcl5 Font Pitch.
        /// </summary>
        string Pcl5FontPitch { get; }

        /// <summary>
        /// The Device PCL5 Font Point Size.
        /// </summary>
        string Pcl5FontPointSize { get; }

        /// <summary>
        /// The Device Symbol Set.
        /// </summary>
        string Pcl5SymbolSet { get; }

        /// <summary>
        /// The Device Symbol Set support.
        /// </summary>
        System.Collections.ArrayList Pcl5SymbolSetSupport { get; }

        /// <summary>
        /// The Device Form length value in total number of lines.
        /// </summary>
        string Pcl5FormLines { get; }

        /// <summary>
        /// The Device aut odetection and CR LF enabling mode on inbound PCL streams.
        /// </summary>
        bool Pcl5LineTermination { get; }

        /// <summary>
        /// The Device PS PostScript print.
        /// </summary>
        bool PsPrintError { get; }

        /// <summary>
        /// The Device color page restrict support.
        /// </summary>
        bool RestrictColorSupported { get; }

        /// <summary>
        /// The Device color page restriction state.
        /// </summary>
        bool RestrictColor { get; }

        /// <summary>
        /// The Device override state for a color print job.
        /// </summary>
        bool OverrideActive { get; }

        /// <summary>
        /// The Device support for the color restriction.
        /// </summary>
        bool MPACCOActiveSupported { get; }

        /// <summary>
        /// The state of whether the override for a color job
        /// is active or not, such as when the MP Control
        /// accessory is used.
        /// </summary>
        bool MPACCOActive { get; }
      
        /// <summary>
        /// The Device Sleep delay state value.
        /// </summary>
        string SleepDelay { get; }

        /// <summary>
        /// The Device Auto Off delay state value.
        /// </summary>
        string AutoOffDelay { get; }

        /// <summary>
        /// The Pc photo card support setting. 
        /// </summary>
        bool PhotoCardSupported { get; }

        /// <summary>
        /// The Device Enable/disable Photo Card feature setting.
        /// </summary>
        bool PhotoCardEnabled { get; }

        /// <summary>
        /// The Device Default Photo Image size.
        /// </summary>
        string PhotoImageSize { get; }

        /// <summary>
        /// The Device Default Photo Image size support.
        /// </summary>
        System.Collections.ArrayList PhotoImageSizeSupport { get; }

        /// <summary>
        /// The Device support for the Default Photo numer of copies.
        /// </summary>
        bool PhotoNumCopiesSupported { get; }
        /// <summary>
        /// The Device  Photo default numer of copies.
        /// </summary>
        int PhotoNumCopies { get; }

        /// <summary>
        /// The Device Default Print Output color.
        /// </summary>
        string PhotoOutputColor { get; }

        /// <summary>
        /// The Device Default Print Output color support.
        /// </summary>
        System.Collections.ArrayList PhotoOutputColorSupport { get; }

        /// <summary>
        /// The Device Copy support.
        /// </summary>
        bool CopySupported { get; }

        /// <summary>
        /// The Device Copy Enabled.
        /// </summary>
        bool CopyEnabled { get; }

        /// <summary>
        /// The Device Default Copy preset.
        /// </summary>
        string CopyQuality { get; }

        /// <summary>
        /// The Device Default Copy preset support.
        /// </summary>
        System.Collections.ArrayList CopyQualitySupport { get; }

        /// <summary>
        /// The Device Default Copy contrast.
        /// </summary>
        UiElementMapper.UiContrast CopyContrast { get; }

        /// <summary>
        /// The Device Default Collation type setting.
        /// </summary>
        string Collation { get; }

        /// <summary>
        /// The Device Default Copy Number of copies.
        /// </summary>
        int NumberCopies { get; }

        /// <summary>
        /// The Device Default Copy Reduce Enlarge.
        /// </summary>
        string DefaultCopyReduceEnlarge { get; }

        /// <summary>
        /// Supported Default Copy Reduce Enlarge types.
        /// </summary>
	    System.Collections.ArrayList DeviceReduceEnlargeSupport { get; }

        /// <summary>
        /// The Device Default Copy Custom Copy Reduce Enlarge percentage.
        /// </summary>
        int CopyOptionsCustom{ get; }

        /// <summary>
        /// The Device Default Fax resolution.
        /// </summary>
        string FaxResolution { get; }

        /// <summary>
        /// The Device Default Fax resolution support.
        /// </summary>
        System.Collections.ArrayList FaxResolutionSupport { get; }

        /// <summary>
        /// The Device Default Fax contrast setting.
        /// </summary>
        UiElementMapper.UiContrast FaxContrast { get; }

        /// <summary>
        /// The Device Glass size of the fax.
        /// </summary>
        string FaxGlassPageSize { get; }

        /// <summary>
        /// The Device supported fax glass page sizes.
        /// </summary>
        System.Collections.ArrayList FaxGlassPageSizeSupport { get; }

        /// <summary>
        /// The Device dial mode setting.
        /// </summary>
        string DialMode { get; }

        /// <summary>
        /// The Device supported dial mode setting.
        /// </summary>
        System.Collections.ArrayList DialModeSupport { get; }

        /// <summary>
        /// The Device Default Fax journal Maximum redial on busy.
        /// </summary>
        bool RedialOnBusy { get; }

        /// <summary>
        /// The Device Default Fax journal Maximum redial when no answer.
        /// </summary>
        bool RedialOnNoAnswer { get; }

        /// <summary>
        /// The Device Default Fax journal Maximum redial on communication error.
        /// </summary>
        bool RedialOnCommError { get; }

        /// <summary>
        /// The Device faxes that are sent will use the dial-prefix when dialing the destination.
        /// </summary>
        string DialPrefixValue { get; }

        /// <summary>
        /// The Device faxes that are sent will wait for a dial tone.
        /// </summary>
        bool DetectDialTone { get; }

        /// <summary>
        /// The Device has the billing codes that are used by organizations such as hotels 
        /// to track the amount of outbound calls. This button enables the embedded web server 
        /// to access the fax features that are billing-code-specific.
        /// </summary>
        bool BillingCodes { get; }

        /// <summary>
        /// The Device Default Fax answer mode.
        /// </summary>
        string AnswerMode { get; }

        /// <summary>
        /// The Device supported ring answer modes.
        /// </summary>
        System.Collections.ArrayList AnswerModeSupport { get; }

        /// <summary>
        /// The Device answers after the set number of rings.
        /// </summary>
        int RingsToAnswer { get; }

        /// <summary>
        /// The Device answers faxes only when the incoming ring follows the specified pattern.
        /// </summary>
        string AnswerRingPattern { get; }

        /// <summary>
        /// The Device supported answer ring patterns.
        /// </summary>
        System.Collections.ArrayList AnswerRingPatternSupport { get; }

        /// <summary>
        /// The Device shares the same telephone lines with telephone extensions.
        /// </summary>
        bool ExtensionPhone { get; }

        /// <summary>
        /// The Device silence detection support value.
        /// </summary>
        bool SilenceDetectionSupported { get; }

        /// <summary>
        /// The Device fax silence detection value.
        /// </summary>
        bool SilenceDetectionEnabled { get; }

        /// <summary>
        /// The Device scales the image to fit the paper size if the image is larger than the paper.
        /// </summary>
        bool FitToPage { get; }

        /// <summary>
        /// The Device prints a confirmation after a fax is received.
        /// </summary>
        bool StampReceivedFaxes { get; }

        /// <summary>
        /// The Device Default Fax journal Fax Number Confirmation supported.
        /// </summary>
        bool FaxNumberConfirmationSupported { get; }

        /// <summary>
        /// The Device Default Fax journal Fax Number Confirmation enabled.
        /// </summary>
        bool FaxNumberConfirmationEnabled { get; }

        /// <summary>
        /// The Device Default Fax journal Forward Faxes enable.
        /// </summary>
        bool FaxForwardEnabled { get; }

        /// <summary>
        /// The Device Default Fax journal Block fax by autodial enable.
        /// </summary>
        bool BlockFaxesEnabled { get; }

        /// <summary>
        /// The Device Default Fax journal Accuracy vs. Speed.
        /// </summary>
        bool ErrorCorrectionEnabled { get; }

        /// <summary>
        /// The Device V.34 support.
        /// </summary>
        bool V34Supported { get; }

        /// <summary>
        /// The Device Default Fax journal V.34 firmare.
        /// </summary>
        bool V34Enabled { get; }

        /// <summary>
        /// The Device Default Fax journal FaxSpeed setting support.
        /// </summary>
        bool FaxSpeedSupported { get; }

        /// <summary>
        /// The Device Default Fax journal FaxSpeed setting.
        /// </summary>
        string FaxSpeed { get; }

        /// <summary>
        /// The Device FaxSpeed supported values.
        /// </summary>
        System.Collections.ArrayList FaxSpeedSupport { get; }

        /// <summary>
        /// The Device Default Fax journal Line Monitor volume.
        /// </summary>
        string LineMonitorVolume { get; }

        /// <summary>
        /// Device Default Fax journal Line Monitor volume support.
        /// </summary>
        System.Collections.ArrayList LineMonitorVolumeSupport { get; }

        /// <summary>
        /// The Device Default Fax journal Alarm volume.
        /// </summary>
        string AlarmVolume { get; }

        /// <summary>
        /// The Device Default Fax journal Alarm volume support.
        /// </summary>
        System.Collections.ArrayList AlarmVolumeSupport { get; }

        /// <summary>
        /// The Device Default Fax journal ring volume.
        /// </summary>
        string RingVolume { get; }

        /// <summary>
        /// The Device Default Fax Ring volume support.
        /// </summary>
        System.Collections.ArrayList RingVolumeSupport { get; }

        /// <summary>
        /// The Device Default Fax journal Keypad key presses volume.
        /// </summary>
        string KeyPressVolume { get; }

        /// <summary>
        /// The Device Default Fax Keypad key presses volume support.
        /// </summary>
        System.Collections.ArrayList KeyPressVolumeSupport { get; }

        /// <summary>
        /// The Device Default Fax Automatic protocol reports.
        /// </summary>
        string FaxCallReport { get; }

        /// <summary>
        /// The Device Default Fax Automatic protocol report support list.
        /// </summary>
        System.Collections.ArrayList FaxCallReportSupport { get; }

        /// <summary>
        /// The Device Default Fax Confirmation reports.
        /// </summary>
        string FaxConfirmationReport { get; }

        /// <summary>
        /// The Device Default Fax Confirmation reports support list.
        /// </summary>
        System.Collections.ArrayList FaxConfirmationSupport { get; }

        /// <summary>
        /// The Device Default Fax Error reports setting.
        /// </summary>
        string FaxErrorReport { get; }

        /// <summary>
        /// The Device Default Fax Error reports setting values.
        /// </summary>
        System.Collections.ArrayList FaxErrorReportSupport { get; }

        /// <summary>
        /// The Device setting to include the first page in reports.
        /// </summary>
        bool IncludeFirstPageEnabled { get; }

        /// <summary>
        /// The Device automatic log printing setting.
        /// </summary>
        bool AutoLogPrintingEnabled { get; }

        /// <summary>
        /// The Device T30 Trace setting.
        /// </summary>
        string T30TraceOptions { get; }

        /// <summary>
        /// The Device supports the T30 trace and T30 trace settings.
        /// </summary>
        System.Collections.ArrayList T30TraceOptionsSupport { get; }
    }
    /// <summary>
    /// This interface contains all of the methods to store and retrieve the Device Information
    /// UI page data.
    /// </summary>
    public interface DeviceInfoPageElementMapper
    {
        /// <summary>
        /// This method will send the information to the device.
        /// </summary>
        /// <param name="setMethod">setMethod</param>
        void WriteSettings(XmlObjectManager.SetType setMethod);

        /// <summary>
        /// The Device Description.
        /// </summary>
        string DeviceDescription { get; set; }

        /// <summary>
        /// The Device Description String Length.
        /// </summary>
        int DeviceDescriptionStringLength { get; }

        /// <summary>
        /// The Device Asset Number.
        /// </summary>
        string AssetNumber { get; set; }
    
        /// <summary>
        /// The Device Asset Number String Length.
        /// </summary>
        int AssetNumberStringLength { get; }

        /// <summary>
        /// Device Company Name.
        /// </summary>
        string CompanyName { get; set; }

        /// <summary>
        /// Device Company Name String Length.
        /// </summary>
        int CompanyNameStringLength { get; }

        /// <summary>
        /// Device Contact Person.
        /// </summary>
        string ContactPerson { get; set; }

        /// <summary>
        /// Device Contact Person String Length.
        /// </summary>
        int ContactPersonStringLength { get; }
    }

    /// <summary>
    /// This interface contains all the methods that are required to get the Device Status UI Page Data.
    /// </summary>
    public interface DeviceStatusPageElementMapper
    {
        /// <summary>
        /// This value contains a list of Status Category messages from the Device.
        /// </summary>
        UiElementMapper.UiStatusCategory[] StatusMessages { get;}

        /// <summary>
        /// This value contains a list of AlertTableData objects, the AlertTableData object contains
        /// a list of UiProductStatusAlertID values, the idication severity and an optional
        /// list of AlertDetails.
        /// </summary>
        AlertTableData[] AlertTable { get;}

        /// <summary>
        /// This value contains a list of SuppliesStatusData objects, each element in the list contains
        /// a list of UiSuppliesAlertCodes values corresponding with printer supply labels and values.
        /// </summary>
        SuppliesStatusData[] SuppliesStatus { get;}

        /// <summary>
        /// This method will return a list of supported UiConsumableLabelCodes values we could use to
        /// include in the SupllicesTable data.
        /// </summary>
        /// <returns>UiConsumableLabelCodes[]</returns>
        UiElementMapper.UiConsumableLabelCodes[] getSupportedConsumableLabelCodes();
    }

    /// <summary>
    /// This interface contains all of the methods to store and retrieve the eMail Alerts UI Page data.
    /// </summary>
    public interface EMailAlertsPageElementMapper
    {
        /// <summary>
        /// This method will send the information to the device.
        /// </summary>
        /// <param name="setMethod">setMethod</param>
        void WriteSettings(XmlObjectManager.SetType setMethod);

        /// <summary>
        /// The Device email alert value.
        /// </summary>
        bool EmailAlertsEnabled { get; set;}

        /// <summary>
        /// The Device SMTP server.
        /// </summary>
        string SMTPServer {get; set;}
        
        /// <summary>
        /// The Device email address.
        /// </summary>
        System.Collections.ArrayList EmailAddressList { get;}

        /// <summary>
        /// This method will return the length of the eMail Address string based on the device product type.
        /// </summary>
        int EmailAddressStringLength { get; }
        
        /// <summary>
        /// This method sets the appropriate email address string for the object.
        /// </summary>
        /// <param name="emailAddr">Email address string.</param>
        /// <param name="addressPosition">address position</param>
        void SetEmailAddress(string emailAddr, UiElementMapper.UiEmailAddressIds addressPosition);

        /// <summary>
        /// The Device email alert list.
        /// </summary>
        System.Collections.ArrayList SupportedEmailAlertList { get;}

        /// <summary>
        /// This method will return a list of alert values indicating an Email alert
        /// is to be message for the given eMail Address.
        /// </summary>
        /// <param name="emailAddressId">UiElementMapper.UiEmailAddressIds</param>
        /// <returns>System.Collections.ArrayList</returns>
        System.Collections.ArrayList GetEnabledEmailAlertsList(UiElementMapper.UiEmailAddressIds emailAddressId);

        /// <summary>
        /// This method will set the given list of enabled alerts to the given eMail Address Object.
        /// </summary>
        /// <param name="emailAddressId">UiElementMapper.UiEmailAddressIds</param>
        /// <param name="enabledEmailAlerts">enabledEmailAlerts</param>
        void SetEnabledEmailAlertsList(UiElementMapper.UiEmailAddressIds emailAddressId, System.Collections.ArrayList enabledEmailAlerts);
    }

    /// <summary>
    /// This interface contains all the methods that are required to get the Error Log UI Page Data.
    /// </summary>
    public interface ErrorLogPageElementMapper
    {
        /// <summary>
        /// This method will return error Log Data.
        /// </summary>
        string ErrorLogData { get; }
    }

    /// <summary>
    /// This interface contains all the methods to get the Event Log Page data.
    /// The object in this interfac will allow access to the event log data depending on the Device and Product type.
    /// </summary>
    public interface EventLogPageElementMapper
    {
        /// <summary>
        /// The number of events logged.
        /// </summary>
        int NumberEntriesInUse { get; } 

        /// <summary>
        /// Maximum number of events that could be logged.
        /// </summary>
        int MaximumNumberOfEntries { get; }

        /// <summary>
        /// List of Events in the Event Log.
        /// </summary>
        EventLogEntry[] EventLogEntryList { get; }
    }
}
