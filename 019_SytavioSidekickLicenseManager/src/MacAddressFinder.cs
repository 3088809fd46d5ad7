/*
 * Produces one MACAddress identifier. It first takes the MAC of an IP-enabled adapter
 * configuration, otherwise the first distinct value from a WQL query over ethernet-type adapters
 * with a positive speed.
 */
using System.Linq;
using Sytavio.RENBETIX.Sidekick.Common;

namespace Sytavio.Sidekick.LicenseManager
{
    internal class MacAddressFinder : IdentifierFinder
    {
        public override void Find()
        {
            ActivationIdentifier activationIdentifier;
            string value = GetWMIIdentifier("Win32_NetworkAdapterConfiguration", "MACAddress", "IPEnabled");
            if (string.IsNullOrEmpty(value))
            {
                // The query keeps adapters of type 0 with a non-empty MAC and excludes some named
                // adapters; the property right after SELECT is what GetWMIValues reads back.
                string qry = "SELECT MACAddress from Win32_NetworkAdapter " +
                "WHERE AdapterTypeId IS NOT NULL AND AdapterTypeId = 0 " + //--ethernet adapter
                      "AND MACAddress IS NOT NULL AND MacAddress <> '' " +
                      "AND Name <> 'Packet Scheduler Miniport' " +
                      "AND ServiceName <> '\x9d" + "VMSMP" + "' " +
                      "AND AdapterType LIKE '%ethernet%' " +
                      "AND Speed IS NOT NULL AND Speed > 0";

                var vals = GetWMIValues(qry);
                if (vals.Count > 0) value = vals[0];
            }
            this.ActivationIdentifiers.Clear();
            activationIdentifier = new ActivationIdentifier("MACAddress", value);
            this.ActivationIdentifiers.Add(activationIdentifier);
        }
    }
}
