using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Classe que descreve o tamanho dos tipos fundamentais.
	/// </summary>
	[Serializable]
	public class XYMFundamentalTypeSize : XYMBaseEntity
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "FundamentalTypeSize";

		#endregion

		#region Propriedades

		/// <summary>
		/// Nome do tipo fundamental
		/// </summary>
		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }

		/// <summary>
		/// Tamanho do tipo em bytes.
		/// </summary>
		[XmlAttribute(AttributeName = "size")]
		public long Size { get; set; }

		#endregion
	}
}
