using Sytavio.XYMLibrary.Runtime;
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Description of a pointer type source. As an aggregation it has no dependency relation with it parent (<see cref="XYMVariableDefinition"/>).
	/// </summary>
	[Serializable]
	public class XYMPointerTo : XYMVariableDefinitionItem
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "PointerTo";

		#endregion

		#region Campos privados

		private XYMVariableDefinitionItem m_item;

		private string m_typeName;

		#endregion

		#region Propriedades

		/// <summary>
		/// Covers the <see cref="XYMFundamental"/>, <see cref="XYMUserTypeReference"/> and <see cref="XYMPointerTo"/> aggregation implementation.
		/// </summary>
		[XmlElement(XYMFundamental.XML_NAME, typeof(XYMFundamental))]
		[XmlElement("UserTypeReference", typeof(XYMUserTypeReference))]
		[XmlElement(XML_NAME, typeof(XYMPointerTo))]
		public XYMVariableDefinitionItem Item
		{
			get
			{
				return m_item;
			}
			set
			{
				m_item = XYMDocument.Set<XYMVariableDefinitionItem>(m_item, value, OwnerDocument, this);
			}
		}

		/// <summary>
		/// The type name.
		/// </summary>
		[XmlAttribute(AttributeName = "typeName")]
		public string TypeName
		{
			get
			{
				return m_typeName;
			}
			set
			{
				m_typeName = value;
			}
		}

		#endregion

		#region XYMVariableDefinitionItem Members

		/// <summary>
		/// The target Item is not resolved here; it is passed in this as part of the runtime
		/// pointer.
		/// </summary>
		internal override BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent)
		{
			return new RuntimePointerTo(ownerDocument, xymInstance, ownerSourceFile, parent, this);
		}

		#endregion
	}
}
