using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    #region Xml serialization description of UiElementMapperClasses.xml
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class UiElementMapperClasses
    {
        private UiElementMapperClass[] uiElementMapperClassField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UiElementMapperClass")]
        public UiElementMapperClass[] UiElementMapperClass
        {
            get
            {
                return this.uiElementMapperClassField;
            }
            set
            {
                this.uiElementMapperClassField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class UiElementMapperClass
    {
        private string classNameField;

        private string nameField;

        private string assemblyField;

        private UiElementMapperClassDataModel dataModelField;

        /// <remarks/>
        public string ClassName
        {
            get
            {
                return this.classNameField;
            }
            set
            {
                this.classNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string assembly
        {
            get
            {
                return this.assemblyField;
            }
            set
            {
                this.assemblyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UiElementMapperClassDataModel dataModel
        {
            get
            {
                return this.dataModelField;
            }
            set
            {
                this.dataModelField = value;
            }
        }
    }
    #endregion
}
