/*
 * Document kind whose HasData, which is not serialized, is true when InstanceCount is positive.
 */
using System;
using System.Xml.Serialization;
namespace Sytavio.XYMLibrary
{
	[Serializable]
	public class XYMFirmwareVirtualDocument: XYMDocument
	{
		[XmlIgnore]
		public bool										HasData
		{
			get { return InstanceCount > 0; }
		}
	}
}
