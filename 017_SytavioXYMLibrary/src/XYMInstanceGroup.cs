using Sytavio.XYMLibrary.Runtime;
using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// This class describes a group of some specific instance. The most used and commom type is one that represents the static instances that are defined by the source code file.
	/// </summary>
	[Serializable]
	public class XYMInstanceGroup : XYMBaseEntity
	{
		#region Campos privados

		[NonSerialized]
		private XYMBaseInstanceGroupItemCollection m_itemList;

		#endregion

		#region Propriedades

		/// <summary>
		/// Covers the <see cref="XYMVariable"/> and <see cref="XYMFunction"/> aggregation implementation.
		/// </summary>
		[XmlElement(XYMFunction.XML_NAME, typeof(XYMFunction))]
		[XmlElement("Variable", typeof(XYMVariable))]
		public XYMBaseInstanceGroupItemCollection Items
		{
			get
			{
				return m_itemList;
			}
			set
			{
				// Assigned through Set so the items collection takes on the group's owner, and
				// with it the InstanceCount bookkeeping.
				m_itemList = XYMDocument.Set<XYMBaseInstanceGroupItemCollection>(m_itemList, value, OwnerDocument, this);
			}
		}

		/// <summary>
		/// Owner source file for the instances.
		/// </summary>
		[XmlAttribute(AttributeName = "ownerSourceFile")]
		public string OwnerSourceFile { get; set; }

		#endregion

		#region Construtor

		/// <summary>
		/// Creates a new instance of XYMInstanceGroup class with default property values.
		/// </summary>
		public XYMInstanceGroup()
		{
			this.Items = new XYMBaseInstanceGroupItemCollection();
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Failures are collected per item, so one bad item does not stop the others. Each failing
		/// item is recorded along with its exception message.
		/// </summary>
		internal RuntimeInstanceCreationResult CreateRealInstances(XYMDocument ownerDocument)
		{
			RuntimeInstanceCreationResult result = new RuntimeInstanceCreationResult();

			foreach (XYMBaseInstanceGroupItem item in this.Items)
			{
				try
				{
					BaseRuntimeInstance xymInstanceCreated = item.CreateRealInstance(ownerDocument, this.OwnerSourceFile);
					result.Add(xymInstanceCreated);
				}
				catch (Exception e)
				{
					result.Add(item, e.Message);
				}
			}

			return result;
		}

		#endregion
	}
}
