/*
 * Loads a Motorola S-record image, either from a file path or from text already in memory, and
 * extracts its S0 header record through the MotorolaAPI reader. The path constructor checks that
 * the file exists, lets ValidateSRecordFile run the library's info and read calls, and only after
 * both succeed stores the name, description, header and full text. The text constructor converts
 * the string to bytes and runs the same two calls on memory in RetrieveS0Record.
 * FileInfoFoodPreparation builds on either constructor and splits the 35-character header into
 * fixed-width fields.
 */
using System;
using System.IO;
using Sytavio.RENBETIX.Motorola;
using Path = System.IO.Path;
using System.Text;
using Sytavio.MIT;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Components.SRecordManagement;

namespace Sytavio.Bridge.Algorithms.FoodPreparation.Utilities
{
    /// <summary>
    /// Instances are filled once by a constructor; every property has a private setter, so nothing
    /// outside the class changes them afterwards.
    /// </summary>
    public class FileInfo
    {
        public static byte[] EmptySRecordFile = new byte[] { 
            0x53, 0x30, 0x30, 0x33, 0x30, 0x30, 0x30, 0x30, 0x46, 0x43, 0x0D, 0x0A, 
            0x53, 0x39, 0x30, 0x33, 0x30, 0x30, 0x30, 0x30, 0x46, 0x43, 0x0D, 0x0A };

        public static uint MIN_HEX_ADDRESS = 0x00000;

        /// <summary>
        /// Holds only the final path segment, not the path the constructor received, and stays null
        /// for objects built from S-record text.
        /// </summary>
        public string fileName { get; private set; }
        public string fileDescription { get; private set; }
        public string S0Record { get; private set; }
        public string fileContents { get; private set; }

        public static string emptySRecordFile()
        {
            return Encoding.ASCII.GetString(EmptySRecordFile);
        }

        // Copy constructor
        public FileInfo(FileInfo otherInfo)
        {
            fileName = otherInfo.fileName;
            fileDescription = otherInfo.fileDescription;
            S0Record = otherInfo.S0Record;
            fileContents = otherInfo.fileContents;
        }

        /// <summary>
        /// Throws ApplicationException when the file is missing or the Motorola reader rejects it,
        /// so an object built this way always has a header and contents.
        /// </summary>
        public FileInfo(string fileName, string description)
        {
            if (!File.Exists(fileName))
            {
                string error = string.Format("Can' find file {0}", fileName);
                throw new ApplicationException(error);
            }

            string S0;
            // The library parses the file here; its text is read again separately at the end of
            // the constructor.
            bool validityResult = ValidateSRecordFile(fileName, out S0);

            if (!validityResult)
            {
                string error = string.Format("Error reading file {0}", fileName);
                throw new ApplicationException(error);
            }

            // Example: a path of C:\data\image.s19 is stored as image.s19.
            this.fileName = Path.GetFileName(fileName);
            fileDescription = description;
            S0Record = S0;
            // Read as ASCII, so each byte maps to one char and bytes above 0x7F become '?'.
            fileContents = File.ReadAllText(fileName, Encoding.ASCII);
        }

        /// <summary>
        /// Two-stage check: the info call finds the start and end indices of the data across the
        /// address range 0 to uint.MaxValue, and the read call decodes the file between those
        /// indices and yields the S0 header. Returns true only when both report READ_DATA_OK; the
        /// other outputs of the read are discarded.
        /// </summary>
        private bool ValidateSRecordFile(string fileName, out string S0Record)
        {
            bool fileIsValidated = false;

            uint HexDataLenght = 0;
            uint MinHex = 0;
            Byte[] pbHex;
            Byte[] pbHex2;
            uint ulHexChecksum = 0;
            Byte bHexChkStatus = 0;
            uint ulHexEntryPoint = 0;

            S0Record = string.Empty;
            uint st = 0;
            uint et = 0;

            /* get Info (start and end index in memory of the data) */
            ReturnCodes InfoRC = MotorolaAPI.GetMotorolaFileInfo(fileName, 0, uint.MaxValue, ref st, ref et);
            if (InfoRC == ReturnCodes.READ_DATA_OK)
            {
                /* read data to memory */
                ReturnCodes ReadRc = MotorolaAPI.ReadMotorolaFileOut(fileName, st, et, true, (byte)255, out S0Record,
                    out pbHex, out pbHex2, ref HexDataLenght, ref MinHex, ref ulHexChecksum, ref bHexChkStatus,
                    ref ulHexEntryPoint);
                if (ReadRc == ReturnCodes.READ_DATA_OK)
                    fileIsValidated = true;
            }

            return fileIsValidated;
        }

