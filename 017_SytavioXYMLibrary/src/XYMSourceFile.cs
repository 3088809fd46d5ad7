using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Class that describes a particular source file. It explicit declares that type instances will be generated from the specified <see cref="XYMBaseTypeDefinition"/> coming from <see cref="FileName"/> source.
	/// </summary>
	[Serializable]
	public class XYMSourceFile
	{
		#region Campos privados estaticos

		internal const string XML_NAME = "SourceFile";

		#endregion

		#region Campos privados

		private string m_fileName;

		#endregion

		#region Properties

		/// <summary>
		/// The source file name.
		/// </summary>
		[XmlAttribute(AttributeName = "fileName")]
		public string FileName
		{
			get
			{
				return m_fileName;
			}
			set
			{
				m_fileName = value;
			}
		}

		#endregion
	}
}
