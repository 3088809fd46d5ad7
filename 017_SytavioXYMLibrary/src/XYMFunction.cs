using Sytavio.XYMLibrary.Collections;
using Sytavio.XYMLibrary.Runtime;
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Description of a C++ method, global function or static member function.
	/// </summary>
	[Serializable]
	public class XYMFunction : XYMBaseInstanceGroupItem
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "Function";

		#endregion

		#region Campos privados

		private XYMRoutineSignature m_signature;
		/// <summary>
		/// Like the other collections, it is NonSerialized for binary formatting only and still
		/// goes out to XML through the property.
		/// </summary>
		[NonSerialized]
		private XYMBaseCollection<XYMMember> m_localVariableCollection;

		#endregion

		#region Propriedades

		/// <summary>
		/// Signature of this function.
		/// </summary>
		public XYMRoutineSignature Signature
		{
			get
			{
				return m_signature;
			}
			set
			{
				m_signature = XYMDocument.Set<XYMRoutineSignature>(m_signature, value, OwnerDocument, this);
			}
		}

		/// <summary>
		/// List of local variables of that function.
		/// </summary>
		[XmlArrayItem("LocalVariable", IsNullable = false)]
		public XYMBaseCollection<XYMMember> LocalVariableCollection
		{
			get
			{
				return m_localVariableCollection;
			}
			set
			{
				m_localVariableCollection = XYMDocument.Set<XYMBaseCollection<XYMMember>>(m_localVariableCollection, value, OwnerDocument, this);
			}
		}

		/// <summary>
		/// The generated code end address (imediatelly after the call ret).
		/// </summary>
		[XmlAttribute(AttributeName = "endAddress")]
		public long EndAddress { get; set; }

		#endregion

		#region Construtor

		/// <summary>
		/// Construtor padrão da classe.
		/// </summary>
		public XYMFunction()
		{
			// Both are created so that a function with no locals or arguments still has empty,
			// non-null parts.
			this.LocalVariableCollection = new XYMBaseCollection<XYMMember>();
			this.Signature = new XYMRoutineSignature();
		}

		#endregion

		#region XYMBaseInstanceGroupItem Members

		/// <summary>
		/// The group's source file is passed in because the function itself does not store one.
		/// </summary>
		internal override BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, string ownerSourceFile)
		{
			return new RuntimeFunction(ownerDocument, this, ownerSourceFile);
		}

		#endregion
	}
}
