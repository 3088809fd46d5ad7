using Sytavio.XYMLibrary.Collections;
using Sytavio.XYMLibrary.Runtime;
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Routine headers (signature) description.
	/// </summary>
	[Serializable]
	public class XYMRoutineSignature : XYMBaseEntity
	{
		#region Campos privados

		private XYMVariableDefinition m_returnType;
		[System.NonSerialized]
		private XYMBaseCollection<XYMSimpleMember> m_argumentCollection;

		#endregion

		#region Propriedades

		/// <summary>
		/// The routine return type (void if not a function).
		/// </summary>
		public XYMVariableDefinition ReturnType
		{
			get
			{
				return m_returnType;
			}
			set
			{
				m_returnType = XYMDocument.Set<XYMVariableDefinition>(m_returnType, value, OwnerDocument, this);
			}
		}

		/// <summary>
		/// The argument list.
		/// </summary>
		[XmlArrayItem("Argument", IsNullable = false)]
		public XYMBaseCollection<XYMSimpleMember> ArgumentCollection
		{
			get
			{
				return m_argumentCollection;
			}
			set
			{
				m_argumentCollection = XYMDocument.Set<XYMBaseCollection<XYMSimpleMember>>(m_argumentCollection, value, OwnerDocument, this);
			}
		}

		#endregion

		#region Construtor

		/// <summary>
		/// Builds a new instance of XYMRoutineSignature.
		/// </summary>
		public XYMRoutineSignature()
		{
			this.ArgumentCollection = new XYMBaseCollection<XYMSimpleMember>();
			// ReturnType is never null; a routine with no return value still holds an empty
			// definition.
			this.ReturnType = new XYMVariableDefinition();
		}

		#endregion
	}
}
