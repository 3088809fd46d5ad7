/*
 * Records no value of its own: it processes its referenced children in collecting mode, so each
 * child's value is appended under this property's name, and it returns null.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	[Serializable]
	public class XYMFwMetaAggregationProperty : XYMFwMetaPropertyWithChildren
	{
		#region Literals
		internal const string XML_NAME = "FwMetaAggregationProperty";
		#endregion

		protected override Sytavio.XYMLibrary.Runtime.RuntimeMetadataItem ProcessFwMetaProperty(IDataContext dataContext, Sytavio.XYMLibrary.Runtime.BaseRuntimeInstance lastInstance, bool arePropertiesToCollect, string collectablePropertyName)
		{
			this.FwMetaPropertyRefCollection.Process(dataContext, lastInstance, true, this.Name);
			return null;
		}
	}
}
