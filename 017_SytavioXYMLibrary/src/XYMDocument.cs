/*
 * Root of the XYM data model, serialized as the XYMDocument element; the three derived document
 * kinds may appear in its place. Every child collection and section except the source file list is
 * attached through Set. Set detaches the previous value from this document and attaches the new
 * one, so owner and parent links follow each assignment, including those the serializer makes.
 * From its instance groups the document builds runtime instances in bulk. It can also build one
 * virtual fundamental at a given address, borrowing a temporary entry in the type size table.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Sytavio.XYMLibrary.Collections;
using Sytavio.XYMLibrary.Runtime;

namespace Sytavio.XYMLibrary
{
	[Serializable]
	[XmlRoot("XYMDocument", Namespace = "", IsNullable = false)]
	[XmlInclude(typeof(XYMFirmwareSymbolDocument))]
	[XmlInclude(typeof(XYMFirmwareVirtualDocument))]
	[XmlInclude(typeof(XYMFirmwareMetadataDocument))]
	public class XYMDocument:XYMBaseDocument<XYMDocument>
	{
		/// <summary>
		/// Every new document takes this as its Version; the version attribute of a loaded file
		/// overrides it.
		/// </summary>
		public static readonly string					SchemaVersion = "2.52";
		private List<XYMSourceFile>						m_sourceFileCollection;

		[NonSerialized]
		private XYMFundamentalTypeSizeCollection		m_fundamentalTypeSizeCollection;
		
		[NonSerialized]
		private XYMUserTypeCollection					m_userTypeCollection;
		private string									m_version;

		[NonSerialized]
		private XYMInstanceGroupCollection				m_instanceGroupCollection;

		private XYMMetadata								m_metadata;
		private XYMSegmentCollection					m_segmentCollection;
		private XYMSystemInformation					m_sysInfo;

		/// <summary>
		/// It is not public, so XmlSerializer skips it; XYMFirmwareVirtualDocument reads it for
		/// HasData.
		/// </summary>
		protected internal int							InstanceCount
		{
			get;
			set;
		}

		[XmlArrayItem("FundamentalTypeSize", IsNullable = false)]
		public XYMFundamentalTypeSizeCollection			FundamentalTypeSizeCollection
		{
			get { return m_fundamentalTypeSizeCollection; }
			set
			{
				m_fundamentalTypeSizeCollection = Set(m_fundamentalTypeSizeCollection, value, this, this);
			}
		}

		[XmlArrayItem("SourceFile", IsNullable = false)]
		public List<XYMSourceFile>						SourceFileCollection
		{
			get { return m_sourceFileCollection; }
			// Unlike the other parts, this list is stored directly and not through Set, so its
			// items get no owner or parent link here.
			set { m_sourceFileCollection = value; }
		}

		[XmlArrayItem("Array", typeof(XYMArray), IsNullable = false)]
		[XmlArrayItem("Union", typeof(XYMUnion), IsNullable = false)]
		[XmlArrayItem("Subroutine", typeof(XYMSubroutine), IsNullable = false)]
		[XmlArrayItem("Structure", typeof(XYMStructure), IsNullable = false)]
		[XmlArrayItem("Enum", typeof(XYMEnum), IsNullable = false)]
		public XYMUserTypeCollection					UserTypeCollection
		{
			get { return m_userTypeCollection; }
			set { m_userTypeCollection = Set(m_userTypeCollection, value, this, this); }
		}

		[XmlArrayItem("InstanceGroup", IsNullable = false)]
		public XYMInstanceGroupCollection				InstanceGroupCollection
		{
			get { return m_instanceGroupCollection; }
			set
			{
				m_instanceGroupCollection = Set(m_instanceGroupCollection, value, this, this);
			}
		}

		[XmlElement("Metadata", typeof(XYMMetadata))]
		public XYMMetadata								Metadata
		{
			get { return m_metadata; }
			set { m_metadata = Set(m_metadata, value, this, this); }
		}

		[XmlArrayItem("Segment", typeof(XYMSegment))]
		public XYMSegmentCollection						SegmentCollection
		{
			get { return m_segmentCollection; }
			set
			{
				m_segmentCollection = Set(m_segmentCollection, value, this, this);
			}
		}

		[XmlElement("SystemInformation", typeof(XYMSystemInformation))]
		public XYMSystemInformation					SystemInformation
		{
			get { return m_sysInfo; }
			set { m_sysInfo = Set(m_sysInfo, value, this, this); }
		}

		[XmlAttribute(AttributeName = "version")]
		public string									Version
		{
			get { return m_version; }
			set { m_version = value; }
		}

		[XmlAttribute(AttributeName = "dwarfVersion")]
		public int										DwarfVersion
		{
			get;
			set;
		}

		[XmlAttribute(AttributeName = "endianness")]
		public XYMEndianness							Endianness
		{
			get;
			set;
		}

		[XmlAttribute(AttributeName = "dataStructureAlignment")]
		public int										DataStructureAlignment
		{
			get;
			set;
		}


		/// <summary>
		/// The constructor goes through the property setters, so each new part is linked by Set;
		/// the source file list is the exception and is assigned directly.
		/// </summary>
		public										XYMDocument()
		{
			m_version = SchemaVersion;
			FundamentalTypeSizeCollection = new XYMFundamentalTypeSizeCollection();
			m_sourceFileCollection = new List<XYMSourceFile>();
			UserTypeCollection = new XYMUserTypeCollection();
			InstanceGroupCollection = new XYMInstanceGroupCollection();
			Metadata = new XYMMetadata();
			SegmentCollection = new XYMSegmentCollection();
			SystemInformation = new XYMSystemInformation();
		}


		/// <summary>
		/// Detaching clears the old value's owner, removes it from the parent, then clears its
		/// parent, and attaching mirrors those steps. A null value only detaches, so assigning null
		/// leaves the old part unlinked and the property null.
		/// </summary>
		internal static TProperty						Set<TProperty>(TProperty descendant, TProperty value, XYMDocument ownerDocument, XYMBaseEntity parentEntity)
			where TProperty : IXYMDocumentDescendant
		{
			if (descendant != null)
			{
				descendant.SetOwnerDocument(null);
				if (parentEntity != null)
				{
					parentEntity.Remove(descendant);
				}
				descendant.SetParentEntity(null);
			}
			if (value != null)
			{
				value.SetOwnerDocument(ownerDocument);
				if (parentEntity != null)
				{
					parentEntity.Add(value);
				}
				value.SetParentEntity(parentEntity);
			}
			return value;
		}

		/// <summary>
		/// Results are added group by group in collection order; an exception from a group's
		/// CreateRealInstances propagates out of this method.
		/// </summary>
		public RuntimeInstanceCreationResult			CreateRuntimeInstances()
		{
			RuntimeInstanceCreationResult result = new RuntimeInstanceCreationResult();
			foreach (XYMInstanceGroup instanceGroup in InstanceGroupCollection)
			{
				result.Add(instanceGroup.CreateRealInstances(this));
			}
			return result;
		}

		public VirtualRuntimeFundamental				CreateVirtualRuntimeInstance(string name, long address, FwFundamentalDataType fwDataType, int size)
		{
			VirtualRuntimeFundamental runtimeInstance = null;
			FwFundamentalDataType tempFwDataType;
			bool tempIsSigned;
			bool tempIsCalculus;
			string nativeTypeName = null;
			XYMFundamentalTypeSize virtualFundamentalSize = null;

			// The first table entry whose name maps to the requested firmware type wins, and
			// unrecognized names are skipped. When a match is found, the size argument is not
			// used.
			foreach (XYMFundamentalTypeSize typeSize in FundamentalTypeSizeCollection)
			{
				string targetNativeType = typeSize.Name;
				if (FundamentalTypeValueConverter.TryRetrieveFwFundamentalDataType(targetNativeType, out tempFwDataType, out tempIsSigned, out tempIsCalculus))
				{
					if (tempFwDataType == fwDataType)
					{
						nativeTypeName = targetNativeType;
						break;
					}
				}
			}

			try
			{
				// When no entry matches, a temporary entry with the derived name and the given
				// size is added, because the VirtualRuntimeFundamental constructor reads this
				// table by type name to get its size.
				if (nativeTypeName == null)
				{
					nativeTypeName = FundamentalTypeValueConverter.GetNameFromFirmwareDataType(fwDataType);
					virtualFundamentalSize = new XYMFundamentalTypeSize() { Name = nativeTypeName, Size = size };
					FundamentalTypeSizeCollection.Add(virtualFundamentalSize);
				}

				// The virtual variable has no source file: VirtualRuntimeFundamental passes an
				// empty source name and no parent.
				XYMVirtualVariable xymDummyVariable = new XYMVirtualVariable(this)
				{
					Name = name,
					Address = address,
					VariableDefinition = new XYMVariableDefinition() { Item = new XYMFundamental() { TypeName = nativeTypeName } }
				};
				runtimeInstance = new VirtualRuntimeFundamental(this, xymDummyVariable);
			}
			catch (Exception ex)
			{
				throw new XYMException("It was not possible to create a virtual variable.", ex);
			}
			finally
			{
				// The temporary entry is removed whether construction succeeded or not; the
				// instance already stored its size in a readonly field, so it stays usable.
				if (virtualFundamentalSize != null)
				{
					FundamentalTypeSizeCollection.Remove(virtualFundamentalSize);
				}
			}
			return runtimeInstance;
		}
	}
}
