using System.Collections;
using System.Linq;
using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource;
using Sytavio.RENBETIX.Sidekick.SidekickPC.DataSource.dsServiceDataTableAdapters;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    /// <summary>
    /// Finds the service data of a board from the platforms its firmware belongs to, then from their
    /// alias platforms (ServiceDataAlias): the first platform that an enabled ServiceData row names wins.
    /// </summary>
    public class ServiceDataDetector
    {
        public string CandidatePlatform { get; private set; }
        public string ServiceDataFound { get; private set; }

        public void get(ArrayList platforms, string firmware)
        {
            CandidatePlatform = string.Empty;
            ServiceDataFound = string.Empty;
            dsServiceData.ServiceDataDataTable serviceData = new ServiceDataTableAdapter().GetData();
            foreach (object platform in platforms.ToArray().Concat(ServiceDataAlias.get(platforms).ToArray()))
            {
                string name = platform.ToString();
                dsServiceData.ServiceDataRow row = serviceData.Rows.Cast<dsServiceData.ServiceDataRow>().FirstOrDefault(r => !r.IsPlatformNull() && r.Platform == name && r.Enabled);
                if (row != null)
                {
                    // From an alias, the platform is the first of the firmware's own whose alias it is: its symbols and SDF are kept under it.
                    CandidatePlatform = platforms.Contains(name) ? name : platforms.Cast<string>().First(p => ServiceDataAlias.get(new ArrayList { p }).Contains(name));
                    ServiceDataFound = row.ServiceDataName;
                    return;
                }
            }
        }
    }
}
