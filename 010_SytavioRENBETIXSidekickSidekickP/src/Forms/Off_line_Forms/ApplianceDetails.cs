using System;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC.Forms.Off_line_Forms
{
    /// <summary>
    /// This class is used to store appliance details
    /// </summary>
    public class ApplianceDetails
    {
        /// <summary>
        /// Getter & Setter for Platform
        /// </summary>
        public string Platform { get; set; }
        /// <summary>
        /// Getter & Setter for BoardName
        /// </summary>
        public string BoardName { get; set; }
        /// <summary>
        /// Getter & Setter for SpareCode
        /// </summary>
        public string SpareCode { get; set; }
        /// <summary>
        /// Getter & Setter for ServiceKit
        /// </summary>
        public string ServiceKit { get; set; }
        /// <summary>
        /// Getter & Setter for Firmware
        /// </summary>
        public string Firmware { get; set; }
        /// <summary>
        /// Getter & Setter for PncParCode
        /// </summary>
        public string PncParCode { get; set; }
        /// <summary>
        /// Getter & Setter for BmParCode
        /// </summary>
        public string BmParCode { get; set; }
        /// <summary>
        /// Getter & Setter for ConfigurationANC
        /// </summary>
        public string ConfigurationANC { get; set; }
        /// <summary>
        /// Getter & Setter for FileANC
        /// </summary>
        public string FileANC { get; set; }
        /// <summary>
        /// Getter & Setter for ReferenceTable
        /// </summary>
        public string ReferenceTable { get; set; }
        /// <summary>
        /// Getter & Setter for HwID
        /// </summary>
        public string HwID { get; set; }
        /// <summary>
        /// Getter & Setter for FileDescription
        /// </summary>
        public string FileDescription { get; set; }
        /// <summary>
        /// Getter & Setter for Product
        /// </summary>
        public string Product { get; set; }
        /// <summary>
        /// Getter & Setter for InsertDate
        /// </summary>
        public DateTime InsertDate { get; set; }
        /// <summary>
        /// Getter & Setter for ModifiedDate
        /// </summary>
        public DateTime ModifiedDate { get; set; }
    }
}
