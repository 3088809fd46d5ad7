/*
 * Reads a radiant zone name into a ZoneDescriptor. The regular expression looks for "REL_Z", a
 * digit from 1 to 6, an underscore and S, D or T anywhere in the name, because the pattern is not
 * anchored. The digit selects the RadiantZone value named "Zone" plus that digit, and the letter
 * selects the first RadiantZoneType whose name starts with it. For example, "REL_Z3_D" gives Zone3
 * and the first type beginning with D. A name with no match raises a DiagnosticsException. If no
 * enum value matches, the field keeps its default value.
 */
using System;
using Sytavio.Sidekick.Diagnostics.Interfaces;
using Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation;
using Sytavio.Sidekick.Diagnostics.Utilities;
using System.Text.RegularExpressions;
using Unity;

namespace Sytavio.Sidekick.Diagnostics.Services
{
    class RadiantZoneNameParser: IRadiantZoneNameParser
    {
        public ZoneDescriptor Parse(string name)
        {            
            string zoneIdPrefix = "REL_Z";

            string pattern = string.Format(@"{0}([123456])_([SDT])", zoneIdPrefix);

            var regex = new Regex(pattern);
            
            var m = regex.Match(name);
            if (m.Success)
            {
                var descriptor = new ZoneDescriptor();
                uint zoneNumber = uint.Parse(m.Groups["1"].Value);
                foreach (var zone in Enum.GetValues(typeof(RadiantZone)))
                    if (zone.ToString() == ("Zone" + zoneNumber))
                    {
                        descriptor.Zone = (RadiantZone)zone;
                        break;
                    }


                string typeName = m.Groups["2"].Value;
                foreach (var zoneType in Enum.GetValues(typeof(RadiantZoneType)))
                    if (zoneType.ToString().StartsWith(typeName))
                    {
                        descriptor.Type = (RadiantZoneType)zoneType;
                        break;
                    }
                return descriptor;
            }
            else 
            {
				throw new DiagnosticsException("{0} is not a correct name for a radiant hob zone", name);
            }
        }
    }
}
