/*
 * Byte flag set in which the low two bits name bank 0 to 3 and bits 4 to 7 mark bank presence.
 */
using System;

namespace Sytavio.RENBETIX.Motorola
{
    [Flags]
    public enum BankInfo : byte
    {
        BANK_0 = 0x00,
        BANK_1 = 0x01,
        BANK_2 = 0x02,
        BANK_3 = 0x03,
        MULTIPLE_BANK_SUPPORT = 0x10,
        BANK_0_PRESENCE = 0x10,
        BANK_1_PRESENCE = 0x20,
        BANK_2_PRESENCE = 0x40,
        BANK_3_PRESENCE = 0x80,
    }
}
