using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Represents an user type definition, except enum's.
	/// </summary>
	[Serializable]
	public abstract class XYMBaseTypeDefinition : XYMBaseTypeEntity
	{
		#region Campos privados

		private string m_ownerSourceFile;
		private string m_originalTypeName;
		private string m_xymTypeName;
		private int _size;

		#endregion

		#region Propriedades

		/// <summary>
		/// Source code file where the type is declared.
		/// </summary>
		[XmlAttribute(AttributeName = "ownerSourceFile")]
		public string OwnerSourceFile
		{
			get
			{
				return m_ownerSourceFile;
			}
			set
			{
				m_ownerSourceFile = value;
			}
		}

		/// <summary>
		/// The type name as it appears in the source code.
		/// </summary>
		[XmlAttribute(AttributeName = "originalTypeName")]
		public string OriginalTypeName
		{
			get
			{
				return m_originalTypeName;
			}
			set
			{
				m_originalTypeName = value;
			}
		}

		/// <summary>
		/// The type mangled name available in the source code. This is the name used by the XYM, and needs to be unique.
		/// </summary>
		[XmlAttribute(AttributeName = "xymTypeName")]
		public string XymTypeName
		{
			get
			{
				return m_xymTypeName;
			}
			set
			{
				m_xymTypeName = value;
			}
		}

		/// <summary>
		/// Type size in bytes.
		/// </summary>
		[XmlAttribute(AttributeName = "size")]
		public int Size
		{
			get
			{
				return _size;
			}
			// The setter sets SizeSpecified, which follows XmlSerializer's *Specified convention.
			// Clearing it afterwards stops the size from being written.
			set
			{
				_size = value;
				SizeSpecified = true;
			}
		}

		/// <summary>
		/// Determines whether the Size property is in use.
		/// </summary>
		[XmlIgnore]
		public bool SizeSpecified
		{
			get;
			set;
		}

		/// <summary>
		/// Determines whether the type definition is complete.
		/// </summary>
		[XmlIgnore]
		public bool IsDefinitionComplete
		{
			// None of these flags are serialized, so they are lost on every save and load and must
			// be set again afterwards.
			get;
			set;
		}

		/// <summary>
		/// Determines whether this type is an alias to another type.
		/// </summary>
		[XmlIgnore]
		public bool IsAlias
		{
			get;
			set;
		}

		#endregion
	}
}
