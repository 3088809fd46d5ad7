/*
 * Root of the firmware metadata. It has a version attribute that defaults to FW_VERSION and an
 * id-keyed collection of meta property definitions, written with one element name per concrete
 * property class. It also exposes section name strings.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	[Serializable]
	public class XYMFwMetadata : XYMBaseEntity
	{
		#region Literals
		internal const string XML_NAME = "FwMetadata";

		public static readonly string FW_VERSION = "1.2";

		public static string METADATA_SECTION_NAME = "metaproperty";
		public static string SYMBOL_SECTION_NAME = "metasymbol";
		public static string VARIABLE_SECTION_NAME = "metavariable";
		#endregion

		#region Fields
		private XYMFwMetaPropertyCollection m_fwMetaPropertyCollection;
		#endregion

		#region Properties
		#region Attributes

		[XmlAttribute(AttributeName = "version")]
		public string Version
		{
			get;
			set;
		}
		#endregion


		/// <summary>
		/// Each element name maps to its class during XML deserialization; a new property class
		/// needs its own entry here to be read.
		/// </summary>
		[XmlArrayItem(XYMFwMetaComplexProperty.XML_NAME, typeof(XYMFwMetaComplexProperty))]
		[XmlArrayItem(XYMFwMetaAggregationProperty.XML_NAME, typeof(XYMFwMetaAggregationProperty))]
		[XmlArrayItem("FwMetaSimpleProperty", typeof(XYMFwMetaSimpleProperty))]
		public XYMFwMetaPropertyCollection FwMetaPropertyCollection
		{
			get
			{
				return m_fwMetaPropertyCollection;
			}
			set
			{
				m_fwMetaPropertyCollection = XYMDocument.Set<XYMFwMetaPropertyCollection>(m_fwMetaPropertyCollection, value, this.OwnerDocument, this);
			}
		}
		#endregion

		public XYMFwMetadata()
		{
			Version = FW_VERSION;
			// Goes through the setter so the collection is passed to XYMDocument.Set like any
			// later replacement.
			FwMetaPropertyCollection = new XYMFwMetaPropertyCollection();
		}
	}
}
