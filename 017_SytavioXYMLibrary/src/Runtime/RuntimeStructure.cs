/*
 * Runtime view of a structure. Its padded size ends where its last member ends, and endianness is
 * resolved member by member, or by one bitwise swap when the first member is a bitfield.
 */
using System.Collections.Generic;

namespace Sytavio.XYMLibrary.Runtime
{

	public class RuntimeStructure : BaseRuntimeTypeWithMembers
	{
		internal RuntimeStructure(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent, XYMStructure xymStructure)
			: base(ownerDocument, xymInstance, ownerSourceFile, parent, RuntimeEntityType.Structure, xymStructure)
		{
		}

		/// <summary>
		/// Treats the last member as the end of the structure: Location 8, RawSize 4 and Padding 0
		/// give 12. A structure with no members gives 0.
		/// </summary>
		protected override int GetInstanceSizeWithPadding()
		{
			int sizeWithPadding = 0;

			if (Members.Length > 0)
			{
				var lastRuntimeItem = Members[Members.Length - 1];

				sizeWithPadding = System.Convert.ToInt32((lastRuntimeItem.Location + lastRuntimeItem.RawSize + lastRuntimeItem.Padding));
			}

			return sizeWithPadding;
		}


		/// <summary>
		/// Structures endianness resolved one by one
		/// </summary>
		protected internal override byte[] CustomAdjustEndiannessForBuffer(byte[] buffer, long actualLocation)
		{
			List<byte> result = new List<byte>();
			long envelopLocation = actualLocation + Location;

			if (Members.Length > 0)
			{
				// Only the first member's type decides the bitfield case.
				if (Members[0].EntityType == RuntimeEntityType.BitField)
				{
					//En caso de bitfields dentro de estructuras, consideramos
					//la estructura como una sola entidad con swap bit a bit

					result.AddRange(FundamentalTypeValueConverter.SwapBufferBits(buffer, envelopLocation, RawSize));
				}
				else
				{
					foreach (var member in Members)
					{
						// Each member receives the structure's absolute location and adds its own
						// Location to it; the results are joined in member order.
						result.AddRange(member.CustomAdjustEndiannessForBuffer(buffer, envelopLocation));
					}
				}
			}

			return result.ToArray();
		}
	}
}
