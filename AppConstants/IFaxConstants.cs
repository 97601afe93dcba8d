///////////
// Defines constants used for fax operations on inbox  in WH
///////////
namespace Com.HP.App.AppConstants
{
    /// <summary>
    /// Holds the names, keys and values that fax inbox code uses: fax log type and sort settings,
    /// local data folders, upload states, device paths and viewer file names, then phone book
    /// import column positions and contact entry keys. Every member is a static readonly field, so
    /// the struct carries no per-instance state and is only read through its type name. String keys
    /// must match exactly wherever they are compared, since nothing here maps aliases or ignores
    /// case.
    /// </summary>
    public struct IFaxConstants
    {
        // Constants for processing PML object GET requests
        public static readonly string FaxLogChangeNotification = "FaxLogChanged";
        /// <summary>
        /// The nine log type keys share the prefix FaxType_ and differ only in the trailing number,
        /// 1 through 9, so a new type needs an unused suffix.
        /// </summary>
        public static readonly string FaxLogSendType = "FaxType_1";
        public static readonly string FaxLogReceiveType = "FaxType_2";
        public static readonly string FaxLogPollSendType = "FaxType_3";
        public static readonly string FaxLogPollReceiveType = "FaxType_4";
        public static readonly string FaxLogReceiveOrPollType = "FaxType_5";
        public static readonly string FaxLogReceiveMonitorType = "FaxType_6";
        public static readonly string FaxLogMonitorType = "FaxType_7";
        public static readonly string FaxLogRedialType = "FaxType_8";
        public static readonly string FaxLogDelayedSendType = "FaxType_9";
        public static readonly string FaxLogSendSortOrder = "sendSortOrder";
        public static readonly string FaxLogReceiveSortOrder = "receiveSortOrder";
        public static readonly string FaxLogSortOrder = "sortOrder";
        /// <summary>
        /// These are the two values for the sortOrder key; the descending one is spelled dec, so a
        /// comparison against desc will not match it.
        /// </summary>
        public static readonly string FaxLogSortOrderAsc = "asc";
        public static readonly string FaxLogSortOrderDec = "dec";
        public static readonly string FaxLogSortColumn = "sortColumn";
        /// <summary>
        /// Values for the sortColumn key, one per log column that can be sorted.
        /// </summary>
        public static readonly string FaxLogSortColumnDateTime = "dateTime";
        public static readonly string FaxLogSortColumnJobNum = "jobNum";
        public static readonly string FaxLogSortColumnFaxNum = "faxNum";
        public static readonly string FaxLogSortColumnPages = "pages";
        public static readonly string FaxLogSortColumnResult = "result";
        public static readonly string FaxLogSortColumnFaxRead = "faxRead";
        public static readonly string FaxLogDefaultSortField = "defaultSortField";
        public static readonly string FaxLogDefaultSortOrder = "defaultSortOrder";
        public static readonly string FaxLogDaysDelete = "Max_Data_Days";
        public static readonly string FaxLogBytesToDelete = "Max_Data_MB";
        public static readonly string FaxLogScrubber = "faxLogScrubber";
        public static readonly string FaxLogScrubberResponse = "faxLogScrubberResponse";
        public static readonly string FaxLogPolling = "faxLogPolling";
        // Constants for processing data files
        public static readonly string FaxLogFaxDataSentDir = "sent";
        public static readonly string FaxLogFaxDataReceivedDir = "received";
        public static readonly string FaxLogLocalReference = "localFaxLogRef";
        public static readonly string FaxReceiveSettingsData = "faxReceiveSettingsData";
        // Constants to access fax receive data from PML
        public static readonly string FaxReceiveSettings = "FaxReceiveSettings";
        // Constants for uploading fax data
        public static readonly string FaxUploadConfirmLocation =
            "/hp/device/set_config.html";
        public static readonly string FaxUploadState = "FaxUpload";
        /// <summary>
        /// The idle and active values are both full strings and are read under the FaxUpload key,
        /// so a check for one state is an exact string comparison.
        /// </summary>
        public static readonly string FaxUploadStateIdle =
            "PML_FAX_UPLOAD_STATE_IDLE";
        public static readonly string FaxUploadStateActive =
            "PML_FAX_UPLOAD_STATE_ACTIVE";
        public static readonly string FaxUploadConfirmID = "FaxUploaded";
        public static readonly string FaxUploadConfirmPageNum = "PageUploaded";
        public static readonly string FaxUploadNewFaxNotify = "newIncomingFax";
        public static readonly string FaxUploadHostPort = "hostPort";
        /// <summary>
        /// The device path already ends with a slash, so a file name plus the .tif postfix can be
        /// appended to it directly without adding another separator.
        /// </summary>
        public static readonly string FaxUploadFilenamePostfix = ".tif";
        public static readonly string FaxUploadDevicePath = "/RFA/RCV_FAX/";
        /// <summary>
        /// The format code is kept as a string rather than an int, so it can go straight into text
        /// without conversion.
        /// </summary>
        public static readonly string FaxImageConvertTypePDF = "146"; // PQ_PDF
        public static readonly string FaxPagePrefix = "faxPage";
        public static readonly string FaxViewerParam = "viewer"; // HTML parameter to access viewer
        public static readonly string FaxViewerJSP =
            "/products/PhxAiO/fax/syn_app_fax_viewer.jsp";
        public static readonly string FaxViewerPDFFileName = "faxPage.pdf";
        public static readonly string FaxViewerThumbPrefix = "faxPage";
        public static readonly string FaxViewerThumbPostfix = ".jpg";
        /// <summary>
        /// The width is text, not a number, and must be parsed before any arithmetic.
        /// </summary>
        public static readonly string FaxViewerThumbWidth = "200";
        public static readonly string FaxViewerMissingDataIcon = "images/question.gif";
        // Constants for export/import phone book data
        public static readonly int FaxFirstName = 1;
        public static readonly int FaxMiddleName = 2;
        public static readonly int FaxLastName = 3;
        public static readonly int FaxBusinessFax = 30;
        public static readonly int FaxHomeFax = 36;
        public static readonly int FaxOtherFax = 41;
        public static readonly int FaxOutlookNumDelimitersPerLine = 91;
        public static readonly int FaxNumMaxFieldLength = 51;
        /// <summary>
        /// A char rather than a string, so it can be passed directly to string.Split(char).
        /// </summary>
        public static readonly char FaxImportFileDelimiter = ',';
        // Outlook defines above can be found at
        //   http://msdn.microsoft.com/library/#Table_of_CDO_Property_Values
        // Faxable entries from MOPieceParts.xml. These match the names in
        // MOPieceParts by design. They will be used as constants to access
        // different entries in the faxable HashMap
        public static readonly string FullName = "FullName";
        public static readonly string FirstName = "FirstName";
        public static readonly string MiddleInitial = "MiddleInitial";
        public static readonly string LastName = "LastName";
        public static readonly string HomeFaxNumber = "HomeFAXPhoneNumber";
        public static readonly string OfficeFaxNumber = "OfficeFAXPhoneNumber";
        public static readonly string FaxName = "Name";
        /// <summary>
        /// These three are phrases with spaces and lower case, unlike the joined keys above such as
        /// OfficeFAXPhoneNumber, so the two sets cannot stand in for each other.
        /// </summary>
        public static readonly string FaxOfficeFaxNumber = "Office fax";
        public static readonly string FaxHomeFaxNumber = "Home fax";
        public static readonly string FaxOtherFaxNumber = "Other fax";
    }
}
