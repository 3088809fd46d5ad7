/*
 * Lists the local machine's serial ports by querying WMI on the CIMV2 namespace for Plug and Play
 * devices that report no configuration error, and keeps those whose caption holds a "(COMn)" tag.
 * Each match becomes a COMPortInfo carrying the port number, the device description and a display
 * text that joins the two. COMPortInfo.IsAmi then lets callers pick out ports whose description
 * names the Appliance Mini Interface. Results come back sorted by port number, and any exception
 * during the query ends the search and returns the ports collected up to that point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;

namespace Sytavio.RENBETIX.Sidekick.SidekickPC
{
    public class COMPortInfo
    {
        public int Number { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        
        /// <summary>
        /// The match is a case-sensitive substring test, and Description must be set first, since
        /// Contains on a null string throws.
        /// </summary>
        public bool IsAmi()
        {
            if (!Description.Contains("Appliance Mini Interface"))
                return false;

            return true;
        }
    }

    public static class ComPortsFinder
    {
        public static IEnumerable<COMPortInfo> FindComPorts()
        {
            List<COMPortInfo> comPortInfo = new List<COMPortInfo>();

            try
            {
                ConnectionOptions options = new ConnectionOptions();
                options.Impersonation = ImpersonationLevel.Impersonate;
                options.Authentication = AuthenticationLevel.Default;
                options.EnablePrivileges = true;

                ManagementScope scope = new ManagementScope();
                // The namespace path is built from the machine name, so only local devices are
                // listed; if Connect throws, the empty catch below leads to an empty result.
                scope.Path = new ManagementPath(@"\\" + Environment.MachineName + @"\root\CIMV2");
                scope.Options = options;
                scope.Connect();

                // ConfigManagerErrorCode 0 is the WMI code for a device reported as working
                // properly, so devices with driver or configuration problems are left out.
                ObjectQuery objectQuery = new ObjectQuery("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0");
                ManagementObjectSearcher objectManagementSearcher = new ManagementObjectSearcher(scope, objectQuery);
                using (objectManagementSearcher)
                {
                    // Searching the Query for the COM Ports
                    foreach (ManagementObject managementObject in objectManagementSearcher.Get())
                    {
                        if (managementObject != null)
                        {
                            object captionObject = managementObject["Caption"];

                            if (captionObject != null)
                            {
                                string captionString = captionObject.ToString();

                                if (captionString.Contains("(COM")) // contains(“(COM”) is used to search a COM port on the Port List
                                {
                                    COMPortInfo comPInfo = new COMPortInfo();

                                    // Here we extract the COM number from Caption
                                    Regex regex = new Regex(@"\((COM\d+)\)");
                                    // For a caption such as "USB Serial Port (COM7)" the group
                                    // captures "COM7"; a caption that holds "(COM" without digits
                                    // and a closing parenthesis leaves com empty.
                                    string com = string.Empty;
                                    if (regex.IsMatch(captionString))
                                    {
                                        com = regex.Match(captionString).Groups[1].Value;
                                    }
                                
                                    string description = managementObject["description"].ToString();
                                    // With com "COM7" and description "USB Serial Port" the
                                    // display text is "COM7: USB Serial Port"; com must not be
                                    // empty here, because the number parsed from it next would
                                    // throw and end the whole search.
                                    comPInfo.DisplayName = string.Format("{0}: {1}", com, description);
                                    
                                    // Here we extract the number of the COM port and convert it to an Integer value
                                    comPInfo.Number = int.Parse(com.Replace("COM", string.Empty));
                                    
                                    comPInfo.Description = description;

                                    comPortInfo.Add(comPInfo);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            // OrderBy is deferred, so the sort runs when the caller enumerates the result, over
            // the list as it stood at return.
            return comPortInfo.OrderBy(com => com.Number);
        }
    }
}
