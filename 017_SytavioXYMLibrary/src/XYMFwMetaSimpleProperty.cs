using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// This class represents a property for firmware metadata that is defined by a name-value pair.
	/// It is the most common used metaproperty because it offers a natural name referer for something much richer from the representation point of view.
	/// </summary>
	[Serializable]
	public class XYMFwMetaSimpleProperty : XYMFwBaseMetaProperty
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "FwMetaSimpleProperty";

		#endregion

		#region Properties

		/// <summary>
		/// Returns or sets the value of this item.
		/// </summary>
		[XmlAttribute(AttributeName = "value")]
		public string Value { get; set; }

		#endregion

		#region XYMFwBaseMetaProperty Members

		/// <summary>
		/// Returns the <see cref="Value"/>.
		/// </summary>
		/// <returns></returns>
		protected override string GetValue()
		{
			// Returned unchanged; callers such as the mask and index handling parse it themselves.
			return this.Value;
		}

		#endregion
	}
}
