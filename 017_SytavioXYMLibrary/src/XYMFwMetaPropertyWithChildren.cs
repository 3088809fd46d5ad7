/*
 * Base for meta properties that reference child properties. The child collection is always
 * assigned through XYMDocument.Set with the owning document and this property, and the constructor
 * starts it as an empty collection.
 */
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{

	[Serializable]
	public abstract class XYMFwMetaPropertyWithChildren : XYMFwBaseMetaProperty
	{
		#region Fields
		private XYMFwMetaPropertyRefCollection m_fwMetaPropertyRefCollection;
		#endregion Fields

		#region Properties
		[XmlArrayItem(XYMFwMetaPropertyRef.XML_NAME, typeof(XYMFwMetaPropertyRef))]
		public XYMFwMetaPropertyRefCollection FwMetaPropertyRefCollection
		{
			get
			{
				return m_fwMetaPropertyRefCollection;
			}
			set
			{
				m_fwMetaPropertyRefCollection = XYMDocument.Set<XYMFwMetaPropertyRefCollection>(m_fwMetaPropertyRefCollection, value, this.OwnerDocument, this);
			}
		}
		#endregion Properties

		protected XYMFwMetaPropertyWithChildren()
		{
			FwMetaPropertyRefCollection = new XYMFwMetaPropertyRefCollection();
		}
	}
}
