using Sytavio.XYMLibrary.Collections;
using System;
using System.Diagnostics;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Collection of user data types found in an XYM document.
	/// </summary>
	[Serializable]
	public class XYMUserTypeCollection : XYMKeyBaseCollection<UserTypeKey, XYMBaseTypeDefinition>
	{
		#region XYMKeyBaseCollection Members

		/// <summary>
		/// Returns the type Id
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		protected override UserTypeKey GetKeyValue(XYMBaseTypeDefinition item)
		{
			// Items are keyed by source file plus type name together, so the same type name in two
			// files gives two entries.
			return new UserTypeKey(item.OwnerSourceFile, item.XymTypeName);
		}

		/// <summary>
		/// Determines whether the item is complete.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		protected override bool IsComplete(XYMBaseTypeDefinition item)
		{
			// Both parts of the key must be non-empty before an item counts as complete.
			return !string.IsNullOrEmpty(item.OwnerSourceFile) && !string.IsNullOrEmpty(item.XymTypeName);
		}

		/// <summary>
		/// Determines whether the item is the with the specified id.
		/// </summary>
		/// <param name="incompleteItem"></param>
		/// <param name="candidateKey"></param>
		/// <returns></returns>
		protected override bool IsItemDescribedByKey(XYMBaseTypeDefinition incompleteItem, UserTypeKey candidateKey)
		{
			// Relies on the struct's default value equality, which compares both string fields.
			return GetKeyValue(incompleteItem).Equals(candidateKey);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Obtains a user data type that is defined in the source file specified in <paramref name="ownerSourceFile"/> and that has a identifier <paramref name="xymTypeName"/>.
		/// </summary>
		/// <param name="ownerSourceFile"></param>
		/// <param name="xymTypeName"></param>
		/// <returns></returns>
		public XYMBaseTypeDefinition GetItem(string ownerSourceFile, string xymTypeName)
		{
			// Both arguments must match exactly, because the key comparison is ordinal and
			// case-sensitive.
			return GetItemFromKey(new UserTypeKey(ownerSourceFile, xymTypeName));
		}

		#endregion
	}

	/// <summary>
	/// A UserTypeKey that describes the ownerSourceFile attribute as well as the xymTypeName of a particular user data type (<see cref="XYMBaseTypeDefinition"/>).
	/// </summary>
	[DebuggerDisplay("({OwnerSourceFile}, {XymTypeName})")]
	public struct UserTypeKey
	{
		#region Private fields

		private readonly string m_ownerSourceFile;
		private readonly string m_xymTypeName;

		#endregion

		#region Properties

		/// <summary>
		/// Returns the source file names
		/// </summary>
		public string OwnerSourceFile
		{
			get
			{
				return m_ownerSourceFile;
			}
		}

		/// <summary>
		/// Returns the XYM type name
		/// </summary>
		public string XymTypeName
		{
			get
			{
				return m_xymTypeName;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new user type key with all relevant info.
		/// </summary>
		/// <param name="ownerSourceFile"></param>
		/// <param name="xymTypeName"></param>
		internal UserTypeKey(string ownerSourceFile, string xymTypeName)
		{
			m_ownerSourceFile = ownerSourceFile;
			m_xymTypeName = xymTypeName;
		}

		#endregion
	}
}
