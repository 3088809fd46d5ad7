/*
 * Describes an enum type whose choices are held as XYMEnumValue items and produces a RuntimeEnum
 * when runtime instances are built. The choice collection starts out empty from the constructor
 * and is attached to the owning document through XYMDocument.Set, like the other document-bound
 * properties.
 */
using Sytavio.XYMLibrary.Collections;
using Sytavio.XYMLibrary.Runtime;
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Type definition for enums.
	/// </summary>
	[Serializable]
	public class XYMEnum : XYMBaseTypeDefinition
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "Enum";

		#endregion

		#region Campos privados

		[NonSerialized]
		private XYMBaseCollection<XYMEnumValue> m_enumValueCollection;
		private string m_typeName;

		#endregion

		#region Properties

		/// <summary>
		/// The list of enum choices.
		/// </summary>
		[XmlArrayItem(XYMEnumValue.XML_NAME, IsNullable = false)]
		public XYMBaseCollection<XYMEnumValue> EnumValueCollection
		{
			get
			{
				return m_enumValueCollection;
			}
			set
			{
				// The old collection, the new one, OwnerDocument and this enum go to
				// XYMDocument.Set, and whatever it returns is stored in the field.
				m_enumValueCollection = XYMDocument.Set<XYMBaseCollection<XYMEnumValue>>(m_enumValueCollection, value, OwnerDocument, this);
			}
		}

		/// <summary>
		/// The enum type name.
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

		#region Construtor

		/// <summary>
		/// Builds a new instance of XYMEnum having default values setup.
		/// </summary>
		public XYMEnum()
		{
			this.EnumValueCollection = new XYMBaseCollection<XYMEnumValue>();
		}

		#endregion

		#region XYMBaseTypeDefinition Members

		/// <summary>
		/// The runtime enum receives this definition together with the named instance, source file
		/// and parent it belongs to.
		/// </summary>
		internal override BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent)
		{
			return new RuntimeEnum(ownerDocument, xymInstance, ownerSourceFile, parent, this);
		}

		#endregion
	}
}
