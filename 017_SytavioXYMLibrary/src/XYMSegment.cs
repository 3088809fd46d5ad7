using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Description of a data segment - more precisely a contiguous sequence of locations in memory.
	/// </summary>
	[Serializable]
	public class XYMSegment : XYMBaseEntity
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "Segment";

		#endregion

		#region Campos privados

		private XYMSegmentLocationCollection m_locationCollection;

		#endregion

		#region Propriedades

		/// <summary>
		/// The name of this segment
		/// </summary>
		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }

		/// <summary>
		/// Lista de origem do segmento.
		/// </summary>
		[XmlArrayItem(XYMSegmentLocation.XML_NAME, typeof(XYMSegmentLocation))]
		public XYMSegmentLocationCollection LocationCollection
		{
			get
			{
				return m_locationCollection;
			}
			set
			{
				// Assigned through XYMDocument.Set so that the new collection takes on this
				// segment's owner document.
				m_locationCollection = XYMDocument.Set<XYMSegmentLocationCollection>(m_locationCollection, value, OwnerDocument, this);
			}
		}

		#endregion

		#region Construtor

		/// <summary>
		/// Construtor padrão da classe. Este construtor é muito provavelmente utilizado no processo de desserialização XML.
		/// </summary>
		public XYMSegment()
		{
			// Created in the constructor so LocationCollection is non-null even when the XML has
			// no location elements.
			this.LocationCollection = new XYMSegmentLocationCollection();
		}

		#endregion
	}
}
