/*
 * Plain settable holder for a SQL Server instance's edition, instance name, product version and
 * service name.
 */
using System.Data.SqlClient;
using System.ServiceProcess;

namespace Sytavio.SidekickSetupSupport {
  public class SqlServerProperties {

    public string Edition {
      get;
      set;
    }

    public string InstanceName {
      get;
      set;
    }

    public string ProductVersion {
      get;
      set;
    }

    public string ServiceName {
      get;
      set;
    }
  }
}
