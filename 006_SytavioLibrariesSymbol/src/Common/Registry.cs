/*
 * Declares the enumerations that classify symbol data: type groups, storage classes, struct or
 * union, primitive C types and register assignments. Each member carries a lowercase text name in
 * its Description attribute. Every enum puts its default member at zero, so a field that was never
 * set reads as Undefined, None or Compilerdefault.
 */
using System;
using Sytavio.RENBETIX.Symbol.Interop;

namespace Sytavio.Libraries.Symbol.Common
{
	#region Types

	/// <summary>
	/// Values run Undefined 0, Structunion 1, Enum 2, Bitfield 3, Primitive 4; inserting or
	/// reordering members shifts every later number.
	/// </summary>
	public enum DataTypeGroup
	{
		[System.ComponentModel.Description("undefined")]
		Undefined = 0,
		[System.ComponentModel.Description("structunion")]
		Structunion,
		[System.ComponentModel.Description("enum")]
		Enum,
		[System.ComponentModel.Description("bitfield")]
		Bitfield,
		[System.ComponentModel.Description("primitive")]
		Primitive,
	}

	#endregion

	#region SCSpecifier

	/// <summary>
	/// Members after None take 1 to 5 in order, from Static to Absolute.
	/// </summary>
	public enum SCSpecifier
	{
		[System.ComponentModel.Description("none")]	None = 0,
		[System.ComponentModel.Description("static")] Static,
		[System.ComponentModel.Description("register")]
		Register,
		[System.ComponentModel.Description("auto")]
		Auto,
		[System.ComponentModel.Description("argument")]
		Argument,
		[System.ComponentModel.Description("absolute")]
		Absolute,
	}

	#endregion

	#region StructUnionDT

	public enum StructUnionDT
	{
		[System.ComponentModel.Description("undefined")]	Undefined = 0,
		[System.ComponentModel.Description("struct")] Struct,
		[System.ComponentModel.Description("union")]	Union,
	}

	#endregion

	#region PrimitiveDT

	/// <summary>
	/// Char is 1 and Void is 7; the numbers follow declaration order.
	/// </summary>
	public enum PrimitiveDT
	{
		[System.ComponentModel.Description("default")]	Compilerdefault = 0,
		[System.ComponentModel.Description("char")]	Char,
		[System.ComponentModel.Description("int")]	Int,
		[System.ComponentModel.Description("short")]	Short,
		[System.ComponentModel.Description("long")]	Long,
		[System.ComponentModel.Description("float")]	Float,
		[System.ComponentModel.Description("double")]	Double,
		[System.ComponentModel.Description("void")]	Void
	}

	#endregion

	#region Register

	/// <summary>
	/// RegA to RegUnk take 1 to 4 in order, and the Description text is the only place their text
	/// forms appear.
	/// </summary>
	public enum Register
	{
		[System.ComponentModel.Description("none")]	None = 0,
		[System.ComponentModel.Description("a")]	RegA,
		[System.ComponentModel.Description("x")]	RegX,
		[System.ComponentModel.Description("x:a")]	RegXA,
		[System.ComponentModel.Description("unknown")]	RegUnk
	}

	#endregion

}
