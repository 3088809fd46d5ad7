using System;
using System.Linq;
using System.ServiceProcess;
using Microsoft.Win32;

namespace ServiceProcess
{
    /// <summary>
    /// Summary description for ServiceController.
    /// </summary>
    public class ServiceController
    {
        private System.ServiceProcess.ServiceStartMode m_StartUp;

        /// <summary>
        /// hold the windows service controller reference
        /// </summary>
        public System.ServiceProcess.ServiceController Current { get; set; }

        /// <summary>
        /// Reads startup type directly from the registry
        /// </summary>
        public System.ServiceProcess.ServiceStartMode StartUp
        {
            get
            {
                RegistryModifier reg = new RegistryModifier();
                // Reads the service's "Start" value straight from the registry.
                reg.SubKey = @"SYSTEM\CurrentControlSet\Services\" + this.Current.ServiceName;
                string startup = reg.Read("Start").ToString();
                // Parses the stored text as a ServiceStartMode name or number; an unknown value
                // throws.
                m_StartUp = (ServiceStartMode)Enum.Parse(typeof(ServiceStartMode), startup);
                return m_StartUp;
            }
        }

        /// <summary>
        /// Finds a service in the service collection by its name
        /// </summary>
        /// <param name="svcName">Service name to search for</param>
        /// <returns>true if service is found and initializes the Current object</returns>
        public bool Found(string svcName)
        {
            // Current is left as it was when no service matches; the name match is exact and case
            // sensitive.
            bool bolRet = false;
            System.ServiceProcess.ServiceController[] scServices = System.ServiceProcess.ServiceController.GetServices();
            for (int i = 0; i < scServices.Length; i++)
            {
                if (scServices[i].ServiceName == svcName)
                {
                    bolRet = true;
                    this.Current = scServices[i];
                    break;
                }
            }
            return bolRet;
        }

    }
}
