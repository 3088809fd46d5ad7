/*
 * Describes an inclusive address range together with a memory type, and Bank is a numeric view of
 * that type. Every constructor goes through SetAddresses, which rejects a first address greater
 * than the last. The range can also be read as 16-bit values, and two areas compare equal when
 * both addresses and the bank match.
 */
using System;

namespace Sytavio.MIT.Interfaces.Utilities
{
    public class MemoryArea
    {
        #region Constructors
        public MemoryArea() : this(0u, 0u, 0u)
        {
        }

        public MemoryArea(uint firstAddress, uint lastAddress) : this(firstAddress, lastAddress, 0u)
        {
        }

        public MemoryArea(uint firstAddress, uint lastAddress, uint bank)
        {
            SetAddresses(firstAddress, lastAddress);
            Bank = bank;
        }

        public MemoryArea(uint firstAddress, uint lastAddress, MemoryType type)
        {
            SetAddresses(firstAddress, lastAddress);
            Type = type;
        }
        #endregion

        #region Properties
        public ushort FirstAddressShort
        {
            // Convert.ToUInt16 throws OverflowException for addresses above 0xFFFF, so the Short
            // properties only suit 16-bit address spaces.
            get { return Convert.ToUInt16(FirstAddress); }
        }

        public ushort LastAddressShort
        {
            get { return Convert.ToUInt16(LastAddress); }
        }

        /// <summary>
        /// The setters do not recheck ordering; only the constructors, through SetAddresses,
        /// enforce first &lt;= last.
        /// </summary>
        public uint FirstAddress
        {
            get;
            set;
        }

        public uint LastAddress
        {
            get;
            set;
        }

        public uint Bank
        {
            // Bank and Type share one store, and only the low byte is kept: setting Bank to 3
            // stores type value 3, and 0x103 also becomes 3.
            get { return (byte)Type; }
            set { Type = (MemoryType)(byte)value; }
        }

        public MemoryType Type
        {
            get;
            set;
        }
        #endregion

        #region Overrides
        public override bool Equals(object obj)
        {
            MemoryArea other = obj as MemoryArea;
            if (other != null && FirstAddress == other.FirstAddress && LastAddress == other.LastAddress && Bank == other.Bank)
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("( 0x{0:X}, 0x{1:X}, {2} )", FirstAddress, LastAddress, Type);
        }
        #endregion

        #region helpers
        private void SetAddresses(uint firstAddress, uint lastAddress)
        {
            if (firstAddress > lastAddress)
            {
                throw new ArgumentException(string.Format("Impossible to create memory area; first address ({0}) is greater than last address ({1}).", firstAddress, lastAddress));
            }
            FirstAddress = firstAddress;
            LastAddress = lastAddress;
        }
        #endregion
    }
}
