/*
 * Metadata document whose HasData, never serialized, is true once it holds an instance.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{

	[Serializable]
	public class XYMFirmwareMetadataDocument : XYMDocument
	{
		[XmlIgnore]
		public bool HasData
		{
			get { return this.InstanceCount > 0; }
		}
	}
}
