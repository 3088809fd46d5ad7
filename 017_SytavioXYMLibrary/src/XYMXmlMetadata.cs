using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Esta classe armazena as informações sobre os valores existentes no arquivo xym.
	/// </summary>
	[Serializable]
	[XmlRoot(XML_NAME, Namespace = "", IsNullable = false)]
	public class XYMXmlMetadata : XYMBaseDocument<XYMXmlMetadata>
	{
		#region Campos privados estaticos somente leitura

		internal const string XML_NAME = "XmlMetadata";
		/// <summary>
		/// Versao Schema para o Documento principal do Xym.
		/// </summary>
		public static readonly string SchemaVersion = "1.0";

		#endregion

		#region Campos privados

		[NonSerialized]
		private XYMXmlMetadataItemCollection m_xmlMetadataItemCollection;

		#endregion

		#region Properties

		/// <summary>
		/// Versão deste XYM.
		/// </summary>
		[XmlAttribute(AttributeName = "version")]
		public string Version { get; set; }

		/// <summary>
		/// Lista de metadados XML.
		/// </summary>
		[XmlArrayItem(XYMXmlMetadataItem.XML_NAME, typeof(XYMXmlMetadataItem))]
		public XYMXmlMetadataItemCollection XmlMetadataItemCollection
		{
			get
			{
				return m_xmlMetadataItemCollection;
			}
			set
			{
				// Assigned through XYMDocument.Set so the item collection takes on this document
				// as its owner.
				m_xmlMetadataItemCollection = XYMDocument.Set<XYMXmlMetadataItemCollection>(m_xmlMetadataItemCollection, value, OwnerDocument, this);
			}
		}

		#endregion

		#region Construtores

		/// <summary>
		/// Construtor utilizado pelo mecanismo de desserialização (BinaryFormatter ou XmlSerializer por exemplo).
		/// </summary>
		public XYMXmlMetadata()
		{
			this.Version = XYMXmlMetadata.SchemaVersion;
			this.XmlMetadataItemCollection = new XYMXmlMetadataItemCollection();
		}

		#endregion

		#region Custom methods

		/// <summary>
		/// Extracts a template of XML metadata file.
		/// </summary>
		/// <param name="fileName"></param>
		public static void ExtractTemplate(string fileName)
		{
			try
			{
				// The collection initializer adds to the collection the constructor already
				// created; it does not replace it.
				XYMXmlMetadata template = new XYMXmlMetadata()
				{
					XmlMetadataItemCollection =
					{
						new XYMXmlMetadataItem()
						{
							Name="insert_name_1", Value="insert_value_1"
						},
						new XYMXmlMetadataItem()
						{
							Name="insert_name_2", Value="insert_value_2"
						}
					}
				};

				template.Save(fileName);
			}
			catch (Exception e)
			{
				// Any failure to save is wrapped in an XYMException, with the original exception
				// as the inner one.
				throw new XYMException("It has not been possible to extract the XML metadata template.", e);
			}
		}

		#endregion
	}
}
