/*
 * Describes a fundamental type by its name and chooses which runtime object represents an instance
 * of it: a bit field or a plain fundamental value.
 */
using Sytavio.XYMLibrary.Runtime;
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Description of a fundamental type source. As an aggregation it has no dependency relation with it parent (<see cref="XYMVariableDefinition"/>).
	/// </summary>
	[Serializable]
	public class XYMFundamental : XYMVariableDefinitionItem
	{
		#region Campos privados estaticos

		internal const string XML_NAME = "Fundamental";

		#endregion

		#region Campos privados

		private string m_typeName;

		#endregion

		#region Propriedades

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

		internal override BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent)
		{
			BaseRuntimeInstance createdInstance = null;

			XYMMember member = xymInstance as XYMMember;
			// Only an XYMMember that carries a BitFieldDescription becomes a RuntimeBitField; any
			// other named instance, or a member without a description, becomes a
			// RuntimeFundamental.
			if (member != null && member.BitFieldDescription != null)
			{
				createdInstance = new RuntimeBitField(ownerDocument, xymInstance, ownerSourceFile, parent, this, false);
			}
			else
			{
				createdInstance = new RuntimeFundamental(ownerDocument, xymInstance, ownerSourceFile, parent, this);
			}

			return createdInstance;
		}

		#endregion
	}
}
