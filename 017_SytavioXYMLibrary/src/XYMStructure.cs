/*
 * Describes a struct type whose members come from XYMTypeWithMembers; building runtime instances
 * yields a RuntimeStructure that wraps this definition.
 */
using Sytavio.XYMLibrary.Runtime;
using System;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// Description of a struct type.
	/// </summary>
	[Serializable]
	public class XYMStructure : XYMTypeWithMembers
	{
		#region Campos privados estáticos

		internal const string XML_NAME = "Structure";

		#endregion

		#region XYMBaseTypeDefinition Members

		internal override BaseRuntimeInstance CreateRealInstance(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent)
		{
			return new RuntimeStructure(ownerDocument, xymInstance, ownerSourceFile, parent, this);
		}

		#endregion
	}
}
