/*
 * Loads appliance records from a semicolon-separated text file and answers lookups against them.
 * The constructor reads the whole file once into a private list. Both lookup methods then scan
 * that list from the start and stop at the first record that matches.
 */
using System;
using System.Collections.Generic;
using PellaTix;
using System.IO;

namespace PellaTix.NA.Utilities
{
    public class FTAppliance
    {
        private List<ApplianceInfo> idToMac = new List<ApplianceInfo>();

        public FTAppliance(String path)
        {
            LoadApplianceIdtoMacFile(path);
        }

        private void LoadApplianceIdtoMacFile(String path)
        {
            StreamReader sr = new StreamReader(path);
            string data = sr.ReadToEnd();
            // Splitting on each character of Environment.NewLine with RemoveEmptyEntries drops
            // blank lines.
            string[] values = data.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            idToMac.Clear();
            // Starting at 1 skips the header row. Each later row needs at least three fields, or
            // the indexing below throws.
            for (int i = 1; i < values.Length; i++)
            {
                string[] kvp = values[i].Split(';');
                string pnc = kvp[0];
                string niuxPN = kvp[1];
                string serialNumber = kvp[2];

                // Pnc,Pn,Sn,wifiMacAddr,btMacAddr,hasAttention,sku
                idToMac.Add(new ApplianceInfo(serialNumber, pnc, string.Empty, niuxPN, string.Empty, false,""));
            }
        }

        /// <summary>
        /// Returns NiuxMacAddr of the first record whose Pnc and serial number match, or an empty
        /// string when none does.
        /// </summary>
        public string GetPreloadedMACAddress(string pnc, string sn)
        {
            string macAddr = string.Empty;
            foreach (ApplianceInfo appInfo in idToMac)
            {
                if (appInfo.Pnc == pnc && appInfo.ApplianceSerialNumber == sn)
                {
                    macAddr = appInfo.NiuxMacAddr;
                    break;
                }
            }

            return macAddr;
        }

        /// <summary>
        /// True only when one stored record matches the given one on MAC address, Pnc and serial
        /// number at the same time.
        /// </summary>
        public bool CheckIDMatchWithMAC(ApplianceInfo applianceInfo)
        {
            bool result = false;
            foreach (ApplianceInfo appInfo in idToMac)
            {
                if (appInfo.NiuxMacAddr == applianceInfo.NiuxMacAddr && appInfo.Pnc == applianceInfo.Pnc && appInfo.ApplianceSerialNumber == applianceInfo.ApplianceSerialNumber)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
    }
}
