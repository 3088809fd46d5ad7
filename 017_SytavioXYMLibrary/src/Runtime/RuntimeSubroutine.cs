/*
 * Runtime view of a subroutine: it occupies zero bytes, has a fixed type name, and throws
 * NotSupportedException when asked to adjust endianness.
 */
using System;

namespace Sytavio.XYMLibrary.Runtime
{

	public class RuntimeSubroutine : BaseRuntimeUserType
	{
		private const int m_size = 0;

		internal RuntimeSubroutine(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent, XYMSubroutine xymSubroutine)
			: base(ownerDocument, xymInstance, ownerSourceFile, parent, RuntimeEntityType.Subroutine, xymSubroutine)
		{
		}

		protected override int GetInstanceSizeWithPadding()
		{
			return m_size;
		}

		protected override string GetTypeName()
		{
			return "<subroutine>";
		}

		protected internal override byte[] CustomAdjustEndiannessForBuffer(byte[] buffer, long actualLocation)
		{
			throw new NotSupportedException("Endianness adjustment is not supported for subroutines.");
		}
	}
}
