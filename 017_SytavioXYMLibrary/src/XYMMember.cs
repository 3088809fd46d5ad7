using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Member (of a structure or class) representation.
	/// </summary>
	[Serializable]
	public class XYMMember : XYMSimpleMember
	{
		#region Campos privados

		private bool m_isStatic;
		private XYMBitFieldDescription m_bitFieldDescription;

		#endregion

		#region Propriedades

		/// <summary>
		/// Whether this member is a static member or not.
		/// </summary>
		[XmlAttribute(AttributeName = "isStatic")]
		public bool IsStatic
		{
			get
			{
				return m_isStatic;
			}
			set
			{
				m_isStatic = value;
			}
		}

		/// <summary>
		/// Bitfield description for this member (if this attribute is desired).
		/// </summary>
		public XYMBitFieldDescription BitFieldDescription
		{
			get
			{
				return m_bitFieldDescription;
			}
			set
			{
				// Assigning null removes the description, and IsBitField then reads false.
				m_bitFieldDescription = XYMDocument.Set<XYMBitFieldDescription>(m_bitFieldDescription, value, OwnerDocument, this);
			}
		}

		/// <summary>
		/// Bitfield flag
		/// </summary>
		[XmlIgnore]
		public bool IsBitField
		{
			get
			{
				// When this is true, XYMFundamental creates a RuntimeBitField for the member
				// instead of a RuntimeFundamental.
				return (this.BitFieldDescription != null);
			}
		}

		#endregion
	}
}
