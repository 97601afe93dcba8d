using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

using Com.HP.App.HPToolkit.HPXML.LEDMObjects;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects.StaticTree
{
    /// <summary>
    /// The static tree of the device (/phx.xml): what it supports.
    /// </summary>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace=Namespaces.Pls)]
    [XmlRootAttribute(Namespace=Namespaces.Pls, IsNullable=false)]
    public class Phx : PlsdmTree {

        private bool faxFunctionalityField;
        private bool faxFunctionalitySpecifiedField;
        private PhxFaxUploadStateSupport faxUploadStateSupportField;

        public bool FaxFunctionality {
            get {
                return this.faxFunctionalityField;
            }
            set {
                this.faxFunctionalityField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool FaxFunctionalitySpecified {
            get {
                return this.faxFunctionalitySpecifiedField;
            }
            set {
                this.faxFunctionalitySpecifiedField = value;
            }
        }

        public PhxFaxUploadStateSupport FaxUploadStateSupport {
            get {
                return this.faxUploadStateSupportField;
            }
            set {
                this.faxUploadStateSupportField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace=Namespaces.Pls)]
    public class PhxFaxUploadStateSupport {

        private string activeField;

        public string Active {
            get {
                return this.activeField;
            }
            set {
                this.activeField = value;
            }
        }
    }
}
