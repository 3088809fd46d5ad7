using Sytavio.XYMLibrary.Collections;
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Description of a type that has memebers.
	/// In C++ world it covers structured types and classes.
	/// </summary>
	[Serializable]
	public abstract class XYMTypeWithMembers : XYMBaseTypeDefinition
	{
		#region Campos privados

		[NonSerialized]
		private XYMBaseCollection<XYMMember> m_memberCollection;

		#endregion

		#region Propriedades

		/// <summary>
		/// Member list.
		/// </summary>
		[XmlArrayItem("Member", IsNullable = false)]
		public XYMBaseCollection<XYMMember> MemberCollection
		{
			get
			{
				return m_memberCollection;
			}
			set
			{
				m_memberCollection = XYMDocument.Set<XYMBaseCollection<XYMMember>>(m_memberCollection, value, OwnerDocument, this);
			}
		}

		#endregion

		#region Construtor

		/// <summary>
		/// Creates a new type with members description.
		/// </summary>
		protected XYMTypeWithMembers()
		{
			// Created here for every derived type, so MemberCollection is never null after
			// construction.
			this.MemberCollection = new XYMBaseCollection<XYMMember>();
		}

		#endregion
	}
}
