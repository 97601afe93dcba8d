using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.HP.App.HPTools
{
	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false)]
	public class Manifest {
    
		private ManifestDebugging debuggingField;
    
		private ManifestValue[] valueListField;
    
		public ManifestDebugging Debugging {
			get {
				return this.debuggingField;
			}
			set {
				this.debuggingField = value;
			}
		}
    
		[XmlArrayItemAttribute("Value", IsNullable=false)]
		public ManifestValue[] ValueList {
			get {
				return this.valueListField;
			}
			set {
				this.valueListField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true)]
	public class ManifestDebugging {
    
		private ManifestDebuggingDebugDefaults debugDefaultsField;
    
		private ManifestDebuggingDebugClasses debugClassesField;
    
		public ManifestDebuggingDebugDefaults DebugDefaults {
			get {
				return this.debugDefaultsField;
			}
			set {
				this.debugDefaultsField = value;
			}
		}
    
		public ManifestDebuggingDebugClasses DebugClasses {
			get {
				return this.debugClassesField;
			}
			set {
				this.debugClassesField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true)]
	public class ManifestDebuggingDebugDefaults {
    
		private string debugField;
    
		private sbyte debugLevelField;
    
		public string Debug {
			get {
				return this.debugField;
			}
			set {
				this.debugField = value;
			}
		}
    
		public sbyte DebugLevel {
			get {
				return this.debugLevelField;
			}
			set {
				this.debugLevelField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true)]
	public class ManifestDebuggingDebugClasses {
    
		private ManifestDebuggingDebugClassesDebugClass[] debugClassField;
    
		private ManifestDebuggingDebugClassesOFF oFFField;
    
		[XmlElementAttribute("DebugClass")]
		public ManifestDebuggingDebugClassesDebugClass[] DebugClass {
			get {
				return this.debugClassField;
			}
			set {
				this.debugClassField = value;
			}
		}
    
		public ManifestDebuggingDebugClassesOFF OFF {
			get {
				return this.oFFField;
			}
			set {
				this.oFFField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true)]
	public class ManifestDebuggingDebugClassesDebugClass {
    
		private string typeField;
    
		private string valueField;
    
		[XmlAttributeAttribute()]
		public string type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
    
		[XmlTextAttribute()]
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true)]
	public class ManifestDebuggingDebugClassesOFF {
	}

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true)]
	public class ManifestValue {
    
		private string nameField;
    
		private string dataTypeField;
    
		private string valueField;
    
		[XmlAttributeAttribute()]
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
    
		[XmlAttributeAttribute()]
		public string dataType {
			get {
				return this.dataTypeField;
			}
			set {
				this.dataTypeField = value;
			}
		}
    
		[XmlTextAttribute()]
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
	}
}
