/*
 * Holds the outcome of one end-of-line run for a unit: identifiers, credentials, configuration,
 * audit fields, error text and per-antenna WiFi results. Logger reads it to build its log rows.
 * CanBeSaved checks only three of its fields.
 */
using System;
using System.Collections.Generic;

namespace PellaTix
{
    public class EOLResultData
    {
        public EOLResultData()
        {
        }

        /// <summary>
        /// Only code inside the assembly can set this. The serialization log writes it only when
        /// EmeaRegion is true.
        /// </summary>
        public string Environment { get; internal set; }
        public string UnitID { get; set; }
        public string SerialNumber { get; set; }
        public string MacAddress { get; set; }
        public string PNC { get; set; }
        public string ELC { get; set; }
        public string SN { get; set; }
        public bool EmeaRegion { get; set; }
        public string Secret { get; set; }
        public string RootPassword { get; set; }
        public string[] AdditionalPpsw { get; set; }
        public string FactoryCode { get; set; }
        public string ConfigurationAnc { get; set; }
        public string ConfigurationSrc { get; set; }
        public string InsertBy { get; set; }
        public DateTime InsertDate { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public bool CanBeReprogammed { get; set; } = true;
        /// <summary>
        /// The empty-string defaults let Logger call NiuxVersionString.Trim() and test Error
        /// without a null check.
        /// </summary>
        public string NiuxVersionString { get; set; } = "";
        public string MeatballName { get; set; } = "";
        public string Error { get; set; } = "";
        public bool Success { get; set; }
        /// <summary>
        /// False when UnitID, MacAddress or ConfigurationAnc is null or empty. For example, a unit
        /// with a MAC but an empty ConfigurationAnc gives false.
        /// </summary>
        public bool CanBeSaved
        {
            get
            {
                var retVal = true;
                if (string.IsNullOrEmpty(this.UnitID) ||
                    string.IsNullOrEmpty(this.MacAddress) ||
                    string.IsNullOrEmpty(this.ConfigurationAnc))
                {
                    retVal = false;
                }

                return retVal;
            }
        }

        public WiFiAntennaTestResult WiFiTest1x1A1Result;
        public WiFiAntennaTestResult WiFiTest1x1A2Result;
        public WiFiAntennaTestResult WiFiTest2x2A12Result;
        /// <summary>
        /// This field has no initializer, so it starts null. WriteStatiscitLog calls Count() and
        /// Add on it, so it must be assigned before that call.
        /// </summary>
        public List<WiFiAntennaTestResult> WiFiAntennasRes;
    }
}
