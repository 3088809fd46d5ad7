/*
 * Runtime view of a pointer. Its size comes from the document's fundamental type size entry for
 * the pointer's type name. Values are converted as a 64-bit long after the raw bytes are padded to
 * 8. Ref lazily builds the pointed-to type's runtime instance with this pointer as parent, and the
 * type name, ToString and string reads all go through it.
 */
using System;
using System.Globalization;

namespace Sytavio.XYMLibrary.Runtime
{
	public class RuntimePointerTo : BaseRuntimeInstance
	{
		private XYMPointerTo m_pointerTo;
		/// <summary>
		/// Created once by Ref and then held for the pointer's lifetime.
		/// </summary>
		private BaseRuntimeInstance m_ref;
		private WeakReference m_weakRef;
		private readonly int m_size;

		private BaseRuntimeInstance WeakRef
		{
			get
			{
				BaseRuntimeInstance refItem = null;
				if (m_weakRef == null)
				{
					m_weakRef = new WeakReference(null);
				}

				refItem = m_weakRef.Target as BaseRuntimeInstance;

				if (refItem == null)
				{
					refItem = m_pointerTo.Item.CreateRealInstance(this.OwnerDocument, null, this.OwnerSourceFile, this);
					m_weakRef.Target = refItem;
				}
				return refItem;
			}
		}

		public BaseRuntimeInstance Ref
		{
			get
			{
				if (m_ref == null)
				{
					m_ref = m_pointerTo.Item.CreateRealInstance(this.OwnerDocument, null, this.OwnerSourceFile, this);
				}
				return m_ref;
			}
		}

		internal RuntimePointerTo(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent, XYMPointerTo pointerTo)
			: base(ownerDocument, xymInstance, ownerSourceFile, parent, RuntimeEntityType.PointerTo)
		{
			m_pointerTo = pointerTo;

			// The pointer's type name must exist in FundamentalTypeSizeCollection; GetItem returns
			// null otherwise.
			m_size = Convert.ToInt32(this.OwnerDocument.FundamentalTypeSizeCollection.GetItem(m_pointerTo.TypeName).Size, CultureInfo.InvariantCulture);
		}

		protected override byte[] ConvertToBuffer(object value, XYMEndianness endianness, int byteSize)
		{
			return BaseRuntimeInstance.ConvertToBuffer<long>(value, endianness, byteSize);
		}

		protected override object ConvertToValue(byte[] rawValue, XYMEndianness endianness, int byteSize)
		{
			// Pads 4-byte pointers to the 8 bytes a long needs. Raw {1,2,3,4} becomes
			// {0,0,0,0,1,2,3,4} when endianness mismatches, else {1,2,3,4,0,0,0,0}. A raw value
			// longer than 8 bytes makes Array.Copy throw.
			byte[] buffer = new byte[8];

			if (BaseRuntimeInstance.CheckEndiannessMismatching(endianness))
			{
				Array.Copy(rawValue, 0, buffer, (buffer.Length - rawValue.Length), rawValue.Length);
			}
			else
			{
				Array.Copy(rawValue, 0, buffer, 0, rawValue.Length);
			}

			return BaseRuntimeInstance.ConvertToValue<long>(buffer, endianness, byteSize);
		}

		protected override int GetInstanceSize()
		{
			return m_size;
		}

		protected override string GetTypeName()
		{
			return "*" + Ref.TypeName;
		}


		protected internal override byte[] CustomAdjustEndiannessForBuffer(byte[] buffer, long actualLocation)
		{
			// Swaps this pointer's RawSize bytes at the absolute offset actualLocation plus
			// Location.
			return FundamentalTypeValueConverter.SwapsBufferBytes(buffer, (actualLocation + this.Location), this.RawSize);
		}


		public override string ReadValueAsString(byte[] buffer, uint offset)
		{
			string result = null;

			// String pointers read text at the referenced instance's Address plus offset, not at
			// the pointer's own bytes.
			if (base.IsString)
			{
				result = BaseRuntimeInstance.ReadValueAsString(buffer, this.Ref.Address, offset);
				return result;
			}
			else
			{
				result = ReadValueAsString(buffer);
				return result;
			}
		}

		public override string ToString()
		{
			return string.Concat(Ref.ToString(), "*");
		}
	}
}
