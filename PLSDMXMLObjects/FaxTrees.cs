using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    public struct Namespaces
    {
        public const string Pls = "http://schemas.printer-vendor.example/schemas/imaging/pls/dev/1.0";
    }

    /// <summary>
    /// A device tree: its XML is the serialized tree object itself.
    /// </summary>
    public abstract class PlsdmTree : XmlDataModel
    {
        public override string ExtractXmlData()
        {
            XmlTreeObject = this;
            return SerializeObjectIntoXml();
        }
    }

    /// <summary>
    /// The fax phone book of the device (/DevMgmt/FaxPhoneBook.xml).
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace=Namespaces.Pls)]
    [XmlRootAttribute(Namespace=Namespaces.Pls, IsNullable=false)]
    public class FaxPhoneBook : PlsdmTree {

        private SpeedDialEntryType[] speedDialsField;

        [XmlArrayItemAttribute("SpeedDialEntry", IsNullable=false)]
        public SpeedDialEntryType[] SpeedDials {
            get {
                return this.speedDialsField;
            }
            set {
                this.speedDialsField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace=Namespaces.Pls)]
    public class SpeedDialEntryType {

        private int speedDialNumberField;
        private string nameField;
        private string faxNumberField;
        private bool groupField;

        public int SpeedDialNumber {
            get {
                return this.speedDialNumberField;
            }
            set {
                this.speedDialNumberField = value;
            }
        }

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string FaxNumber {
            get {
                return this.faxNumberField;
            }
            set {
                this.faxNumberField = value;
            }
        }

        public bool Group {
            get {
                return this.groupField;
            }
            set {
                this.groupField = value;
            }
        }
    }

    /// <summary>
    /// The fax receive tasks of the device (/DevMgmt/FaxTasks.xml).
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace=Namespaces.Pls)]
    [XmlRootAttribute(Namespace=Namespaces.Pls, IsNullable=false)]
    public class FaxTasks : PlsdmTree {

        private bool receiveToPCField;
        private string faxMasterHostIDField;
        private FaxTasksFaxForwarding faxForwardingField;

        public bool ReceiveToPC {
            get {
                return this.receiveToPCField;
            }
            set {
                this.receiveToPCField = value;
            }
        }

        public string FaxMasterHostID {
            get {
                return this.faxMasterHostIDField;
            }
            set {
                this.faxMasterHostIDField = value;
            }
        }

        public FaxTasksFaxForwarding FaxForwarding {
            get {
                return this.faxForwardingField;
            }
            set {
                this.faxForwardingField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace=Namespaces.Pls)]
    public class FaxTasksFaxForwarding {

        private bool faxForwardEnabledField;
        private string faxForwardNumberField;

        public bool FaxForwardEnabled {
            get {
                return this.faxForwardEnabledField;
            }
            set {
                this.faxForwardEnabledField = value;
            }
        }

        public string FaxForwardNumber {
            get {
                return this.faxForwardNumberField;
            }
            set {
                this.faxForwardNumberField = value;
            }
        }
    }

    /// <summary>
    /// The fax log of the device (/DevMgmt/FaxLog.xml).
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace=Namespaces.Pls)]
    [XmlRootAttribute(Namespace=Namespaces.Pls, IsNullable=false)]
    public class FaxLog : PlsdmTree {

        private FaxLogFaxLogEntry[] faxLogEntryField;

        [XmlElementAttribute("FaxLogEntry")]
        public FaxLogFaxLogEntry[] FaxLogEntry {
            get {
                return this.faxLogEntryField;
            }
            set {
                this.faxLogEntryField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace=Namespaces.Pls)]
    public class FaxLogFaxLogEntry {

        private int entryIDField;
        private string typeField;
        private string timeDateField;
        private int numPagesField;
        private string faxNumberField;
        private string resultCodeField;
        private int sWFaxLogEntryIDField;
        private int displayJobNumberField;
        private bool displayJobNumberSpecifiedField;

        public int EntryID {
            get {
                return this.entryIDField;
            }
            set {
                this.entryIDField = value;
            }
        }

        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        public string TimeDate {
            get {
                return this.timeDateField;
            }
            set {
                this.timeDateField = value;
            }
        }

        public int NumPages {
            get {
                return this.numPagesField;
            }
            set {
                this.numPagesField = value;
            }
        }

        public string FaxNumber {
            get {
                return this.faxNumberField;
            }
            set {
                this.faxNumberField = value;
            }
        }

        public string ResultCode {
            get {
                return this.resultCodeField;
            }
            set {
                this.resultCodeField = value;
            }
        }

        public int SWFaxLogEntryID {
            get {
                return this.sWFaxLogEntryIDField;
            }
            set {
                this.sWFaxLogEntryIDField = value;
            }
        }

        public int DisplayJobNumber {
            get {
                return this.displayJobNumberField;
            }
            set {
                this.displayJobNumberField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool DisplayJobNumberSpecified {
            get {
                return this.displayJobNumberSpecifiedField;
            }
            set {
                this.displayJobNumberSpecifiedField = value;
            }
        }
    }

    /// <summary>
    /// The received faxes waiting for their upload to the PC (/DevMgmt/FaxUploadList.xml).
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace=Namespaces.Pls)]
    [XmlRootAttribute(Namespace=Namespaces.Pls, IsNullable=false)]
    public class FaxUploadList : PlsdmTree {

        private NewFaxType[] newFaxField;

        [XmlElementAttribute("NewFax")]
        public NewFaxType[] NewFax {
            get {
                return this.newFaxField;
            }
            set {
                this.newFaxField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace=Namespaces.Pls)]
    public class NewFaxType {

        private int idField;
        private string fileHandleField;
        private int firstPageInMemoryField;
        private int lastPageInMemoryField;
        private bool faxCompleteField;

        [XmlAttributeAttribute()]
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public string FileHandle {
            get {
                return this.fileHandleField;
            }
            set {
                this.fileHandleField = value;
            }
        }

        public int FirstPageInMemory {
            get {
                return this.firstPageInMemoryField;
            }
            set {
                this.firstPageInMemoryField = value;
            }
        }

        public int LastPageInMemory {
            get {
                return this.lastPageInMemoryField;
            }
            set {
                this.lastPageInMemoryField = value;
            }
        }

        public bool FaxComplete {
            get {
                return this.faxCompleteField;
            }
            set {
                this.faxCompleteField = value;
            }
        }
    }

    /// <summary>
    /// The fax notifications of the device (/DevMgmt/FaxNotifications.xml), polled for its state changes.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace=Namespaces.Pls)]
    [XmlRootAttribute(Namespace=Namespaces.Pls, IsNullable=false)]
    public class FaxNotifications : PlsdmTree {

        private bool faxPrintingField;
        private string faxMasterHostIDField;
        private FaxUploadStateType faxUploadStateField;
        private int faxLogChangeIndicatorField;
        private bool faxForwardEnabledField;
        private FaxReceiveFunctionType faxReceiveFunctionField;

        public bool FaxPrinting {
            get {
                return this.faxPrintingField;
            }
            set {
                this.faxPrintingField = value;
            }
        }

        public string FaxMasterHostID {
            get {
                return this.faxMasterHostIDField;
            }
            set {
                this.faxMasterHostIDField = value;
            }
        }

        public FaxUploadStateType FaxUploadState {
            get {
                return this.faxUploadStateField;
            }
            set {
                this.faxUploadStateField = value;
            }
        }

        public int FaxLogChangeIndicator {
            get {
                return this.faxLogChangeIndicatorField;
            }
            set {
                this.faxLogChangeIndicatorField = value;
            }
        }

        public bool FaxForwardEnabled {
            get {
                return this.faxForwardEnabledField;
            }
            set {
                this.faxForwardEnabledField = value;
            }
        }

        public FaxReceiveFunctionType FaxReceiveFunction {
            get {
                return this.faxReceiveFunctionField;
            }
            set {
                this.faxReceiveFunctionField = value;
            }
        }
    }

    [XmlTypeAttribute(Namespace=Namespaces.Pls)]
    public enum FaxUploadStateType {
        Idle,
        Needed,
        Active,
        Done,
    }

    [XmlTypeAttribute(Namespace=Namespaces.Pls)]
    public enum FaxReceiveFunctionType {
        Print,
        Upload,
        Forward,
    }
}
