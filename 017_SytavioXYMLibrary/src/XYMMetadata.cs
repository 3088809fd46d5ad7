using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Classe que contém informações básicas da versão do target. Como, opções de build, tamanho dos tipos fundamentais, etc.
	/// </summary>
	[Serializable]
	public class XYMMetadata : XYMBaseEntity
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "Metadata";

		#endregion

		#region Campos privados

		private XYMXmlMetadata m_xmlMetadata;
		private XYMFwMetadata m_fwMetadata;

		#endregion

		#region Properties

		/// <summary>
		/// Description of the set of metadata used to build the candidate that generated this file.
		/// </summary>
		[XmlElement(XYMXmlMetadata.XML_NAME, typeof(XYMXmlMetadata))]
		public XYMXmlMetadata XmlMetadata
		{
			get
			{
				return m_xmlMetadata;
			}
			set
			{
				// Both children are assigned through Set so that each one takes on this entity's
				// owner document.
				m_xmlMetadata = XYMDocument.Set<XYMXmlMetadata>(m_xmlMetadata, value, OwnerDocument, this);
			}
		}

		/// <summary>
		/// Description of the set of metadata used by the Sytavio.XYMInspector (and other Sytavio tools). What to do with information found in the application code, such as symbols and elements to ignore
		/// </summary>
		[XmlElement(XYMFwMetadata.XML_NAME, typeof(XYMFwMetadata))]
		public XYMFwMetadata FwMetadata
		{
			get
			{
				return m_fwMetadata;
			}
			set
			{
				m_fwMetadata = XYMDocument.Set<XYMFwMetadata>(m_fwMetadata, value, OwnerDocument, this);
			}
		}

		#endregion

		#region Construtor

		/// <summary>
		/// Construtor padrão a ser utilizado pelo mecanismo de serialização.
		/// </summary>
		public XYMMetadata()
		{
			// Both sections are created up front so code can go straight to Metadata.FwMetadata
			// without checking for null.
			this.XmlMetadata = new XYMXmlMetadata();
			this.FwMetadata = new XYMFwMetadata();
		}

		#endregion
	}
}
