/*
 * Concrete runtime fundamental that can also carry bit fields taken from firmware metadata, each
 * built on this instance's fundamental, and that swaps its own bytes when a buffer's endianness is
 * adjusted.
 */
using Sytavio.XYMLibrary.Collections;
using System.Collections.Generic;

namespace Sytavio.XYMLibrary.Runtime
{
	public class RuntimeFundamental: BaseRuntimeFundamental
	{
		private List<RuntimeBitField>			m_bitFieldList;

		public RuntimeBitField[]				BitFields
		{
			get
			{
				// ProcessMetadata runs before every read so that bit fields coming from metadata
				// are present. The array returned is a copy, and BitFieldsCount repeats the same
				// work on each call.
				ProcessMetadata();
				return m_bitFieldList.ToArray();
			}
		}

		public int								BitFieldsCount
		{
			get { return BitFields.Length; }
		}

		internal RuntimeFundamental(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent, XYMFundamental fundamental)
			: base(ownerDocument, xymInstance, ownerSourceFile, parent, fundamental, RuntimeEntityType.Fundamental)
		{
			m_bitFieldList = new List<RuntimeBitField>();
		}

		internal RuntimeBitField				AddFwMetadataBitField(int bitOffset, int bitSize)
		{
			RuntimeBitField bitField;
			// The member is synthetic and only carries the bit offset and size into a
			// RuntimeBitField whose parent is this instance.
			var xymMember = new XYMMember() { BitFieldDescription = new XYMBitFieldDescription() { BitOffset = bitOffset, BitSize = bitSize } };
			m_bitFieldList.Add(bitField = new RuntimeBitField(OwnerDocument, xymMember, OwnerSourceFile, this, Fundamental, true));
			return bitField;
		}

		protected internal override byte[]		CustomAdjustEndiannessForBuffer(byte[] buffer, long actualLocation)
		{
			// actualLocation is the caller's base offset, and adding this instance's Location
			// gives where its bytes start. For example, a 4-byte value at Location 4 inside a
			// block at 16 has bytes 20 to 23 swapped.
			return FundamentalTypeValueConverter.SwapsBufferBytes(buffer, actualLocation + Location, Size);
		}

		public override string					ToString()
		{
			return TypeName;
		}
	}
}
