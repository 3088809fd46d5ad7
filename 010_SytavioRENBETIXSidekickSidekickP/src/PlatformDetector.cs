/*
 * Looks up the platform names tied to the stored firmware string through Program.Diagnostic.
 */
using System.Collections;
using System.Data;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class PlatformDetector
    {
        private string Firmware { get; set; }

        public PlatformDetector(string firmware)
        {
            Firmware = firmware;
        }

        public ArrayList getList()
        {
            ArrayList result = new ArrayList();

            // Each row's Platform column becomes one string entry, so a table with no rows yields
            // an empty list.
            DataTable dt = Program.Diagnostic.GetPlatformByFirmware(Firmware).Tables["Firmware"];

            foreach(DataRow row in dt.Rows)
            {
                result.Add(row["Platform"].ToString());
            }

            return result;
        }
    }
}
