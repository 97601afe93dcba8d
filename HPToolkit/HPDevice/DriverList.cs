using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Com.HP.App.HPToolkit.HPDevice
{
	/// <summary>
	/// The models of a products folder and the printer drivers of each (DriverList.xml).
	/// </summary>
	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true)]
	[XmlRootAttribute(Namespace="", IsNullable=false)]
	public class DriverList {

		private DriverListModel[] modelField;

		[XmlElementAttribute("Model")]
		public DriverListModel[] Model {
			get {
				return this.modelField;
			}
			set {
				this.modelField = value;
			}
		}
	}

	[GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[SerializableAttribute()]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[XmlTypeAttribute(AnonymousType=true)]
	public class DriverListModel {

		private string[] driverField;

		private string nameField;

		private string inheritsField;

		[XmlElementAttribute("Driver")]
		public string[] Driver {
			get {
				return this.driverField;
			}
			set {
				this.driverField = value;
			}
		}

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
		public string inherits {
			get {
				return this.inheritsField;
			}
			set {
				this.inheritsField = value;
			}
		}
	}
}
