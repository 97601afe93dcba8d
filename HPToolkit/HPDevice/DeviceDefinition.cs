using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Com.HP.App.HPToolkit.HPDevice
{
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")] 
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DeviceDefinition {
        private DeviceDefinitionFileFormat fileFormatField;   
        private DeviceDefinitionModelList modelListField;     
        private DeviceDefinitionConstructorList constructorListField;
        private DeviceDefinitionConnection[] connectionListField;
        private DeviceDefinitionXmlObjectManager[] xmlObjectManagerListField;
        private ObjectListTypeObject[] objectListField;     

        /// <remarks/>
        public DeviceDefinitionFileFormat FileFormat     
        {
            get 
            {         
                return this.fileFormatField;     
            }     
            set 
            {         
                this.fileFormatField = value;     
            } 
        }     
        /// <remarks/> 
        public DeviceDefinitionModelList ModelList     
        {
            get 
            {         
                return this.modelListField;     
            }     
            set 
            {         
                this.modelListField = value;     
            } 
        }     
        /// <remarks/> 
        public DeviceDefinitionConstructorList ConstructorList     
        {
            get 
            {         
                return this.constructorListField;     
            }     
            set 
            {         
                this.constructorListField = value;     
            } 
        }     
        /// <remarks/>     
        [System.Xml.Serialization.XmlArrayItemAttribute("Connection", IsNullable=false)] 
        public DeviceDefinitionConnection[] ConnectionList     
        {
            get 
            {         
                return this.connectionListField;     
            }     
            set 
            {         
                this.connectionListField = value;     
            } 
        }     
        /// <remarks/>     
        [System.Xml.Serialization.XmlArrayItemAttribute("XmlObjectManager", IsNullable=false)] 
        public DeviceDefinitionXmlObjectManager[] XmlObjectManagerList     
        {
            get 
            {         
                return this.xmlObjectManagerListField;     
            }     
            set 
            {         
                this.xmlObjectManagerListField = value;     
            } 
        }     
        /// <remarks/>     
        [System.Xml.Serialization.XmlArrayItemAttribute("Object", IsNullable=false)] 
        public ObjectListTypeObject[] ObjectList     
        {
            get 
            {         
                return this.objectListField;     
            }     
            set 
            {         
                this.objectListField = value;     
            } 
        }  
    }     
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")] 
    [SerializableAttribute()] 
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DeviceDefinitionFileFormat {      
        private string formatField;      
        private decimal versionField;      
        /// <remarks/>      
        public string Format      
        {
            get 
            {          
                return this.formatField;      
            }      
            set 
            {          
                this.formatField = value;      
            } 
        }      
        /// <remarks/>      
        public decimal Version      
        {
            get 
            {          
                return this.versionField;      
            }      
            set 
            {          
                this.versionField = value;      
            } 
        }  
    }     
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")] 
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ValueType {      
        private string nameField;      
        private string dataTypeField;      
        private string valueField;      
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
        public string dataType      
        {
            get 
            {          
                return this.dataTypeField;      
            }      
            set 
            {          
                this.dataTypeField = value;      
            } 
        }      
        /// <remarks/>      
        [System.Xml.Serialization.XmlTextAttribute()]      
        public string Value      
        {
            get 
            {          
                return this.valueField;      
            }      
            set 
            {          
                this.valueField = value;      
            } 
        }  
    }     
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")] 
    [SerializableAttribute()] 
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DeviceDefinitionModelList {      
        private DeviceDefinitionModelListModel modelField;      
        /// <remarks/>      
        public DeviceDefinitionModelListModel Model      
        {
            get 
            {          
                return this.modelField;      
            }      
            set 
            {          
                this.modelField = value;      
            } 
        }  
    }
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")] 
    [SerializableAttribute()] 
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DeviceDefinitionModelListModel {
        private string inheritsField;      
        private string valueField;      
        /// <remarks/>      
        [System.Xml.Serialization.XmlAttributeAttribute()]      
        public string inherits     
        {
            get 
            {          
                return this.inheritsField;      
            }      
            set 
            {          
                this.inheritsField = value;      
            } 
        }      
        /// <remarks/>      
        [System.Xml.Serialization.XmlTextAttribute()]      
        public string Value      
        {
            get 
            {          
                return this.valueField;      
            }      
            set 
            {          
                this.valueField = value;      
            } 
        }  
    }     
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")] 
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DeviceDefinitionConstructorList {      
        private ValueType[] valueListField;      
        private ObjectListTypeObject[] objectListField;      
        /// <remarks/>      
        [System.Xml.Serialization.XmlArrayItemAttribute("Value", IsNullable=false)]      
        public ValueType[] ValueList      
        {
            get 
            {          
                return this.valueListField;      
            }      
            set 
            {          
                this.valueListField = value;      
            } 
        }      
        /// <remarks/>      
        [System.Xml.Serialization.XmlArrayItemAttribute("Object", IsNullable=false)]      
        public ObjectListTypeObject[] ObjectList      
        {
            get 
            {          
                return this.objectListField;      
            }      
            set 
            {          
                this.objectListField = value;      
            } 
        }  
    }     
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")] 
    [SerializableAttribute()] 
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ObjectListTypeObject {      
        private string classNameField;      
        private object[] parameterListField;      
        private string nameField;      
        private string assemblyField;      
        /// <remarks/>      
        public string ClassName      
        {
            get {          
                return this.classNameField;      
            }      
            set 
            {          
                this.classNameField = value;     
            } 
        }      
        /// <remarks/>      
        [System.Xml.Serialization.XmlArrayItemAttribute("UseObject", typeof(string), IsNullable=false)]      
        [System.Xml.Serialization.XmlArrayItemAttribute("Value", typeof(ValueType), IsNullable=false)]      
        public object[] ParameterList      
        {
            get 
            {          
                return this.parameterListField;      
            }      
            set 
            {          
                this.parameterListField = value;      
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
    }  
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")] 
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DeviceDefinitionConnection {      
        private ValueType[] valueListField;      
        private ObjectListTypeObject[] objectListField;      
        private string nameField;      
        /// <remarks/>      
        [System.Xml.Serialization.XmlArrayItemAttribute("Value", IsNullable=false)]      
        public ValueType[] ValueList      
        {
            get 
            {          
                return this.valueListField;      
            }      
            set 
            {          
                this.valueListField = value;      
            } 
        }      
        /// <remarks/>      
        [System.Xml.Serialization.XmlArrayItemAttribute("Object", IsNullable=false)]      
        public ObjectListTypeObject[] ObjectList     
        {
            get 
            {          
                return this.objectListField;      
            }      
            set 
            {          
                this.objectListField = value;      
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
    }
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")] 
    [SerializableAttribute()] 
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class DeviceDefinitionXmlObjectManager {      
        private ValueType[] valueListField;      
        private ObjectListTypeObject[] objectListField;      
        private string nameField;      
        /// <remarks/>      
        [System.Xml.Serialization.XmlArrayItemAttribute("Value", IsNullable=false)]      
        public ValueType[] ValueList     
        {
            get 
            {          
                return this.valueListField;      
            }      
            set 
            {          
                this.valueListField = value;      
            } 
        }      
        /// <remarks/>      
        [System.Xml.Serialization.XmlArrayItemAttribute("Object", IsNullable=false)]      
        public ObjectListTypeObject[] ObjectList      
        {
            get 
            {          
                return this.objectListField;      
            }      
            set 
            {          
                this.objectListField = value;      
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
    }
}
