/*
 * Reference to a meta property by id, serialized as the idRef attribute. Setting IdReference also
 * marks it initialized, which tells an explicit 0 apart from a reference that was never set.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	[Serializable]
	[DebuggerDisplay("FwMetaRef -> {IdReference}")]
	public class XYMFwMetaPropertyRef : XYMBaseEntity
	{
		#region Literals
		internal const string XML_NAME = "FwMetaPropertyRef";
		#endregion

		#region Fields
		private int _idReference;
		#endregion Fields

		#region Properties
		internal bool IsIdRefInitialized
		{
			get;
			private set;
		}

		#region Attributes
		[XmlAttribute(AttributeName = "idRef")]
		public int IdReference
		{
			get { return _idReference; }
			set
			{
				_idReference = value;
				this.IsIdRefInitialized = true;
			}
		}
		#endregion
		#endregion Properties
	}
}
