/*
 * Builds the FRB image that FlashRunnerProtocol.SetFileToProgram sends: a 32-byte header followed
 * by the raw data. GetFlashRunnerBinary writes each header field at its FRB_HEADER_POS_ offset and
 * derives the source file name from the CRC32 of the data. It keeps the result in Buffer and the
 * name in FRB_SRC_FILE_NAME, which the caller reads afterwards to select the file on the device.
 * String fields are written one byte per character.
 */
using System;
using System.Collections.Generic;

namespace Sytavio.Bridge.Devices.FlashRunner
{
    public class FRBHeader
    {
        //Private Fields
        private string _FRB_TYPE = "FSTBIN";
        private string _FRB_VERSION = "003";
        private string _FRB_SRC_FILE_NAME = "FRBName.FRB";
        private string _FRB_SRC_FILE_VERSION = "000";
        /// <summary>
        /// Sizes the header part of the buffer that GetFlashRunnerBinary allocates.
        /// </summary>
        private Int32 _FRB_HEADER_LENGTH = 32;

        private Byte _FRB_EOH = 0x00;
        /// <summary>
        /// Holds the last image built by GetFlashRunnerBinary; it stays null until that method is
        /// called.
        /// </summary>
        private byte[] _frbBuffer;

        //Public Fields
        public string FRB_TYPE
        {
            get { return _FRB_TYPE; }
            set { _FRB_TYPE = value; }
        }
        public string FRB_VERSION
        {
            get { return _FRB_VERSION; }
            set { _FRB_VERSION = value; }
        }
        public string FRB_SRC_FILE_NAME
        {
            get { return _FRB_SRC_FILE_NAME; }
            set { _FRB_SRC_FILE_NAME = value; }
        }
        public string FRB_SRC_FILE_VERSION
        {
            get { return _FRB_SRC_FILE_VERSION; }
            set { _FRB_SRC_FILE_VERSION = value; }
        }

        public Int32 FRB_HEADER_LENGTH
        {
            get { return _FRB_HEADER_LENGTH; }
            set { _FRB_HEADER_LENGTH = value; }
        }
        public Byte FRB_EOH
        {
            get { return _FRB_EOH; }
            set { _FRB_EOH = value; }
        }
        public byte[] Buffer
        {
            get { return _frbBuffer; }
            set { _frbBuffer = value; }
        }

        //Header Position
        public const int FRB_HEADER_POS_TYPE = 0;
        public const int FRB_HEADER_POS_VERSION = 6;
        public const int FRB_HEADER_POS_SRC_FILE_NAME = 9;
        public const int FRB_HEADER_POS_SRC_FILE_VERSION = 20;
        public const int FRB_HEADER_POS_CRC32 = 23;
        public const int FRB_HEADER_POS_FAT16_DATETIME = 27;
        public const int FRB_HEADER_POS_EOH = 31;

        // FAT16 date-time format
        // Bit 15 - 9: Year(Base 1980)
        // Bit 8 - 5: Month(1~12)
        // Bit 4 - 0: Day(1~31)
        //
        // Bit 15 - 11: Hour(0~23)
        // Bit 10 - 5: Minute(0~59)
        // Bit 4 - 0: Second/2
        public static byte[] Calculate_FAT16_DateTime()
        {
            DateTime now = DateTime.Now;

            // The packed fields come from these constants, so every call returns the same bytes:
            // the date is (28 << 9) | (1 << 5) | 1 = 0x3821 and the time is (1 << 11) | (1 << 5) |
            // 1 = 0x0821.
            ushort date_Year = 28;
            ushort date_Month = 1;
            ushort date_Day = 1;

            ushort time_Hour = 1;
            ushort time_Minute = 1;
            ushort time_Second = 1;

            ushort date_Time = 0;
            ushort time_Time = 0;

            date_Time = 0;

            date_Time = (ushort)(date_Year << 9);
            date_Time |= (ushort)(date_Month << 5);
            date_Time |= (ushort)(date_Day);

            time_Time = 0;
            time_Time = (ushort)(time_Hour << 11);
            time_Time |= (ushort)(time_Minute << 5);
            time_Time |= (ushort)(time_Second);
            // Each word is written low byte first, giving 21 38 21 08.
            return new byte[]{(byte)date_Time,(byte)(date_Time>>8),(byte)time_Time,(byte)(time_Time>>8)};
        }

        /// <summary>
        /// Builds the buffer to send to the flash runner: a 32-byte header (type, version,
        /// file name derived from the CRC32 of the data, file version, CRC32, FAT16 date-time, end of header)
        /// followed by the given binary data.
        /// </summary>
        /// <param name="binarySRecord"></param>
        /// <returns></returns>
        public byte[] GetFlashRunnerBinary(byte[] binarySRecord)
        {
            // Header and data go into one array, with the data copied at offset 32.
            _frbBuffer = new byte[binarySRecord.Length + _FRB_HEADER_LENGTH];
            byte[] _FRB_TYPE = ConvertSystemStringToByteArray(this._FRB_TYPE);
            _FRB_TYPE.CopyTo(_frbBuffer, FRB_HEADER_POS_TYPE);

            byte[] FRB_VERSION = ConvertSystemStringToByteArray(this._FRB_VERSION);
            FRB_VERSION.CopyTo(_frbBuffer, FRB_HEADER_POS_VERSION);

            // The CRC of the whole data array is both stored in the header and used to name the
            // file.
            byte[] crc32 = CRC32.CHKSum_CheckAreaCRC32_PreCalc_BA(binarySRecord, 0, (uint)binarySRecord.Length, 0);

            crc32.CopyTo(_frbBuffer, FRB_HEADER_POS_CRC32);
            // Two hex digits per CRC byte plus ".FRB"; the name is stored in the field, so
            // FRB_SRC_FILE_NAME returns it after this call.
            this._FRB_SRC_FILE_NAME = BitConverter.ToString(crc32).Replace("-", "") + ".FRB";
            byte[] FRB_SRC_FILE_NAME = ConvertSystemStringToByteArray(this._FRB_SRC_FILE_NAME);
            FRB_SRC_FILE_NAME.CopyTo(_frbBuffer, FRB_HEADER_POS_SRC_FILE_NAME);

            byte[] FRB_SRC_FILE_VERSION = ConvertSystemStringToByteArray(this._FRB_SRC_FILE_VERSION);
            FRB_SRC_FILE_VERSION.CopyTo(_frbBuffer, FRB_HEADER_POS_SRC_FILE_VERSION);

          
            byte[] fat16Time = Calculate_FAT16_DateTime();
            fat16Time.CopyTo(_frbBuffer, FRB_HEADER_POS_FAT16_DATETIME);

            byte[] eoh = {_FRB_EOH};
            eoh.CopyTo(_frbBuffer, FRB_HEADER_POS_EOH);

            binarySRecord.CopyTo(_frbBuffer, 32);

            return _frbBuffer;
        }

        public byte[] ConvertSystemStringToByteArray(string str)
        {
            char[] convertedCharArray = str.ToCharArray();
            byte[] convertedByteArray = new byte[convertedCharArray.Length];
            // Char array to byte array
            for (int i = 0; i < convertedCharArray.Length; i++)
            {
                // Convert.ToByte throws OverflowException for characters above 255; any other
                // character is stored as its code in one byte.
                convertedByteArray[i] = Convert.ToByte(convertedCharArray[i]);
            }
            return convertedByteArray;
        }
    }
}
