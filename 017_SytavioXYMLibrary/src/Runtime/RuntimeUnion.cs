/*
 * Runtime view of a union, whose members overlap. Its padded size is the farthest member end, and
 * endianness is adjusted through the largest member alone.
 */
using System;

namespace Sytavio.XYMLibrary.Runtime
{

	public class RuntimeUnion : BaseRuntimeTypeWithMembers
	{
		internal RuntimeUnion(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent, XYMUnion xymUnion)
			: base(ownerDocument, xymInstance, ownerSourceFile, parent, RuntimeEntityType.Union, xymUnion)
		{
		}

		protected override int GetInstanceSizeWithPadding()
		{
			int totalSizeWithPadding = 0;

			if (Members.Length > 0)
			{
				int itemLength = 0;
				foreach (BaseRuntimeInstance runtimeItem in Members)
				{
					// Members ending at 4 and 8 give a size of 8; no members give 0.
					itemLength = System.Convert.ToInt32((runtimeItem.Location + runtimeItem.RawSize + runtimeItem.Padding));

					if (itemLength > totalSizeWithPadding)
					{
						totalSizeWithPadding = itemLength;
					}
				}
			}

			return totalSizeWithPadding;
		}

		protected internal override byte[] CustomAdjustEndiannessForBuffer(byte[] buffer, long actualLocation)
		{
			BaseRuntimeInstance biggerMember = null;

			foreach (BaseRuntimeInstance memberRuntimeItem in Members)
			{
				// The strict less-than keeps the first of equally sized members. With no members
				// the buffer is returned as it is.
				if ((biggerMember == null) || (biggerMember.Size < memberRuntimeItem.Size))
				{
					biggerMember = memberRuntimeItem;
				}
			}

			if (biggerMember != null)
			{
				return biggerMember.CustomAdjustEndiannessForBuffer(buffer, actualLocation + Location);
			}

			return buffer;
		}
	}
}
