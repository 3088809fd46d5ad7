using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    using DataType = IHostInterface.DataType;

    /// <summary>
    /// An integer value of a board variable with its type and width in bits, formatted as
    /// binary ("b"), hex ("x") or decimal.
    /// </summary>
    public class CustomType : IFormattable
    {
        private readonly long value;
        private readonly DataType type;
        private readonly int bits;

        public CustomType(long value, DataType type, int bits)
        {
            this.value = value;
            this.type = type;
            this.bits = bits;
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Two's complement at the variable's own width, so -1 as 8 bits is 11111111.
            ulong raw = bits >= 64 ? (ulong)value : (ulong)value & ((1UL << bits) - 1);
            switch ((format ?? string.Empty).ToLowerInvariant())
            {
                case "b":
                    return Convert.ToString((long)raw, 2).PadLeft(bits, '0');
                case "x":
                    return raw.ToString("X" + (bits / 4));
                default:
                    return value.ToString(formatProvider);
            }
        }

        public override string ToString()
        {
            return ToString(null, null);
        }
    }
}