        /// <summary>
        /// Only contents and header are set; fileName and fileDescription stay null.
        /// </summary>
        public FileInfo(string srec)
        {
            fileContents = srec;
            S0Record = RetrieveS0Record();
        }

        /// <summary>
        /// Mirrors ValidateSRecordFile but works on bytes in memory and throws instead of returning
        /// false.
        /// </summary>
        private string RetrieveS0Record()
        {
            uint HexDataLenght = 0;
            uint MinHex = 0;
            Byte[] pbHex;
            Byte[] pbHex2;
            uint ulHexChecksum = 0;
            Byte bHexChkStatus = 0;
            uint ulHexEntryPoint = 0;

            string S0Record = string.Empty;
            // One byte per char: Convert.ToByte throws OverflowException for any char above 255.
            byte[] data = new byte[this.fileContents.Length];

            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(this.fileContents[i]);
            }

            uint st = 0;
            uint et = 0;
            ReturnCodes InfoRC = MotorolaAPI.GetMotorolaDataInfo(data, 0, uint.MaxValue, ref st, ref et);
            // Code 6 from the info call aborts; any other code apart from READ_DATA_OK skips the
            // read and falls through to return an empty header.
            if ((int)InfoRC == 6)
            {
                throw new ApplicationException("Can't retrieve S0-record");
            }

            if (InfoRC == ReturnCodes.READ_DATA_OK)
            {
                // read data to memory
                ReturnCodes ReadRc = MotorolaAPI.ReadMotorolaDataOut(data, st, et, true, (byte)255, out S0Record,
                    out pbHex, out pbHex2, ref HexDataLenght, ref MinHex, ref ulHexChecksum, ref bHexChkStatus,
                    ref ulHexEntryPoint);
                if (ReadRc != ReturnCodes.READ_DATA_OK)
                {
                    throw new ApplicationException("Can't retrieve S0-record");
                }
            }
            // Empty when the info step did not succeed, which FileInfoFoodPreparation then rejects
            // through its length check.
            return S0Record;
        }
    }

    public class FileInfoFoodPreparation : FileInfo
    {
        /// <summary>
        /// Equals the sum of the field widths parsed below: 9 + 3 + 8 + 12 + 3 = 35.
        /// </summary>
        private const int allowedS0RecordLength = 35;

        public string fileANC { get; private set; }
        public string fileREV { get; private set; }
        public string filePlatform { get; private set; }
        public string fileHwID { get; private set; }
        public string FileNameInS0 { get; private set; }

        // Copy constructor
        public FileInfoFoodPreparation(FileInfoFoodPreparation otherInfo)
            : base(otherInfo)
        {
            fileANC = otherInfo.fileANC;
            fileREV = otherInfo.fileREV;
            filePlatform = otherInfo.filePlatform;
            fileHwID = otherInfo.fileHwID;
            FileNameInS0 = otherInfo.FileNameInS0;
        }


        /// <summary>
        /// The base constructor validates and loads the file first; this body then rejects any
        /// header not exactly 35 characters long, which keeps every Substring below in range.
        /// </summary>
        public FileInfoFoodPreparation(string fileName, string description)
            : base(fileName, description)
        {
            if (S0Record.Length != allowedS0RecordLength)
            {
                string error = string.Format("Invalid S0 record length: {0}" + Environment.NewLine +
                    "(Allowed length: {1})", S0Record.Length, allowedS0RecordLength);
                throw new ApplicationException(error);
            }

            // Fixed columns 0-8, 9-11, 12-19 trimmed, 20-31 trimmed and 32-34. Example: a header
            // whose characters 12-19 are ABC followed by five spaces gives filePlatform ABC.
            fileANC = S0Record.Substring(0, 9);
            fileREV = S0Record.Substring(9, 3);
            filePlatform = S0Record.Substring(12, 8).Trim();
            FileNameInS0 = S0Record.Substring(20, 12).Trim();
            fileHwID = S0Record.Substring(32, 3);
        }

        /// <summary>
        /// Same length check and column split as the path constructor, applied to the header taken
        /// from in-memory text.
        /// </summary>
        public FileInfoFoodPreparation(string srec) : base(srec)
        {
            if (S0Record.Length != allowedS0RecordLength)
            {
                string error = string.Format("Invalid S0 record length: {0}" + Environment.NewLine +
                    "(Allowed length: {1})", S0Record.Length, allowedS0RecordLength);
                throw new ApplicationException(error);
            }

            fileANC = S0Record.Substring(0, 9);
            fileREV = S0Record.Substring(9, 3);
            filePlatform = S0Record.Substring(12, 8).Trim();
            FileNameInS0 = S0Record.Substring(20, 12).Trim();
            fileHwID = S0Record.Substring(32, 3);
        }
    }
}
