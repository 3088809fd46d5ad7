/*
 * Base for firmware meta property definitions, carrying an XML id and name. Assigning Id flags it
 * as initialized, which the id-keyed collection uses as its completeness test. Process writes this
 * property's value into the data context's metadata. When collecting, it appends under the
 * supplied collectable name; otherwise it sets the value under its own Name, overwriting the
 * selected value. The base GetValue returns null, so the metadata item is created without a value.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	[Serializable]
	[DebuggerDisplay("{Id} - {Name}")]
	public abstract class XYMFwBaseMetaProperty : XYMBaseEntity
	{
		#region Fields
		private int m_id;
		#endregion Fields

		#region Properties
		internal bool IsIdInitialized
		{
			get;
			private set;
		}

		[XmlAttribute("id")]
		public int Id
		{
			get { return m_id; }
			set
			{
				m_id = value;
				IsIdInitialized = true;
			}
		}

		[XmlAttribute("name")]
		public string Name
		{
			get;
			set;
		}
		#endregion Properties

		internal void Process(IDataContext dataContext, Sytavio.XYMLibrary.Runtime.BaseRuntimeInstance lastInstance, bool arePropertiesToCollect, string collectablePropertyName)
		{
			this.ProcessFwMetaProperty(dataContext, lastInstance, arePropertiesToCollect, collectablePropertyName);
		}

		protected virtual string GetValue()
		{
			return null;
		}

		protected virtual Sytavio.XYMLibrary.Runtime.RuntimeMetadataItem ProcessFwMetaProperty(IDataContext dataContext, Sytavio.XYMLibrary.Runtime.BaseRuntimeInstance lastInstance, bool arePropertiesToCollect, string collectablePropertyName)
		{
			Sytavio.XYMLibrary.Runtime.RuntimeMetadataItem runtimeMetaproperty = null;

			if (arePropertiesToCollect)
			{
				// Add appends, so several children collected under one name accumulate as separate
				// values.
				runtimeMetaproperty = dataContext.Metadata.Add(collectablePropertyName, this.GetValue());
			}
			else
			{
				runtimeMetaproperty = dataContext.Metadata.Set(this.Name, this.GetValue());
			}

			return runtimeMetaproperty;
		}
	}
}
