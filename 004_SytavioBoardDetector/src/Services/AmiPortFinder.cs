/*
 * Lists the COM port numbers of Plug and Play devices whose caption mentions Appliance Mini
 * Interface, by querying WMI on the local machine. ProcessConnection builds an impersonating,
 * privilege-enabled connection to the root\CIMV2 namespace. FindComPortsForAmiDevice then collects
 * every error-free device whose caption carries a "(COMn)" suffix. The port numbers of the
 * matching captions are parsed to short and returned as an array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Sytavio.BoardDetector.Interfaces;
namespace Sytavio.BoardDetector.Services
{
    class AmiPortFinder : IAmiPortFinder
    {
        private class COMPortInfo
        {
            public string Number { get; set; }
            public string Description { get; set; }
        }

        internal class ProcessConnection
        {
            public static ConnectionOptions ProcessConnectionOptions()
            {
                var options = new ConnectionOptions
                {
                    Impersonation = ImpersonationLevel.Impersonate,
                    Authentication = AuthenticationLevel.Default,
                    EnablePrivileges = true
                };
                return options;
            }
            public static ManagementScope ConnectionScope(string machineName, ConnectionOptions options, string path)
            {
                var connectScope = new ManagementScope();
                // For machine "PC1" and path \root\CIMV2 this gives \\PC1\root\CIMV2; Connect
                // opens the scope at once, so connection errors are raised here rather than at
                // query time.
                connectScope.Path = new ManagementPath(@"\\" + machineName + path);
                connectScope.Options = options;
                connectScope.Connect();
                return connectScope;
            }
        }

        public short[] FindComPortsForAmiDevice()
        {
            var coms = new List<COMPortInfo>();
            try
            {
                ConnectionOptions options = ProcessConnection.ProcessConnectionOptions();
                ManagementScope connectionScope = ProcessConnection.ConnectionScope(Environment.MachineName, options, @"\root\CIMV2");
                // ConfigManagerErrorCode 0 limits the query to devices that report no
                // configuration error.
                var objectQuery = new ObjectQuery("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0");
                var comPortSearcher = new ManagementObjectSearcher(connectionScope, objectQuery);
                using (comPortSearcher)
                {
                    string caption;
                    foreach (ManagementObject obj in comPortSearcher.Get())
                    {
                        if (obj != null)
                        {
                            object captionObj = obj["Caption"];
                            if (captionObj != null)
                            {
                                caption = captionObj.ToString();
                                if (caption.Contains("(COM"))
                                {
                                    var item = new COMPortInfo();
                                    // Takes the text from the last "(COM" onwards, then strips the
                                    // marker and the closing parenthesis, e.g. "Appliance Mini
                                    // Interface (COM12)" gives "12".
                                    item.Number = caption.Substring(caption.LastIndexOf("(COM")).Replace("(COM", string.Empty).Replace(")", string.Empty);
                                    item.Description = caption;
                                    coms.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            catch {}

            // Any exception during the WMI work is swallowed, so the list holds only the ports
            // gathered before the failure, possibly none; the query is deferred, so short.Parse
            // runs during ToArray, outside the try.
            var commlist = from p in coms where p.Description.Contains("Appliance Mini Interface") select short.Parse(p.Number);

            return commlist.ToArray();
        }
    }
}
