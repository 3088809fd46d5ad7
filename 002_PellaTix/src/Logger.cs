/*
 * Appends rows to delimited log files in the executing assembly's folder. Every row goes through
 * WriteLogFile, which opens the file, writes and closes it each time. The statistics log gets an
 * engine-version row followed by one semicolon row per WiFi antenna result. The serialization log
 * gets one comma row of unit identifiers and credentials. The antenna test log gets one semicolon
 * row per result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace PellaTix
{
    class Logger
    {
        /// <summary>
        /// The header is written only when the file did not exist before this call. An existing
        /// file keeps its old header even if the columns now differ, for example when the
        /// serialization header changes with EmeaRegion or the password count.
        /// </summary>
        private static void WriteLogFile(string path, string header, string content)
        {
            bool csvExists = File.Exists(path);
            // Append mode. The file is created if it is missing.
            using (StreamWriter writeLogFile = new StreamWriter(path, true))
            {
                if (!csvExists && !string.IsNullOrEmpty(header))
                {
                    writeLogFile.WriteLine(header);
                }
                writeLogFile.WriteLine(content);
            }
        }

        public static void WriteStatiscitLog(EOLResultData resultData, string logFile)
        {
            // The path is built with a backslash separator, Windows style.
            String logPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + logFile;
            string statiscitcHeader = "DateTime" + ";" //date
                                    + "MACAddr" + ";"    //MAC
                                    + "NiuxVersion" + ";" //Version
                                    + "SerialNumber" + ";" //Serial number
                                    + "SWModuleAnc" + ";"//Software configuration
                                    + "MeatballName" + ";"
                                    + "Channel" + ";"
                                    + "Antenna" + ";"
                                    + "MinRSSI" + ";"
                                    + "MaxRSSI" + ";"
                                    + "RssiDUT" + ";"
                                    + "RSSITestStation" + ";"
                                    + "ThroughtputMIN[MBits/sec]" + ";"
                                    + "ThroughtputDUT[MBits/sec]" + ";"
                                    + "ThroughtputTestStation[MBits/sec]" + ";"
                                    + "Result" + ";" //result
                                    + "Error";
            // This shared prefix starts every antenna row: a millisecond timestamp and the unit
            // fields. It ends with ';' so the per-antenna columns follow directly.
            string statiscitcDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + ";"
                                    + resultData.MacAddress + ";"
                                    + resultData.NiuxVersionString.Trim() + ";"
                                    + resultData.SN + ";"
                                    + resultData.ConfigurationAnc + ";"
                                    + resultData.MeatballName + ";";
            // Fifteen trailing semicolons give this row 16 separators, the same 17 fields as the
            // header.
            string statiscitcVersion = "Engine Version" + ";" + VersionInfo.VersionString(typeof(PellaTixEngine)) + ";;;;;;;;;;;;;;;";
            //write first row with engine version
            WriteLogFile(logPath, statiscitcHeader, statiscitcVersion);

            string statisticRes = String.Empty;
            // An empty list gets one default result, so each run writes at least one row carrying
            // the run error. This adds the entry to the caller's list.
            if (resultData.WiFiAntennasRes.Count() == 0)
            {
                resultData.WiFiAntennasRes.Add(new WiFiAntennaTestResult());
            }
            //tests WiFi
            for (int i = 0; i < resultData.WiFiAntennasRes.Count(); i++)
            {
                // Only one error is written, chosen in this order: the throughput error, then the
                // antenna error, then the run error.
                string error = String.Empty;
                if (!String.IsNullOrEmpty(resultData.WiFiAntennasRes[i].ThroughputResult.Error))
                {
                    error = resultData.WiFiAntennasRes[i].ThroughputResult.Error;
                }
                else if (!String.IsNullOrEmpty(resultData.WiFiAntennasRes[i].Error))
                {
                    error = resultData.WiFiAntennasRes[i].Error;
                }
                else if (!String.IsNullOrEmpty(resultData.Error))
                {
                    error = resultData.Error;
                }


                // Result is TRUE only when the run, the antenna and its throughput all succeeded.
                // The bool's text is upper-cased to "TRUE" or "FALSE".
                statisticRes = statiscitcDate
                    //Channel
                    + string.Format("{0};", resultData.WiFiAntennasRes[i].Channel)
                    //AntennaMode
                    + string.Format("{0};", resultData.WiFiAntennasRes[i].AntennaMode)
                    //MinRssi
                    + string.Format("{0};{1};", resultData.WiFiAntennasRes[i].MinRssi, resultData.WiFiAntennasRes[i].MaxRssi)
                     //RssiDUT
                    + string.Format("{0};{1};", resultData.WiFiAntennasRes[i].RssiDUT, resultData.WiFiAntennasRes[i].RssiTestStation)
                    //MinThroughput
                    + string.Format("{0};", resultData.WiFiAntennasRes[i].ThroughputResult.MinThroughput)
                    + string.Format("{0};", resultData.WiFiAntennasRes[i].ThroughputResult.ThroughputDUTDetected)
                    + string.Format("{0};", resultData.WiFiAntennasRes[i].ThroughputResult.ThroughputTestStationDetected)
                    //Status
                    + (resultData.Success && resultData.WiFiAntennasRes[i].Success && resultData.WiFiAntennasRes[i].ThroughputResult.Success).ToString().ToUpper() + ";"
                    + error;

                WriteLogFile(logPath, statiscitcHeader, statisticRes);
            }
        }

        public static void WriteSerializationLog(EOLResultData resultData, String logFile)
        {
            String logPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + logFile;
            string additionalPassword = string.Empty;
            // When AdditionalPpsw is null, the bound is null and i < null is false, so the loop
            // does not run. Two extra passwords give "Password2,Password3,".
            for (int i = 0; i < resultData.AdditionalPpsw?.Count(); i++)
            {
                additionalPassword += $"Password{i + 2},";
            }
            // EMEA units get three more columns: ANC, Region and Environment. The row below adds
            // the same values in the same order, with Region fixed to "emea".
            string serializationHeader = "SerialNumber,Pnc,Elc,NiuxMacAddress,RootPassword,FirmwareV,SecretPassword,"
                                    + additionalPassword
                                    + (resultData.EmeaRegion ? "ANC," : string.Empty)
                                    + (resultData.EmeaRegion ? "Region," : string.Empty)
                                    + (resultData.EmeaRegion ? "Environment," : string.Empty)
                                    + "TimeStamp";

            WriteLogFile(
                    logPath,
                    serializationHeader,
                    resultData.SN + ","
                    + resultData.PNC + ","
                    + resultData.ELC + ","
                    + resultData.MacAddress + ","
                    + resultData.RootPassword + ","
                    + resultData.NiuxVersionString + ","
                    + resultData.Secret + ","
                    + (resultData.AdditionalPpsw?.Count() > 0 ? string.Join(",", resultData.AdditionalPpsw) + "," : string.Empty)
                    + (resultData.EmeaRegion ? resultData.ConfigurationAnc + "," : string.Empty)
                    + (resultData.EmeaRegion ? "emea," : string.Empty)
                    + (resultData.EmeaRegion ? resultData.Environment + "," : string.Empty)
                    + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
        }

        public static void WriteAntennaTestLog(ApplianceInfo applianceInformation, List<WiFiAntennaTestResult> wifiTestResult, String logFile)
        {
            String logPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + logFile;
            String antennaHeader = "DateTime;MAC;ChannelNumber;AntennaMode;Success;MinRssi[dBm];MaxRssi[dBm];RssiDUT[dBm];RssiTestStation[dBm];MinThroughput[Mbits/s];ThroughputDUTDetected[Mbits/s];ThroughputTestStationDetected[Mbits/s]";

            foreach (WiFiAntennaTestResult result in wifiTestResult)
            {
                // This timestamp is UTC in the culture's default format, unlike the fixed local
                // format of the other logs. The remaining columns are whatever
                // WiFiAntennaTestResult.ToString returns.
                String antennaContent = DateTime.UtcNow.ToString() + ";" + applianceInformation.NiuxMacAddr + ";" + result.ToString();
                WriteLogFile(logPath, antennaHeader, antennaContent);
            }
        }
    }
}
