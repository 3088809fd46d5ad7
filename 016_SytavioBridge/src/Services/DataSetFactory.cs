/*
 * Builds a BridgeDataSet holding exactly one row, taking the firmware, ini, mcf and ccf images
 * either as file paths or as ISRecord objects. Each Instantiate overload starts from
 * Programmer.GetEmptyDataSet and fills images it is not given with the embedded empty S19 and sym
 * resources. ISRecord inputs are turned into text by serializing them to a temporary file and
 * reading it back. Each non-null record reconfigures the shared Serializer, so the settings left
 * in place are those of the last one serialized.
 */
using System;
using Sytavio.Bridge.Interfaces;
using Sytavio.RENBETIX.SRec;
using System.IO;
using Sytavio.RENBETIX.Motorola;
using System.Reflection;
using Sytavio.MIT.Interfaces;
using Sytavio.MIT.Components.SRecordManagement;

namespace Sytavio.Bridge.Services
{
    internal class DataSetFactory : IDataSetFactory
    {
        /// <summary>
        /// ReadContents(ISRecord) reruns Setup before each use, so these initial settings last only
        /// until the first non-null record is serialized.
        /// </summary>
        public DataSetFactory()
        {
            Serializer = new SRecordSerializer();
            Serializer.Setup(" ", 0x24, SRecordFormatCodes.S1_S9_FORMAT);
        }

        /// <summary>
        /// A serializer assigned here is used, and reconfigured, by every later
        /// ReadContents(ISRecord) call.
        /// </summary>
        public ISRecordSerializer Serializer { get; set; }

        #region IDataSetFactory Members

        /// <summary>
        /// Instantiates an empty BridgeDataSet, letting the caller fill in information.
        /// This overload still fills in the file contents for the firmware and inifile,
        /// so they are required arguments
        /// </summary>
        /// <param name="iniFilePath"></param>
        /// <param name="firmwarePath"></param>
        /// <param name="platform"></param>
        /// <returns></returns>
        public BridgeDataSet Instantiate(string iniFilePath, string firmwarePath, string platform)
        {
            BridgeDataSet dataSet = Programmer.GetEmptyDataSet();
            // platform must be non-null because it is trimmed. The firmware path supplies both the
            // code (its name without extension) and its full text, and both remaining image slots
            // receive the embedded empty S19 text.
            dataSet.BridgeDataTable.AddBridgeDataTableRow(""       ,
                                                          ""       ,
                                                          0        ,
                                                          PurifyPlatformName(platform),
                                                          RetrieveFirmwareCode(firmwarePath),
                                                          ""       ,
                                                          ReadContents(firmwarePath),
                                                          ReadContents(iniFilePath),
                                                          ReadResource("Sytavio.Bridge.Resources.Empty.sym"),
                                                          ReadResource("Sytavio.Bridge.Resources.Empty.S19"),
                                                          ReadResource("Sytavio.Bridge.Resources.Empty.S19"),
                                                          "");
            return dataSet;
        }

        /// <summary>
        /// Instantiates a filled-in BridgeDataSet, based on the given arguments
        /// </summary>
        /// <param name="iniFilePath"></param>
        /// <param name="firmwarePath"></param>
        /// <param name="mcfPath"></param>
        /// <param name="ccfPath"></param>
        /// <param name="platform"></param>
        /// <returns></returns>
        public BridgeDataSet Instantiate(string iniFilePath, string firmwarePath, string mcfPath, string ccfPath, string platform)
        {
            BridgeDataSet dataSet = Programmer.GetEmptyDataSet();
            // Unlike the first overload, fixed placeholder values and 1 go into the leading
            // columns, and the mcf and ccf files are read from disk; a missing path makes
            // File.ReadAllText throw.
            dataSet.BridgeDataTable.AddBridgeDataTableRow("100200300",
                                                          "00"       ,
                                                          1          ,
                                                          PurifyPlatformName(platform),
                                                          RetrieveFirmwareCode(firmwarePath),
                                                          "000"      ,
                                                          ReadContents(firmwarePath),
                                                          ReadContents(iniFilePath),
                                                          ReadResource("Sytavio.Bridge.Resources.Empty.sym"),
                                                          ReadContents(mcfPath),
                                                          ReadContents(ccfPath),
                                                          "");
            return dataSet;
        }


        /// <summary>
        /// Instantiates a filled-in BridgeDataSet, based on the given arguments.
        /// </summary>
        public BridgeDataSet Instantiate(string iniFileContents, ISRecord firmware, ISRecord mcf, ISRecord ccf, string firmwareCode, string platform = null)
        {
            BridgeDataSet dataSet = Programmer.GetEmptyDataSet();
            // A null platform becomes an empty string instead of throwing. A null firmwareCode is
            // derived from firmware.OriginalFileName, so firmware must then be non-null. Null
            // ISRecords become the empty S19 text.
            dataSet.BridgeDataTable.AddBridgeDataTableRow("000000000",
                                                          "00"       ,
                                                          1          ,
                                                          platform ?? string.Empty,
                                                          firmwareCode ?? RetrieveFirmwareCode(firmware.OriginalFileName),
                                                          "000"      ,
                                                          ReadContents(firmware),
                                                          iniFileContents,
                                                          ReadResource("Sytavio.Bridge.Resources.Empty.sym"),
                                                          ReadContents(mcf),
                                                          ReadContents(ccf),
                                                          "");
            return dataSet;
        }

        #endregion

        /// <summary>
        /// A non-null record is written to a fresh temp file with its FirstModule as the Setup
        /// argument, then read back as text; the third Serialize argument is true only when
        /// OriginalContent is non-empty.
        /// </summary>
        private string ReadContents(ISRecord srec)
        {
            if (srec == null)
            {
                return ReadResource("Sytavio.Bridge.Resources.Empty.S19");
            }

            // GetTempFileName creates an empty, uniquely named file on disk before Serialize
            // writes to it.
            string tempF = Path.GetTempFileName();
            Serializer.Setup(srec.FirstModule, 0x26, SRecordFormatCodes.S1_S9_FORMAT);
            Serializer.Serialize(srec, tempF, !string.IsNullOrEmpty(srec.OriginalContent));
            return ReadContents(tempF); 
        }

        private string RetrieveFirmwareCode(string firmwarePath)
        {
            // Example: a firmwarePath of C:\fw\AB123.s19 yields AB123.
            return Path.GetFileNameWithoutExtension(firmwarePath);
        }

        private string PurifyPlatformName(string platformName)
        {
            // Removes surrounding whitespace; a null name throws NullReferenceException.
            return platformName.Trim();
        }

        private string ReadResource(string resource)
        {
            string returnValue;
            // A name that is not an embedded resource yields a null stream, and the StreamReader
            // constructor then throws ArgumentNullException.
            using (Stream mystream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
            {
                using (StreamReader sr = new StreamReader(mystream))
                {
                    returnValue = sr.ReadToEnd();
                }
            }
            return returnValue;
        }

        private string ReadContents(string path)
        {
            // Uses File.ReadAllText's default encoding detection, unlike the ASCII read in
            // FileInfo.
            return File.ReadAllText(path);
        }
    }

    
}
