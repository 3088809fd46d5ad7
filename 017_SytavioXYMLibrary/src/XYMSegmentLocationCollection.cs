using Sytavio.XYMLibrary.Collections;
using System;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Classe que descreve uma coleção de segmentos de memória.
	/// </summary>
	[Serializable]
	public class XYMSegmentLocationCollection : XYMBaseCollection<XYMSegmentLocation>
	{
		#region Campos privados estáticos

		/// <summary>
		/// Element name for the collection itself; items are written using
		/// XYMSegmentLocation.XML_NAME.
		/// </summary>
		internal const string XML_NAME = "LocationCollection";

		#endregion
	}
}
