using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Classe que descreve a localização de um segmento em memória.
	/// </summary>
	[Serializable]
	public class XYMSegmentLocation : XYMBaseEntity
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "Location";

		#endregion

		#region Propriedades

		/// <summary>
		/// Segment memory address.
		/// </summary>
		[XmlAttribute(AttributeName = "address")]
		public uint Address { get; set; }

		/// <summary>
		/// Segment size in bytes.
		/// </summary>
		[XmlAttribute(AttributeName = "size")]
		public uint Size { get; set; }

		#endregion
	}
}
