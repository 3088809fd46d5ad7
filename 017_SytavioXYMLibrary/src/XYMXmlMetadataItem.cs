using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Class that describes a XML metadata item.
	/// </summary>
	[Serializable]
	public class XYMXmlMetadataItem : XYMBaseEntity
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "XmlMetadataItem";

		#endregion

		#region Propriedades

		/// <summary>
		/// Name of this metadata item.
		/// </summary>
		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }

		/// <summary>
		/// Value of this metadata item.
		/// </summary>
		[XmlAttribute(AttributeName = "value")]
		public string Value { get; set; }

		#endregion
	}
}
