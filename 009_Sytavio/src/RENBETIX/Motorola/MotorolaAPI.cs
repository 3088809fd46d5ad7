/*
 * Validates Motorola S-record text and converts it between files, byte arrays and per-bank address
 * maps. Each read entry point builds an SRecordFileInfo and runs one of its integrity checks. The
 * check parses the text with SParser into fragments, classifies the format from each fragment's
 * closing record, and splits data records into banks. It then builds, per bank, a data array plus
 * a parallel coverage array holding 1 where a record supplied the byte and 0 in gaps; a non-OK
 * check code is translated by ConvertRetCodes, and the readers copy or window that bank data into
 * caller buffers and dictionaries. The writers emit S0, data, S5/S6 count and terminator records,
 * each closed with a GetCRC checksum, and the new-convention S3/S7 builders re-parse their own
 * output before returning it. Text whose first byte is '<' is handled as a hybrid container of
 * several single-bank S3/S7 files, one XmlTextField text field each.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;

using Sytavio.SRecord;
using Sytavio.SRecord.Parsing;

namespace Sytavio.RENBETIX.Motorola
{
    /// <summary>
    /// A static facade with no state of its own. Every public method returns a ReturnCodes value
    /// and reports results through ref or out parameters or through dictionaries the caller
    /// supplies. Out parameters start with empty values. Some ref outputs may already be written
    /// when a later step fails, so a caller should read outputs only after READ_DATA_OK.
    /// </summary>
    public sealed class MotorolaAPI
    {
        /// <summary>
        /// Matches the default of the largeAddressSpaceCheck parameters below. When the switch is
        /// true, CheckIntegrity rejects any bank whose max address minus min address exceeds
        /// 104857600, returning TOO_LARGE_ADDRESSING_SPACE_ERR.
        /// </summary>
        internal const bool DEFAULT_CHECK_LARGE_ADDRESS_SPACE = true;

        #region Aux Methods
        #region Private Methods

        /// <summary>
        /// Wraps File.Exists so that any exception, for example from a malformed path, counts as
        /// "not there" and does not reach the caller.
        /// </summary>
        private static bool CheckFileExists(string strPath)
        {
            try
            {
                return File.Exists(strPath);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false when File.Delete throws. The writers turn a locked or read-only target
        /// that cannot be removed into OPEN_FILE_ERROR before they try to write.
        /// </summary>
        private static bool DeleteFile(string strFileName)
        {
            try
            {
                File.Delete(strFileName);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the whole file into one array sized from the stream length. On any I/O or
        /// allocation exception it returns null, which CheckSRecordFileIntegrity reports as
        /// CANNOT_READ_FILE_ERR.
        /// </summary>
        private static byte[] ReadFileToByteBuffer(string path)
        {
            byte[] data;
            int fileLength, bytesRead, bytesJustRead;

            fileLength = bytesRead = 0;

            try
            {
                using (FileStream fichero = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // The length is cast to int, so the buffer can hold at most int.MaxValue
                    // bytes.
                    fileLength = (int)fichero.Length;
                    data = new byte[fileLength];

                    // Stream.Read may return fewer bytes than requested. The loop therefore keeps
                    // reading into the unfilled tail until a call returns 0, with bytesRead
                    // tracking the filled prefix.
                    while ((bytesJustRead = fichero.Read(data, bytesRead, fileLength - bytesRead)) > 0)
                    {
                        bytesRead += bytesJustRead;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return data;
        }

        /// <summary>
        /// Path gate for the path-based readers. The name part of the path must be non-empty and
        /// contain only 7-bit ASCII characters, and the path must name an existing file. Any
        /// failure becomes OPEN_FILE_ERROR at the caller.
        /// </summary>
        private static bool CheckFilePath(string path)
        {
            string fileName;

            // strip filename from path
            try
            {
                // Path.GetFileName can throw on some malformed paths; that case is treated as an
                // invalid path and the exception is not passed on.
                fileName = Path.GetFileName(path);
            }
            catch (Exception)
            {
                return false;
            }

            // check if filename is valid
            if (string.IsNullOrEmpty(fileName)) return false;

            // check if filename has all characters in range of normal ASCII characters (included)
            for (uint i = 0; i < fileName.Length; ++i)
            {
                // A code point above 127 rejects the path. Only the file-name part is scanned
                // here; directory parts are not.
                if (Convert.ToUInt32(fileName[Convert.ToInt32(i)]) > 127) return false;
            }

            // Existence is probed through CheckFileExists, so an exception while probing also
            // yields false.
            if (!CheckFileExists(path)) return false;

            return true;
        }

        /// <summary>
        /// Collapses the detailed integrity codes into the public ReturnCodes set. Several codes
        /// share one public value: INTERNAL_ERR and CANNOT_READ_FILE_ERR both become
        /// READ_FILE_ERROR, so callers cannot tell them apart. ADDRESS_ERR, raised when sorted
        /// records overlap, surfaces as MEMORY_OVERLAP_ERROR.
        /// </summary>
        internal static ReturnCodes ConvertRetCodes(CheckIntegrityRetCodes checkIntRetCode)
        {
            switch (checkIntRetCode)
            {
                case CheckIntegrityRetCodes.FILE_NOT_FOUND_ERR:
                case CheckIntegrityRetCodes.ZERO_SIZE_ERR:
                    return ReturnCodes.OPEN_FILE_ERROR;
                case CheckIntegrityRetCodes.INTERNAL_ERR:
                case CheckIntegrityRetCodes.CANNOT_READ_FILE_ERR:
                    return ReturnCodes.READ_FILE_ERROR;
                case CheckIntegrityRetCodes.FIRST_REC_ERR:
                    return ReturnCodes.FIRST_RECORD_ERROR;
                case CheckIntegrityRetCodes.DATA_RECORD_ERR:
                case CheckIntegrityRetCodes.S5S6_RECORD_ERR:
                case CheckIntegrityRetCodes.LAST_RECORD_ERR:
                case CheckIntegrityRetCodes.GENERAL_RECORD_ERR:
                    return ReturnCodes.DATA_RECORD_ERROR;
                case CheckIntegrityRetCodes.DIFFERENT_TYPE_SREC_FOUND_ERR:
                    return ReturnCodes.RECORD_TYPE_ERROR;
                case CheckIntegrityRetCodes.RECORD_LENGTH_ERR:
                    return ReturnCodes.LENGTH_ERROR;
                case CheckIntegrityRetCodes.S5S6_COUNTER_ERR:
                    return ReturnCodes.COUNT_RECORD_ERROR;
                case CheckIntegrityRetCodes.ADDRESS_ERR:
                    return ReturnCodes.MEMORY_OVERLAP_ERROR;
                case CheckIntegrityRetCodes.BANK_ERR:
                    return ReturnCodes.BANK_NUMBER_ERROR;
                case CheckIntegrityRetCodes.CRC_ERR:
                    return ReturnCodes.CHECKSUM_ERROR;
                // A malformed hybrid container is reported as a file-access error, not as a format
                // error.
                case CheckIntegrityRetCodes.HYBRID_FILE_ERR:
                    return ReturnCodes.OPEN_FILE_ERROR;
                case CheckIntegrityRetCodes.TOO_LARGE_ADDRESSING_SPACE_ERR:
                    return ReturnCodes.TOO_LARGE_ADDRESSING_SPACE_ERROR;
                case CheckIntegrityRetCodes.MEMORY_RANGE_ERROR:
                    return ReturnCodes.MEMORY_RANGE_ERROR;
            }

            // FILE_OK and any code without a case fall through to OPEN_FILE_ERROR. The callers in
            // this class only invoke this method after seeing a non-OK code.
            return ReturnCodes.OPEN_FILE_ERROR;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Maps a ReturnCodes value to fixed English text for display. A value without a case
        /// produces a generic message that includes its numeric code.
        /// </summary>
        public static string GetErrorString(ReturnCodes Code)
        {
            switch (Code)
            {
                case ReturnCodes.READ_DATA_OK:
                    return "Operation successfully executed.";
                case ReturnCodes.OPEN_FILE_ERROR:
                    return "Cannot access the target file.";
                case ReturnCodes.READ_FILE_ERROR:
                    return "Unexpected end of file, or file format error or generic read error.";
                case ReturnCodes.LENGTH_ERROR:
                    return "The record length is not valid.";
                case ReturnCodes.CHECKSUM_ERROR:
                    return "Checksum error.";
                case ReturnCodes.FIRST_RECORD_ERROR:
                    return "The first record has a bad header.";
                case ReturnCodes.DATA_RECORD_ERROR:
                    return "Bad header found in S1/S9, S2/S8, or S3/S9 records.";
                case ReturnCodes.BAD_PARAMETERS_ERROR:
                    return "Invalid parameters supplied.";
                case ReturnCodes.MEMORY_OVERLAP_ERROR:
                    return "The same address is specified in the S-Record file more than once.";
                case ReturnCodes.MEMORY_RANGE_ERROR:
                    return "At least one memory location in the S-Record file is outside the limits specified.";
                case ReturnCodes.RECORD_TYPE_ERROR:
                    return "Different types of data record are present (S1, S2, S3) or the end record (S9, S8, or S7) does not match the type of data record.";
                case ReturnCodes.BANK_NUMBER_ERROR:
                    return "In 3- or 4-byte address files the bank number varies among S2/S3 records.";
                case ReturnCodes.COUNT_RECORD_ERROR:
                    return "The record counter in S5 records does not match the actual number of preceding data records.";
                case ReturnCodes.TOO_LARGE_ADDRESSING_SPACE_ERROR:
                    return "Operation failed because difference of minimum and maximum address is too large; representing the contents " +
                           "of the file would result in very big arrays (i.e., the data and fillData output parameters) " +
                           "that would consume all of your RAM.";
            }

            // The enum is cast to short for the number, so an unlisted value 42 prints as "Unknown
            // S-Record File Error: 42.".
            return "Unknown S-Record File Error: " + ((short)Code) + ".";
        }

        /// <summary>
        /// Validates an in-memory S-record image and reports one address span covering all banks it
        /// contains. It then checks that the span lies inside [minPossibleAddr, maxPossibleAddr].
        /// minActualAddr and maxActualAddr are written before that check, so on MEMORY_RANGE_ERROR
        /// they still hold the span that was found.
        /// </summary>
        public static ReturnCodes GetMotorolaDataInfo(byte[] sRecordData,
                                            uint minPossibleAddr, uint maxPossibleAddr,
                                            ref uint minActualAddr, ref uint maxActualAddr)
        {
            SRecordFileInfo s;

            // All three input checks come before any parsing, and each returns
            // BAD_PARAMETERS_ERROR.
            if (sRecordData == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (sRecordData.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (minPossibleAddr > maxPossibleAddr) return ReturnCodes.BAD_PARAMETERS_ERROR;

            #region Check Integrity
            s = new SRecordFileInfo();
            // The integrity check fills s with per-bank ranges and data. The array is passed by
            // ref because the checker's signature takes it that way.
            SRecordFileInfo.CheckSRecordDataIntegrity(ref sRecordData, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Retrieve Actual Min and Max Addresses
            // Seeds for the scan: any real bank minimum is at most UInt32.MaxValue and any maximum
            // is at least 0. Example: banks spanning 0x100–0x1FF and 0x80–0x120 give min 0x80 and
            // max 0x1FF.
            minActualAddr = UInt32.MaxValue;
            maxActualAddr = 0;

            for (int i = 0; i < s.banksAvaliable.Count; i++)
            {
                if (minActualAddr >= s.bank[s.banksAvaliable[i]].minAddr) minActualAddr = s.bank[s.banksAvaliable[i]].minAddr;
                if (maxActualAddr < s.bank[s.banksAvaliable[i]].maxAddr) maxActualAddr = s.bank[s.banksAvaliable[i]].maxAddr;
            }

            // Both ends of the span must fall inside the caller's window. With a span of
            // 0x80–0x1FF, a window starting at 0x100 fails here.
            if (minPossibleAddr > minActualAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
            if (maxPossibleAddr < maxActualAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
            #endregion

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Like the overload without a bank, but it reports the range of one bank chosen by the low
        /// two bits of Bank. It also rewrites Bank's high nibble as a presence mask of banks 0–3.
        /// Bank numbers above 3 are rejected with BANK_NUMBER_ERROR.
        /// </summary>
        public static ReturnCodes GetMotorolaDataInfo(byte[] sRecordData,
                                            uint minPossibleAddr, uint maxPossibleAddr,
                                            ref uint minActualAddr, ref uint maxActualAddr,
                                            ref BankInfo Bank)
        {
            uint bankNumber;
            uint banksPresented;
            SRecordFileInfo s;

            bankNumber = 0;
            banksPresented = 0;

            if (sRecordData == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (sRecordData.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (minPossibleAddr > maxPossibleAddr) return ReturnCodes.BAD_PARAMETERS_ERROR;

            #region Check Integrity
            s = new SRecordFileInfo();
            SRecordFileInfo.CheckSRecordDataIntegrity(ref sRecordData, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Retrieve Bank Number

            // Only banks 0–3 can be shown in the BankInfo mask, so any higher bank number found by
            // the parser fails the call.
            for (int i = 0; i < s.banksAvaliable.Count; i++)
            {
                if (s.banksAvaliable[i] > 3) return ReturnCodes.BANK_NUMBER_ERROR;
            }

            // A file holding only a header record yields one bank with no data records. It is
            // reported as bank 0 with a 0–0 range, Bank is replaced outright, and the window check
            // is skipped.
            if (s.banksAvaliable.Count == 1 &&
                s.bank[s.banksAvaliable.First()].recordsCount == 0)
            {
                minActualAddr = 0;
                maxActualAddr = 0;
                Bank = BankInfo.BANK_0;
                return ReturnCodes.READ_DATA_OK;
            }

            // The low two bits of Bank pick the bank. Those bits equal exactly one of 0–3, so at
            // most one of these four tests can pass, and banksPresented ends at 1 when the chosen
            // bank is in the file and at 0 otherwise.
            if (((byte)Bank & 0x03) == 0 && s.bank[0].isPresented)
            {
                bankNumber = 0;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 1 && s.bank[1].isPresented)
            {
                bankNumber = 1;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 2 && s.bank[2].isPresented)
            {
                bankNumber = 2;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 3 && s.bank[3].isPresented)
            {
                bankNumber = 3;
                banksPresented++;
            }

            #endregion

            #region Retrieve Actual Min and Max Addresses
            // When the chosen bank is absent, the range is reported as MaxValue/0, no window check
            // is made, and the call still succeeds.
            if (banksPresented == 1)
            {
                minActualAddr = s.bank[bankNumber].minAddr;
                maxActualAddr = s.bank[bankNumber].maxAddr;

                if (minPossibleAddr > minActualAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                if (maxPossibleAddr < maxActualAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
            }
            else
            {
                minActualAddr = UInt32.MaxValue;
                maxActualAddr = 0;
            }
            #endregion

            #region out parameter: ref BankInfo Bank
            // clearing possible old bank numbers
            Bank = (BankInfo)((byte)Bank & 0xEF);
            Bank = (BankInfo)((byte)Bank & 0xDF);
            Bank = (BankInfo)((byte)Bank & 0xBF);
            Bank = (BankInfo)((byte)Bank & 0x7F);

            // Bits 4–7 of Bank become flags for banks 0–3 in turn, while bits 0–3 pass through
            // unchanged from the caller. Example: with banks 0 and 2 present and selector 2, the
            // result is (Bank & 0x0F) | 0x50.
            if (s.bank[0].isPresented) Bank = (BankInfo)((byte)Bank | 0x10);
            if (s.bank[1].isPresented) Bank = (BankInfo)((byte)Bank | 0x20);
            if (s.bank[2].isPresented) Bank = (BankInfo)((byte)Bank | 0x40);
            if (s.bank[3].isPresented) Bank = (BankInfo)((byte)Bank | 0x80);
            #endregion

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Returns per-bank minimum and maximum addresses, keyed by bank number, together with the
        /// detected format. No window is applied. The dictionaries are cleared only after a
        /// successful check, so on failure they keep whatever the caller put in them.
        /// </summary>
        public static ReturnCodes GetMotorolaDataInfoEx(byte[] data, Dictionary<byte, uint> minAddress, Dictionary<byte, uint> maxAddress, ref SRecordFormatCodesEx fileType)
        {
            SRecordFileInfo s;

            if (minAddress == null || maxAddress == null) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (data == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (data.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

            #region Check Integrity
            s = new SRecordFileInfo();
            SRecordFileInfo.CheckSRecordDataIntegrity(ref data, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Retrieve Actual Min and Max Addresses
            minAddress.Clear();
            maxAddress.Clear();

            // banksAvaliable lists each filled bank once, so each key is added once. For a
            // header-only file this adds bank 0 with range 0–0.
            foreach (byte i in s.banksAvaliable)
            {
                minAddress.Add(i, s.bank[i].minAddr);
                maxAddress.Add(i, s.bank[i].maxAddr);
            }
            #endregion

            fileType = s.fileType;

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Path-based twin of the byte-array GetMotorolaDataInfo. After CheckFilePath passes,
        /// CheckSRecordFileIntegrity reads and checks the file. The span over all banks is then
        /// computed and checked against the window in the same way.
        /// </summary>
        public static ReturnCodes GetMotorolaFileInfo(string path,
                                            uint minPossibleAddr, uint maxPossibleAddr,
                                            ref uint minActualAddr, ref uint maxActualAddr)
        {
            SRecordFileInfo s;

            // A null or empty path is a parameter error. An unusable path, such as a non-ASCII
            // name or a missing file, becomes OPEN_FILE_ERROR through CheckFilePath.
            if (String.IsNullOrEmpty(path)) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (minPossibleAddr > maxPossibleAddr) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (!MotorolaAPI.CheckFilePath(path)) return ReturnCodes.OPEN_FILE_ERROR;

            #region Check Integrity
            s = new SRecordFileInfo();
            // The disk check also rejects directories and hidden, system or encrypted files, and
            // files under 10 bytes, before any parsing.
            SRecordFileInfo.CheckSRecordFileIntegrity(path, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }

            
            #endregion

            #region Retrieve Actual Min and Max Addresses
            // Same seeding as the byte-array version: the first bank's range replaces
            // UInt32.MaxValue and 0.
            minActualAddr = UInt32.MaxValue;
            maxActualAddr = 0;

            for (int i = 0; i < s.banksAvaliable.Count; i++)
            {
                if (minActualAddr >= s.bank[s.banksAvaliable[i]].minAddr) minActualAddr = s.bank[s.banksAvaliable[i]].minAddr;
                if (maxActualAddr < s.bank[s.banksAvaliable[i]].maxAddr) maxActualAddr = s.bank[s.banksAvaliable[i]].maxAddr;
            }

            // An out-of-window span is reported after the outputs are written, so a caller can
            // show the offending range.
            if (minPossibleAddr > minActualAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
            if (maxPossibleAddr < maxActualAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
            #endregion

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Path-based counterpart of the BankInfo overload of GetMotorolaDataInfo. It uses the same
        /// bank selection by Bank's low two bits and the same high-nibble presence mask, but reads
        /// the data from disk.
        /// </summary>
        public static ReturnCodes GetMotorolaFileInfo(string path,
                                            uint minPossibleAddr, uint maxPossibleAddr,
                                            ref uint minActualAddr, ref uint maxActualAddr,
                                            ref BankInfo Bank)
        {
            uint bankNumber;
            uint banksPresented;
            SRecordFileInfo s;

            bankNumber = 0;
            banksPresented = 0;

            if (String.IsNullOrEmpty(path)) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (minPossibleAddr > maxPossibleAddr) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (!MotorolaAPI.CheckFilePath(path)) return ReturnCodes.OPEN_FILE_ERROR;

            #region Check Integrity
            s = new SRecordFileInfo();
            SRecordFileInfo.CheckSRecordFileIntegrity(path, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Retrieve Bank Number

            for (int i = 0; i < s.banksAvaliable.Count; i++)
            {
                // Banks above 3 cannot be flagged in Bank's high nibble, so they fail the call.
                if (s.banksAvaliable[i] > 3) return ReturnCodes.BANK_NUMBER_ERROR;
            }

            // Header-only file: its single bank has recordsCount 0. It is reported as bank 0 with
            // a zero range, and Bank is overwritten entirely, including the caller's selector
            // bits.
            if (s.banksAvaliable.Count == 1 &&
                s.bank[s.banksAvaliable[0]].recordsCount == 0)
            {
                minActualAddr = 0;
                maxActualAddr = 0;
                Bank = BankInfo.BANK_0;
                return ReturnCodes.READ_DATA_OK;
            }

            // Only the test equal to the selector value can match, and it counts only if that bank
            // holds data. banksPresented therefore ends at 0 or 1.
            if (((byte)Bank & 0x03) == 0 && s.bank[0].isPresented)
            {
                bankNumber = 0;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 1 && s.bank[1].isPresented)
            {
                bankNumber = 1;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 2 && s.bank[2].isPresented)
            {
                bankNumber = 2;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 3 && s.bank[3].isPresented)
            {
                bankNumber = 3;
                banksPresented++;
            }

            #endregion

            #region Retrieve Actual Min and Max Addresses
            // Only the selected bank's range is returned and window-checked; other banks in the
            // file are not compared with the window.
            if (banksPresented == 1)
            {
                minActualAddr = s.bank[bankNumber].minAddr;
                maxActualAddr = s.bank[bankNumber].maxAddr;

                if (minPossibleAddr > minActualAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                if (maxPossibleAddr < maxActualAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
            }
            else
            {
                // The selected bank is missing: the sentinel values MaxValue/0 are returned
                // together with success.
                minActualAddr = UInt32.MaxValue;
                maxActualAddr = 0;
            }
            #endregion

            #region out parameter: ref BankInfo Bank
            // clearing possible old bank numbers
            Bank = (BankInfo)((byte)Bank & 0xEF);
            Bank = (BankInfo)((byte)Bank & 0xDF);
            Bank = (BankInfo)((byte)Bank & 0xBF);
            Bank = (BankInfo)((byte)Bank & 0x7F);

            // Presence bits are ORed onto the cleared nibble: bank 0 gives 0x10, bank 1 gives
            // 0x20, bank 2 gives 0x40 and bank 3 gives 0x80.
            if (s.bank[0].isPresented) Bank = (BankInfo)((byte)Bank | 0x10);
            if (s.bank[1].isPresented) Bank = (BankInfo)((byte)Bank | 0x20);
            if (s.bank[2].isPresented) Bank = (BankInfo)((byte)Bank | 0x40);
            if (s.bank[3].isPresented) Bank = (BankInfo)((byte)Bank | 0x80);
            #endregion

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// File-based twin of GetMotorolaDataInfoEx. It returns per-bank ranges for every bank the
        /// check found, plus the format code, with no window limits.
        /// </summary>
        public static ReturnCodes GetMotorolaFileInfoEx(string path, Dictionary<byte, uint> minAddress, Dictionary<byte, uint> maxAddress, ref SRecordFormatCodesEx fileType)
        {
            SRecordFileInfo s;

            if (minAddress == null || maxAddress == null) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (String.IsNullOrEmpty(path)) return ReturnCodes.BAD_PARAMETERS_ERROR;
            // The dictionaries are checked before the path, so a null dictionary is reported as
            // BAD_PARAMETERS_ERROR even when the path is also bad.
            if (!MotorolaAPI.CheckFilePath(path)) return ReturnCodes.OPEN_FILE_ERROR;

            #region Check Integrity
            s = new SRecordFileInfo();
            SRecordFileInfo.CheckSRecordFileIntegrity(path, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Retrieve Actual Min and Max Addresses
            minAddress.Clear();
            maxAddress.Clear();

            // Dictionary.Add throws on a duplicate key. The dictionaries were just cleared and the
            // bank list holds each bank once, so every key here is new.
            foreach (byte i in s.banksAvaliable)
            {
                minAddress.Add(i, s.bank[i].minAddr);
                maxAddress.Add(i, s.bank[i].maxAddr);
            }
            #endregion

            fileType = s.fileType;

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Adds each bank's raw S0 contents, as returned by the parser, to recordDictionary keyed
        /// by bank number. A null data array reaches the integrity check and comes back as
        /// READ_FILE_ERROR. recordDictionary is not cleared first, and Dictionary.Add throws if a
        /// bank key is already present.
        /// </summary>
        public static ReturnCodes GetMotorolaRecordS0(byte[] data, Dictionary<byte, byte[]> recordDictionary)
        {
            SRecordFileInfo s;

            #region Check Integrity
            s = new SRecordFileInfo();
            SRecordFileInfo.CheckSRecordDataIntegrity(ref data, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            foreach (byte b in s.banksAvaliable)
            {
                // firstModuleRaw keeps every byte of the S0 contents, including any bytes after
                // the zero byte at which firstModule stops.
                recordDictionary.Add(b, s.bank[b].firstModuleRaw);
            }

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Reads a single-bank image into newly allocated buffers that span the caller's window
        /// [ui32MinAddress, ui32MaxAddress]. DataBuffer receives record bytes or the fill value,
        /// and DataFillBuffer receives 1 where a record supplied the byte and 0 elsewhere. Files
        /// with more than one bank are rejected. The bank's actual range, bank number, first module
        /// text, data record count and program entry come back through the ref and out parameters.
        /// </summary>
        [Obsolete("Please, read SRecord contents by means of ISRecord objects - you can instantiate them using SRecordFactory")]
        public static ReturnCodes ReadMotorolaDataOut(byte[] SRecordData,
                uint ui32MinAddress, uint ui32MaxAddress, bool bFillUnused, byte ui8FillValue,
                out string FirstModule, out byte[] DataBuffer, out byte[] DataFillBuffer,
                ref uint pui32MinAddress, ref uint pui32MaxAddress, ref uint pui32EntryNumber,
                ref byte pui8MemoryBank, ref uint pui32DataRecords)
        {
            // The whole body runs inside a GCCollector using block, which is disposed on every
            // return path, including the early error returns.
            using (new GCCollector())
            {
                #region Check Initialization
                // Out parameters must be assigned before any return, so they start as empty text
                // and null buffers; error returns leave them that way.
                FirstModule = "";
                DataBuffer = null;
                DataFillBuffer = null;

                if (SRecordData == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
                if (SRecordData.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

                if (ui32MinAddress > ui32MaxAddress) return ReturnCodes.BAD_PARAMETERS_ERROR;
                #endregion

                uint ui32Index;
                uint address;

                SRecordFileInfo s;

                #region Check Integrity
                // SRecordFileInfo carries this value into CheckIntegrity, which builds each bank's
                // data array with it. Without bFillUnused, 0x00 is passed instead.
                if (bFillUnused)
                {
                    s = new SRecordFileInfo(ui8FillValue);
                }
                else
                {
                    s = new SRecordFileInfo(0x00);
                }

                SRecordFileInfo.CheckSRecordDataIntegrity(ref SRecordData, ref s);

                if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
                {
                    return MotorolaAPI.ConvertRetCodes(s.retCode);
                }
                #endregion

                #region Check Bank
                // This overload returns one bank only. A file split into several banks, for
                // example S2 addresses whose bits 16–23 differ, fails with BANK_NUMBER_ERROR.
                if (s.banksAvaliable.Count > 1) return ReturnCodes.BANK_NUMBER_ERROR;

                // get avaliable bank
                uint bankNumber = s.banksAvaliable[0];
                #endregion

                #region Check Presence of data records
                // Header-only file: the single bank has no data records. The whole window gets the
                // fill value (or 0x00) with zero coverage, and every numeric output is 0.
                if (s.banksAvaliable.Count == 1 &&
                s.bank[s.banksAvaliable.First()].recordsCount == 0)
                {
                    try
                    {
                        // The window size is max − min + 1 bytes; for example, min 0x1000 and max
                        // 0x1FFF allocate 4096 bytes. If a very large window makes the allocation
                        // throw, the call returns READ_FILE_ERROR.
                        DataBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                        DataFillBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                    }
                    catch (Exception)
                    {
                        return ReturnCodes.READ_FILE_ERROR;
                    }

                    // The int counter is compared with a uint difference, so C# compares them as
                    // long. The loop covers indices 0 through max − min inclusive.
                    for (int i = 0; i <= (ui32MaxAddress - ui32MinAddress); i++)
                    {
                        if (bFillUnused)
                            DataBuffer[i] = ui8FillValue;
                        else
                            DataBuffer[i] = 0x00;

                        DataFillBuffer[i] = 0;
                    }

                    pui32MinAddress = 0;
                    pui32MaxAddress = 0;
                    pui32EntryNumber = 0;
                    pui32DataRecords = 0;
                    FirstModule = s.bank[bankNumber].firstModule;
                    pui8MemoryBank = 0;

                    return ReturnCodes.READ_DATA_OK;
                }
                #endregion

                #region Check memory physical limits
                // The bank's range must lie inside the window. A bank spanning 0x0800–0x1FFF read
                // with window 0x1000–0x1FFF fails here.
                if (s.bank[bankNumber].isPresented && ui32MinAddress > s.bank[bankNumber].minAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                if (s.bank[bankNumber].isPresented && ui32MaxAddress < s.bank[bankNumber].maxAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                #endregion

                #region Buffer aloccation
                try
                {
                    DataBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                    DataFillBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];

                    // With min ≤ max the size is at least 1. It becomes 0 only when the window is
                    // the full 32-bit range and max − min + 1 wraps; this guard turns that case
                    // into READ_FILE_ERROR.
                    if (DataBuffer.Length == 0 || DataFillBuffer.Length == 0) throw new Exception("Wrong buffer size");
                }
                catch (Exception)
                {
                    return ReturnCodes.READ_FILE_ERROR;
                }
                #endregion

                #region Fill data buffers and coverage
                // address walks the window in step with ui32Index, so index i stands for address
                // ui32MinAddress + i.
                address = ui32MinAddress;

                for (ui32Index = 0; ui32Index < DataBuffer.Length; ui32Index++)
                {
                    // Positions outside the bank's min–max range get ui8FillValue, whatever
                    // bFillUnused says, and coverage 0. Inside the range, the byte and its
                    // coverage come from the bank arrays at offset address − minAddr. Example:
                    // with bank min 0x1000, address 0x1004 reads data[4].
                    if (address < s.bank[bankNumber].minAddr || address > s.bank[bankNumber].maxAddr)
                    {
                        DataBuffer[ui32Index] = ui8FillValue;
                        DataFillBuffer[ui32Index] = 0;
                    }
                    else
                    {
                        DataBuffer[ui32Index] = s.bank[bankNumber].data[address - s.bank[bankNumber].minAddr];
                        DataFillBuffer[ui32Index] = s.bank[bankNumber].fillData[address - s.bank[bankNumber].minAddr];
                    }
                    address++;
                }
                #endregion
                #region out parameters: ref

                // The reported min and max are the bank's actual extent, not the caller's window.
                pui32MinAddress = s.bank[bankNumber].minAddr;
                pui32MaxAddress = s.bank[bankNumber].maxAddr;
                pui8MemoryBank = Convert.ToByte(bankNumber);
                FirstModule = s.bank[bankNumber].firstModule;
                pui32DataRecords = s.bank[bankNumber].recordsCount;
                // The entry point comes from the terminator's address field and is masked by
                // format. S2 keeps the low 16 bits, and old-convention S3 drops the two bank bits,
                // so 0x80001234 becomes 0x00001234. Other formats pass the value through
                // unchanged.
                switch (s.fileType)
                {
                    case SRecordFormatCodesEx.S2_S8_FORMAT:
                        pui32EntryNumber = 0xFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                        break;
                    case SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT:
                        pui32EntryNumber = 0x3FFFFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                        break;
                    default:
                        pui32EntryNumber = s.bank[s.banksAvaliable[0]].programEntry;
                        break;
                }
                #endregion
                return ReturnCodes.READ_DATA_OK;
            }
        }

        /// <summary>
        /// Multi-bank variant. It accepts banks 0–3 and copies the one chosen by the low two bits
        /// of Bank into new window-sized buffers. It then rewrites Bank's high nibble as the set of
        /// banks present. If the chosen bank is absent, the call still succeeds, but the buffers
        /// stay null, the range is MaxValue/0 and the record count is summed over all banks.
        /// </summary>
        [Obsolete("Please, read SRecord contents by means of ISRecord objects - you can instantiate them using SRecordFactory")]
        public static ReturnCodes ReadMotorolaDataOut(byte[] SRecordData,
                uint ui32MinAddress, uint ui32MaxAddress, bool bFillUnused, byte ui8FillValue,
                out string FirstModule, out byte[] DataBuffer, out byte[] DataFillBuffer,
                ref uint pui32MinAddress, ref uint pui32MaxAddress, ref uint pui32EntryNumber,
                ref BankInfo Bank, ref uint pui32DataRecords)
        {
            #region Check Initialization
            FirstModule = "";
            DataBuffer = null;
            DataFillBuffer = null;

            uint ui32Index;
            uint bankNumber;
            uint banksPresented;
            uint address;

            SRecordFileInfo s;

            bankNumber = 0;
            banksPresented = 0;

            if (SRecordData == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (SRecordData.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui32MinAddress > ui32MaxAddress) return ReturnCodes.BAD_PARAMETERS_ERROR;
            #endregion

            #region Check Integrity
            // The fill value is handed to the checker; it only takes effect when bFillUnused is
            // set.
            if (bFillUnused)
            {
                s = new SRecordFileInfo(ui8FillValue);
            }
            else
            {
                s = new SRecordFileInfo(0x00);
            }

            SRecordFileInfo.CheckSRecordDataIntegrity(ref SRecordData, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Check presence of data records
            // The header-only case is handled before any bank checks. bankNumber is still 0 here,
            // so FirstModule is read from bank 0.
            if (s.banksAvaliable.Count == 1 &&
                s.bank[s.banksAvaliable.First()].recordsCount == 0)
            {
                try
                {
                    DataBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                    DataFillBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                }
                catch (Exception)
                {
                    return ReturnCodes.READ_FILE_ERROR;
                }

                for (int i = 0; i <= (ui32MaxAddress - ui32MinAddress); i++)
                {
                    if (bFillUnused)
                        DataBuffer[i] = ui8FillValue;
                    else
                        DataBuffer[i] = 0x00;

                    DataFillBuffer[i] = 0;
                }

                pui32MinAddress = 0;
                pui32MaxAddress = 0;
                pui32EntryNumber = 0;
                pui32DataRecords = 0;
                FirstModule = s.bank[bankNumber].firstModule;
                Bank = BankInfo.BANK_0;

                return ReturnCodes.READ_DATA_OK;
            }
            #endregion

            #region Check Bank
            // Bank numbers above 3 have no selector value and no presence bit, so they are
            // rejected.
            for (int i = 0; i < s.banksAvaliable.Count; i++)
            {
                if (s.banksAvaliable[i] > 3) return ReturnCodes.BANK_NUMBER_ERROR;
            }

            // Only the test equal to Bank's low two bits can pass, and only if that bank holds
            // data.
            if (((byte)Bank & 0x03) == 0 && s.bank[0].isPresented)
            {
                bankNumber = 0;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 1 && s.bank[1].isPresented)
            {
                bankNumber = 1;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 2 && s.bank[2].isPresented)
            {
                bankNumber = 2;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 3 && s.bank[3].isPresented)
            {
                bankNumber = 3;
                banksPresented++;
            }
            #endregion

            #region Check Consistence
            // banksPresented is 1 exactly when the selected bank exists; only then are buffers
            // allocated and filled.
            if (banksPresented == 1)
            {
                #region Check Memory physical limits
                if (ui32MinAddress > s.bank[bankNumber].minAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                if (ui32MaxAddress < s.bank[bankNumber].maxAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                #endregion
                #region Buffer allocation
                pui32MinAddress = s.bank[bankNumber].minAddr;
                pui32MaxAddress = s.bank[bankNumber].maxAddr;

                try
                {
                    DataBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                    DataFillBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];

                    // A window covering all 2^32 addresses wraps the size to 0, and this guard
                    // turns that into READ_FILE_ERROR. The bank range written just above stays
                    // set.
                    if (DataBuffer.Length == 0 || DataFillBuffer.Length == 0) throw new Exception("Wrong buffer size");
                }
                catch (Exception)
                {
                    return ReturnCodes.READ_FILE_ERROR;
                }
                #endregion

                #region Fill data buffers and coverage
                address = ui32MinAddress;

                // Same window walk as the single-bank overload. Index i maps to address
                // ui32MinAddress + i; inside the bank range it takes bank bytes, and outside it
                // gets the fill value with coverage 0.
                for (ui32Index = 0; ui32Index < DataBuffer.Length; ui32Index++)
                {
                    if (address < s.bank[bankNumber].minAddr || address > s.bank[bankNumber].maxAddr)
                    {
                        DataBuffer[ui32Index] = ui8FillValue;
                        DataFillBuffer[ui32Index] = 0;
                    }
                    else
                    {
                        DataBuffer[ui32Index] = s.bank[bankNumber].data[address - s.bank[bankNumber].minAddr];
                        DataFillBuffer[ui32Index] = s.bank[bankNumber].fillData[address - s.bank[bankNumber].minAddr];
                    }

                    address++;
                }
                #endregion
                #region out parameters: ref
                pui32DataRecords = s.bank[bankNumber].recordsCount;
                FirstModule = s.bank[bankNumber].firstModule;
                #endregion
            }
            else
            {
                #region out parameters: ref
                // The selected bank is absent: sentinel range, no buffers, and the data record
                // count summed over every bank.
                pui32MinAddress = UInt32.MaxValue;
                pui32MaxAddress = 0;

                pui32DataRecords = 0;
                for (int i = 0; i < s.banksAvaliable.Count; i++)
                {
                    pui32DataRecords += s.bank[s.banksAvaliable[i]].recordsCount;
                }

                // A hybrid file with several banks has one S0 per bank, so no single first module
                // can be returned, and a fixed explanatory text is returned instead.
                if (s.fileType == SRecordFormatCodesEx.HYBRID_FORMAT && s.banksAvaliable.Count > 1)
                {
                    FirstModule = "Multiple first module hybrid file - first module is not valid";
                }
                else
                {
                    FirstModule = s.bank[s.banksAvaliable[0]].firstModule;
                }
                #endregion
            }
            #endregion

            // The entry point is taken from the first listed bank regardless of which bank was
            // selected, then masked by format as in the single-bank overload.
            switch (s.fileType)
            {
                case SRecordFormatCodesEx.S2_S8_FORMAT:
                    pui32EntryNumber = 0xFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                case SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT:
                    pui32EntryNumber = 0x3FFFFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                default:
                    pui32EntryNumber = s.bank[s.banksAvaliable[0]].programEntry;
                    break;
            }

            #region out parameter: ref BankInfo Bank
            // clearing possible old bank numbers
            Bank = (BankInfo)((byte)Bank & 0xEF);
            Bank = (BankInfo)((byte)Bank & 0xDF);
            Bank = (BankInfo)((byte)Bank & 0xBF);
            Bank = (BankInfo)((byte)Bank & 0x7F);

            // The presence nibble is rewritten; the low nibble, including the caller's selector,
            // is preserved.
            if (s.bank[0].isPresented) Bank = (BankInfo)((byte)Bank | 0x10);
            if (s.bank[1].isPresented) Bank = (BankInfo)((byte)Bank | 0x20);
            if (s.bank[2].isPresented) Bank = (BankInfo)((byte)Bank | 0x40);
            if (s.bank[3].isPresented) Bank = (BankInfo)((byte)Bank | 0x80);
            #endregion
            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Caller-buffer version of the single-bank reader. Instead of allocating, it fills
        /// DataBuffer and DataFillBuffer, which must each be at least the window size and equal in
        /// length. The full length of the buffers is written, starting at ui32MinAddress, so a
        /// longer buffer also receives entries for addresses past ui32MaxAddress.
        /// </summary>
        [Obsolete("Please, read SRecord contents by means of ISRecord objects - you can instantiate them using SRecordFactory")]
        public static ReturnCodes ReadMotorolaDataRef(byte[] SRecordData, uint ui32MinAddress, uint ui32MaxAddress, bool bFillUnused, byte ui8FillValue, out string FirstModule, ref byte[] DataBuffer, ref byte[] DataFillBuffer, ref uint pui32MinAddress, ref uint pui32MaxAddress, ref uint pui32EntryNumber, ref byte pui8MemoryBank, ref uint pui32DataRecords)
        {
            #region Check Initialization
            FirstModule = "";

            if (SRecordData == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (SRecordData.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui32MinAddress > ui32MaxAddress) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // Size check: a window of 0x1000–0x10FF needs at least 256 bytes in each buffer. The
            // two buffers must also match each other, because the fill loop indexes both with the
            // same counter up to DataBuffer.Length.
            if (DataBuffer == null || DataBuffer.Length < (ui32MaxAddress - ui32MinAddress + 1)) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (DataFillBuffer == null || DataFillBuffer.Length < (ui32MaxAddress - ui32MinAddress + 1)) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (DataBuffer.Length != DataFillBuffer.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;
            #endregion

            uint ui32Index;
            uint address;

            SRecordFileInfo s;

            #region Check Integrity
            if (bFillUnused)
            {
                s = new SRecordFileInfo(ui8FillValue);
            }
            else
            {
                s = new SRecordFileInfo(0x00);
            }

            SRecordFileInfo.CheckSRecordDataIntegrity(ref SRecordData, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Check Bank
            // Only single-bank files are accepted here; a second bank fails with
            // BANK_NUMBER_ERROR.
            if (s.banksAvaliable.Count > 1) return ReturnCodes.BANK_NUMBER_ERROR;

            // get avaliable bank
            uint bankNumber = s.banksAvaliable[0];
            #endregion

            #region Check Presence of data records
            // Header-only file: only the first max − min + 1 positions are overwritten, and any
            // extra tail of the caller's buffers keeps its old contents.
            if (s.banksAvaliable.Count == 1 &&
                s.bank[s.banksAvaliable.First()].recordsCount == 0)
            {
                for (int i = 0; i <= (ui32MaxAddress - ui32MinAddress); i++)
                {
                    if (bFillUnused)
                        DataBuffer[i] = ui8FillValue;
                    else
                        DataBuffer[i] = 0x00;

                    DataFillBuffer[i] = 0;
                }

                pui32MinAddress = 0;
                pui32MaxAddress = 0;
                pui32EntryNumber = 0;
                pui32DataRecords = 0;
                FirstModule = s.bank[bankNumber].firstModule;
                pui8MemoryBank = 0;

                return ReturnCodes.READ_DATA_OK;
            }
            #endregion

            #region Check memory physical limits
            // The bank taken from banksAvaliable is always present, so these checks amount to
            // requiring the bank's range to lie inside the window.
            if (s.bank[bankNumber].isPresented && ui32MinAddress > s.bank[bankNumber].minAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
            if (s.bank[bankNumber].isPresented && ui32MaxAddress < s.bank[bankNumber].maxAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
            #endregion

            #region Fill data buffers and coverage
            address = ui32MinAddress;

            // The loop bound is the buffer length, not the window. With a 300-byte buffer and a
            // 256-byte window, positions 256–299 map to addresses past ui32MaxAddress, which lie
            // outside the bank and so get the fill value.
            for (ui32Index = 0; ui32Index < DataBuffer.Length; ui32Index++)
            {
                if (address < s.bank[bankNumber].minAddr || address > s.bank[bankNumber].maxAddr)
                {
                    DataBuffer[ui32Index] = ui8FillValue;
                    DataFillBuffer[ui32Index] = 0;
                }
                else
                {
                    DataBuffer[ui32Index] =
                        s.bank[bankNumber].data[address - s.bank[bankNumber].minAddr];

                    DataFillBuffer[ui32Index] =
                        s.bank[bankNumber].fillData[address - s.bank[bankNumber].minAddr];
                }

                address++;
            }
            #endregion
            #region Ref Out Parameters

            // The outputs describe the bank itself. Convert.ToByte cannot overflow here because
            // bank keys are bytes.
            pui32MinAddress = s.bank[bankNumber].minAddr;
            pui32MaxAddress = s.bank[bankNumber].maxAddr;
            pui8MemoryBank = Convert.ToByte(bankNumber);
            FirstModule = s.bank[bankNumber].firstModule;
            pui32DataRecords = s.bank[bankNumber].recordsCount;
            // Entry masking as in ReadMotorolaDataOut: 16 bits for S2, 30 bits for old-convention
            // S3.
            switch (s.fileType)
            {
                case SRecordFormatCodesEx.S2_S8_FORMAT:
                    pui32EntryNumber = 0xFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                case SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT:
                    pui32EntryNumber = 0x3FFFFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                default:
                    pui32EntryNumber = s.bank[s.banksAvaliable[0]].programEntry;
                    break;
            }
            #endregion
            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Caller-buffer version of the BankInfo reader. The buffers are validated up front, the
        /// bank named by Bank's low two bits is copied across the full buffer length, and Bank's
        /// high nibble is rewritten with the banks present. When the chosen bank is absent, the
        /// buffers are left as they were and the range outputs are MaxValue/0.
        /// </summary>
        [Obsolete("Please, read SRecord contents by means of ISRecord objects - you can instantiate them using SRecordFactory")]
        public static ReturnCodes ReadMotorolaDataRef(byte[] SRecordData,
                                                   uint ui32MinAddress, uint ui32MaxAddress, bool bFillUnused, byte ui8FillValue,
                                                   out string FirstModule,
                                                   ref byte[] DataBuffer, ref byte[] DataFillBuffer,
                                                   ref uint pui32MinAddress, ref uint pui32MaxAddress, ref uint pui32EntryNumber,
                                                   ref BankInfo Bank, ref uint pui32DataRecords)
        {
            #region Check Initialization
            FirstModule = "";

            uint ui32Index;
            uint bankNumber;
            uint banksPresented;
            uint address;

            SRecordFileInfo s;

            bankNumber = 0;
            banksPresented = 0;


            if (SRecordData == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (SRecordData.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui32MinAddress > ui32MaxAddress) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // Both caller buffers must cover the window and match in length before any parsing is
            // done.
            if (DataBuffer == null || DataBuffer.Length < (ui32MaxAddress - ui32MinAddress + 1)) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (DataFillBuffer == null || DataFillBuffer.Length < (ui32MaxAddress - ui32MinAddress + 1)) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (DataBuffer.Length != DataFillBuffer.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;
            #endregion

            #region Check Integrity
            if (bFillUnused)
            {
                s = new SRecordFileInfo(ui8FillValue);
            }
            else
            {
                s = new SRecordFileInfo(0x00);
            }

            SRecordFileInfo.CheckSRecordDataIntegrity(ref SRecordData, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Check presence of data records
            // Header-only input: the window part of the caller buffers is set to the fill value
            // (or 0x00) with zero coverage, and Bank is replaced by BANK_0.
            if (s.banksAvaliable.Count == 1 &&
                s.bank[s.banksAvaliable.First()].recordsCount == 0)
            {
                for (int i = 0; i <= (ui32MaxAddress - ui32MinAddress); i++)
                {
                    if (bFillUnused)
                        DataBuffer[i] = ui8FillValue;
                    else
                        DataBuffer[i] = 0x00;

                    DataFillBuffer[i] = 0;
                }

                pui32MinAddress = 0;
                pui32MaxAddress = 0;
                pui32EntryNumber = 0;
                pui32DataRecords = 0;
                FirstModule = s.bank[bankNumber].firstModule;
                Bank = BankInfo.BANK_0;

                return ReturnCodes.READ_DATA_OK;
            }
            #endregion

            #region Check Bank
            // Banks 4–255 cannot be addressed by the selector, so they are rejected.
            for (int i = 0; i < s.banksAvaliable.Count; i++)
            {
                if (s.banksAvaliable[i] > 3) return ReturnCodes.BANK_NUMBER_ERROR;
            }

            // Selects the bank; at most one of these four branches runs.
            if (((byte)Bank & 0x03) == 0 && s.bank[0].isPresented)
            {
                bankNumber = 0;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 1 && s.bank[1].isPresented)
            {
                bankNumber = 1;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 2 && s.bank[2].isPresented)
            {
                bankNumber = 2;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 3 && s.bank[3].isPresented)
            {
                bankNumber = 3;
                banksPresented++;
            }
            #endregion

            #region Check Consistence
            // The caller buffers are written only when the selected bank exists.
            if (banksPresented == 1)
            {
                #region Check memory physical limits
                if (ui32MinAddress > s.bank[bankNumber].minAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                if (ui32MaxAddress < s.bank[bankNumber].maxAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                #endregion
                #region Fill data buffers and coverage
                pui32MinAddress = s.bank[bankNumber].minAddr;
                pui32MaxAddress = s.bank[bankNumber].maxAddr;

                address = ui32MinAddress;
                // Walks the full caller buffer; entry i holds address ui32MinAddress + i.
                for (ui32Index = 0; ui32Index < DataBuffer.Length; ui32Index++)
                {
                    if (address < s.bank[bankNumber].minAddr || address > s.bank[bankNumber].maxAddr)
                    {
                        DataBuffer[ui32Index] = ui8FillValue;
                        DataFillBuffer[ui32Index] = 0;
                    }
                    else
                    {
                        DataBuffer[ui32Index] =
                            s.bank[bankNumber].data[address - s.bank[bankNumber].minAddr];

                        DataFillBuffer[ui32Index] =
                            s.bank[bankNumber].fillData[address - s.bank[bankNumber].minAddr];
                    }

                    address++;
                }
                #endregion
                #region Ref out parameters
                pui32DataRecords = s.bank[bankNumber].recordsCount;
                FirstModule = s.bank[bankNumber].firstModule;
                #endregion
            }
            else
            {
                #region Ref out parameters
                // No bank selected: range sentinels and a record count summed across banks.
                // DataBuffer and DataFillBuffer keep the caller's contents.
                pui32MinAddress = UInt32.MaxValue;
                pui32MaxAddress = 0;

                pui32DataRecords = 0;
                for (int i = 0; i < s.banksAvaliable.Count; i++)
                {
                    pui32DataRecords += s.bank[s.banksAvaliable[i]].recordsCount;
                }

                // Several S0 headers in a hybrid container cannot be reduced to one string.
                if (s.fileType == SRecordFormatCodesEx.HYBRID_FORMAT && s.banksAvaliable.Count > 1)
                {
                    FirstModule = "Multiple first module hybrid file - first module is not valid";
                }
                else
                {
                    FirstModule = s.bank[s.banksAvaliable[0]].firstModule;
                }
                #endregion
            }
            #endregion

            // The entry point is read from the first bank in banksAvaliable and masked by format.
            switch (s.fileType)
            {
                case SRecordFormatCodesEx.S2_S8_FORMAT:
                    pui32EntryNumber = 0xFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                case SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT:
                    pui32EntryNumber = 0x3FFFFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                default:
                    pui32EntryNumber = s.bank[s.banksAvaliable[0]].programEntry;
                    break;
            }

            #region Ref out parameter: ref BankInfo Bank
            // clearing possible old bank numbers
            Bank = (BankInfo)((byte)Bank & 0xEF);
            Bank = (BankInfo)((byte)Bank & 0xDF);
            Bank = (BankInfo)((byte)Bank & 0xBF);
            Bank = (BankInfo)((byte)Bank & 0x7F);

            // Presence mask for banks 0–3 in bits 4–7.
            if (s.bank[0].isPresented) Bank = (BankInfo)((byte)Bank | 0x10);
            if (s.bank[1].isPresented) Bank = (BankInfo)((byte)Bank | 0x20);
            if (s.bank[2].isPresented) Bank = (BankInfo)((byte)Bank | 0x40);
            if (s.bank[3].isPresented) Bank = (BankInfo)((byte)Bank | 0x80);
            #endregion
            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Returns every bank of an image, with any bank number, through dictionaries keyed by
        /// bank. For each bank it gives the range, the data and coverage arrays built by the check
        /// (index 0 is the bank's min address), the first module, the entry value, the S37 version
        /// and flags and the record count. It also returns the format. No window is applied.
        /// </summary>
        [Obsolete("Please, read SRecord contents by means of ISRecord objects - you can instantiate them using SRecordFactory")]
        public static ReturnCodes ReadMotorolaDataEx(byte[] sRecordData,
                            byte fillValue,
                            Dictionary<byte, uint> minAddr, Dictionary<byte, uint> maxAddr,
                            Dictionary<byte, byte[]> data, Dictionary<byte, byte[]> fillData,
                            Dictionary<byte, string> firstModule, Dictionary<byte, uint> progEntryNumber,
                            Dictionary<byte, byte> s37version, Dictionary<byte, ushort> s37versionFlags,
                            Dictionary<byte, uint> dataRecordsCount, ref SRecordFormatCodesEx fileType)
        {
            SRecordFileInfo s;

            // sRecordData and the six main output dictionaries must be non-null; an empty image is
            // rejected next.
            if (sRecordData == null ||
                minAddr == null || maxAddr == null ||
                data == null || fillData == null ||
                firstModule == null || progEntryNumber == null)
            {
                return ReturnCodes.BAD_PARAMETERS_ERROR;
            }

            if (sRecordData.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

            #region Check Integrity
            // fillValue always goes to the checker here, whereas the window readers pass 0x00 when
            // filling is turned off.
            s = new SRecordFileInfo(fillValue);
            SRecordFileInfo.CheckSRecordDataIntegrity(ref sRecordData, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Read Data

            // The outputs are cleared only after a successful check, so a failure leaves the
            // caller's dictionaries as they were.
            minAddr.Clear();
            maxAddr.Clear();
            data.Clear();
            fillData.Clear();
            firstModule.Clear();
            progEntryNumber.Clear();
            s37version.Clear();
            s37versionFlags.Clear();
            dataRecordsCount.Clear();

            foreach (byte i in s.banksAvaliable)
            {
                minAddr.Add(i, s.bank[i].minAddr);
                maxAddr.Add(i, s.bank[i].maxAddr);
                data.Add(i, s.bank[i].data);
                fillData.Add(i, s.bank[i].fillData);
                firstModule.Add(i, s.bank[i].firstModule);
                // progEntryNumber is stored unmasked: for S2 it keeps all address bits, and for
                // old-convention S3 it keeps the two top bits, unlike the window readers.
                progEntryNumber.Add(i, s.bank[i].programEntry);
            }
            #endregion
            #region Read Complementary Data For S37
            foreach (byte i in s.banksAvaliable)
            {
                // These fields are decoded from a new-convention S7 record. For other formats they
                // hold CheckIntegrity's default of 0.
                s37version.Add(i, s.bank[i].s37version);
                s37versionFlags.Add(i, s.bank[i].s37versionFlags);
            }

            foreach (byte i in s.banksAvaliable)
            {
                // recordsCount is the line span of the data records in the parsed text, summed
                // over banks in CheckIntegrity.
                dataRecordsCount.Add(i, s.bank[i].recordsCount);
            }

            fileType = s.fileType;

            #endregion

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// File-based twin of ReadMotorolaDataEx. The path must pass CheckFilePath; the file is
        /// then read and checked from disk, and all banks are returned through the dictionaries.
        /// </summary>
        [Obsolete("Please, read SRecord contents by means of ISRecord objects - you can instantiate them using SRecordFactory")]
        public static ReturnCodes ReadMotorolaFileEx(string path, byte fillValue,
                            Dictionary<byte, uint> minAddr, Dictionary<byte, uint> maxAddr,
                            Dictionary<byte, byte[]> data, Dictionary<byte, byte[]> fillData,
                            Dictionary<byte, string> firstModule, Dictionary<byte, uint> progEntryNumber,
                            Dictionary<byte, byte> s37version, Dictionary<byte, ushort> s37versionFlags,
                            Dictionary<byte, uint> dataRecordsCount, ref SRecordFormatCodesEx fileType)
        {
            SRecordFileInfo s;

            // A null or empty path is a parameter error. Non-ASCII names and missing files become
            // OPEN_FILE_ERROR through CheckFilePath below.
            if (String.IsNullOrEmpty(path))
            {
                return ReturnCodes.BAD_PARAMETERS_ERROR;
            }

            if (minAddr == null || maxAddr == null ||
                data == null || fillData == null ||
                firstModule == null || progEntryNumber == null)
            {
                return ReturnCodes.BAD_PARAMETERS_ERROR;
            }

            if (!MotorolaAPI.CheckFilePath(path))
            {
                return ReturnCodes.OPEN_FILE_ERROR;
            }

            #region Check Integrity
            s = new SRecordFileInfo(fillValue);
            // s carries fillValue into CheckIntegrity, which builds each bank's data array with
            // it.
            SRecordFileInfo.CheckSRecordFileIntegrity(path, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Read Data

            // clear user's out buffers
            minAddr.Clear();
            maxAddr.Clear();
            data.Clear();
            fillData.Clear();
            firstModule.Clear();
            progEntryNumber.Clear();
            s37version.Clear();
            s37versionFlags.Clear();
            dataRecordsCount.Clear();

            // fill user's out buffers
            foreach (byte i in s.banksAvaliable)
            {
                // One entry per bank. The keys are unique because banksAvaliable holds each bank
                // once and the dictionaries were just cleared.
                minAddr.Add(i, s.bank[i].minAddr);
                maxAddr.Add(i, s.bank[i].maxAddr);
                data.Add(i, s.bank[i].data);
                fillData.Add(i, s.bank[i].fillData);
                firstModule.Add(i, s.bank[i].firstModule);
                progEntryNumber.Add(i, s.bank[i].programEntry);
            }
            #endregion

            #region Read Info For S37
            // The version fields are non-zero only for new-convention S3/S7 input, where they are
            // taken from the S7 address.
            foreach (byte i in s.banksAvaliable)
            {
                s37version.Add(i, s.bank[i].s37version);
                s37versionFlags.Add(i, s.bank[i].s37versionFlags);
            }

            foreach (byte i in s.banksAvaliable)
            {
                dataRecordsCount.Add(i, s.bank[i].recordsCount);
            }

            // fileType is HYBRID_FORMAT for '<' containers; otherwise it is the format detected
            // from the closing records.
            fileType = s.fileType;
            #endregion

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// File-based single-bank reader that allocates window-sized buffers. It is the disk
        /// counterpart of the first ReadMotorolaDataOut overload, with the same header-only
        /// shortcut, window check, fill rules and entry masking.
        /// </summary>
        [Obsolete("Please, read SRecord contents by means of ISRecord objects - you can instantiate them using SRecordFactory")]
        public static ReturnCodes ReadMotorolaFileOut(string HexFile,
                        uint ui32MinAddress, uint ui32MaxAddress, bool bFillUnused, byte ui8FillValue,
                        out string FirstModule, out byte[] DataBuffer, out byte[] DataFillBuffer,
                        ref uint pui32MinAddress, ref uint pui32MaxAddress, ref uint pui32EntryNumber,
                        ref byte pui8MemoryBank, ref uint pui32DataRecords)
        {
            // The body runs inside a GCCollector using scope, which is disposed on each return.
            using (new GCCollector())
            {
                #region Check Initialization
                FirstModule = "";
                DataBuffer = null;
                DataFillBuffer = null;

                uint ui32Index;
                uint address;
                uint bankNumber = 0;

                if (String.IsNullOrEmpty(HexFile)) return ReturnCodes.BAD_PARAMETERS_ERROR;

                if (ui32MinAddress > ui32MaxAddress) return ReturnCodes.BAD_PARAMETERS_ERROR;

                // The path must name an existing file whose name is ASCII-only; otherwise the call
                // returns OPEN_FILE_ERROR.
                if (!MotorolaAPI.CheckFilePath(HexFile)) return ReturnCodes.OPEN_FILE_ERROR;
                #endregion

                SRecordFileInfo s;

                #region Check Integrity
                if (bFillUnused)
                {
                    s = new SRecordFileInfo(ui8FillValue);
                }
                else
                {
                    s = new SRecordFileInfo(0x00);
                }

                SRecordFileInfo.CheckSRecordFileIntegrity(HexFile, ref s);

                if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
                {
                    return MotorolaAPI.ConvertRetCodes(s.retCode);
                }
                #endregion

                #region Check Bank
                // A file with more than one bank is not supported by this overload.
                if (s.banksAvaliable.Count > 1) return ReturnCodes.BANK_NUMBER_ERROR;

                // get avaliable bank
                bankNumber = s.banksAvaliable[0];
                #endregion

                #region Check Presence of Data Records
                // Header-only file: allocate the window, fill it and report zeros. The zero-length
                // guard here also covers a window whose size wraps to 0.
                if (s.banksAvaliable.Count == 1 &&
                    s.bank[s.banksAvaliable.First()].recordsCount == 0)
                {
                    #region Buffer Allocation
                    try
                    {
                        DataBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                        DataFillBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                        if (DataBuffer.Length == 0 || DataFillBuffer.Length == 0) throw new Exception("Wrong buffer size");
                    }
                    catch (Exception)
                    {
                        return ReturnCodes.READ_FILE_ERROR;
                    }
                    #endregion

                    for (int i = 0; i <= (ui32MaxAddress - ui32MinAddress); i++)
                    {
                        if (bFillUnused)
                            DataBuffer[i] = ui8FillValue;
                        else
                            DataBuffer[i] = 0x00;

                        DataFillBuffer[i] = 0;
                    }

                    pui32MinAddress = 0;
                    pui32MaxAddress = 0;
                    pui32EntryNumber = 0;
                    pui32DataRecords = 0;
                    FirstModule = s.bank[bankNumber].firstModule;
                    pui8MemoryBank = 0;

                    return ReturnCodes.READ_DATA_OK;
                }
                #endregion

                #region Check Memory Physical Limits
                if (s.bank[bankNumber].isPresented && ui32MinAddress > s.bank[bankNumber].minAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                if (s.bank[bankNumber].isPresented && ui32MaxAddress < s.bank[bankNumber].maxAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                #endregion

                #region Fill Data Buffers and Coverage
                // An allocation failure, for instance a window too large for memory, is reported
                // as READ_FILE_ERROR.
                try
                {
                    DataBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                    DataFillBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                }
                catch (Exception)
                {
                    return ReturnCodes.READ_FILE_ERROR;
                }

                address = ui32MinAddress;
                // Index i is address ui32MinAddress + i. Bytes outside the bank range get
                // ui8FillValue and coverage 0.
                for (ui32Index = 0; ui32Index < DataBuffer.Length; ui32Index++)
                {
                    if (address < s.bank[bankNumber].minAddr || address > s.bank[bankNumber].maxAddr)
                    {
                        DataBuffer[ui32Index] = ui8FillValue;
                        DataFillBuffer[ui32Index] = 0;
                    }
                    else
                    {
                        DataBuffer[ui32Index] = s.bank[bankNumber].data[address - s.bank[bankNumber].minAddr];
                        DataFillBuffer[ui32Index] = s.bank[bankNumber].fillData[address - s.bank[bankNumber].minAddr];
                    }

                    address++;
                }
                #endregion
                #region out parameters: ref

                // The reported range is the bank's own; entry masking follows below, chosen by
                // file type.
                pui32MinAddress = s.bank[bankNumber].minAddr;
                pui32MaxAddress = s.bank[bankNumber].maxAddr;
                pui8MemoryBank = Convert.ToByte(bankNumber);
                FirstModule = s.bank[bankNumber].firstModule;
                pui32DataRecords = s.bank[bankNumber].recordsCount;
                // The S2 entry keeps its low 16 bits; the old-convention S3 entry keeps its low 30
                // bits.
                switch (s.fileType)
                {
                    case SRecordFormatCodesEx.S2_S8_FORMAT:
                        pui32EntryNumber = 0xFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                        break;
                    case SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT:
                        pui32EntryNumber = 0x3FFFFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                        break;
                    default:
                        pui32EntryNumber = s.bank[s.banksAvaliable[0]].programEntry;
                        break;
                }
                #endregion
                return ReturnCodes.READ_DATA_OK;
            }
        }
        /// <summary>
        /// File-based variant of the BankInfo reader with allocated buffers. It selects the bank by
        /// Bank's low two bits, fills window-sized buffers for it and rewrites Bank's presence
        /// nibble. When the selected bank is absent, the buffers stay null and sentinels are
        /// returned.
        /// </summary>
        [Obsolete("Please, read SRecord contents by means of ISRecord objects - you can instantiate them using SRecordFactory")]
        public static ReturnCodes ReadMotorolaFileOut(string HexFile,
                        uint ui32MinAddress, uint ui32MaxAddress, bool bFillUnused, byte ui8FillValue,
                        out string FirstModule, out byte[] DataBuffer, out byte[] DataFillBuffer,
                        ref uint pui32MinAddress, ref uint pui32MaxAddress, ref uint pui32EntryNumber,
                        ref BankInfo Bank, ref uint pui32DataRecords)
        {
            #region Check Initialization
            FirstModule = "";
            DataBuffer = null;
            DataFillBuffer = null;

            uint ui32Index;
            uint bankNumber;
            uint banksPresented;
            uint address;

            SRecordFileInfo s;

            bankNumber = 0;
            banksPresented = 0;

            if (String.IsNullOrEmpty(HexFile)) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui32MinAddress > ui32MaxAddress) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (!MotorolaAPI.CheckFilePath(HexFile)) return ReturnCodes.OPEN_FILE_ERROR;
            #endregion

            #region Check Integrity
            if (bFillUnused)
            {
                s = new SRecordFileInfo(ui8FillValue);
            }
            else
            {
                s = new SRecordFileInfo(0x00);
            }

            SRecordFileInfo.CheckSRecordFileIntegrity(HexFile, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Check Presence of Data Records
            // Header-only file: the window buffers are filled, zeros are reported and Bank is set
            // to BANK_0.
            if (s.banksAvaliable.Count == 1 &&
                s.bank[s.banksAvaliable.First()].recordsCount == 0)
            {
                #region Buffer Allocation
                try
                {
                    DataBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                    DataFillBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                }
                catch (Exception)
                {
                    return ReturnCodes.READ_FILE_ERROR;
                }
                #endregion

                #region Fill data buffers and coverage
                for (int i = 0; i <= (ui32MaxAddress - ui32MinAddress); i++)
                {
                    if (bFillUnused)
                        DataBuffer[i] = ui8FillValue;
                    else
                        DataBuffer[i] = 0x00;

                    DataFillBuffer[i] = 0;
                }
                #endregion
                #region Out Parameters
                pui32MinAddress = 0;
                pui32MaxAddress = 0;
                pui32EntryNumber = 0;
                pui32DataRecords = 0;
                FirstModule = s.bank[bankNumber].firstModule;
                Bank = BankInfo.BANK_0;
                #endregion
                return ReturnCodes.READ_DATA_OK;
            }
            #endregion

            #region Check Bank
            // Banks above 3 fail, because BankInfo carries only four presence bits.
            for (int i = 0; i < s.banksAvaliable.Count; i++)
            {
                if (s.banksAvaliable[i] > 3) return ReturnCodes.BANK_NUMBER_ERROR;
            }

            // Only the branch equal to the selector can match.
            if (((byte)Bank & 0x03) == 0 && s.bank[0].isPresented)
            {
                bankNumber = 0;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 1 && s.bank[1].isPresented)
            {
                bankNumber = 1;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 2 && s.bank[2].isPresented)
            {
                bankNumber = 2;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 3 && s.bank[3].isPresented)
            {
                bankNumber = 3;
                banksPresented++;
            }
            #endregion

            // Selected bank present: window check, allocation and copy.
            if (banksPresented == 1)
            {
                #region Check Memory Physical Limits
                if (ui32MinAddress > s.bank[bankNumber].minAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                if (ui32MaxAddress < s.bank[bankNumber].maxAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                #endregion
                #region Buffer Allocation
                pui32MinAddress = s.bank[bankNumber].minAddr;
                pui32MaxAddress = s.bank[bankNumber].maxAddr;

                try
                {
                    DataBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];
                    DataFillBuffer = new byte[ui32MaxAddress - ui32MinAddress + 1];

                    // A full 32-bit window wraps max − min + 1 to 0, which is turned into
                    // READ_FILE_ERROR here.
                    if (DataBuffer.Length == 0 || DataFillBuffer.Length == 0) throw new Exception("Wrong buffer size");
                }
                catch (Exception)
                {
                    return ReturnCodes.READ_FILE_ERROR;
                }
                #endregion
                #region Fill Data Buffers and Coverage
                address = ui32MinAddress;

                // Same address walk as the other readers: entry i corresponds to ui32MinAddress +
                // i.
                for (ui32Index = 0; ui32Index < DataBuffer.Length; ui32Index++)
                {
                    if (address < s.bank[bankNumber].minAddr || address > s.bank[bankNumber].maxAddr)
                    {
                        DataBuffer[ui32Index] = ui8FillValue;
                        DataFillBuffer[ui32Index] = 0;
                    }
                    else
                    {
                        DataBuffer[ui32Index] = s.bank[bankNumber].data[address - s.bank[bankNumber].minAddr];
                        DataFillBuffer[ui32Index] = s.bank[bankNumber].fillData[address - s.bank[bankNumber].minAddr];
                    }

                    address++;
                }
                #endregion
                #region out parameters: ref
                pui32DataRecords = s.bank[bankNumber].recordsCount;
                FirstModule = s.bank[bankNumber].firstModule;
                #endregion
            }
            else
            {
                #region out parameters: ref
                // Selected bank absent: the buffers remain null from the initialisation at the
                // top.
                pui32MinAddress = UInt32.MaxValue;
                pui32MaxAddress = 0;

                pui32DataRecords = 0;
                for (int i = 0; i < s.banksAvaliable.Count; i++)
                {
                    pui32DataRecords += s.bank[s.banksAvaliable[i]].recordsCount;
                }

                // Placeholder text when a hybrid file has several banks, each with its own S0.
                if (s.fileType == SRecordFormatCodesEx.HYBRID_FORMAT && s.banksAvaliable.Count > 1)
                {
                    FirstModule = "Multiple first module hybrid file - first module is not valid";
                }
                else
                {
                    FirstModule = s.bank[s.banksAvaliable[0]].firstModule;
                }
                #endregion
            }

            // The entry point comes from the first bank in banksAvaliable and is masked by format.
            switch (s.fileType)
            {
                case SRecordFormatCodesEx.S2_S8_FORMAT:
                    pui32EntryNumber = 0xFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                case SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT:
                    pui32EntryNumber = 0x3FFFFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                default:
                    pui32EntryNumber = s.bank[s.banksAvaliable[0]].programEntry;
                    break;
            }

            #region out parameter: ref BankInfo Bank
            // clearing possible old bank numbers
            Bank = (BankInfo)((byte)Bank & 0xEF);
            Bank = (BankInfo)((byte)Bank & 0xDF);
            Bank = (BankInfo)((byte)Bank & 0xBF);
            Bank = (BankInfo)((byte)Bank & 0x7F);

            // Bits 4–7 of Bank flag banks 0–3.
            if (s.bank[0].isPresented) Bank = (BankInfo)((byte)Bank | 0x10);
            if (s.bank[1].isPresented) Bank = (BankInfo)((byte)Bank | 0x20);
            if (s.bank[2].isPresented) Bank = (BankInfo)((byte)Bank | 0x40);
            if (s.bank[3].isPresented) Bank = (BankInfo)((byte)Bank | 0x80);
            #endregion
            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// File-based, caller-buffer single-bank reader. It follows the same buffer rules as the
        /// byte-array ReadMotorolaDataRef and writes the full buffer length from ui32MinAddress
        /// upward.
        /// </summary>
        [Obsolete("Please, read SRecord contents by means of ISRecord objects - you can instantiate them using SRecordFactory")]
        public static ReturnCodes ReadMotorolaFileRef(string HexFile,
                                                   uint ui32MinAddress, uint ui32MaxAddress, bool bFillUnused, byte ui8FillValue,
                                                   out string FirstModule,
                                                   ref byte[] DataBuffer, ref byte[] DataFillBuffer,
                                                   ref uint pui32MinAddress, ref uint pui32MaxAddress, ref uint pui32EntryNumber,
                                                   ref byte pui8MemoryBank, ref uint pui32DataRecords)
        {
            #region Check Initialization
            FirstModule = "";

            uint ui32Index;
            uint address;
            uint bankNumber = 0;

            if (String.IsNullOrEmpty(HexFile)) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui32MinAddress > ui32MaxAddress) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (!MotorolaAPI.CheckFilePath(HexFile)) return ReturnCodes.OPEN_FILE_ERROR;

            // The buffer checks come after the path check, so a missing file is reported before an
            // undersized buffer.
            if (DataBuffer == null || DataBuffer.Length < (ui32MaxAddress - ui32MinAddress + 1)) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (DataFillBuffer == null || DataFillBuffer.Length < (ui32MaxAddress - ui32MinAddress + 1)) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (DataBuffer.Length != DataFillBuffer.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;
            #endregion

            SRecordFileInfo s;

            #region Check Integrity
            if (bFillUnused)
            {
                s = new SRecordFileInfo(ui8FillValue);
            }
            else
            {
                s = new SRecordFileInfo(0x00);
            }

            SRecordFileInfo.CheckSRecordFileIntegrity(HexFile, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Check Bank
            // Files with more than one bank are refused.
            if (s.banksAvaliable.Count > 1)
                return ReturnCodes.BANK_NUMBER_ERROR;

            // get avaliable bank
            bankNumber = s.banksAvaliable[0];
            #endregion

            #region Check Presence of Data Records
            // Header-only file: only the window part of the buffers is written.
            if (s.banksAvaliable.Count == 1 &&
                s.bank[s.banksAvaliable.First()].recordsCount == 0)
            {
                for (int i = 0; i <= (ui32MaxAddress - ui32MinAddress); i++)
                {
                    if (bFillUnused)
                        DataBuffer[i] = ui8FillValue;
                    else
                        DataBuffer[i] = 0x00;

                    DataFillBuffer[i] = 0;
                }

                pui32MinAddress = 0;
                pui32MaxAddress = 0;
                pui32EntryNumber = 0;
                pui32DataRecords = 0;
                FirstModule = s.bank[bankNumber].firstModule;
                pui8MemoryBank = 0;

                return ReturnCodes.READ_DATA_OK;
            }
            #endregion

            #region Check Memory Physical Limits
            // The bank is present because it came from banksAvaliable, so this is the plain check
            // that the window contains the bank.
            if (s.bank[bankNumber].isPresented && ui32MinAddress > s.bank[bankNumber].minAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
            if (s.bank[bankNumber].isPresented && ui32MaxAddress < s.bank[bankNumber].maxAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
            #endregion

            #region Fill Data Buffers and Coverage
            address = ui32MinAddress;

            // The loop runs to DataBuffer.Length, which may exceed the window; the excess
            // positions get the fill value.
            for (ui32Index = 0; ui32Index < DataBuffer.Length; ui32Index++)
            {
                if (address < s.bank[bankNumber].minAddr || address > s.bank[bankNumber].maxAddr)
                {
                    DataBuffer[ui32Index] = ui8FillValue;
                    DataFillBuffer[ui32Index] = 0;
                }
                else
                {
                    DataBuffer[ui32Index] =
                        s.bank[bankNumber].data[address - s.bank[bankNumber].minAddr];

                    DataFillBuffer[ui32Index] =
                        s.bank[bankNumber].fillData[address - s.bank[bankNumber].minAddr];
                }

                address++;
            }
            #endregion
            #region Out Parameters
            // The outputs give the bank's extent, number, first module and record count.
            pui32MinAddress = s.bank[bankNumber].minAddr;
            pui32MaxAddress = s.bank[bankNumber].maxAddr;
            pui8MemoryBank = Convert.ToByte(bankNumber);
            FirstModule = s.bank[bankNumber].firstModule;
            pui32DataRecords = s.bank[bankNumber].recordsCount;
            // Entry masking by format.
            switch (s.fileType)
            {
                case SRecordFormatCodesEx.S2_S8_FORMAT:
                    pui32EntryNumber = 0xFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                case SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT:
                    pui32EntryNumber = 0x3FFFFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                default:
                    pui32EntryNumber = s.bank[s.banksAvaliable[0]].programEntry;
                    break;
            }
            #endregion
            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// File-based, caller-buffer BankInfo reader. The selected bank is copied over the full
        /// caller buffer, and Bank's high nibble reports which of banks 0–3 exist.
        /// </summary>
        [Obsolete("Please, read SRecord contents by means of ISRecord objects - you can instantiate them using SRecordFactory")]
        public static ReturnCodes ReadMotorolaFileRef(string HexFile,
                                                   uint ui32MinAddress, uint ui32MaxAddress, bool bFillUnused, byte ui8FillValue,
                                                   out string FirstModule,
                                                   ref byte[] DataBuffer, ref byte[] DataFillBuffer,
                                                   ref uint pui32MinAddress, ref uint pui32MaxAddress, ref uint pui32EntryNumber,
                                                   ref BankInfo Bank, ref uint pui32DataRecords)
        {
            #region Check Initialization
            FirstModule = "";

            uint ui32Index;
            uint bankNumber, banksPresented;
            uint address;

            SRecordFileInfo s;

            bankNumber = 0;
            banksPresented = 0;

            if (String.IsNullOrEmpty(HexFile)) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui32MinAddress > ui32MaxAddress) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (!MotorolaAPI.CheckFilePath(HexFile)) return ReturnCodes.OPEN_FILE_ERROR;

            // Both buffers must hold at least the window and be equal in length.
            if (DataBuffer == null || DataBuffer.Length < (ui32MaxAddress - ui32MinAddress + 1)) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (DataFillBuffer == null || DataFillBuffer.Length < (ui32MaxAddress - ui32MinAddress + 1)) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (DataBuffer.Length != DataFillBuffer.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;
            #endregion

            #region Check Integrity
            if (bFillUnused)
            {
                s = new SRecordFileInfo(ui8FillValue);
            }
            else
            {
                s = new SRecordFileInfo(0x00);
            }

            SRecordFileInfo.CheckSRecordFileIntegrity(HexFile, ref s);

            if (s.retCode != CheckIntegrityRetCodes.FILE_OK)
            {
                return MotorolaAPI.ConvertRetCodes(s.retCode);
            }
            #endregion

            #region Check Presence of Data Records
            // Header-only file: set the window part of the buffers, and report zeros and BANK_0.
            if (s.banksAvaliable.Count == 1 &&
                s.bank[s.banksAvaliable.First()].recordsCount == 0)
            {
                for (int i = 0; i <= (ui32MaxAddress - ui32MinAddress); i++)
                {
                    if (bFillUnused)
                        DataBuffer[i] = ui8FillValue;
                    else
                        DataBuffer[i] = 0x00;

                    DataFillBuffer[i] = 0;
                }

                pui32MinAddress = 0;
                pui32MaxAddress = 0;
                pui32EntryNumber = 0;
                pui32DataRecords = 0;
                FirstModule = s.bank[bankNumber].firstModule;
                Bank = BankInfo.BANK_0;

                return ReturnCodes.READ_DATA_OK;
            }
            #endregion
            #region Check Bank
            // Bank keys above 3 are rejected.
            for (int i = 0; i < s.banksAvaliable.Count; i++)
            {
                if (s.banksAvaliable[i] > 3) return ReturnCodes.BANK_NUMBER_ERROR;
            }

            // Decodes the selector; at most one branch assigns bankNumber.
            if (((byte)Bank & 0x03) == 0 && s.bank[0].isPresented)
            {
                bankNumber = 0;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 1 && s.bank[1].isPresented)
            {
                bankNumber = 1;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 2 && s.bank[2].isPresented)
            {
                bankNumber = 2;
                banksPresented++;
            }
            if (((byte)Bank & 0x03) == 3 && s.bank[3].isPresented)
            {
                bankNumber = 3;
                banksPresented++;
            }
            #endregion

            // Only a present selected bank produces buffer contents.
            if (banksPresented == 1)
            {
                #region Check Memory Physical Limits
                if (ui32MinAddress > s.bank[bankNumber].minAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                if (ui32MaxAddress < s.bank[bankNumber].maxAddr) return ReturnCodes.MEMORY_RANGE_ERROR;
                #endregion
                #region Out Parameters
                pui32MinAddress = s.bank[bankNumber].minAddr;
                pui32MaxAddress = s.bank[bankNumber].maxAddr;
                #endregion
                #region Fill Data Buffers and Coverage
                address = ui32MinAddress;

                // Walks the full buffer, with address = ui32MinAddress + index.
                for (ui32Index = 0; ui32Index < DataBuffer.Length; ui32Index++)
                {
                    if (address < s.bank[bankNumber].minAddr || address > s.bank[bankNumber].maxAddr)
                    {
                        DataBuffer[ui32Index] = ui8FillValue;
                        DataFillBuffer[ui32Index] = 0;
                    }
                    else
                    {
                        DataBuffer[ui32Index] =
                            s.bank[bankNumber].data[address - s.bank[bankNumber].minAddr];
                        DataFillBuffer[ui32Index] =
                            s.bank[bankNumber].fillData[address - s.bank[bankNumber].minAddr];
                    }

                    address++;
                }
                #endregion
                #region out parameters: ref
                pui32DataRecords = s.bank[bankNumber].recordsCount;
                FirstModule = s.bank[bankNumber].firstModule;
                #endregion
            }
            else
            {
                #region Ref out parameters
                // No bank selected: the caller buffers are left as they were, and the call returns
                // the sentinel range and the record count summed over banks.
                pui32MinAddress = UInt32.MaxValue;
                pui32MaxAddress = 0;

                pui32DataRecords = 0;
                for (int i = 0; i < s.banksAvaliable.Count; i++)
                {
                    pui32DataRecords += s.bank[s.banksAvaliable[i]].recordsCount;
                }

                // Several S0 headers cannot be merged into one.
                if (s.fileType == SRecordFormatCodesEx.HYBRID_FORMAT && s.banksAvaliable.Count > 1)
                {
                    FirstModule = "Multiple first module hybrid file - first module is not valid";
                }
                else
                {
                    FirstModule = s.bank[s.banksAvaliable[0]].firstModule;
                }
                #endregion
            }

            // The entry comes from the first listed bank, masked by format.
            switch (s.fileType)
            {
                case SRecordFormatCodesEx.S2_S8_FORMAT:
                    pui32EntryNumber = 0xFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                case SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT:
                    pui32EntryNumber = 0x3FFFFFFF & s.bank[s.banksAvaliable[0]].programEntry;
                    break;
                default:
                    pui32EntryNumber = s.bank[s.banksAvaliable[0]].programEntry;
                    break;
            }

            #region Out Parameter: ref BankInfo Bank
            // Clears bits 4–7 one at a time, keeping the low nibble with the caller's selector.
            Bank = (BankInfo)((byte)Bank & 0xEF);
            Bank = (BankInfo)((byte)Bank & 0xDF);
            Bank = (BankInfo)((byte)Bank & 0xBF);
            Bank = (BankInfo)((byte)Bank & 0x7F);

            // Sets one presence bit for each of banks 0–3 that holds data.
            if (s.bank[0].isPresented) Bank = (BankInfo)((byte)Bank | 0x10);
            if (s.bank[1].isPresented) Bank = (BankInfo)((byte)Bank | 0x20);
            if (s.bank[2].isPresented) Bank = (BankInfo)((byte)Bank | 0x40);
            if (s.bank[3].isPresented) Bank = (BankInfo)((byte)Bank | 0x80);
            #endregion
            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Computes the S-record checksum of a record built so far. It skips the two-character type
        /// such as "S1", sums each following pair of hex digits as a byte, and returns the one's
        /// complement of the low byte as two hex digits. Example: "S1030000" sums 0x03 + 0x00 +
        /// 0x00 = 3, and 0xFF − 3 = 0xFC gives "FC".
        /// </summary>
        private static string GetCRC(string s)
        {
            uint csum = 0;

            // Starting at index 2 skips the record type. Callers only append whole two-digit
            // bytes, so Substring always finds a pair.
            for (UInt32 i = 2; i < s.Length; i += 2)
            {
                csum += Convert.ToUInt32(s.Substring((int)i, 2), 16);
            }

            // 0xFF minus the low byte equals its bitwise complement within one byte.
            csum = ((byte)(0xFF - (csum & 0xFF)));

            return ((byte)(csum & 0xFF)).ToString("X2");
        }

        /// <summary>
        /// Writes one bank as an S1/S9, S2/S8 or S3/S7 file, emitting only bytes whose
        /// DataFillBuffer entry is non-zero. Each data record covers a run of covered bytes that
        /// ends at the record capacity or at the next uncovered byte, and uncovered bytes are
        /// skipped. The file ends with an S5 or S6 count record and a terminator that carries the
        /// program entry or, for production files, the data record count.
        /// </summary>
        public static ReturnCodes WriteMotorolaFile(string HexFile, string FirstModule,
                                           byte[] DataBuffer, ref byte[] DataFillBuffer,
                                           uint ui32MinAddress, uint ui32MaxAddress,
                                           uint ui32ProgramEntry, uint ui32BufferOffset,
                                           SRecordFormatCodes FileFormat, byte ui8MemoryBank,
                                           byte ui8RecordLength, bool bProductionFile)
        {
            if (String.IsNullOrEmpty(HexFile) || String.IsNullOrEmpty(FirstModule)) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (DataBuffer == null || DataFillBuffer == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (DataBuffer.Length == 0 || DataFillBuffer.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // S0 carries the module text after a two-byte zero address, and its count byte is
            // length + 3. A 251-character module gives 254, which still fits in the single count
            // byte.
            if (FirstModule.Length > 251) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // ui8RecordLength is the count-byte value of a record: address, data and checksum
            // bytes. The minimums 4, 5 and 6 leave room for the 2-, 3- or 4-byte address, the
            // checksum and at least one data byte.
            switch (FileFormat)
            {
                case SRecordFormatCodes.S1_S9_FORMAT:
                    if (ui8RecordLength < 4) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32MaxAddress > 0xFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32ProgramEntry > 0xFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    break;
                case SRecordFormatCodes.S2_S8_FORMAT:
                    if (ui8RecordLength < 5) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32MaxAddress > 0xFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32ProgramEntry > 0xFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    break;
                case SRecordFormatCodes.S3_S7_FORMAT:
                    if (ui8RecordLength < 6) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    // 0x3FFFFFFF keeps bits 30–31 free for the bank number that is ORed in below.
                    if (ui32MaxAddress > 0x3FFFFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32ProgramEntry > 0x3FFFFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    break;
            }

            if (ui8RecordLength > 254) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // Every data byte needs a coverage entry, because the writer reads both arrays at the
            // same index.
            if (DataFillBuffer.Length < DataBuffer.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui32MinAddress > ui32MaxAddress) return ReturnCodes.BAD_PARAMETERS_ERROR;
            // The window must fit in DataBuffer, whose index 0 stands for ui32MinAddress. The loop
            // below still walks all of DataBuffer, so bytes past the window are written at higher
            // addresses when their coverage is non-zero.
            if ((ui32MaxAddress - ui32MinAddress + 1) > DataBuffer.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // ui32BufferOffset is used only in this check; it does not shift where DataBuffer is
            // read.
            if (ui32MinAddress < ui32BufferOffset) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui8MemoryBank > 3) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // Rejects characters the platform forbids anywhere in a path, then those forbidden in
            // the file-name part.
            char[] invalidFileNameChars = Path.GetInvalidPathChars();
            foreach (char c in invalidFileNameChars)
            {
                if (HexFile.Contains(c.ToString()))
                    return ReturnCodes.OPEN_FILE_ERROR;
            }

            // strip filename from path
            string fileName = Path.GetFileName(HexFile);
            if (String.IsNullOrEmpty(fileName))
                return ReturnCodes.OPEN_FILE_ERROR;

            invalidFileNameChars = Path.GetInvalidFileNameChars();
            foreach (char c in invalidFileNameChars)
            {
                if (fileName.Contains(c.ToString()))
                    return ReturnCodes.OPEN_FILE_ERROR;
            }

            #region Check Hex File Existance
            // An existing file at HexFile is deleted before writing. If it exists and cannot be
            // deleted, the call returns OPEN_FILE_ERROR without writing.
            if (MotorolaAPI.CheckFileExists(HexFile) && !MotorolaAPI.DeleteFile(HexFile)) return ReturnCodes.OPEN_FILE_ERROR;
            #endregion
            #region Check filename characters (internal)
            for (uint i = 0; i < HexFile.Length; i++)
            {
                if (Convert.ToUInt32(HexFile[Convert.ToInt32(i)]) > 127) return ReturnCodes.OPEN_FILE_ERROR;
            }
            
            // Non-ASCII characters in the module text are replaced with '?' one at a time, which
            // keeps the length and one hex byte per character. Example: "Modülo" becomes "Mod?lo".
            for (uint i = 0; i < FirstModule.Length; i++)
            {
                if (Convert.ToUInt32(FirstModule[Convert.ToInt32(i)]) > 127)
                {
                    FirstModule = FirstModule.Remove(Convert.ToInt32(i), 1);
                    FirstModule = FirstModule.Insert(Convert.ToInt32(i), "?");
                }
            }
            #endregion
            try
            {
                // FileMode.Create creates or truncates the file, and FileShare.None keeps other
                // openers out while it is written. Any exception up to the final close returns
                // OPEN_FILE_ERROR.
                using (FileStream fs = new FileStream(HexFile, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        // variables declaration
                        String strFileOut;
                        UInt32 ui32Index;
                        UInt32 ui32NoOfBytes;
                        UInt32 ui32FilledBytes;
                        UInt32 ui32NoOfDataRecords;
                        UInt32 address;

                        #region Write the S0 string
                        // S0 layout: count byte, address 0000, each module character as two hex
                        // digits, then the checksum. Example: module "AB" gives "S00500004142"
                        // followed by checksum "77", since 0x05 + 0x41 + 0x42 = 0x88 and 0xFF −
                        // 0x88 = 0x77.
                        strFileOut = "S0";
                        strFileOut += (((3 + FirstModule.Length) & 0xFF).ToString("X2"));
                        strFileOut += "0000";

                        for (ui32Index = 0; ui32Index < FirstModule.Length; ui32Index++)
                        {
                            strFileOut += Convert.ToInt32(FirstModule[Convert.ToInt32(ui32Index)]).ToString("X2");
                        }

                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        #endregion

                        #region Write the S-records
                        ui32Index = 0;
                        ui32NoOfDataRecords = 0;
                        // Merges the bank into the start address: S1 ignores the bank, S2 places
                        // it in bits 16–23 and S3 in bits 30–31. Example: min 0x1000 with bank 2
                        // gives "021000" as the S2 address.
                        switch (FileFormat)
                        {
                            case SRecordFormatCodes.S1_S9_FORMAT:
                                address = ui32MinAddress;
                                break;
                            case SRecordFormatCodes.S2_S8_FORMAT:
                                address = ui32MinAddress | (Convert.ToUInt32(ui8MemoryBank) << 16);
                                break;
                            case SRecordFormatCodes.S3_S7_FORMAT:
                                // The bank is ORed into the top two bits, so min address 0x1000
                                // with bank 2 starts at 0x80001000.
                                address = ui32MinAddress | (Convert.ToUInt32(ui8MemoryBank) << 30);
                                break;
                            // For a FileFormat outside the three known values, the stream is
                            // flushed and closed with only the S0 record written, and
                            // OPEN_FILE_ERROR is returned.
                            default:
                                sw.Flush();
                                sw.Close();
                                return ReturnCodes.OPEN_FILE_ERROR;
                        }

                        // ui32Index walks DataBuffer and address stays in step with it; an
                        // uncovered byte only advances both.
                        while (ui32Index < DataBuffer.Length)
                        {
                            //Check Fill Buffer
                            if (DataFillBuffer[ui32Index] == 0)
                            {
                                ui32Index++;
                                address++;
                                continue;
                            }
                            switch (FileFormat)
                            {
                                case SRecordFormatCodes.S1_S9_FORMAT:
                                    strFileOut = "S1";
                                    // Data capacity is the record length minus the address and
                                    // checksum bytes, reduced to what remains in the buffer.
                                    // Example: record length 35 for S1 gives 32 data bytes and
                                    // count byte 0x23.
                                    ui32NoOfBytes = (Convert.ToUInt32(ui8RecordLength - 3));
                                    if (((Convert.ToUInt32(DataBuffer.Length) - ui32Index) < ui32NoOfBytes))
                                        ui32NoOfBytes = Convert.ToUInt32(DataBuffer.Length) - ui32Index;
                                    // Check Fill Buffer
                                    for (ui32FilledBytes = 0; ui32FilledBytes < ui32NoOfBytes; ui32FilledBytes++)
                                    {
                                        // The run stops at the first uncovered byte, so one record
                                        // never spans a gap. Example: with capacity 32, coverage 1
                                        // at offsets 0–9 and 0 at offset 10, the record holds 10
                                        // bytes.
                                        if (DataFillBuffer[ui32Index + ui32FilledBytes] == 0)
                                        {
                                            break;
                                        }
                                    }
                                    ui32NoOfBytes = ui32FilledBytes;
                                    strFileOut += (((ui32NoOfBytes + 3) & 0xFF).ToString("X2"));
                                    // S1 addresses are 16 bits, so the value is masked to four hex
                                    // digits.
                                    strFileOut += ((address & 0xFFFF).ToString("X4"));
                                    break;
                                case SRecordFormatCodes.S2_S8_FORMAT:
                                    strFileOut = "S2";
                                    // S2 has a 3-byte address, so the capacity is length − 4 and
                                    // the count byte adds 4.
                                    ui32NoOfBytes = (Convert.ToUInt32(ui8RecordLength - 4));
                                    if (((Convert.ToUInt32(DataBuffer.Length) - ui32Index) < ui32NoOfBytes))
                                        ui32NoOfBytes = Convert.ToUInt32(DataBuffer.Length) - ui32Index;
                                    // Check Fill Buffer
                                    for (ui32FilledBytes = 0; ui32FilledBytes < ui32NoOfBytes; ui32FilledBytes++)
                                    {
                                        if (DataFillBuffer[ui32Index + ui32FilledBytes] == 0)
                                        {
                                            break;
                                        }
                                    }
                                    ui32NoOfBytes = ui32FilledBytes;
                                    strFileOut += (((ui32NoOfBytes + 4) & 0xFF).ToString("X2"));
                                    // Masking to 24 bits keeps the bank, which sits in bits 16–23,
                                    // in the written address.
                                    strFileOut += ((address & 0xFFFFFF).ToString("X6"));
                                    break;
                                case SRecordFormatCodes.S3_S7_FORMAT:
                                    strFileOut = "S3";
                                    // S3 has a 4-byte address with the bank in the top two bits;
                                    // its capacity is length − 5.
                                    ui32NoOfBytes = (Convert.ToUInt32(ui8RecordLength - 5));
                                    if (((Convert.ToUInt32(DataBuffer.Length) - ui32Index) < ui32NoOfBytes))
                                        ui32NoOfBytes = Convert.ToUInt32(DataBuffer.Length) - ui32Index;
                                    // Check Fill Buffer
                                    for (ui32FilledBytes = 0; ui32FilledBytes < ui32NoOfBytes; ui32FilledBytes++)
                                    {
                                        if (DataFillBuffer[ui32Index + ui32FilledBytes] == 0)
                                        {
                                            break;
                                        }
                                    }
                                    ui32NoOfBytes = ui32FilledBytes;
                                    strFileOut += (((ui32NoOfBytes + 5) & 0xFF).ToString("X2"));
                                    strFileOut += (address.ToString("X8"));
                                    break;
                                default:
                                    sw.Flush();
                                    sw.Close();
                                    return ReturnCodes.OPEN_FILE_ERROR;
                            }

                            // The data bytes follow the address, two uppercase hex digits each.
                            for (uint i9 = 0; i9 < ui32NoOfBytes; i9++)
                                strFileOut += (DataBuffer[ui32Index + i9]).ToString("X2");

                            // Both cursors advance by the bytes written, so the next record starts
                            // at the first byte not yet handled.
                            ui32Index += ui32NoOfBytes;
                            address += ui32NoOfBytes;

                            strFileOut += GetCRC(strFileOut);
                            sw.WriteLine(strFileOut);

                            ui32NoOfDataRecords++;
                            // Stops once the buffer end is reached; otherwise the loop continues
                            // at the next byte.
                            if (ui32Index >= DataBuffer.Length) break;
                        }
                        #endregion                  
                        #region Write the data records counter
                        // S5 holds a 16-bit count; above 65535 records the S6 form with a 24-bit
                        // count is used. Example: 3 records give "S5030003" plus checksum "F9".
                        if (ui32NoOfDataRecords > 65535)
                        {
                            strFileOut = "S6";
                            strFileOut += ("04");
                            strFileOut += (ui32NoOfDataRecords.ToString("X6"));
                        }
                        else
                        {
                            strFileOut = "S5";
                            strFileOut += ("03");
                            strFileOut += (ui32NoOfDataRecords.ToString("X4"));
                        }

                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        #endregion

                        #region Write the End of File SRecord
                        // For production files the terminator carries the data record count
                        // instead of the program entry, if the count fits the field. Otherwise it
                        // carries the entry, or zeros when the entry does not fit either.
                        switch (FileFormat)
                        {
                            case SRecordFormatCodes.S1_S9_FORMAT:
                                strFileOut = "S9";
                                strFileOut += "03";
                                if (bProductionFile && (ui32NoOfDataRecords) <= 65535)
                                {
                                    strFileOut += (ui32NoOfDataRecords.ToString("X4"));
                                }
                                else if (ui32ProgramEntry <= 65535)
                                {
                                    strFileOut += (ui32ProgramEntry.ToString("X4"));
                                }
                                else
                                {
                                    strFileOut += ("0000");
                                }
                                break;
                            case SRecordFormatCodes.S2_S8_FORMAT:
                                strFileOut = "S8";
                                strFileOut += "04";
                                if (bProductionFile && (ui32NoOfDataRecords) <= 16777215)
                                {
                                    strFileOut += (ui32NoOfDataRecords.ToString("X6"));
                                }
                                else if (ui32ProgramEntry <= 16777215)
                                {
                                    strFileOut += (ui32ProgramEntry.ToString("X6"));
                                }
                                else
                                {
                                    strFileOut += ("000000");
                                }
                                break;
                            case SRecordFormatCodes.S3_S7_FORMAT:
                                strFileOut = "S7";
                                strFileOut += "05";
                                // S7 writes the full 32-bit count or entry, with no fallback.
                                if (bProductionFile)
                                {
                                    strFileOut += ((UInt32)(ui32NoOfDataRecords)).ToString("X8");
                                }
                                else
                                {
                                    strFileOut += ((UInt32)(ui32ProgramEntry)).ToString("X8");
                                }
                                break;
                        }

                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        #endregion
                        // Flush before Close pushes the buffered text out to the file.
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (Exception)
            {
                return ReturnCodes.OPEN_FILE_ERROR;
            }

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Writes every byte of DataBuffer as contiguous data records, with no coverage array. Each
        /// record holds up to ui8RecordLength minus the address and checksum bytes, in order from
        /// the banked start address. The records are followed by the S5/S6 count and the format's
        /// terminator. The parameter checks and S0 handling match the coverage-buffer overload.
        /// </summary>
        public static ReturnCodes WriteMotorolaFile(string HexFile, string FirstModule,
                                                       byte[] DataBuffer,
                                                       uint ui32MinAddress, uint ui32MaxAddress,
                                                       uint ui32ProgramEntry, uint ui32BufferOffset,
                                                       SRecordFormatCodes FileFormat, byte ui8MemoryBank,
                                                       byte ui8RecordLength, bool bProductionFile)
        {
            if (String.IsNullOrEmpty(HexFile) || String.IsNullOrEmpty(FirstModule)) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (DataBuffer == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (DataBuffer.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (FirstModule.Length > 251) return ReturnCodes.BAD_PARAMETERS_ERROR;

            switch (FileFormat)
            {
                case SRecordFormatCodes.S1_S9_FORMAT:
                    if (ui8RecordLength < 4) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32MaxAddress > 0xFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32ProgramEntry > 0xFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    break;
                case SRecordFormatCodes.S2_S8_FORMAT:
                    if (ui8RecordLength < 5) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32MaxAddress > 0xFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32ProgramEntry > 0xFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    break;
                case SRecordFormatCodes.S3_S7_FORMAT:
                    if (ui8RecordLength < 6) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32MaxAddress > 0x3FFFFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    if (ui32ProgramEntry > 0x3FFFFFFF) return ReturnCodes.BAD_PARAMETERS_ERROR;
                    break;
            }

            if (ui8RecordLength > 254) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui32MinAddress > ui32MaxAddress) return ReturnCodes.BAD_PARAMETERS_ERROR;
            // DataBuffer must be at least the window size. All of it is written, so a longer
            // buffer produces addresses past ui32MaxAddress.
            if ((ui32MaxAddress - ui32MinAddress + 1) > DataBuffer.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui32MinAddress < ui32BufferOffset) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (ui8MemoryBank > 3) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // Characters that are invalid anywhere in a path are refused first, then those invalid
            // only in the name.
            char[] invalidFileNameChars = Path.GetInvalidPathChars();
            foreach (char c in invalidFileNameChars)
            {
                if (HexFile.Contains(c.ToString()))
                    return ReturnCodes.OPEN_FILE_ERROR;
            }

            // strip filename from path
            string fileName = Path.GetFileName(HexFile);
            if (String.IsNullOrEmpty(fileName))
                return ReturnCodes.OPEN_FILE_ERROR;

            // check if filename is valid according to Windows file naming convention
            invalidFileNameChars = Path.GetInvalidFileNameChars();
            foreach (char c in invalidFileNameChars)
            {
                if (fileName.Contains(c.ToString()))
                    return ReturnCodes.OPEN_FILE_ERROR;
            }

            #region Check Hex File Existance
            // The target is removed first; an existing file that cannot be deleted stops the call
            // with OPEN_FILE_ERROR.
            if (MotorolaAPI.CheckFileExists(HexFile) && !MotorolaAPI.DeleteFile(HexFile)) return ReturnCodes.OPEN_FILE_ERROR;
            #endregion
            #region Check filename characters (internal)
            for (uint i = 0; i < HexFile.Length; i++)
            {
                if (Convert.ToUInt32(HexFile[Convert.ToInt32(i)]) > 127) return ReturnCodes.OPEN_FILE_ERROR;
            }
            
            // Characters above 127 in the module text become '?', so each character maps to one S0
            // data byte.
            for (uint i = 0; i < FirstModule.Length; i++)
            {
                if (Convert.ToUInt32(FirstModule[Convert.ToInt32(i)]) > 127)
                {
                    FirstModule = FirstModule.Remove(Convert.ToInt32(i), 1);
                    FirstModule = FirstModule.Insert(Convert.ToInt32(i), "?");
                }
            }
            #endregion
            try
            {
                using (FileStream fs = new FileStream(HexFile, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        // variables declaration
                        String strFileOut;
                        UInt32 ui32Index;
                        UInt32 ui32NoOfBytes;
                        UInt32 ui32NoOfDataRecords;
                        UInt32 address;

                        #region Write the S0 string
                        // S0: count = module length + 3 for address and checksum, address 0000,
                        // then the text in hex.
                        strFileOut = "S0";
                        strFileOut += (((3 + FirstModule.Length) & 0xFF).ToString("X2"));
                        strFileOut += "0000";

                        for (ui32Index = 0; ui32Index < FirstModule.Length; ui32Index++)
                        {
                            strFileOut += Convert.ToInt32(FirstModule[Convert.ToInt32(ui32Index)]).ToString("X2");
                        }

                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        #endregion

                        #region Write the S-records
                        ui32Index = 0;
                        ui32NoOfDataRecords = 0;
                        // Merges the bank number into the start address: nothing for S1, bits
                        // 16–23 for S2, bits 30–31 for S3.
                        switch (FileFormat)
                        {
                            case SRecordFormatCodes.S1_S9_FORMAT:
                                address = ui32MinAddress;
                                break;
                            case SRecordFormatCodes.S2_S8_FORMAT:
                                address = ui32MinAddress | (Convert.ToUInt32(ui8MemoryBank) << 16);
                                break;
                            case SRecordFormatCodes.S3_S7_FORMAT:
                                address = ui32MinAddress | (Convert.ToUInt32(ui8MemoryBank) << 30);
                                break;
                            default:
                                sw.Flush();
                                sw.Close();
                                return ReturnCodes.OPEN_FILE_ERROR;
                        }

                        // Because DataBuffer is non-empty, the do-while writes at least one
                        // record. Example: 70 bytes with record length 35 in S1 produce records of
                        // 32, 32 and 6 bytes, so the S5 count is 3.
                        do
                        {
                            switch (FileFormat)
                            {
                                case SRecordFormatCodes.S1_S9_FORMAT:
                                    strFileOut = "S1";
                                    // The S1 capacity is length − 3, capped at the bytes left.
                                    ui32NoOfBytes = (Convert.ToUInt32(ui8RecordLength - 3));
                                    if (((Convert.ToUInt32(DataBuffer.Length) - ui32Index) < ui32NoOfBytes))
                                        ui32NoOfBytes = Convert.ToUInt32(DataBuffer.Length) - ui32Index;
                                    strFileOut += (((ui32NoOfBytes + 3) & 0xFF).ToString("X2"));
                                    strFileOut += ((address & 0xFFFF).ToString("X4"));
                                    break;
                                case SRecordFormatCodes.S2_S8_FORMAT:
                                    strFileOut = "S2";
                                    ui32NoOfBytes = (Convert.ToUInt32(ui8RecordLength - 4));
                                    if (((Convert.ToUInt32(DataBuffer.Length) - ui32Index) < ui32NoOfBytes))
                                        ui32NoOfBytes = Convert.ToUInt32(DataBuffer.Length) - ui32Index;
                                    strFileOut += (((ui32NoOfBytes + 4) & 0xFF).ToString("X2"));
                                    strFileOut += ((address & 0xFFFFFF).ToString("X6"));
                                    break;
                                case SRecordFormatCodes.S3_S7_FORMAT:
                                    strFileOut = "S3";
                                    ui32NoOfBytes = (Convert.ToUInt32(ui8RecordLength - 5));
                                    if (((Convert.ToUInt32(DataBuffer.Length) - ui32Index) < ui32NoOfBytes))
                                        ui32NoOfBytes = Convert.ToUInt32(DataBuffer.Length) - ui32Index;
                                    strFileOut += (((ui32NoOfBytes + 5) & 0xFF).ToString("X2"));
                                    strFileOut += (address.ToString("X8"));
                                    break;
                                default:
                                    sw.Flush();
                                    sw.Close();
                                    return ReturnCodes.OPEN_FILE_ERROR;
                            }

                            // Appends the data bytes, two hex digits each.
                            for (uint i9 = 0; i9 < ui32NoOfBytes; i9++)
                                strFileOut += (DataBuffer[ui32Index + i9]).ToString("X2");

                            // Advances to the next unwritten byte and its address.
                            ui32Index += ui32NoOfBytes;
                            address += ui32NoOfBytes;

                            strFileOut += GetCRC(strFileOut);
                            sw.WriteLine(strFileOut);

                            ui32NoOfDataRecords++;
                        } while (ui32Index < DataBuffer.Length);
                        #endregion
                        #region Write the data records counter
                        // Counter record: S5 for up to 65535 records, S6 with six hex digits
                        // beyond that.
                        if (ui32NoOfDataRecords > 65535)
                        {
                            strFileOut = "S6";
                            strFileOut += ("04");
                            strFileOut += (ui32NoOfDataRecords.ToString("X6"));
                        }
                        else
                        {
                            strFileOut = "S5";
                            strFileOut += ("03");
                            strFileOut += (ui32NoOfDataRecords.ToString("X4"));
                        }

                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        #endregion

                        #region Write the End of File SRecord
                        // End record: production files store the record count where it fits,
                        // otherwise the program entry, otherwise zeros; S7 has no fallback.
                        switch (FileFormat)
                        {
                            case SRecordFormatCodes.S1_S9_FORMAT:
                                strFileOut = "S9";
                                strFileOut += "03";
                                if (bProductionFile && (ui32NoOfDataRecords) <= 65535)
                                {
                                    strFileOut += (ui32NoOfDataRecords.ToString("X4"));
                                }
                                else if (ui32ProgramEntry <= 65535)
                                {
                                    strFileOut += (ui32ProgramEntry.ToString("X4"));
                                }
                                else
                                {
                                    strFileOut += ("0000");
                                }
                                break;
                            case SRecordFormatCodes.S2_S8_FORMAT:
                                strFileOut = "S8";
                                strFileOut += "04";
                                if (bProductionFile && (ui32NoOfDataRecords) <= 16777215)
                                {
                                    strFileOut += (ui32NoOfDataRecords.ToString("X6"));
                                }
                                else if (ui32ProgramEntry <= 16777215)
                                {
                                    strFileOut += (ui32ProgramEntry.ToString("X6"));
                                }
                                else
                                {
                                    strFileOut += ("000000");
                                }
                                break;
                            case SRecordFormatCodes.S3_S7_FORMAT:
                                strFileOut = "S7";
                                strFileOut += "05";
                                if (bProductionFile)
                                {
                                    strFileOut += ((UInt32)(ui32NoOfDataRecords)).ToString("X8");
                                }
                                else
                                {
                                    strFileOut += ((UInt32)(ui32ProgramEntry)).ToString("X8");
                                }
                                break;
                        }

                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        #endregion
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (Exception)
            {
                return ReturnCodes.OPEN_FILE_ERROR;
            }

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Writes one bank in the new S3/S7 convention. Every byte of data is covered, and the
        /// bank, S37 version and version flags go into the S7 terminator.
        /// CreateNewConventionSingleBankS37File builds the text and checks it again before it is
        /// written in one call.
        /// </summary>
        public static ReturnCodes WriteMotorolaFileEx(string HexFile,
                                                      uint minAddr, uint maxAddr, byte[] data, string firstModule,
                                                      byte s37Version, ushort versionFlags, byte bank)
        {
            if (data == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (data.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (String.IsNullOrEmpty(firstModule) || String.IsNullOrEmpty(HexFile)) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // The version must fit in 7 bits, because bit 31 of the S7 address marks the new
            // convention and bits 24–30 hold the version.
            if (s37Version > 0x7F) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (firstModule.Length > 251) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (minAddr > maxAddr) return ReturnCodes.BAD_PARAMETERS_ERROR;
            // data must match the range exactly, with one byte per address from minAddr to
            // maxAddr.
            if ((maxAddr - minAddr + 1) != data.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;

            #region Check Hex File Name Filtres
            char[] invalidFileNameChars = Path.GetInvalidPathChars();
            foreach (char c in invalidFileNameChars)
            {
                if (HexFile.Contains(c.ToString()))
                    return ReturnCodes.OPEN_FILE_ERROR;
            }

            // strip filename from path
            string fileName = Path.GetFileName(HexFile);
            if (String.IsNullOrEmpty(fileName))
                return ReturnCodes.OPEN_FILE_ERROR;

            invalidFileNameChars = Path.GetInvalidFileNameChars();
            foreach (char c in invalidFileNameChars)
            {
                if (fileName.Contains(c.ToString()))
                    return ReturnCodes.OPEN_FILE_ERROR;
            }
            #endregion

            #region Check Hex File Existance
            // The target is deleted first; if an existing file cannot be deleted, the call returns
            // OPEN_FILE_ERROR.
            if (MotorolaAPI.CheckFileExists(HexFile) && !MotorolaAPI.DeleteFile(HexFile)) return ReturnCodes.OPEN_FILE_ERROR;
            #endregion
            #region Check filename characters (internal)
            for (uint i = 0; i < HexFile.Length; i++)
            {
                if (Convert.ToUInt32(HexFile[Convert.ToInt32(i)]) > 127) return ReturnCodes.OPEN_FILE_ERROR;
            }
            
            // Non-ASCII module characters are replaced with '?' before encoding.
            for (uint i = 0; i < firstModule.Length; i++)
            {
                if (Convert.ToUInt32(firstModule[Convert.ToInt32(i)]) > 127)
                {
                    firstModule = firstModule.Remove(Convert.ToInt32(i), 1);
                    firstModule = firstModule.Insert(Convert.ToInt32(i), "?");
                }
            }
            #endregion

            // A coverage array of all ones makes the builder emit every byte as data.
            byte[] dataFill = new byte[data.Length];

            for (uint i = 0; i < dataFill.Length; i++)
            {
                dataFill[i] = 0x01;
            }

            byte[] recordToWrite = CreateNewConventionSingleBankS37File(minAddr, maxAddr, data, dataFill, firstModule,
                s37Version, versionFlags, bank);

            // null means the builder rejected its inputs, threw, or produced text that failed its
            // own integrity check.
            if (recordToWrite == null) return ReturnCodes.OPEN_FILE_ERROR;

            try
            {
                // File.WriteAllBytes creates or overwrites the file with the built text in one
                // call.
                File.WriteAllBytes(HexFile, recordToWrite);
            }
            catch (Exception)
            {
                return ReturnCodes.OPEN_FILE_ERROR;
            }

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Same as the overload without fillData, except that only bytes with non-zero coverage are
        /// written, so gaps inside the range split the output into separate S3 records.
        /// </summary>
        public static ReturnCodes WriteMotorolaFileEx(string HexFile,
                                                      uint minAddr, uint maxAddr, byte[] data, byte[] fillData, string firstModule,
                                                      byte s37Version, ushort versionFlags, byte bank)
        {
            if (data == null || fillData == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (data.Length == 0 || fillData.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (String.IsNullOrEmpty(firstModule) || String.IsNullOrEmpty(HexFile)) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (s37Version > 0x7F) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if (firstModule.Length > 251) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (minAddr > maxAddr) return ReturnCodes.BAD_PARAMETERS_ERROR;
            if ((maxAddr - minAddr + 1) != data.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // fillData may be longer than data but not shorter; only its first data.Length entries
            // are read.
            if (data.Length > fillData.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;

            #region Check Hex File Name Filtres
            char[] invalidFileNameChars = Path.GetInvalidPathChars();
            foreach (char c in invalidFileNameChars)
            {
                if (HexFile.Contains(c.ToString()))
                    return ReturnCodes.OPEN_FILE_ERROR;
            }

            // strip filename from path
            string fileName = Path.GetFileName(HexFile);
            if (String.IsNullOrEmpty(fileName))
                return ReturnCodes.OPEN_FILE_ERROR;

            invalidFileNameChars = Path.GetInvalidFileNameChars();
            foreach (char c in invalidFileNameChars)
            {
                if (fileName.Contains(c.ToString()))
                    return ReturnCodes.OPEN_FILE_ERROR;
            }
            #endregion

            #region Check Hex File Existance
            // Deletes the existing target; if that fails, the call stops.
            if (MotorolaAPI.CheckFileExists(HexFile) && !MotorolaAPI.DeleteFile(HexFile)) return ReturnCodes.OPEN_FILE_ERROR;
            #endregion
            #region Check filename characters (internal)
            for (uint i = 0; i < HexFile.Length; i++)
            {
                if (Convert.ToUInt32(HexFile[Convert.ToInt32(i)]) > 127) return ReturnCodes.OPEN_FILE_ERROR;
            }
            
            // Replaces non-ASCII module characters with '?'.
            for (uint i = 0; i < firstModule.Length; i++)
            {
                if (Convert.ToUInt32(firstModule[Convert.ToInt32(i)]) > 127)
                {
                    firstModule = firstModule.Remove(Convert.ToInt32(i), 1);
                    firstModule = firstModule.Insert(Convert.ToInt32(i), "?");
                }
            }
            #endregion

            // Builds and checks the text before anything is written to disk.
            byte[] recordToWrite = CreateNewConventionSingleBankS37File(minAddr, maxAddr, data, fillData, firstModule,
                s37Version, versionFlags, bank);

            if (recordToWrite == null) return ReturnCodes.OPEN_FILE_ERROR;

            try
            {
                // Writes the checked text in one call; any exception becomes OPEN_FILE_ERROR.
                File.WriteAllBytes(HexFile, recordToWrite);
            }
            catch (Exception)
            {
                return ReturnCodes.OPEN_FILE_ERROR;
            }

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// VirtualByteArray version of the covered-bytes writer, run inside a GCCollector scope.
        /// largeAddressSpaceCheck is passed to the builder's final integrity check, so turning it
        /// off allows ranges wider than the 104857600 limit.
        /// </summary>
        public static ReturnCodes WriteMotorolaFileEx(string HexFile, uint minAddr, uint maxAddr, VirtualByteArray data,
            VirtualByteArray fillData, string firstModule, byte s37Version, ushort versionFlags, byte bank, bool largeAddressSpaceCheck = true)
        {
            using (new GCCollector())
            {
                if (data == null || fillData == null) return ReturnCodes.BAD_PARAMETERS_ERROR;
                if (data.Length == 0 || fillData.Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

                if (String.IsNullOrEmpty(firstModule) || String.IsNullOrEmpty(HexFile)) return ReturnCodes.BAD_PARAMETERS_ERROR;

                if (s37Version > 0x7F) return ReturnCodes.BAD_PARAMETERS_ERROR;
                if (firstModule.Length > 251) return ReturnCodes.BAD_PARAMETERS_ERROR;

                if (minAddr > maxAddr) return ReturnCodes.BAD_PARAMETERS_ERROR;
                // data.Length must equal the range size exactly.
                if ((maxAddr - minAddr + 1) != data.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;

                // The coverage array must be at least as long as data.
                if (data.Length > fillData.Length) return ReturnCodes.BAD_PARAMETERS_ERROR;

                #region Check Hex File Name Filtres
                char[] invalidFileNameChars = Path.GetInvalidPathChars();
                foreach (char c in invalidFileNameChars)
                {
                    if (HexFile.Contains(c.ToString()))
                        return ReturnCodes.OPEN_FILE_ERROR;
                }

                // strip filename from path
                string fileName = Path.GetFileName(HexFile);
                if (String.IsNullOrEmpty(fileName))
                    return ReturnCodes.OPEN_FILE_ERROR;

                invalidFileNameChars = Path.GetInvalidFileNameChars();
                foreach (char c in invalidFileNameChars)
                {
                    if (fileName.Contains(c.ToString()))
                        return ReturnCodes.OPEN_FILE_ERROR;
                }
                #endregion

                #region Check Hex File Existance
                // Any existing target is removed first.
                if (MotorolaAPI.CheckFileExists(HexFile) && !MotorolaAPI.DeleteFile(HexFile)) return ReturnCodes.OPEN_FILE_ERROR;
                #endregion
                #region Check filename characters (internal)
                for (uint i = 0; i < HexFile.Length; i++)
                {
                    if (Convert.ToUInt32(HexFile[Convert.ToInt32(i)]) > 127) return ReturnCodes.OPEN_FILE_ERROR;
                }
                
                for (uint i = 0; i < firstModule.Length; i++)
                {
                    if (Convert.ToUInt32(firstModule[Convert.ToInt32(i)]) > 127)
                    {
                        firstModule = firstModule.Remove(Convert.ToInt32(i), 1);
                        firstModule = firstModule.Insert(Convert.ToInt32(i), "?");
                    }
                }
                #endregion

                // The builder also skips the hole ranges that data reports, and checks its own
                // output.
                byte[] recordToWrite = CreateNewConventionSingleBankS37File(
                    minAddr,
                    maxAddr,
                    data,
                    fillData,
                    firstModule,
                    s37Version,
                    versionFlags,
                    bank,
                    largeAddressSpaceCheck);

                if (recordToWrite == null) return ReturnCodes.OPEN_FILE_ERROR;

                try
                {
                    // Writes the built text in a single call.
                    File.WriteAllBytes(HexFile, recordToWrite);
                }
                catch (Exception)
                {
                    return ReturnCodes.OPEN_FILE_ERROR;
                }

                return ReturnCodes.READ_DATA_OK;
            }
        }

        /// <summary>
        /// Writes a hybrid container with one new-convention S3/S7 text per bank. Each text is
        /// built and checked by CreateNewConventionSingleBankS37File with the bank key in its S7,
        /// and all of them are wrapped as XmlTextField text fields and written as one file. The
        /// five dictionaries must share one key set, and every bank needs non-empty data, coverage
        /// of equal size and module text.
        /// </summary>
        public static ReturnCodes WriteMotorolaFileEx(string HexFile,
                                                      Dictionary<byte, uint> minAddr, Dictionary<byte, uint> maxAddr,
                                                      Dictionary<byte, byte[]> data, Dictionary<byte, byte[]> fillData,
                                                      Dictionary<byte, string> firstModule,
                                                      byte s37Version, ushort versionFlags)
        {
            uint i;
            byte[] recordToWrite;
            string recordStr = "";

            if (String.IsNullOrEmpty(HexFile)) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (minAddr == null || maxAddr == null || data == null || fillData == null || firstModule == null) return ReturnCodes.BAD_PARAMETERS_ERROR;

            if (s37Version > 0x7F) return ReturnCodes.BAD_PARAMETERS_ERROR;

            // Equal counts together with the key checks below make the key sets identical.
            if (minAddr.Count != data.Count || minAddr.Count != maxAddr.Count || minAddr.Count != fillData.Count || minAddr.Count != firstModule.Count)
                return ReturnCodes.BAD_PARAMETERS_ERROR;

            #region Dictionary Integrity
            foreach (byte b in minAddr.Keys)
            {
                if (!data.ContainsKey(b) || !fillData.ContainsKey(b) || !firstModule.ContainsKey(b))
                    return ReturnCodes.BAD_PARAMETERS_ERROR;

                if (data[b] == null || fillData[b] == null || String.IsNullOrEmpty(firstModule[b]))
                    return ReturnCodes.BAD_PARAMETERS_ERROR;

                if (data[b].Length == 0 || fillData[b].Length == 0) return ReturnCodes.BAD_PARAMETERS_ERROR;

                if (minAddr[b] > maxAddr[b]) return ReturnCodes.BAD_PARAMETERS_ERROR;
                // Unlike the single-bank overloads, data and fillData must both be exactly max −
                // min + 1 bytes here.
                if ((maxAddr[b] - minAddr[b] + 1) != data[b].Length ||
                    (maxAddr[b] - minAddr[b] + 1) != fillData[b].Length)
                {
                    return ReturnCodes.BAD_PARAMETERS_ERROR;
                }

                if (firstModule[b].Length > 251) return ReturnCodes.BAD_PARAMETERS_ERROR;

                if (fillData[b].Length < data[b].Length) return ReturnCodes.BAD_PARAMETERS_ERROR;
                
                // Non-ASCII characters are replaced with '?' and the result is stored back into
                // the caller's firstModule dictionary.
                for (i = 0; i < firstModule[b].Length; i++)
                {
                    if (Convert.ToUInt32(firstModule[b][Convert.ToInt32(i)]) > 127)
                    {
                        firstModule[b] = firstModule[b].Remove(Convert.ToInt32(i), 1);
                        firstModule[b] = firstModule[b].Insert(Convert.ToInt32(i), "?");
                    }
                }
            }
            #endregion

            #region Check Hex File Filtres
            char[] invalidFileNameChars = Path.GetInvalidPathChars();
            foreach (char c in invalidFileNameChars)
            {
                if (HexFile.Contains(c.ToString()))
                    return ReturnCodes.OPEN_FILE_ERROR;
            }

            // strip filename from path
            string fileName = Path.GetFileName(HexFile);
            if (String.IsNullOrEmpty(fileName))
                return ReturnCodes.OPEN_FILE_ERROR;

            invalidFileNameChars = Path.GetInvalidFileNameChars();
            foreach (char c in invalidFileNameChars)
            {
                if (fileName.Contains(c.ToString()))
                    return ReturnCodes.OPEN_FILE_ERROR;
            }
            #endregion

            #region Check Hex File Existance
            // Any existing target is deleted; a failure stops the call.
            if (MotorolaAPI.CheckFileExists(HexFile) && !MotorolaAPI.DeleteFile(HexFile)) return ReturnCodes.OPEN_FILE_ERROR;
            #endregion
            #region Check filename characters (internal)
            for (i = 0; i < HexFile.Length; i++)
            {
                if (Convert.ToUInt32(HexFile[Convert.ToInt32(i)]) > 127) return ReturnCodes.OPEN_FILE_ERROR;
            }
            #endregion

            // Collects one text field per bank; its StringContent becomes the file text.
            XmlTextField xmlText = new XmlTextField();

            // Banks are processed in the key order of minAddr. Any bank that fails to build aborts
            // the call before the file is opened.
            foreach (byte b in minAddr.Keys)
            {
                recordToWrite =
                    CreateNewConventionSingleBankS37File(
                        minAddr[b], maxAddr[b], data[b], fillData[b], firstModule[b], s37Version, versionFlags, b);

                if (recordToWrite == null) return ReturnCodes.OPEN_FILE_ERROR;

                char[] c = new char[recordToWrite.Length];

                // The built text is ASCII, so casting each byte to a char reproduces it exactly.
                for (i = 0; i < c.Length; i++)
                {
                    c[i] = Convert.ToChar(recordToWrite[i]);
                }

                recordStr = new string(c);

                xmlText.AddTextFieldFromContent(recordStr);
            }

            try
            {
                using (FileStream fs = new FileStream(HexFile, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        // WriteLine adds a line terminator after the container text.
                        sw.WriteLine(xmlText.StringContent);
                        sw.Flush();
                        sw.Close();
                    }
                }
            }
            catch (Exception)
            {
                return ReturnCodes.OPEN_FILE_ERROR;
            }

            return ReturnCodes.READ_DATA_OK;
        }

        /// <summary>
        /// Builds a complete new-convention S3/S7 file in memory. It writes S0 with the module
        /// text, S3 records of at most 32 covered bytes starting at minAddr, an S5 or S6 count, and
        /// an S7 whose address encodes the convention bit, version, flags and bank.
        /// CheckSRecordDataIntegrity then parses the result again, and the builder returns null if
        /// that check fails or if anything throws.
        /// </summary>
        private static byte[] CreateNewConventionSingleBankS37File(uint minAddr, uint maxAddr, byte[] data, byte[] dataFill, string firstModule, byte s37Version, ushort versionFlags, byte bank)
        {
            if (minAddr > maxAddr) return null;

            if (data == null || dataFill == null) return null;
            if (data.Length == 0 || dataFill.Length == 0) return null;

            if (String.IsNullOrEmpty(firstModule)) return null;
            if (firstModule.Length > 251) return null;

            if (data.Length > dataFill.Length) return null;

            byte[] outBuffer;

            try
            {
                // The StreamWriter writes into a MemoryStream. Every character written is ASCII,
                // so the resulting bytes are the text.
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms))
                    {
                        #region Variable declaration
                        String strFileOut;
                        UInt32 ui32Index;
                        UInt32 ui32NoOfBytes;
                        UInt32 ui32FilledBytes;
                        UInt32 ui32NoOfDataRecords;
                        UInt32 address;
                        #endregion

                        #region Write the S0 record
                        strFileOut = "S0";
                        strFileOut += (((3 + firstModule.Length) & 0xFF).ToString("X2"));
                        strFileOut += "0000";

                        ui32Index = 0;
                        for (; ui32Index < firstModule.Length; ui32Index++)
                        {
                            strFileOut += Convert.ToInt32(firstModule[Convert.ToInt32(ui32Index)]).ToString("X2");
                        }

                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        #endregion

                        #region Write the S-records
                        ui32Index = 0;
                        ui32NoOfDataRecords = 0;
                        // Data addresses carry no bank bits; the bank appears only in the S7
                        // record.
                        address = minAddr;

                        // Uncovered bytes are skipped one at a time, and the loop ends when the
                        // index reaches data.Length.
                        while (true)
                        {
                            // Check Fill Buffer
                            if (dataFill[ui32Index] == 0)
                            {
                                ui32Index++;
                                address++;
                                if (ui32Index >= data.Length) break;
                                continue;
                            }

                            // Write data bytes
                            strFileOut = "S3";
                            // 32 data bytes per record, so a full record has count byte 0x25 (32
                            // data bytes + 4 address bytes + 1 checksum byte).
                            ui32NoOfBytes = 32;
                            if (((Convert.ToUInt32(data.Length) - ui32Index) < ui32NoOfBytes))
                                ui32NoOfBytes = Convert.ToUInt32(data.Length) - ui32Index;
                            // Check Fill Buffer
                            for (ui32FilledBytes = 0; ui32FilledBytes < ui32NoOfBytes; ui32FilledBytes++)
                            {
                                // A run ends at the first uncovered byte, which splits records at
                                // gaps. Example: coverage at offsets 0–39 followed by a 0 gives
                                // records of 32 and 8 bytes.
                                if (dataFill[ui32Index + ui32FilledBytes] == 0)
                                {
                                    break;
                                }
                            }
                            ui32NoOfBytes = ui32FilledBytes;
                            strFileOut += (((ui32NoOfBytes + 5) & 0xFF).ToString("X2"));
                            // Eight hex digits for the 32-bit address.
                            strFileOut += (address.ToString("X8"));
                            for (uint i9 = 0; i9 < ui32NoOfBytes; i9++)
                                strFileOut += (data[ui32Index + i9]).ToString("X2");

                            // Advances both cursors past the written bytes.
                            ui32Index += ui32NoOfBytes;
                            address += ui32NoOfBytes;

                            strFileOut += GetCRC(strFileOut);
                            sw.WriteLine(strFileOut);

                            ui32NoOfDataRecords++;
                            if (ui32Index >= data.Length) break;
                        }
                        #endregion

                        #region Write the data records counter
                        // S5 for up to 65535 records, otherwise S6 with a 24-bit count.
                        if (ui32NoOfDataRecords > 65535)
                        {
                            strFileOut = "S6";
                            strFileOut += ("04");
                            strFileOut += (ui32NoOfDataRecords.ToString("X6"));
                        }
                        else
                        {
                            strFileOut = "S5";
                            strFileOut += ("03");
                            strFileOut += (ui32NoOfDataRecords.ToString("X4"));
                        }

                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        #endregion

                        #region Write the S7 record - specific for S3xS7 files
                        strFileOut = "S7";
                        strFileOut += "05";
                        // S7 address layout: bit 31 set, version in bits 24–30, flags in bits
                        // 8–23, bank in bits 0–7. Example: version 1, flags 0x0002 and bank 3 give
                        // 0x81000203.
                        strFileOut += ((0x80000000 | (Convert.ToUInt32((s37Version & 0x7F) << 24)) |
                            (Convert.ToUInt32((versionFlags & 0xFFFF) << 8)) | (Convert.ToUInt32(bank))).ToString("X8"));
                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        
                        #endregion

                        sw.Flush();
                        sw.Close();
                    }

                    // MemoryStream.ToArray still returns the contents after the writer has closed
                    // the stream.
                    outBuffer = ms.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }

            #region Check record's validity
            SRecordFileInfo s = new SRecordFileInfo();
            // Self-check: the produced text must pass the same integrity check the readers use,
            // with the default large-address limit.
            SRecordFileInfo.CheckSRecordDataIntegrity(ref outBuffer, ref s);
            if (s.retCode != CheckIntegrityRetCodes.FILE_OK) return null;
            #endregion

            return outBuffer;
        }

        /// <summary>
        /// VirtualByteArray form of the builder, with the same record layout. Before each step it
        /// asks data whether the current index lies in a hole, and if so it moves both cursors to
        /// the offset that data returns. largeAddressSpaceCheck is passed on to the final
        /// self-check.
        /// </summary>
        private static byte[] CreateNewConventionSingleBankS37File(
            uint minAddr,
            uint maxAddr,
            VirtualByteArray data,
            VirtualByteArray dataFill,
            string firstModule,
            byte s37Version,
            ushort versionFlags,
            byte bank,
            bool largeAddressSpaceCheck = true)
        {
            if (minAddr > maxAddr) return null;

            if (data == null || dataFill == null) return null;
            if (data.Length == 0 || dataFill.Length == 0) return null;

            if (String.IsNullOrEmpty(firstModule)) return null;
            if (firstModule.Length > 251) return null;

            if (data.Length > dataFill.Length) return null;

            byte[] outBuffer;

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (StreamWriter sw = new StreamWriter(ms))
                    {
                        #region Variable declaration
                        String strFileOut;
                        UInt32 ui32Index;
                        UInt32 ui32NoOfBytes;
                        UInt32 ui32FilledBytes;
                        UInt32 ui32NoOfDataRecords;
                        UInt32 address;
                        UInt32 nextAddress;
                        #endregion

                        #region Write the S0 record
                        strFileOut = "S0";
                        strFileOut += (((3 + firstModule.Length) & 0xFF).ToString("X2"));
                        strFileOut += "0000";

                        ui32Index = 0;
                        for (; ui32Index < firstModule.Length; ui32Index++)
                        {
                            strFileOut += Convert.ToInt32(firstModule[Convert.ToInt32(ui32Index)]).ToString("X2");
                        }

                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        #endregion

                        #region Write the S-records
                        ui32Index = 0;
                        ui32NoOfDataRecords = 0;
                        address = minAddr;

                        while (true)
                        {
                            // Check holes in fill buffer
                            if (data.IsAddressInHoleRange(ui32Index, out nextAddress))
                            {
                                // nextAddress is an offset from minAddr; index and address are
                                // both set from it so they stay in step.
                                address = minAddr + nextAddress;
                                ui32Index = nextAddress;
                            }

                            // Check Fill Buffer
                            if (dataFill[ui32Index] == 0)
                            {
                                // Coverage 0: advance one byte, and stop once the end is passed.
                                ui32Index++;
                                address++;
                                if (ui32Index >= data.Length) break;
                                continue;
                            }

                            // Write data bytes
                            strFileOut = "S3";
                            // Up to 32 data bytes per S3 record.
                            ui32NoOfBytes = 32;
                            if (data.Length - ui32Index < ui32NoOfBytes)
                                ui32NoOfBytes = Convert.ToUInt32(data.Length) - ui32Index;
                            // Check Fill Buffer
                            for (ui32FilledBytes = 0; ui32FilledBytes < ui32NoOfBytes; ui32FilledBytes++)
                            {
                                // A run ends at the first uncovered offset.
                                if (dataFill[ui32Index + ui32FilledBytes] == 0)
                                {
                                    break;
                                }
                            }
                            ui32NoOfBytes = ui32FilledBytes;
                            strFileOut += (((ui32NoOfBytes + 5) & 0xFF).ToString("X2"));
                            strFileOut += (address.ToString("X8"));
                            for (uint i9 = 0; i9 < ui32NoOfBytes; i9++)
                                strFileOut += (data[ui32Index + i9]).ToString("X2");

                            ui32Index += ui32NoOfBytes;
                            address += ui32NoOfBytes;

                            strFileOut += GetCRC(strFileOut);
                            sw.WriteLine(strFileOut);

                            ui32NoOfDataRecords++;
                            if (ui32Index >= data.Length) break;
                        }
                        #endregion

                        #region Write the data records counter
                        if (ui32NoOfDataRecords > 65535)
                        {
                            strFileOut = "S6";
                            strFileOut += ("04");
                            strFileOut += (ui32NoOfDataRecords.ToString("X6"));
                        }
                        else
                        {
                            strFileOut = "S5";
                            strFileOut += ("03");
                            strFileOut += (ui32NoOfDataRecords.ToString("X4"));
                        }

                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);
                        #endregion

                        #region Write the S7 record - specific for S3xS7 files
                        strFileOut = "S7";
                        strFileOut += "05";
                        // Same S7 encoding as the byte-array builder: convention bit 31, version,
                        // flags and bank.
                        strFileOut += ((0x80000000 | (Convert.ToUInt32((s37Version & 0x7F) << 24)) |
                            (Convert.ToUInt32((versionFlags & 0xFFFF) << 8)) | (Convert.ToUInt32(bank))).ToString("X8"));
                        strFileOut += GetCRC(strFileOut);
                        sw.WriteLine(strFileOut);

                        #endregion
                        sw.Flush();
                        sw.Close();
                    }

                    outBuffer = ms.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
            #region Check record's validity
            SRecordFileInfo s = new SRecordFileInfo();
            // Self-check using the caller's largeAddressSpaceCheck setting.
            SRecordFileInfo.CheckSRecordDataIntegrity(ref outBuffer, ref s, largeAddressSpaceCheck);
            if (s.retCode != CheckIntegrityRetCodes.FILE_OK) return null;
            #endregion
            return outBuffer;
        }

        #endregion
        #endregion

        /// <summary>
        /// Detailed result codes of the integrity check. 0 means the text passed, and each negative
        /// value names the stage that failed; ConvertRetCodes maps them to the public ReturnCodes.
        /// </summary>
        public enum CheckIntegrityRetCodes : int
        {
            FILE_OK = 0,
            ZERO_SIZE_ERR = -1,
            CANNOT_READ_FILE_ERR = -2,
            FILE_NOT_FOUND_ERR = -3,
            FIRST_REC_ERR = -4,
            DIFFERENT_TYPE_SREC_FOUND_ERR = -5,
            RECORD_LENGTH_ERR = -6,
            CRC_ERR = -7,
            GENERAL_RECORD_ERR = -8,
            LAST_RECORD_ERR = -9,
            S5S6_RECORD_ERR = -10,
            INTERNAL_ERR = -11,
            /// <summary>
            /// Set when, after sorting by address, a data record starts before the end of the
            /// previous one.
            /// </summary>
            ADDRESS_ERR = -12,
            BANK_ERR = -13,
            S5S6_COUNTER_ERR = -14,
            DATA_RECORD_ERR = -15,
            HYBRID_FILE_ERR = -16,
            /// <summary>
            /// Set when a bank's max minus min address exceeds 104857600 and the large-address
            /// check is on.
            /// </summary>
            TOO_LARGE_ADDRESSING_SPACE_ERR = -17,
            MEMORY_RANGE_ERROR = -18,
        }

        /// <summary>
        /// Holds the result of one integrity check: the detected format, the fill value, the result
        /// code and 256 bank slots indexed by bank number. banksAvaliable lists the filled slots in
        /// the order they were filled. A new instance starts with INTERNAL_ERR, so it reads as
        /// failed until a check succeeds.
        /// </summary>
        public class SRecordFileInfo
        {
            #region Public Declarations of Structures
            /// <summary>
            /// Per-bank result: range, data and coverage arrays with index 0 at minAddr, first
            /// module text and raw S0 bytes, program entry, data record count and S37 version
            /// fields.
            /// </summary>
            public struct bank_struct
            {
                public bool isPresented;
                public uint minAddr;
                public uint maxAddr;
                public byte[] data;
                public byte[] fillData;
                /// <summary>
                /// The S0 contents up to the first zero byte, decoded as ASCII.
                /// </summary>
                public string firstModule;
                public byte[] firstModuleRaw;
                /// <summary>
                /// Address field of the closing record; it stays 0 for new-convention S3/S7, whose
                /// S7 holds version data instead.
                /// </summary>
                public uint programEntry;
                /// <summary>
                /// The data-record line span of the whole file, assigned to each of its banks; 0
                /// for a header-only file.
                /// </summary>
                public uint recordsCount;
                public byte s37version;
                public ushort s37versionFlags;
            }
            #endregion

            public SRecordFormatCodesEx fileType;
            /// <summary>
            /// Passed by ref into CheckIntegrity, which builds each bank's data array with this
            /// value.
            /// </summary>
            public byte fillUnusedWith;
            public MotorolaAPI.CheckIntegrityRetCodes retCode;
            /// <summary>
            /// Copied from the S5/S6 check only for S1, S2 and old-convention S3 input; stays false
            /// otherwise.
            /// </summary>
            public bool S5S6_record_presence;
            /// <summary>
            /// 256 slots, so any byte-sized bank key can index the array directly. The slots are
            /// structs that start zeroed, and the constructors set the range sentinels.
            /// </summary>
            public bank_struct[] bank = new bank_struct[256];
            /// <summary>
            /// Bank keys in the order the check added them. The readers use element 0 as the bank
            /// for single-bank data and for the entry point.
            /// </summary>
            public List<byte> banksAvaliable = new List<byte>();

            #region Public Methods

            //constructor
            public SRecordFileInfo(byte fill)
            {
                // Min 0xFFFFFFFF and max 0 mark an empty range. fill is stored for CheckIntegrity
                // to use when it builds the data arrays.
                this.retCode = MotorolaAPI.CheckIntegrityRetCodes.INTERNAL_ERR;
                this.fileType = SRecordFormatCodesEx.S1_S9_FORMAT;
                this.fillUnusedWith = fill;
                this.banksAvaliable.Clear();
                this.S5S6_record_presence = false;

                for (int i = 0; i < 256; i++)
                {
                    this.bank[i].isPresented = false;
                    this.bank[i].minAddr = 0xFFFFFFFF;
                    this.bank[i].maxAddr = 0x0;
                    this.bank[i].data = null;
                    this.bank[i].fillData = null;
                }
            }

            /// <summary>
            /// Same as the fill constructor with fill 0x00.
            /// </summary>
            public SRecordFileInfo()
            {
                this.retCode = MotorolaAPI.CheckIntegrityRetCodes.INTERNAL_ERR;
                this.fileType = SRecordFormatCodesEx.S1_S9_FORMAT;
                this.fillUnusedWith = 0x00;
                this.banksAvaliable.Clear();
                this.S5S6_record_presence = false;

                for (int i = 0; i < 256; i++)
                {
                    this.bank[i].isPresented = false;
                    this.bank[i].minAddr = 0xFFFFFFFF;
                    this.bank[i].maxAddr = 0x0;
                    this.bank[i].data = null;
                    this.bank[i].fillData = null;
                }
            }

            /// <summary>
            /// Disk front end. The file must exist, must not be a directory or a system, encrypted
            /// or hidden file, and must be at least 10 bytes. Its whole contents are then read and
            /// passed to CheckSRecordIntegrity. Each failure before parsing sets s.retCode and
            /// returns.
            /// </summary>
            public static void CheckSRecordFileIntegrity(string path, ref SRecordFileInfo s)
            {
                #region Access in binary mode first
                // Check file existence
                if (!MotorolaAPI.CheckFileExists(path))
                {
                    // A missing file is reported before anything else is read.
                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.FILE_NOT_FOUND_ERR;
                    return;
                }

                if (s == null)
                {
                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.CANNOT_READ_FILE_ERR;
                    return;
                }

                // Check File Attribute and Info
                try
                {
                    FileInfo fi = new FileInfo(path);

                    // Files with these attributes are reported as not found rather than as
                    // unreadable.
                    if ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory ||
                        (fi.Attributes & FileAttributes.System) == FileAttributes.System ||
                        (fi.Attributes & FileAttributes.Encrypted) == FileAttributes.Encrypted ||
                        (fi.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                    {
                        s.retCode = MotorolaAPI.CheckIntegrityRetCodes.FILE_NOT_FOUND_ERR;
                        return;
                    }

                    // Anything under 10 bytes is treated as too short to be an S-record file.
                    if (fi.Length < 10)
                    {
                        s.retCode = MotorolaAPI.CheckIntegrityRetCodes.ZERO_SIZE_ERR;
                        return;
                    }
                }
                catch (Exception)
                {
                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.FILE_NOT_FOUND_ERR;
                    return;
                }

                // Read file to byte buffer
                byte[] data = MotorolaAPI.ReadFileToByteBuffer(path);

                // A null buffer means the read itself failed.
                if (data == null)
                {
                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.CANNOT_READ_FILE_ERR;
                    return;
                }
                #endregion

                // Parsing uses the default large-address check.
                MotorolaAPI.SRecordFileInfo.CheckSRecordIntegrity(ref data, ref s);
            }

            /// <summary>
            /// In-memory front end. A null or empty array gives CANNOT_READ_FILE_ERR, and the
            /// large-address flag is passed on to CheckSRecordIntegrity.
            /// </summary>
            public static void CheckSRecordDataIntegrity(ref byte[] byteData, ref SRecordFileInfo s, bool largeAddressSpaceCheck = true)
            {

                if (byteData == null || s == null)
                {
                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.CANNOT_READ_FILE_ERR;
                    return;
                }

                if (byteData.Length == 0)
                {
                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.CANNOT_READ_FILE_ERR;
                    return;
                }

                MotorolaAPI.SRecordFileInfo.CheckSRecordIntegrity(ref byteData, ref s, largeAddressSpaceCheck);
            }

            /// <summary>
            /// String front end. Each character becomes one byte, so only characters up to U+00FF
            /// are accepted; Convert.ToByte throws above that, and the catch reports
            /// CANNOT_READ_FILE_ERR, as it does for any exception rethrown by the parse.
            /// </summary>
            public static void CheckSRecordStringIntegrity(ref string data, ref SRecordFileInfo s)
            {
                if (String.IsNullOrEmpty(data) || s == null)
                {
                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.CANNOT_READ_FILE_ERR;
                    return;
                }

                try
                {
                    byte[] sRecordData = new byte[data.Length];

                    for (int i = 0; i < data.Length; i++)
                    {
                        sRecordData[i] = Convert.ToByte(data[i]);
                    }

                    MotorolaAPI.SRecordFileInfo.CheckSRecordIntegrity(ref sRecordData, ref s);
                }
                catch (Exception)
                {
                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.CANNOT_READ_FILE_ERR;
                }
            }

            /// <summary>
            /// Dispatches on the first byte. '&lt;' means a hybrid container, and each of its text
            /// fields is checked as a separate single-bank new-convention S3/S7 file; anything else
            /// is parsed as one S-record text. The results are copied into s bank by bank, with
            /// data converted from VirtualByteArray to plain arrays.
            /// </summary>
            private static void CheckSRecordIntegrity(ref byte[] sRecordData, ref SRecordFileInfo s, bool largeAddressSpaceCheck = true)
            {
                if (sRecordData == null || s == null)
                {
                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.INTERNAL_ERR;
                    return;
                }

                // An empty array cannot hold a record and is reported as INTERNAL_ERR.
                if (sRecordData.Length == 0)
                {
                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.INTERNAL_ERR;
                    return;
                }

                // Check if hybrid XML file
                #region Check if multiple output data buffer
                if (Convert.ToChar(sRecordData[0]) == '<') // Hybrid file detected
                {
                    Stream[] sRecordTextFields;
                    string firstModule;
                    byte[] firstModuleRaw;
                    Dictionary<byte, uint> minAddr, maxAddr;
                    Dictionary<byte, VirtualByteArray> data, fillData;
                    uint progEntryNum, dataRecCount;
                    SRecordFormatCodesEx fileType;
                    byte s37Version;
                    ushort s37VesionFlags;
                    bool isThereS5S6Record;

                    #region Outer try
                    try
                    {
                        using (MemoryStream ms = new MemoryStream(sRecordData))
                        {
                            // XmlTextField splits the container into one stream per text field; an
                            // empty list gives HYBRID_FILE_ERR.
                            XmlTextField xmltextField = new XmlTextField(ms);
                            sRecordTextFields = xmltextField.TextFieldStreams;

                            if (sRecordTextFields.Length == 0)
                            {
                                s.retCode = MotorolaAPI.CheckIntegrityRetCodes.HYBRID_FILE_ERR;
                                return;
                            }

                            #region Internal: AddPartialData void ptn
                            foreach (Stream hybridSub in sRecordTextFields)
                            {
                                if (hybridSub == null)
                                {
                                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.HYBRID_FILE_ERR;
                                    return;
                                }

                                #region Check Integrity
                                MotorolaAPI.CheckIntegrityRetCodes positioningRetCode;

                                // Each part is checked on its own. The first failing part's code
                                // is returned, and banks from earlier parts stay in s.
                                positioningRetCode = MotorolaAPI.SRecordFileInfo.CheckIntegrity(
                                                hybridSub,
                                                ref s.fillUnusedWith,
                                                out firstModule,
                                                out firstModuleRaw,
                                                out minAddr,
                                                out maxAddr,
                                                out data,
                                                out fillData,
                                                out progEntryNum,
                                                out dataRecCount,
                                                out fileType,
                                                out s37Version,
                                                out s37VesionFlags,
                                                out isThereS5S6Record,
                                                largeAddressSpaceCheck);

                                // s.retCode always holds the result of the last part checked.
                                s.retCode = positioningRetCode;

                                if (positioningRetCode != MotorolaAPI.CheckIntegrityRetCodes.FILE_OK)
                                {
                                    return;
                                }

                                #region Update Local Hybrid file info
                                // A hybrid part must hold exactly one bank.
                                if (minAddr.Count > 1)
                                {
                                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.HYBRID_FILE_ERR;
                                    return;
                                }

                                // Every part must be new-convention S3/S7, whose S7 names the
                                // bank.
                                if (fileType != SRecordFormatCodesEx.S3_S7_NEW_CONV_FORMAT)
                                {
                                    s.retCode = MotorolaAPI.CheckIntegrityRetCodes.HYBRID_FILE_ERR;
                                    return;
                                }

                                foreach (byte b in minAddr.Keys)
                                {
                                    // A bank number may appear in only one part.
                                    if (s.banksAvaliable.Contains(b))
                                    {
                                        s.retCode = MotorolaAPI.CheckIntegrityRetCodes.HYBRID_FILE_ERR;
                                        return;
                                    }
                                    else
                                    {
                                        s.bank[b].isPresented = true;
                                        s.bank[b].minAddr = minAddr[b];
                                        s.bank[b].maxAddr = maxAddr[b];
                                        s.bank[b].data = ConvertToByteArray(data[b]);
                                        s.bank[b].fillData = ConvertToByteArray(fillData[b]);
                                        s.bank[b].firstModule = firstModule;
                                        s.bank[b].firstModuleRaw = firstModuleRaw;
                                        s.bank[b].programEntry = progEntryNum;
                                        s.bank[b].recordsCount = dataRecCount;
                                        s.bank[b].s37version = s37Version;
                                        s.bank[b].s37versionFlags = s37VesionFlags;

                                        s.banksAvaliable.Add(b);
                                    }
                                }
                                #endregion
                                #endregion
                            }
                            #endregion
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception while reading the container becomes HYBRID_FILE_ERR.
                        s.retCode = MotorolaAPI.CheckIntegrityRetCodes.HYBRID_FILE_ERR;
                        return;
                    }

                    // fileType becomes HYBRID_FORMAT only after every part has passed.
                    s.fileType = SRecordFormatCodesEx.HYBRID_FORMAT;
                    #endregion
                }
                #endregion

                else
                {
                    // Check if standard S-file ASCII or HEX
                    Stream sRecordFileData;
                    string firstModule;
                    byte[] firstModuleRaw;
                    Dictionary<byte, uint> minAddr, maxAddr;
                    Dictionary<byte, VirtualByteArray> data, fillData;
                    uint progEntryNum, dataRecCount;
                    SRecordFormatCodesEx fileType;
                    byte s37Version;
                    ushort s37VesionFlags;
                    bool isThereS5S6Records;

                    #region Outer try
                    try
                    {
                        // The whole array is wrapped in a stream; the StreamReader in
                        // CheckIntegrity disposes it when done.
                        sRecordFileData = new MemoryStream(sRecordData);
                        
                        #region Check Integrity
                        MotorolaAPI.CheckIntegrityRetCodes positioningRetCode;

                        positioningRetCode = MotorolaAPI.SRecordFileInfo.CheckIntegrity(
                                        sRecordFileData,
                                        ref s.fillUnusedWith,
                                        out firstModule,
                                        out firstModuleRaw,
                                        out minAddr,
                                        out maxAddr,
                                        out data,
                                        out fillData,
                                        out progEntryNum,
                                        out dataRecCount,
                                        out fileType, 
                                        out s37Version, 
                                        out s37VesionFlags,
                                        out isThereS5S6Records,
                                        largeAddressSpaceCheck);

                        s.retCode = positioningRetCode;

                        // A failed check returns here, before any bank slot is written.
                        if (positioningRetCode != MotorolaAPI.CheckIntegrityRetCodes.FILE_OK)
                        {
                            return;
                        }

                        #region Update S-record file info
                        // Every bank found gets its slot filled. The first module, entry value and
                        // record count apply to the whole file and are shared by all its banks.
                        foreach (byte b in minAddr.Keys)
                        {
                            s.bank[b].isPresented = true;
                            s.bank[b].minAddr = minAddr[b];
                            s.bank[b].maxAddr = maxAddr[b];
                            s.bank[b].data = ConvertToByteArray(data[b]);
                            s.bank[b].fillData = ConvertToByteArray(fillData[b]);
                            s.bank[b].firstModule = firstModule;
                            s.bank[b].firstModuleRaw = firstModuleRaw;
                            s.bank[b].programEntry = progEntryNum;
                            s.bank[b].recordsCount = dataRecCount;
                            s.bank[b].s37version = s37Version;
                            s.bank[b].s37versionFlags = s37VesionFlags;

                            s.banksAvaliable.Add(b);
                        }

                        // The S5/S6 flag is kept only for the classic formats.
                        if (fileType == SRecordFormatCodesEx.S1_S9_FORMAT || fileType == SRecordFormatCodesEx.S2_S8_FORMAT
                             || fileType == SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT)
                        {
                            s.S5S6_record_presence = isThereS5S6Records;
                        }
                        #endregion
                        #endregion
                    }
                    catch (Exception exc)
                    {
                        // Unlike the hybrid path, an exception here records INTERNAL_ERR and is
                        // then rethrown wrapped in a new Exception, so the caller sees it.
                        s.retCode = MotorolaAPI.CheckIntegrityRetCodes.INTERNAL_ERR;
                        throw new Exception("", exc);
                    }

                    // On success the detected format is stored; early returns leave the
                    // constructor's S1_S9_FORMAT.
                    s.fileType = fileType;
                    #endregion
                }
            }

            /// <summary>
            /// Copies a VirtualByteArray into a new array of its full Length.
            /// </summary>
            public static byte[] ConvertToByteArray(VirtualByteArray input)
            {
                byte[] output = new byte[input.Length];
                input.CopyTo(output);
                return output;
            }

            /// <summary>
            /// Core check for one S-record text. It parses the text into fragments, verifies
            /// syntax, reads S0, and classifies the format from the closing records. It then splits
            /// data records into banks, builds per-bank data and coverage arrays, sums record
            /// counts, applies the large-address limit and verifies the S5/S6 counts. Any
            /// exception, including one from a missing S0 record, returns INTERNAL_ERR.
            /// </summary>
            public static CheckIntegrityRetCodes CheckIntegrity(Stream stream, ref byte fillUnusedWith, 
                            out string firstModule, out byte[] firstModuleRaw, 
                            out Dictionary<byte, uint> minAddr, out Dictionary<byte, uint> maxAddr, 
                            out Dictionary<byte, VirtualByteArray> data, out Dictionary<byte, VirtualByteArray> fillData, 
                            out uint progEntryNum, out uint dataRecCount, out SRecordFormatCodesEx fileType, 
                            out byte s37Version, out ushort s37VesionFlags, out bool isThereS5S6Records,
                            bool largeAddressSpaceCheck = true)
            {
                // Every out parameter gets an empty default first, because each one must be set
                // before any return, including the early error returns.
                minAddr = new Dictionary<byte, uint>();
                maxAddr = new Dictionary<byte, uint>();
                data = new Dictionary<byte, VirtualByteArray>();
                fillData = new Dictionary<byte, VirtualByteArray>();

                progEntryNum = 0;
                dataRecCount = 0;

                firstModule = "";
                firstModuleRaw = new byte[0];

                fileType = SRecordFormatCodesEx.S1_S9_FORMAT;
                s37Version = 0x00;
                s37VesionFlags = 0x0000;
                isThereS5S6Records = false;

                // Call the SRecord Parsing DLL API - in other to go through the SRecord file
                try
                {
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        // The whole stream is read as text and parsed in one pass; SParser returns
                        // fragments, each with its own records and line numbers.
                        SFragment[] allFragments = new SParser(sr.ReadToEnd()).Parse();

                        CheckIntegrityRetCodes retCode;

                        // Syntax errors reported by the parser stop the check before any data is
                        // interpreted.
                        retCode = FragmentsVarify(allFragments);
                        if (retCode != CheckIntegrityRetCodes.FILE_OK)
                        {
                            return retCode;
                        }

                        // S0 record info

                        byte[] firstModuleInBytes = allFragments.First().Records.First(r => r.Type == SType.S0).Contents;

                        // The module name is the S0 contents up to the first zero byte, decoded as
                        // ASCII, while the raw bytes keep everything. Example: contents 41 42 00
                        // 43 give "AB".
                        List<byte> charArray = new List<byte>();
                        int l = 0;

                        for (; l < firstModuleInBytes.Length; l++)
                        {
                            if (firstModuleInBytes[l] == 0) break;
                            charArray.Add(firstModuleInBytes[l]);
                        }

                        firstModule = Encoding.ASCII.GetString(charArray.ToArray());
                        firstModuleRaw = firstModuleInBytes;

                        // determining file type

                        retCode = RetrieveFileType(ref fileType, ref s37Version, ref s37VesionFlags, ref progEntryNum, allFragments);

                        // The format and, for classic formats, the entry point come from the
                        // closing records.
                        if (retCode != CheckIntegrityRetCodes.FILE_OK) return retCode;

                        // split diferent convention types - single bank components of the hybrid
                        // separating different conventions
                        Dictionary<byte, SFragment> separatedFragments = SplitFragmentsAccordingToConvention(allFragments, fileType);

                        #region Find min and max addresses
                        // dataRecCount accumulates over all banks.
                        dataRecCount = 0;

                        foreach (KeyValuePair<byte, SFragment> p in separatedFragments)
                        {
                            VirtualByteArray baTempData, baTempFillData;
                            uint memAddress;
                            byte? bankNumber = p.Key;
                            SFragment vfl = p.Value;

                            // Records are sorted by their unmasked address, so the walk below
                            // moves upward through memory.
                            var dataRecords = vfl.Records.Where(IsDataRecord).OrderBy(d => (uint)d.Address);

                            // A bank with no data records (a header-only file) gets a 0–0 range
                            // and a single zero byte with coverage 0.
                            if (!dataRecords.Any())
                            {
                                // S-Record file with only a header record
                                minAddr[bankNumber.Value] = 0;
                                maxAddr[bankNumber.Value] = 0;

                                data.Add(bankNumber.Value, new VirtualByteArray(new byte[] { 0 }));
                                fillData.Add(bankNumber.Value, new VirtualByteArray(new byte[] { 0 }));

                                continue;
                            }

                            // Sets the bank's min and max, masked by format.
                            BankMinMaxAddress(minAddr, maxAddr, fileType, bankNumber.Value, dataRecords);

                            #region Inserting data and track its correspondent on-fly filled addresses
                            // The data array is constructed with fillUnusedWith and the coverage
                            // array with 0x00; the loop below builds both by pushes.
                            baTempData = new VirtualByteArray(0, fillUnusedWith);
                            baTempFillData = new VirtualByteArray(0, 0x00);

                            // memAddress is the next address not yet covered, starting at the bank
                            // minimum.
                            memAddress = minAddr[bankNumber.Value];

                            foreach (SDescriptor record in dataRecords)
                            {
                                Trace.Assert(record.Address.HasValue);
                                if (record.Contents.Length > 0)
                                {
                                    // The address is masked the same way as the bank range, so it
                                    // can be compared with memAddress.
                                    uint absoluteIntelAddress = RecordAddress(fileType, record);

                                    // An address below memAddress means this record overlaps the
                                    // previous one. Example: a 16-byte record at 0x100 sets
                                    // memAddress to 0x110, so a record at 0x108 fails with
                                    // ADDRESS_ERR.
                                    if (absoluteIntelAddress < memAddress)
                                    {
                                        return MotorolaAPI.CheckIntegrityRetCodes.ADDRESS_ERR;
                                    }

                                    // Both arrays are first given the gap size, the record's
                                    // address minus memAddress. Then data receives the record
                                    // bytes, and EnlargeFillBuffer adds a run of ones of the same
                                    // length to the coverage array.
                                    baTempData.Push(absoluteIntelAddress - memAddress);
                                    baTempFillData.Push(absoluteIntelAddress - memAddress);

                                    baTempData.Push(record.Contents);
                                    baTempFillData = EnlargeFillBuffer(baTempFillData, (uint)record.Contents.Length);

                                    // The next uncovered address is just past this record.
                                    memAddress = absoluteIntelAddress + (uint)record.Contents.Length;
                                }
                                else if (fileType == SRecordFormatCodesEx.S3_S7_NEW_CONV_FORMAT)
                                {
                                    // An empty data record is an error only in the new S3/S7
                                    // convention; in other formats it is skipped.
                                    return MotorolaAPI.CheckIntegrityRetCodes.DATA_RECORD_ERR;
                                }
                            }

                            baTempData.Compact();
                            baTempFillData.Compact();

                            VirtualByteArray data_LocalReversed = baTempData;
                            VirtualByteArray fillData_LocalReversed = baTempFillData;

                            data.Add(bankNumber.Value, data_LocalReversed);
                            fillData.Add(bankNumber.Value, fillData_LocalReversed);
                            #endregion

                            // data records count
                            dataRecCount += ((uint)dataRecords.Max(d => d.Line) - (uint)dataRecords.Min(d => d.Line) + 1);
                        }
                        #endregion

                        #region Last record integrity check
                        // The limit applies per bank. A bank spanning 0 to 0x07000000 has its ends
                        // 117440512 apart, which exceeds 104857600 and fails.
                        if (largeAddressSpaceCheck)
                        {
                            // reject files whose address range has a very big gap
                            foreach (byte b in maxAddr.Keys)
                            {
                                if ((maxAddr[b] - minAddr[b]) > 104857600)
                                    return MotorolaAPI.CheckIntegrityRetCodes.TOO_LARGE_ADDRESSING_SPACE_ERR;
                            }
                        }

                        // The S5/S6 checks run last, after all bank data has been assembled.
                        retCode = S5S6CounterErr(fileType, ref isThereS5S6Records, allFragments);

                        if (retCode != CheckIntegrityRetCodes.FILE_OK) return retCode;
                        #endregion
                    }
                }
                catch (Exception)
                {
                    return MotorolaAPI.CheckIntegrityRetCodes.INTERNAL_ERR;
                }

                return MotorolaAPI.CheckIntegrityRetCodes.FILE_OK;

            }
            #endregion

            #region Private Methods

            /// <summary>
            /// Works per fragment. When a fragment has exactly one S5/S6 and one S7, the S5/S6 must
            /// sit on the line right before the S7, and its Address value must equal the fragment's
            /// data record count. More than one S5/S6 is a counter error, and a new-convention file
            /// must have one. With an S9 or S8 terminator, a single S5/S6 is not compared here and
            /// the presence flag stays false.
            /// </summary>
            private static CheckIntegrityRetCodes S5S6CounterErr(SRecordFormatCodesEx fileType, ref bool isThereS5S6Records, SFragment[] fragments)
            {
                int dataRecords;
                IEnumerable<SDescriptor> s5Records, s7Record;

                foreach (SFragment frag in fragments)
                {
                    #region General Elements
                    dataRecords = frag.Records.Where(IsDataRecord).Count();
                    s5Records = frag.Records.Where((d) => { return (d.Type == SType.S5 || d.Type == SType.S6); });
                    s7Record = frag.Records.Where((d) => { return (d.Type == SType.S7); });
                    #endregion

                    #region S5S6 and S7 specific
                    if (s5Records.Count() == 1 && s7Record.Count() == 1)
                    {
                        SDescriptor rec = s5Records.First();

                        #region Checking consistence
                        if ((rec.Line + 1) != s7Record.First().Line)
                        {
                            return MotorolaAPI.CheckIntegrityRetCodes.DATA_RECORD_ERR;
                        }

                        // Example: an S5 value of 3 in a fragment with four S1/S2/S3 records gives
                        // S5S6_COUNTER_ERR.
                        if (s5Records.First().Address.Value != (uint)dataRecords)
                        {
                            return MotorolaAPI.CheckIntegrityRetCodes.S5S6_COUNTER_ERR;
                        }
                        #endregion

                        #region Indicate presence
                        isThereS5S6Records = true;
                        #endregion
                    }
                    // otherwise bad parameters
                    else if (s5Records.Count() > 1)
                    {
                        return MotorolaAPI.CheckIntegrityRetCodes.S5S6_COUNTER_ERR;
                    }
                    else if (s5Records.Count() == 0 && fileType == SRecordFormatCodesEx.S3_S7_NEW_CONV_FORMAT)
                    {
                        return MotorolaAPI.CheckIntegrityRetCodes.DATA_RECORD_ERR;
                    }
                    #endregion
                }

                return MotorolaAPI.CheckIntegrityRetCodes.FILE_OK;
            }

            /// <summary>
            /// Min is the lowest record start and max the highest record end (start + length − 1).
            /// Both are masked by format: 16 bits for S2, 30 bits for old-convention S3, full width
            /// otherwise. Example: a 16-byte record at 0x1000 and a 4-byte record at 0x2000 give
            /// 0x1000 and 0x2003.
            /// </summary>
            private static void BankMinMaxAddress(Dictionary<byte, uint> minAddr, Dictionary<byte, uint> maxAddr,
                                                  SRecordFormatCodesEx fileType, byte bank, 
                                                  IOrderedEnumerable<SDescriptor> dataRecords)
            {
                if (fileType == SRecordFormatCodesEx.S2_S8_FORMAT)
                {
                    minAddr[bank] = dataRecords.Min(d => (uint)d.Address) & 0xFFFF;
                    // An empty record counts its start as its end, so the − 1 never underflows.
                    maxAddr[bank] = dataRecords.Max(d => (uint)(d.Address + (d.Contents.Length >= 1 ? d.Contents.Length - 1 : 0))) & 0xFFFF;
                }
                else if (fileType == SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT)
                {
                    minAddr[bank] = dataRecords.Min(d => (uint)d.Address) & 0x3FFFFFFF;
                    maxAddr[bank] = dataRecords.Max(d => (uint)(d.Address + (d.Contents.Length >= 1 ? d.Contents.Length - 1 : 0))) & 0x3FFFFFFF;
                }
                else
                {
                    minAddr[bank] = dataRecords.Min(d => (uint)d.Address);
                    maxAddr[bank] = dataRecords.Max(d => (uint)(d.Address + (d.Contents.Length >= 1 ? d.Contents.Length - 1 : 0)));
                }
            }

            /// <summary>
            /// Masks a record address exactly as BankMinMaxAddress does, so offsets from the bank
            /// minimum line up. Example: old-convention S3 address 0x40001000 becomes 0x00001000.
            /// </summary>
            private static uint RecordAddress(SRecordFormatCodesEx fileType, SDescriptor record)
            {
                uint intelFormatAddress = (uint)(record.Address);

                if (fileType == SRecordFormatCodesEx.S2_S8_FORMAT)
                {
                    return intelFormatAddress & 0xFFFF;
                }
                
                if (fileType == SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT)
                {
                    return intelFormatAddress & 0x3FFFFFFF;
                }
                
                return intelFormatAddress;
            }

            // input must have no records being of the Error kind
            // 0 checksum mismatches
            private static CheckIntegrityRetCodes FragmentsVarify(SFragment[] allFragments)
            {
                // a file fragment must have a first line record verifing the conditions below
                if (allFragments.Any(f => f.Records.Any(r => r.Type != SType.S0 && r.Line == 1)))
                {
                    // These checks run in a fixed order and the first hit decides the code. A file
                    // with both a misplaced first record and a checksum error reports
                    // FIRST_REC_ERR.
                    return MotorolaAPI.CheckIntegrityRetCodes.FIRST_REC_ERR;
                }

                // no records having a checksum error
                if (allFragments.Any(f => f.Records.Any(r => r.Error == SSyntaxError.RecordChecksumError)))
                {
                    // Checksum mismatches reported by the parser map to CRC_ERR, which surfaces as
                    // CHECKSUM_ERROR.
                    return MotorolaAPI.CheckIntegrityRetCodes.CRC_ERR;
                }

                // no other synax errors
                if (allFragments.Any(f => f.Records.Any(r => r.Error == default(SSyntaxError))))
                {
                    return MotorolaAPI.CheckIntegrityRetCodes.GENERAL_RECORD_ERR;
                }

                if (allFragments.Any(f => f.Records.Any(r => r.Error == SSyntaxError.RecordLengthError)))
                {
                    // Both length errors and contents errors are reported as RECORD_LENGTH_ERR.
                    return MotorolaAPI.CheckIntegrityRetCodes.RECORD_LENGTH_ERR;
                }
                
                if (allFragments.Any(f => f.Records.Any(r => r.Error == SSyntaxError.RecordContentsError)))
                {
                    return MotorolaAPI.CheckIntegrityRetCodes.RECORD_LENGTH_ERR;
                }

                return MotorolaAPI.CheckIntegrityRetCodes.FILE_OK;
            }

            /// <summary>
            /// The closing record of a fragment is the one with the highest line number.
            /// </summary>
            private static SDescriptor GetClosingRecord(SFragment fragment)
            {
                int maxLine = fragment.Records.Max(x => x.Line);

                return fragment.Records.First(x => x.Line == maxLine);
            }

            /// <summary>
            /// Groups data records into banks. For S1, S2 and old-convention S3, the bank comes
            /// from each address, across all fragments: bits 16–23 for S2, bits 30–31 for old S3,
            /// and always 0 for S1. For new-convention and hybrid input, each fragment is one bank,
            /// named by the low byte of its closing S7 address.
            /// </summary>
            private static Dictionary<byte, SFragment> SplitFragmentsAccordingToConvention(SFragment[] fragments, SRecordFormatCodesEx code)
            {
                Dictionary<byte, SFragment> d = new Dictionary<byte, SFragment>();

                if (code == SRecordFormatCodesEx.S1_S9_FORMAT || code == SRecordFormatCodesEx.S2_S8_FORMAT || code == SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT)
                {
                    // Only banks 0–3 have lists. A computed bank above 3, which S2 addresses can
                    // produce, makes the lookup throw, and CheckIntegrity reports that as
                    // INTERNAL_ERR.
                    Dictionary<byte, List<SDescriptor>> filesParts = new Dictionary<byte, List<SDescriptor>>()
                    {
                        { 0, new List<SDescriptor>() },
                        { 1, new List<SDescriptor>() },
                        { 2, new List<SDescriptor>() },
                        { 3, new List<SDescriptor>() }
                    };

                    foreach (SFragment frag in fragments)
                    {
                        var dataRecords = frag.Records.Where(IsDataRecord);
                        foreach (SDescriptor dataRec in dataRecords)
                        {
                            uint addr = dataRec.Address.Value;
                            byte bankSufix = 0;

                            if (code == SRecordFormatCodesEx.S2_S8_FORMAT)
                                bankSufix = (byte)((addr & 0xFF0000) >> 16);
                            else if (code == SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT)
                                bankSufix = (byte)((addr & 0xC0000000) >> 30);

                            // Records in a non-zero bank are copied with the address masked to 30
                            // bits, while bank 0 records are used as they are. Example:
                            // old-convention S3 address 0x80001000 goes to bank 2 as 0x00001000.
                            if (bankSufix != 0x00)
                            {
                                SDescriptor newRecord = new SDescriptor(dataRec);
                                newRecord.Address = addr & 0x3FFFFFFF;

                                filesParts[bankSufix].Add(newRecord);
                            }
                            else
                            {
                                filesParts[0].Add(dataRec);
                            }
                        }
                    }

                    // Only banks that received records become entries.
                    foreach (var kvp in filesParts.Where(br => br.Value.Any()))
                    {
                        d[kvp.Key] = new SFragment { Records = kvp.Value.ToArray() };
                    }

                    // Create bank0 record for empty file with record header only
                    if (!d.Keys.Any())
                    {
                        // No data anywhere: bank 0 gets an empty fragment, which CheckIntegrity
                        // turns into the header-only 0–0 bank.
                        d[0x00] = new SFragment() { Records = new SDescriptor[] { } };
                    }
                }
                else
                {
                    foreach (SFragment frag in fragments)
                    {
                        SDescriptor closingRecord = GetClosingRecord(frag);

                        // Example: a closing S7 address of 0x81000203 puts this fragment in bank
                        // 3. Add throws for a repeated bank, and CheckIntegrity reports that as
                        // INTERNAL_ERR.
                        byte bank = (byte)((closingRecord.Address.Value) & 0xFF);

                        d.Add(bank, frag);
                    }
                }

                return d;
            }

            /// <summary>
            /// Classifies each fragment by its closing record. An S7 with bit 31 set means
            /// new-convention S3/S7, or hybrid when there are several fragments, and yields the
            /// version and flags. An S7 without that bit means old-convention S3, S8 means S2 and
            /// S9 means S1; anything else gives DATA_RECORD_ERR. Each fragment overwrites fileType,
            /// so the type of the last fragment is returned.
            /// </summary>
            private static CheckIntegrityRetCodes RetrieveFileType(ref SRecordFormatCodesEx fileType,
                                                                    ref byte s37Version,
                                                                    ref ushort s37VesionFlags,
                                                                    ref uint progEntryNum,
                                                                    SFragment[] fragments)
            {
                int s7recordsCount = 0;

                foreach (SFragment fragment in fragments)
                {
                    // s*EntryNum related to the last record of each bank

                    var closingRecord = GetClosingRecord(fragment);
                    bool otherTypesFound;

                    #region S3XS7 Case
                    if (closingRecord.Type == SType.S7)
                    {
                        if ((closingRecord.Address.Value & 0x80000000) == 0x80000000)
                        {
                            if (fragments.Length == 1) fileType = SRecordFormatCodesEx.S3_S7_NEW_CONV_FORMAT;
                            else fileType = SRecordFormatCodesEx.HYBRID_FORMAT;

                            // Example: S7 address 0x81000203 gives version 0x01 and flags 0x0002.
                            s37Version = Convert.ToByte((closingRecord.Address.Value & 0x7F000000) >> 24);
                            s37VesionFlags = Convert.ToUInt16((closingRecord.Address.Value & 0x00FFFF00) >> 8);
                            s7recordsCount++;
                        }
                        else
                        {
                            fileType = SRecordFormatCodesEx.S3_S7_OLD_CONV_FORMAT;
                        }

                        // Only S0, S3, S5, S6 and S7 may appear in an S7-terminated fragment; any
                        // other type gives DIFFERENT_TYPE_SREC_FOUND_ERR.
                        otherTypesFound = fragment.Records.Any(r => r.Type != SType.S0 && r.Type != SType.S3 && r.Type != SType.S5 && r.Type != SType.S6 && r.Type != SType.S7);
                    }
                    #endregion
                    #region S2XS8 Case
                    else if (closingRecord.Type == SType.S8)
                    {
                        fileType = SRecordFormatCodesEx.S2_S8_FORMAT;

                        otherTypesFound = fragment.Records.Any(r => r.Type != SType.S0 && r.Type != SType.S2 && r.Type != SType.S5 && r.Type != SType.S6 && r.Type != SType.S8);
                    }
                    #endregion
                    #region S1XS9 - Default Case
                    else if (closingRecord.Type == SType.S9)
                    {
                        fileType = SRecordFormatCodesEx.S1_S9_FORMAT;

                        otherTypesFound = fragment.Records.Any(r => r.Type != SType.S0 && r.Type != SType.S1 && r.Type != SType.S5 && r.Type != SType.S6 && r.Type != SType.S9);
                    }
                    #endregion
                    else return MotorolaAPI.CheckIntegrityRetCodes.DATA_RECORD_ERR;

                    if (otherTypesFound) return MotorolaAPI.CheckIntegrityRetCodes.DIFFERENT_TYPE_SREC_FOUND_ERR;

                    // For classic formats the terminator's address is the program entry; the new
                    // convention uses that field for version, flags and bank instead.
                    if (fileType != SRecordFormatCodesEx.HYBRID_FORMAT &&
                        fileType != SRecordFormatCodesEx.S3_S7_NEW_CONV_FORMAT)
                    {
                        if (closingRecord.Address.HasValue)
                            progEntryNum = Convert.ToUInt32(closingRecord.Address.Value);
                    }
                }

                // A hybrid result requires every fragment to end in a new-convention S7. The check
                // runs only when the last fragment set HYBRID_FORMAT.
                if (fileType == SRecordFormatCodesEx.HYBRID_FORMAT && s7recordsCount != fragments.Length)
                    return MotorolaAPI.CheckIntegrityRetCodes.HYBRID_FILE_ERR;

                return MotorolaAPI.CheckIntegrityRetCodes.FILE_OK;
            }

            /// <summary>
            /// S1, S2 and S3 are the record types that carry data.
            /// </summary>
            private static bool IsDataRecord(SDescriptor record)
            {
                return record.Type == SType.S1 ||
                       record.Type == SType.S2 ||
                       record.Type == SType.S3;
            }

            /// <summary>
            /// Appends sizeIncrease bytes of 1 to the coverage array, marking a record's bytes as
            /// supplied, and returns the same instance.
            /// </summary>
            private static VirtualByteArray EnlargeFillBuffer(VirtualByteArray x, uint sizeIncrease)
            {
                byte[] xArray = new byte[sizeIncrease];

                for (int i = 0; i < xArray.Length; i++)
                {
                    xArray[i] = 1;
                }

                x.Push(xArray);

                return x;
            }
            #endregion
        }
    }
}
