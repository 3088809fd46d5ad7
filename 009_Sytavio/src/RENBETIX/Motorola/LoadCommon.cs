/*
 * Shared definitions for Motorola S-record loading: a fixed limit on addressing space, the result
 * codes that loading reports, and codes naming which data-record and terminator pair a file uses.
 */
using System;

namespace Sytavio.RENBETIX.Motorola
{
    public static class PublicConst
    {
        /// <summary>
        /// Equals 100 × 1024 × 1024.
        /// </summary>
        public const Int32 MaxSrecordAddressingSpace = 104857600;
    }

    /// <summary>
    /// READ_DATA_OK and WRITE_DATA_OK share the value 0, so success of either kind compares equal
    /// to the other, and every nonzero value is an error.
    /// </summary>
    public enum ReturnCodes : short
    {
        READ_DATA_OK = 0,
        WRITE_DATA_OK = 0,

        OPEN_FILE_ERROR = 1,
        READ_FILE_ERROR = 2,
        LENGTH_ERROR = 3,
        CHECKSUM_ERROR = 4,
        FIRST_RECORD_ERROR = 5,
        DATA_RECORD_ERROR = 6,
        BAD_PARAMETERS_ERROR = 7,
        MEMORY_OVERLAP_ERROR = 8,
        MEMORY_RANGE_ERROR = 9,
        RECORD_TYPE_ERROR = 10,
        BANK_NUMBER_ERROR = 11,
        COUNT_RECORD_ERROR = 12,
        TOO_LARGE_ADDRESSING_SPACE_ERROR = 13,
    }

    /// <summary>
    /// Follows the standard pairing: S1 data records end with S9, S2 with S8, and S3 with S7.
    /// </summary>
    public enum SRecordFormatCodes : byte
    {
        S1_S9_FORMAT = 0x00,
        S2_S8_FORMAT = 0x01,
        S3_S7_FORMAT = 0x02,
    }

    /// <summary>
    /// The first two values equal their SRecordFormatCodes counterparts; the S3/S7 pair is split
    /// into two conventions, and a hybrid value is added.
    /// </summary>
    public enum SRecordFormatCodesEx : UInt32
    {
        S1_S9_FORMAT = 0x00000000,
        S2_S8_FORMAT = 0x00000001,
        S3_S7_OLD_CONV_FORMAT = 0x00000002,
        S3_S7_NEW_CONV_FORMAT = 0x00000003,
        HYBRID_FORMAT = 0x000000004,
    }
}
