/*
 * Runtime view of a function. Its size is the distance from the start address to the end address,
 * value conversion yields null in both directions, and endianness adjustment throws
 * NotSupportedException.
 */
using System;

namespace Sytavio.XYMLibrary.Runtime
{

	public class RuntimeFunction : BaseRuntimeInstance
	{
		private readonly int m_size;
		
		internal RuntimeFunction(XYMDocument ownerDocument, XYMFunction xymFunction, string ownerSourceFile)
		: base(ownerDocument, xymFunction, ownerSourceFile, null, RuntimeEntityType.Function)
		{
			// For example, Address 256 and EndAddress 320 give 64; Convert.ToInt32 throws
			// OverflowException if the span exceeds the int range.
			m_size = Convert.ToInt32(xymFunction.EndAddress - xymFunction.Address);
		}

		protected override byte[] ConvertToBuffer(object value, XYMEndianness endianness, int byteSize)
		{
			/*No convertionResult*/
			return null;
		}

		protected override object ConvertToValue(byte[] rawValue, XYMEndianness endianness, int byteSize)
		{
			/*No convertionResult*/
			return null;
		}

		protected override int GetInstanceSize()
		{
			return m_size;
		}

		protected override string GetTypeName()
		{
			return "<function>";
		}

		protected internal override byte[] CustomAdjustEndiannessForBuffer(byte[] buffer, long actualLocation)
		{
			throw new NotSupportedException("Endianness adjustment is not supported for functions.");
		}
	}
}
