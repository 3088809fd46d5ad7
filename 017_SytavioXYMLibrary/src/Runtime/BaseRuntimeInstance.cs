/*
 * Builds a runtime node over a described variable, member, array item or bit field, and reads and
 * writes that node's bytes. Only a node with no parent, or one under a pointer, owns a byte array.
 * Any other node reads by copying its slice from the parent at its location. It writes by passing
 * bytes upward, adding each level's location, until an owning node copies them in. Subclasses
 * supply size, type name and byte/value conversion, helped by the static ConvertToBuffer<T> and
 * ConvertToValue<T>. Byte order comes from the owner document; full name, type name and metadata
 * are built lazily and cached.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Sytavio.XYMLibrary.Runtime
{
    public abstract class BaseRuntimeInstance : IDataContext
    {
        #region Constructors
        /// <summary>
        /// The read and write strategies are fixed here for the node's lifetime. A node with no
        /// parent, or whose parent is a PointerTo, works on its own buffer; any other node goes
        /// through its parent's bytes. ownerDocument must be non-null, since its Endianness is read
        /// during construction.
        /// </summary>
        protected BaseRuntimeInstance(XYMDocument ownerDocument, XYMBaseNamedInstance xymInstance, string ownerSourceFile, BaseRuntimeInstance parent, RuntimeEntityType entityType)
        {
            this.m_xymInstance = xymInstance;
            this.m_ownerDocument = ownerDocument;
            this.m_parent = parent;
            this.m_getRawValue = (this.m_parent == null || this.m_parent.EntityType == RuntimeEntityType.PointerTo) ? GetRawValueFromMySelf : GetRawValueFromMyParent;
            this.m_setRawValue = (this.m_parent == null || this.m_parent.EntityType == RuntimeEntityType.PointerTo) ? SetRawValueFromMySelf : SetRawValueFromMyParent;
            this.m_entityType = entityType;
            this.m_endianness = this.OwnerDocument.Endianness;
            this.m_ownerSourceFile = ownerSourceFile;
            // Bit fields, enums, fundamentals and pointers count as leaves; arrays and every other
            // entity type do not.
            this.m_isLeaf =
                (entityType == RuntimeEntityType.BitField) ||
                (entityType == RuntimeEntityType.Enum) ||
                (entityType == RuntimeEntityType.Fundamental) ||
                (entityType == RuntimeEntityType.PointerTo);            

            // With no description behind the node, its name stays null, its location stays 0, and
            // Address is recomputed on every read from the parent's current value.
            if (this.m_xymInstance == null)
            {
                //For dynamic address provisioning: reference to pointer.
                this.m_addressGetter = ReturnCurrentPointerValue;
            }
            else
            {
                this.m_name = this.m_xymInstance.Name;
                // A group item carries an absolute address of its own and keeps a location of 0.
                XYMBaseInstanceGroupItem xymGroupItem = this.m_xymInstance as XYMBaseInstanceGroupItem;
                if (xymGroupItem != null)
                {
                    this.m_isStatic = xymGroupItem.IsStatic;
                    this.m_address = xymGroupItem.Address;
                }
                else
                {
                    // Anything that is not a group item must be an XYMSimpleMember, or this cast
                    // throws; both branches below read Parent.Address, so such a node needs a
                    // parent.
                    XYMSimpleMember xymMember = (XYMSimpleMember)this.m_xymInstance;
                    if (xymMember.HasAbsoluteLocation)
                    {
                        // For an absolute member the stored location is an address, so the offset
                        // is taken back from the parent: parent at 0x1000 and member at 0x1010
                        // give a location of 0x10.
                        this.m_location = xymMember.Location - this.Parent.Address;
                        this.m_address = xymMember.Location;
                    }
                    else
                    {
                        // A relative member adds its offset to the parent's address: parent at
                        // 0x1000 with location 0x10 gives an address of 0x1010.
                        this.m_location = xymMember.Location;
                        this.m_address = this.Parent.Address + this.m_location;
                    }

                    XYMMember xymStandardMember = xymMember as XYMMember;
                    if (xymStandardMember != null)
                    {
                        this.m_isStatic = xymStandardMember.IsStatic;
                        // A bit field's name records its position, so member flags at bit offset 3
                        // with size 2 is named "flags@3:2".
                        if (xymStandardMember.BitFieldDescription != null)
                        {
                            this.m_name = CreateBitFieldName(xymStandardMember.Name, xymStandardMember.BitFieldDescription.BitOffset, xymStandardMember.BitFieldDescription.BitSize);
                        }
                    }
                    else
                    {
                        XYMFakeArrayItem xymFakeItem = xymMember as XYMFakeArrayItem;
                        if (xymFakeItem != null)
                        {
                            // An array item is named by its index, so index 2 becomes "[2]".
                            this.m_arrayIndex = xymFakeItem.Index;
                            this.m_isArrayItem = true;
                            this.m_name = CreateArrayItemName(this.m_arrayIndex);
                        }
                    }
                }

                // Described nodes return the address computed above on every read.
                this.m_addressGetter = ReturnStaticCalculatedAddress;
            }
        }

        #endregion

        #region Methods


        /// <summary>
        /// Builds the path by recursing to the root and appending each name. A dot goes before the
        /// name only when the parent is a type with members, or when a bit field sits under a
        /// fundamental. Otherwise names are joined directly, so "buf" and "[2]" give "buf[2]",
        /// while member "mode" under a type-with-members "cfg" gives "cfg.mode".
        /// </summary>
        private string CreateFullName(BaseRuntimeInstance instance)
        {
            string returnValue = null;

            returnValue = instance.Name;

            if (instance.Parent != null)
            {
                if (instance.Parent is BaseRuntimeTypeWithMembers || (instance.Parent is BaseRuntimeFundamental && instance is RuntimeBitField))
                {
                    returnValue = "." + returnValue;
                }
                returnValue = string.Concat(this.CreateFullName(instance.Parent), returnValue);
            }

            return returnValue;
        }

        /// <summary>
        /// Reads through the parent: the parent's bytes, themselves copied from further up when the
        /// parent is not an owner, are sliced at this node's location into the fresh buffer. A
        /// 2-byte member at location 4 copies parent bytes 4 and 5.
        /// </summary>
        private static byte[] GetRawValueFromMyParent(BaseRuntimeInstance parent, byte[] currentBuffer, int size, long location)
        {
            System.Array.Copy(parent.GetRawValue(false), location, currentBuffer, 0, size);
            return currentBuffer;
        }

        /// <summary>
        /// An owning node's buffer already holds its bytes, so it is returned unchanged.
        /// </summary>
        private static byte[] GetRawValueFromMySelf(BaseRuntimeInstance parent, byte[] currentBuffer, int size, long location)
        {
            return currentBuffer;
        }

        /// <summary>
        /// Each call climbs one level, adding the parent's own location and then running the
        /// parent's write strategy. A 2-byte field at location 2, inside a member at 4 of a root at
        /// 0, is finally copied at root offset 6.
        /// </summary>
        private static void SetRawValueFromMyParent(BaseRuntimeInstance parent, byte[] currentBuffer, int size, long location, byte[] value)
        {
            parent.m_setRawValue(parent.Parent, parent.GetRawValue(false), size, location + parent.m_location, value);
        }

        /// <summary>
        /// At an owning node the value is copied in at the accumulated location; GetRawValue gives
        /// an owner its cached array, so the write persists for later reads.
        /// </summary>
        private static void SetRawValueFromMySelf(BaseRuntimeInstance parent, byte[] currentBuffer, int size, long location, byte[] value)
        {
            System.Array.Copy(value, 0, currentBuffer, location, size);
        }

        private long ReturnStaticCalculatedAddress()
        {
            return this.m_address;
        }

        /// <summary>
        /// The parent's current Value, converted with the invariant culture to a 64-bit number,
        /// serves as this node's address.
        /// </summary>
        private long ReturnCurrentPointerValue()
        {
            return System.Convert.ToInt64(this.m_parent.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// AjustEndiannessForBuffer calls this with location 0 on a buffer that is already a copy.
        /// </summary>
        protected internal abstract byte[] CustomAdjustEndiannessForBuffer(byte[] buffer, long actualLocation);

        private static string CreateBitFieldName(string name, int bitOffset, int bitSize)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}@{1}:{2}", name, bitOffset, bitSize);
        }

        private static string CreateArrayItemName(int arrayIndex)
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}]", arrayIndex);
        }

        /// <summary>
        /// Subclass conversions between a value and bytes of a given size and order; Value and the
        /// IDataContext methods call them with this node's order and RawSize.
        /// </summary>
        protected abstract byte[] ConvertToBuffer(object value, XYMEndianness endianness, int byteSize);

        protected abstract object ConvertToValue(byte[] rawValue, XYMEndianness endianness, int byteSize);

        /// <summary>
        /// Returns the input unchanged when the two orders agree. Otherwise the buffer is copied
        /// first, unless the caller says it already is a copy. This keeps the subclass adjustment
        /// off the caller's array and the cached raw bytes.
        /// </summary>
        private byte[] AjustEndiannessForBuffer(byte[] buffer, XYMEndianness bufferEndianness, XYMEndianness desiredEndianness, bool bufferAlreadyCloned)
        {
            byte[] returnValue = buffer;
            if (bufferEndianness != desiredEndianness)
            {
                if (!bufferAlreadyCloned)
                {
                    buffer = (byte[])buffer.Clone();
                }
                returnValue = this.CustomAdjustEndiannessForBuffer(buffer, 0);
            }
            return returnValue;
        }

        /// <summary>
        /// Backs Size, which is also the default RawSize.
        /// </summary>
        protected abstract int GetInstanceSize();

        /// <summary>
        /// Type names the generic converters compare with typeof(T).FullName to choose a branch.
        /// </summary>
        private static readonly string ByteFullName = typeof(byte).FullName;
        private static readonly string SByteFullName = typeof(sbyte).FullName;
        private static readonly string UInt16FullName = typeof(ushort).FullName;
        private static readonly string Int16FullName = typeof(short).FullName;
        private static readonly string SingleFullName = typeof(float).FullName;
        private static readonly string UInt32FullName = typeof(uint).FullName;
        private static readonly string Int32FullName = typeof(int).FullName;
        private static readonly string DoubleFullName = typeof(double).FullName;
        private static readonly string UInt64FullName = typeof(ulong).FullName;
        private static readonly string Int64FullName = typeof(long).FullName;

        /// <summary>
        /// Converts value with the invariant culture to the numeric type T and takes its bytes in
        /// host order. It then fits them to expectedBytesSize and reverses them when the target
        /// order differs from the host. Any other T throws XYMException.
        /// </summary>
        internal static byte[] ConvertToBuffer<T>(object value, XYMEndianness endianness, int expectedBytesSize)
        {
            byte[] returnBuffer = null;
            byte[] actualBuffer = null;
            bool endiannessMismatching = CheckEndiannessMismatching(endianness);
            string typeFullName = typeof(T).FullName;

            if (typeFullName == ByteFullName)
            {
                actualBuffer = new byte[] { System.Convert.ToByte(value, System.Globalization.CultureInfo.InvariantCulture) };
            }
            else
            if (typeFullName == SByteFullName)
            {
                actualBuffer = new byte[] { (byte)System.Convert.ToSByte(value, System.Globalization.CultureInfo.InvariantCulture) };
            }
            else
            if (typeFullName == UInt16FullName)
            {
                actualBuffer = System.BitConverter.GetBytes(System.Convert.ToUInt16(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            if (typeFullName == Int16FullName)
            {
                actualBuffer = System.BitConverter.GetBytes(System.Convert.ToInt16(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            if (typeFullName == SingleFullName)
            {
                actualBuffer = System.BitConverter.GetBytes(System.Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            if (typeFullName == UInt32FullName)
            {
                actualBuffer = System.BitConverter.GetBytes(System.Convert.ToUInt32(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            if (typeFullName == Int32FullName)
            {
                actualBuffer = System.BitConverter.GetBytes(System.Convert.ToInt32(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            if (typeFullName == DoubleFullName)
            {
                actualBuffer = System.BitConverter.GetBytes(System.Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            if (typeFullName == UInt64FullName)
            {
                actualBuffer = System.BitConverter.GetBytes(System.Convert.ToUInt64(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            if (typeFullName == Int64FullName)
            {
                actualBuffer = System.BitConverter.GetBytes(System.Convert.ToInt64(value, System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                throw new XYMException(string.Format(CultureInfo.CurrentUICulture, "Unexpected type name ('{0}') for the conversion of the current value into its buffer format.", typeFullName));
            }

            // Fitting keeps the leading bytes and zero-fills the rest. On a little-endian host,
            // int 0x01020304 gives 04 03 02 01. With 2 expected bytes this keeps 04 03, which a
            // big-endian target then reverses to 03 04.
            if (expectedBytesSize == actualBuffer.Length)
            {
                returnBuffer = actualBuffer;
            }
            else
            {
                returnBuffer = new byte[expectedBytesSize];
                int length = actualBuffer.Length > expectedBytesSize ? expectedBytesSize : actualBuffer.Length;
                for (int i = 0; i < length; i++)
                {
                    returnBuffer[i] = actualBuffer[i];
                }
            }

            // A single byte has no order, so it is never reversed.
            if (endiannessMismatching && returnBuffer.Length > 1)
            {
                System.Array.Reverse(returnBuffer);
            }

            return returnBuffer;
        }

        /// <summary>
        /// Reverses a copy of the buffer when the requested order differs from the host, so the
        /// caller's array is left as it was. It then reads T from index 0 with BitConverter; any
        /// other T throws XYMException.
        /// </summary>
        internal static T ConvertToValue<T>(byte[] buffer, XYMEndianness endianness, int byteSize)
        {
            bool endiannessMismatching = CheckEndiannessMismatching(endianness);
            byte[] actualBuffer = (byte[])buffer.Clone();

            if (endiannessMismatching)
            {
                System.Array.Reverse(actualBuffer);
            }

            object returnValue = default(T);
            string typeFullName = typeof(T).FullName;

            if (typeFullName == ByteFullName)
            {
                returnValue = actualBuffer[0];
            }
            else
            if (typeFullName == SByteFullName)
            {
                returnValue = (sbyte)actualBuffer[0];
            }
            else
            if (typeFullName == UInt16FullName)
            {
                returnValue = System.BitConverter.ToUInt16(actualBuffer, 0);
            }
            else
            if (typeFullName == Int16FullName)
            {
                returnValue = System.BitConverter.ToInt16(actualBuffer, 0);
            }
            else
            if (typeFullName == SingleFullName)
            {
                returnValue = System.BitConverter.ToSingle(actualBuffer, 0);
            }
            else
            if (typeFullName == UInt32FullName)
            {
                returnValue = System.BitConverter.ToUInt32(actualBuffer, 0);
            }
            else
            if (typeFullName == Int32FullName)
            {
                returnValue = System.BitConverter.ToInt32(actualBuffer, 0);
            }
            else
            if (typeFullName == DoubleFullName)
            {
                returnValue = System.BitConverter.ToDouble(actualBuffer, 0);
            }
            else
            if (typeFullName == UInt64FullName)
            {
                returnValue = System.BitConverter.ToUInt64(actualBuffer, 0);
            }
            else
            if (typeFullName == Int64FullName)
            {
                returnValue = System.BitConverter.ToInt64(actualBuffer, 0);
            }
            else
            {
                throw new XYMException(string.Format(CultureInfo.CurrentUICulture, "Unexpected type name ('{0}') for the conversion of the current buffer value into its formal format.", typeFullName));
            }

            return (T)returnValue;
        }

        /// <summary>
        /// True when the host byte order differs from the requested one; None is refused rather
        /// than treated as either order.
        /// </summary>
        internal static bool CheckEndiannessMismatching(XYMEndianness endianness)
        {
            if (endianness == XYMEndianness.None)
            {
                throw new XYMException("Unexpected endianness value.");
            }
            return System.BitConverter.IsLittleEndian == (endianness == XYMEndianness.BigEndian);
        }

        /// <summary>
        /// Returns this node's bytes, RawSize long. Only an owning node caches the array it
        /// allocates, and it reallocates when RawSize changes; a non-owner gets a new array on each
        /// call, filled from its parent. With createClone false an owner returns its live buffer,
        /// so changes to the result change the stored bytes.
        /// </summary>
        protected internal byte[] GetRawValue(bool createClone)
        {
            int rawValueSize = this.RawSize;
            byte[] rawValue = this.m_rawValue;
            if (this.m_rawValue == null || this.m_rawValue.Length != rawValueSize)
            {
                rawValue = new byte[rawValueSize];
                if (this.Parent == null || this.Parent.EntityType == RuntimeEntityType.PointerTo)
                {
                    this.m_rawValue = rawValue;
                }
            }

            // The strategy chosen in the constructor either fills the buffer from the parent or
            // returns it as is.
            rawValue = this.m_getRawValue(Parent, rawValue, rawValueSize, this.m_location);

            if (!createClone)
            {
                return rawValue;
            }
            else
            {
                return (byte[])rawValue.Clone();
            }
        }

        protected abstract string GetTypeName();

        /// <summary>
        /// Processes the <see cref="XYMVariable.FwMetaPropertyRefCollection"/> collection in
        /// hierarchical order and at runtime and updates the <see cref="Metadata"/> dictionary.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Metadata instance is never null at this point.")]
        protected void ProcessMetadata()
        {
            // m_metadata is assigned before processing, so a re-entrant call during Process finds
            // it set and returns instead of recursing. Only a node backed by an XYMVariable runs
            // property references; other nodes start with an empty dictionary and trigger
            // processing on their parent instead.
            if (this.m_metadata == null)
            {
                this.m_metadata = new RuntimeMetadata();
                XYMVariable xymVariable = this.m_xymInstance as XYMVariable;
                if (xymVariable != null)
                {
                    xymVariable.FwMetaPropertyRefCollection.Process(this, this, false, null);
                }
                else if (this.Parent != null)
                {
                    this.Parent.ProcessMetadata();
                }
            }
        }

        /// <summary>
        /// Byte count used by raw reads, writes and conversions; it equals Size unless a subclass
        /// overrides it.
        /// </summary>
        protected virtual internal int RawSize
        {
            get { return this.Size; }
        }

        public void SetRawValue(byte[] value)
        {
            this.SetRawValue(value, this.m_endianness);
        }

        /// <summary>
        /// The value must be exactly RawSize bytes long, and null throws XYMException too. A copy
        /// is brought from valueEndianness into the node's order, then written through the parent
        /// chain at this node's location.
        /// </summary>
        public void SetRawValue(byte[] value, XYMEndianness valueEndianness)
        {
            int expectedSize = this.RawSize;
            if (value != null && value.Length == expectedSize)
            {
                byte[] actualValue = this.AjustEndiannessForBuffer(value, valueEndianness, this.m_endianness, false);
                this.m_setRawValue(this.Parent, this.GetRawValue(false), expectedSize, this.m_location, actualValue);
            }
            else
            {
                throw new XYMException("Invalid raw value definition.");
            }
        }


        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Concat(System.String,System.String)")]
        public uint Address
        {
            // The 64-bit address is cast to uint on each read.
            get { return (uint)this.m_addressGetter(); }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Concat(System.String,System.String)")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Concat(System.Object,System.String)")]
        public string FullName
        {
            get
            {
                // Computed on first access, then cached.
                if (this.m_fullName == null)
                {
                    this.m_fullName = this.CreateFullName(this);
                }
                return this.m_fullName;
            }
        }

        public byte[] GetRawValue()
        {
            return this.GetRawValue(this.m_endianness);
        }

        /// <summary>
        /// Gets a private copy, then reorders it if desiredEndianness differs, passing true so it
        /// is not copied twice.
        /// </summary>
        public byte[] GetRawValue(XYMEndianness desiredEndianness)
        {
            byte[] returnValue = this.GetRawValue(true);
            return this.AjustEndiannessForBuffer(returnValue, this.m_endianness, desiredEndianness, true);
        }

        public string ReadValueAsString(byte[] buffer)
        {
            return this.ReadValueAsString(buffer, 0);
        }

        /// <summary>
        /// Treats buffer as memory starting at offset and reads from this node's Address.
        /// </summary>
        public virtual string ReadValueAsString(byte[] buffer, uint offset)
        {
            return ReadValueAsString(buffer, this.Address, offset);
        }


        /// <summary>
        /// Reads a zero-terminated string, one byte per char, from index startingAddress minus
        /// bufferOffset, stopping early at the end of the buffer. Address 0x2010 in a buffer that
        /// starts at 0x2000 begins at index 0x10. A null buffer gives an empty string.
        /// </summary>
        public static string ReadValueAsString(byte[] buffer, uint startingAddress, uint bufferOffset)
        {
            StringBuilder returnValue = new StringBuilder();
            uint i = startingAddress - bufferOffset;

            if (buffer != null)
            {
                while (i < buffer.Length && buffer[i] != 0)
                {
                    returnValue.Append(System.Convert.ToChar(buffer[i++]));
                }
            }
            return returnValue.ToString();
        }

        /// <summary>
        /// Address is used directly as the index, so buffer must be laid out by absolute address
        /// from 0.
        /// </summary>
        public object ReadValue(byte[] buffer)
        {
            return this.ReadValue(buffer, this.Address);
        }


        /// <summary>
        /// Copies Size bytes from offset into this node's storage through SetRawValue, which treats
        /// them as already in the node's order, then returns Value. The stored raw bytes are
        /// overwritten as a side effect. Returns null when buffer is null or too short.
        /// </summary>
        public object ReadValue(byte[] buffer, long offset)
        {
            object returnValue = null;

            if (buffer != null && offset + this.Size <= buffer.Length)
            {
                List<byte> dataBuffer = new List<byte>();
                for (int i = 0; i < this.Size; i++)
                {
                    dataBuffer.Add(buffer[offset + i]);
                }
                this.SetRawValue(dataBuffer.ToArray());
                returnValue = this.Value;
            }
            return returnValue;
        }
        #endregion

        #region Properties

        public XYMDocument OwnerDocument
        {
            get { return this.m_ownerDocument; }
        }

        public BaseRuntimeInstance Parent
        {
            get { return this.m_parent; }
        }

        public string Name
        {
            get { return this.m_name; }
        }

        public bool IsStatic
        {
            get { return this.m_isStatic; }
        }

        public RuntimeEntityType EntityType
        {
            get { return this.m_entityType; }
        }

        public object Value
        {
            // Each read converts the current raw bytes, so it reflects writes made through any
            // other node over the same buffer.
            get { return this.ConvertToValue(this.GetRawValue(false), this.m_endianness, RawSize); }
            set
            {
                if (this.Value != value)
                {
                    this.SetRawValue(this.ConvertToBuffer(value, this.m_endianness, RawSize));
                }
            }
        }

        /// <summary>
        /// Recomputed through GetInstanceSize on each access.
        /// </summary>
        public int Size
        {
            get { return this.GetInstanceSize(); }
        }

        public bool IsString
        {
            // True only for a pointer whose target, or an array whose first item, is a SignedChar
            // or UnsignedChar fundamental; an empty array or any other entity gives false.
            get
            {
                FwFundamentalDataType type = FwFundamentalDataType.None;
                if (this.EntityType == RuntimeEntityType.PointerTo)
                {
                    RuntimePointerTo ptr = (RuntimePointerTo)this;
                    RuntimeFundamental fund = ptr.Ref as RuntimeFundamental;
                    if (fund != null)
                    {
                        type = fund.FwDataType;
                    }
                }
                else
                    if (this.EntityType == RuntimeEntityType.Array)
                    {
                        RuntimeArray array = (RuntimeArray)this;
                        RuntimeFundamental fund = (array.Items != null && array.Items.Length > 0) ? array.Items[0] as RuntimeFundamental : null;

                        if (fund != null)
                        {
                            type = fund.FwDataType;
                        }
                    }

                return (type == FwFundamentalDataType.SignedChar) || (type == FwFundamentalDataType.UnsignedChar);
            }
        }

        public long Location
        {
            get { return this.m_location; }
        }

        public int ArrayIndex
        {
            get { return this.m_arrayIndex; }
        }

        public bool IsArrayItem
        {
            get { return this.m_isArrayItem; }
        }

        public string TypeName
        {
            get
            {
                // Built once by the subclass, then cached.
                if (this.m_typeName == null)
                {
                    this.m_typeName = this.GetTypeName();
                }
                return this.m_typeName;
            }
        }

        /// <summary>
        /// Gets the dictionary that contains the runtime metadata (provided by framework) for this instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Method ProcessMetadata ensures not null at this point.")]
        public RuntimeMetadata Metadata
        {
            get
            {
                // Reading the property triggers the one-time metadata processing.
                this.ProcessMetadata();
                return this.m_metadata;
            }
        }

        public string OwnerSourceFile
        {
            get { return this.m_ownerSourceFile; }
        }

        public bool IsLeaf
        {
            get { return this.m_isLeaf; }
        }

        public int Padding
        {
            get;
            internal set;
        }

        #endregion

        #region IDataContext Members


        /// <summary>
        /// IDataContext conversions use this node's byte order and RawSize.
        /// </summary>
        public byte[] ConvertToBuffer(object value)
        {
            return this.ConvertToBuffer(value, this.m_endianness, this.RawSize);
        }

        public object ConvertToValue(byte[] buffer)
        {
            return this.ConvertToValue(buffer, this.m_endianness, this.RawSize);
        }

        public int GetRawSize()
        {
            return this.RawSize;
        }

        #endregion

        #region Fields

        /// <summary>
        /// The describing entity, or null for a node whose address comes from its parent's value.
        /// </summary>
        private XYMBaseNamedInstance m_xymInstance;
        private readonly XYMDocument m_ownerDocument;
        private readonly BaseRuntimeInstance m_parent;
        private readonly string m_name;
        private string m_fullName;
        private readonly bool m_isStatic;
        private readonly long m_address;
        private readonly RuntimeEntityType m_entityType;
        private readonly XYMEndianness m_endianness;
        /// <summary>
        /// Offset inside the parent's bytes, whereas m_address is absolute.
        /// </summary>
        private readonly long m_location;
        private readonly GetRawValueDelegate m_getRawValue;
        private readonly SetRawValueDelegate m_setRawValue;
        private readonly AddressGetterDelegate m_addressGetter;        
        private readonly int m_arrayIndex;
        private readonly bool m_isArrayItem;
        /// <summary>
        /// Cached only on owning nodes; it stays null on nodes that read through a parent.
        /// </summary>
        private byte[] m_rawValue;
        private string m_typeName;
        private RuntimeMetadata m_metadata;
        private readonly string m_ownerSourceFile;
        private readonly bool m_isLeaf;
        #endregion

        #region Delegates

        private delegate long AddressGetterDelegate();
        /// <summary>
        /// Read and write strategies receive the parent, a working buffer, the byte count and the
        /// location within that buffer.
        /// </summary>
        private delegate byte[] GetRawValueDelegate(BaseRuntimeInstance parent, byte[] currentBuffer, int size, long location);
        private delegate void SetRawValueDelegate(BaseRuntimeInstance parent, byte[] currentBuffer, int size, long location, byte[] value);

        #endregion

        /// <summary>
        /// Returns the direct children of this instance: the members of a type,
        /// the items of an array or the bit fields of a fundamental.
        /// </summary>
        /// <returns>Returns the direct children of this instance.</returns>
        public IEnumerable<BaseRuntimeInstance> GetDescendants()
        {
            // Yields lazily, so the member, item or bit field collections are read only once
            // enumeration starts. The three kinds are tried in order and exclusively, and a node
            // that is none of them yields nothing.
            BaseRuntimeInstance current = null;

            
            //Type.
            BaseRuntimeTypeWithMembers type = this as BaseRuntimeTypeWithMembers;
            if (type != null)
            {
                foreach (BaseRuntimeInstance member in type.Members)
                {
                    current = member;
                    yield return current;
                }
            }
            else
            {
                //Array.
                RuntimeArray array = this as RuntimeArray;
                if (array != null)
                {
                    foreach (BaseRuntimeInstance item in array.Items)
                    {
                        current = item;
                        yield return current;
                    }
                }
                else
                {
                    //Fundamental.
                    RuntimeFundamental fundamental = this as RuntimeFundamental;
                    if (fundamental != null)
                    {
                        foreach (RuntimeBitField item in fundamental.BitFields)
                        {
                            current = item;
                            yield return current;
                        }
                    }
                }
            }
        }


    }
}
