/*
 * Bit field description holding its offset and width in bits, serialized as the bitOffset and
 * bitSize attributes.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	[Serializable]
	public class XYMBitFieldDescription : XYMBaseEntity
	{
		#region Attributes

		[XmlAttribute(AttributeName = "bitOffset")]
		public int BitOffset
		{
			get;
			set;
		}

		[XmlAttribute(AttributeName = "bitSize")]
		public int BitSize
		{
			get;
			set;
		}
		#endregion
	}
}
