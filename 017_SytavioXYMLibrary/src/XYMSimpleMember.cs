/*
 * A declared variable with a location, a flag telling whether that location is absolute, and a
 * variable definition. The definition's item builds the runtime instance. CreateRealInstance
 * passes this member as the named instance, so the runtime object is tied to its declaration. The
 * definition is always assigned through XYMDocument.Set with the owning document and this member.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{

	/// <summary>
	/// Defines a variable entity, that is an structure, union, bitfield or any pointer
	/// or array declaration that refeers to any other part of the module.
	/// </summary>
	[Serializable]
	public class XYMSimpleMember : XYMBaseNamedInstance, IXYMEntityWithTypeDefinition
	{
		#region Literals
		internal const string XML_NAME = "Variable";
		#endregion

		#region Fields

		private bool m_hasAbsoluteLocation;
		private XYMVariableDefinition m_variableDefinition;
		private long m_rawLocation;

		#endregion

		#region Properties

		#region Attributes

		[XmlAttribute(AttributeName = "location")]
		public long Location
		{
			get { return m_rawLocation; }
			set { m_rawLocation = value; }
		}

		[XmlAttribute(AttributeName = "hasAbsoluteLocation")]
		public bool HasAbsoluteLocation
		{
			get { return m_hasAbsoluteLocation; }
			set { m_hasAbsoluteLocation = value; }
		}
		#endregion

		public XYMVariableDefinition VariableDefinition
		{
			get { return m_variableDefinition; }
			set { m_variableDefinition = XYMDocument.Set(m_variableDefinition, value, this.OwnerDocument, this); }
		}
		#endregion

		public XYMSimpleMember()
		{
			// Starts with a fresh definition so VariableDefinition is set from construction.
			VariableDefinition = new XYMVariableDefinition();
		}


		internal Runtime.BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, string ownerSourceFile, Runtime.BaseRuntimeInstance parent)
		{
			// VariableDefinition.Item must be set before this is called.
			return VariableDefinition.Item.CreateRealInstance(ownerDocument, this, ownerSourceFile, parent);
		}
	}
}
