/*
 * Records itself as the base does, then processes its referenced children into the nested metadata
 * of the value just recorded, each under its own name. The base result must be non-null, because
 * its CurrentProperty is read.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	[Serializable]
	public class XYMFwMetaComplexProperty : XYMFwMetaPropertyWithChildren
	{
		#region Literals
		internal const string XML_NAME = "FwMetaComplexProperty";
		#endregion

		protected override Sytavio.XYMLibrary.Runtime.RuntimeMetadataItem ProcessFwMetaProperty(IDataContext dataContext, Sytavio.XYMLibrary.Runtime.BaseRuntimeInstance lastInstance, bool arePropertiesToCollect, string collectablePropertyName)
		{
			var runtimeMetaproperty = base.ProcessFwMetaProperty(dataContext, lastInstance, arePropertiesToCollect, collectablePropertyName);
			this.FwMetaPropertyRefCollection.Process(runtimeMetaproperty.CurrentProperty, lastInstance, false, this.Name);
			return runtimeMetaproperty;
		}
	}
}
