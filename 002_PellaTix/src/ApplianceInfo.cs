/*
 * Holds identity data for one appliance and checks that it is complete and well formed. The
 * constructor upper-cases the MAC, PNC and serial number. Assigning NiuxMacAddr also rebuilds
 * NiuxMacAddrColons, so both MAC forms stay in step.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace PellaTix
{
    public class ApplianceInfo
    {
        public ApplianceInfo(string niuxMac, string pnc, string elc, string sn, string firmware, bool emea, string niuxHwAnc)
        {
            NiuxMacAddr = niuxMac.ToUpperInvariant();
            Pnc = pnc.ToUpperInvariant();
            Elc = elc;
            ApplianceSerialNumber = sn.ToUpperInvariant();
            Firmware = firmware;
            EMEA = emea;
            MinotiaHardwareANC = niuxHwAnc;
        }

        public string Pnc { get; set; }
        public string Elc { get; set; }
        public string ApplianceSerialNumber { get; set; }
        public bool EMEA { get; set; }
        public string Firmware { get; set; }
        public string MinotiaHardwareANC { get; set; }

        private string niuxMacAddrColons = "";

        /// <summary>
        /// Set only through the NiuxMacAddr setter, which joins character pairs with colons, so
        /// "0011AABBCCDD" becomes "00:11:AA:BB:CC:DD"; an odd trailing character is dropped.
        /// </summary>
        public string NiuxMacAddrColons {
            get { return niuxMacAddrColons; }
            private set { niuxMacAddrColons = "";
                          for (int i = 0; i < (value.Length / 2); i++)  
                          niuxMacAddrColons += (value.Substring(i * 2, 2) + ":");
                         niuxMacAddrColons = niuxMacAddrColons.TrimEnd(new char[] { ':' }); }
        }

        private string niuxMacAddr = "";

        public string NiuxMacAddr {
            get { return niuxMacAddr; }
            set {
                NiuxMacAddrColons = value;
                niuxMacAddr = value; 
            }
        }

        // returns true if there is a complete info about the appliance
        public bool IsValid(bool minotiaSerialize)
        {
            // Without serialization only the MAC format matters. With it, serial number and PNC
            // must be non-empty, and EMEA units also need a two-character ELC and a nine-character
            // PNC.
            bool result = true;

            //Check for MINOTIA serialization.
            if ((minotiaSerialize &&
                (string.IsNullOrEmpty(ApplianceSerialNumber) || 
                 string.IsNullOrEmpty(Pnc))) || 
                !IsCorrectMac)
                result = false;

            //Check for EMEA
            if (EMEA && minotiaSerialize)
            {
                if (string.IsNullOrEmpty(Elc) || Elc.Length != 2 || Pnc.Length != 9)
                    result = false;
            }
            return result;
        }

        public bool IsCorrectMinotiaHardwareANC
        {
            get
            {
                Regex reg = new Regex(@"A[a-zA-Z0-9]{8}[A-Z]{1}");
                string match = reg.Match(MinotiaHardwareANC).Value;
                // The pattern spans ten characters and the length must be exactly ten, so the
                // whole value must match: "A", then eight letters or digits, then one upper-case
                // letter, e.g. "A1234567BZ".
                if (MinotiaHardwareANC.Count() != 10 || string.IsNullOrEmpty(match))
                    return false;
                else return true;
            }
        }

        bool IsCorrectMac
        {
            get
            {
                Regex macReg = new Regex(@"[0-9A-Fa-f]{12}");
                string match = macReg.Match(niuxMacAddr).Value;
                // Requiring exactly twelve characters makes the unanchored twelve-hex-digit
                // pattern cover the whole value, so separators such as colons are rejected.
                if (niuxMacAddr.Count() != 12 || string.IsNullOrEmpty(match))
                    return false;
                else return true;
            }
        }
    }
}
