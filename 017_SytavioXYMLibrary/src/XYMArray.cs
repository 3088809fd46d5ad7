using Sytavio.XYMLibrary.Runtime;
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Represents an array type.
	/// </summary>
	[Serializable]
	public class XYMArray : XYMBaseTypeDefinition
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "Array";

		#endregion

		#region Campos privados

		private XYMVariableDefinition m_elementType;
		private long m_lowIndex;
		private long m_highIndex;

		#endregion

		#region Propriedades

		/// <summary>
		/// The type of the element of this array.
		/// </summary>
		public XYMVariableDefinition ElementType
		{
			get
			{
				return m_elementType;
			}
			// Assigned through Set so the element type takes on the array's owner document.
			set
			{
				m_elementType = XYMDocument.Set<XYMVariableDefinition>(m_elementType, value, OwnerDocument, this);
			}
		}

		/// <summary>
		/// Low boundary index of this array.
		/// </summary>
		[XmlAttribute(AttributeName = "lowIndex")]
		public long LowIndex
		{
			get
			{
				return m_lowIndex;
			}
			// The bounds are stored as given. RuntimeArray still indexes its items from zero; see
			// the index handling in XYMFwMetaPropertyRefCollection.
			set
			{
				m_lowIndex = value;
			}
		}

		/// <summary>
		/// High boundary index of this array.
		/// </summary>
		[XmlAttribute(AttributeName = "highIndex")]
		public long HighIndex
		{
			get
			{
				return m_highIndex;
			}
			set
			{
				m_highIndex = value;
			}
		}

		#endregion

		#region Construtor

		/// <summary>
		/// Creates a new instance of XYMArray with default value configurations.
		/// </summary>
		public XYMArray()
		{
			// Created so ElementType is non-null even before deserialization fills it in.
			this.ElementType = new XYMVariableDefinition();
		}

		#endregion

		#region XYMBaseTypeDefinition Members

		/// <summary>
		/// The runtime array is built with this definition, so it reads its bounds and element type
		/// from it.
		/// </summary>
		internal override BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent)
		{
			return new RuntimeArray(ownerDocument, xymInstance, ownerSourceFile, parent, this);
		}

		#endregion
	}
}
