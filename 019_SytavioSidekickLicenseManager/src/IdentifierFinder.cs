/*
 * Base for the hardware identifier finders: each subclass implements Find to fill the shared
 * ActivationIdentifiers list, and callers use GetIdentifiers, which runs Find and returns a
 * separate list holding the results. The protected helpers read WMI in two ways: a WQL query that
 * returns distinct trimmed values, or a class's instances that yield the first readable property
 * value. A property that can't be read on one object is skipped rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytavio.RENBETIX.Sidekick.Common;
using System.Management;

namespace Sytavio.Sidekick.LicenseManager
{
    internal abstract class IdentifierFinder : IIdentifierFinder
    {
        private List<ActivationIdentifier> activationIdentifiers;

        public IdentifierFinder()
        {
            activationIdentifiers = new List<ActivationIdentifier>();
        }
        public abstract void Find();



        public string Name
        {
            // The runtime type name is used, so each subclass reports its own class name without
            // overriding.
            get { return this.GetType().Name; }
        }

        public List<ActivationIdentifier> ActivationIdentifiers
        {
            get { return activationIdentifiers; }
        }

        public IList<ActivationIdentifier> GetIdentifiers()
        {
            List<ActivationIdentifier> result = new List<ActivationIdentifier>();
            // Find writes into the instance list; copying it afterwards means later Find calls
            // don't change a list already returned.
            this.Find();
            result.AddRange(this.ActivationIdentifiers);
            return result;
        }

        protected internal List<string> GetWMIValues(string query)
        {
            List<string> values = new List<string>();

            // The property is the text between the 7-character "SELECT " prefix and the next
            // space, e.g. "SELECT MACAddress from ..." gives "MACAddress". The query must
            // therefore start with SELECT and a single property name followed by a space.
            string property = query.Substring(7, query.IndexOf(" ", 7) - 7);

            try
            {
                using (ManagementObjectSearcher moSearcher = new ManagementObjectSearcher(query))
                {
                    using (ManagementObjectCollection moCol = moSearcher.Get())
                    {
                        foreach (ManagementObject moObj in moCol)
                        {
                            try
                            {
                                string v = moObj[property].ToString().Trim();
                                // Empty and duplicate values are dropped, keeping first-seen
                                // order.
                                if (v.Length > 0 && (values.Contains(v) == false)) values.Add(v);
                            }
                            catch { }
                        }
                    }
                }
            }
            catch { }

            return values;
        }

        protected internal string GetWMIIdentifier(string wmiClass, string wmiProperty, string wmiMustBeTrue)
        {
            string result = "";

            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                // Only instances whose flag property reads as "True" are considered, and the first
                // readable value wins.
                if (mo[wmiMustBeTrue].ToString() == "True" && result == "")
                {
                    try
                    {
                        result = mo[wmiProperty].ToString();
                        break;
                    }
                    catch { }
                }
            }

            return result;
        }

        protected internal string GetWMIIdentifier(string wmiClass, string wmiProperty)
        {
            string result = "";

            ManagementClass mc = new ManagementClass(wmiClass);
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                // The first instance with a non-null property wins, even if its value is empty; a
                // null property throws inside the try and moves on to the next instance.
                if (result == "")
                {
                    try
                    {
                        result = mo[wmiProperty].ToString();
                        break;
                    }
                    catch { }
                }
            }

            return result;
        }
    }
}
