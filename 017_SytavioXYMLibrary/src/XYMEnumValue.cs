using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Classe que descreve um valor de um enum
	/// </summary>
	[Serializable]
	public class XYMEnumValue : XYMBaseNamedInstance
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "EnumValue";

		#endregion

		#region Properties

		/// <summary>
		/// Valor (ordinal) deste enum
		/// </summary>
		[XmlAttribute(AttributeName = "value")]
		public long Value { get; set; }

		#endregion
	}
}
