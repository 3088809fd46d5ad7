// The FUMS unit management service of the stand-in server: POST .../Management/<Op> with a JSON body
// and HTTP Basic authentication with a web-service user of users.xml. The network units come from
// fums.xml (<unit mac="" pnc="" elc="" sn="" rootPassword="" spare="true|false"/>); an association
// is written back to it.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SidekickServer
{
    public class FumsService
    {
        private readonly string dataFolder;

        public FumsService(string dataFolder)
        {
            this.dataFolder = dataFolder;
        }

        public Response Handle(Request request, string operation)
        {
            string authorization = request.Header("Authorization") ?? "";
            string[] credentials = authorization.StartsWith("Basic ")
                ? Encoding.ASCII.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(new[] { ':' }, 2) : new string[0];
            XmlElement user = credentials.Length == 2 ? UpdateService.FindUser(dataFolder, credentials[0]) : null;
            if (user == null || user.GetAttribute("password") != credentials[1])
            {
                return new Response(401, "text/plain", "Unauthorized");
            }
            JObject input = request.Body.Length == 0 ? new JObject() : JObject.Parse(Encoding.UTF8.GetString(request.Body));
            Func<string, string> arg = name => (string)input[name];
            Console.WriteLine("  FUMS {0} {1}", operation, input.ToString(Newtonsoft.Json.Formatting.None));
            lock (this)
            {
                XmlDocument units = new XmlDocument();
                string file = Path.Combine(dataFolder, "fums.xml");
                units.Load(file);
                Func<string, string, XmlElement> unit = (attribute, value) => units.DocumentElement.SelectNodes("unit").Cast<XmlElement>()
                    .FirstOrDefault(u => string.Equals(u.GetAttribute(attribute), value, StringComparison.OrdinalIgnoreCase));
                object result;
                switch (operation)
                {
                    case "Ping":
                        result = Success(null);
                        break;
                    case "GetMacFromAppliance":
                        XmlElement appliance = units.DocumentElement.SelectNodes("unit").Cast<XmlElement>().FirstOrDefault(u =>
                            u.GetAttribute("pnc") == arg("PNC") && u.GetAttribute("elc") == arg("ELC") && u.GetAttribute("sn") == arg("SN"));
                        result = appliance == null ? Failure("No network unit is associated with the appliance " + arg("PNC") + " " + arg("ELC") + " " + arg("SN"))
                            : Success(new JProperty("MacAddress", appliance.GetAttribute("mac")));
                        break;
                    case "GetApplianceFromMac":
                        XmlElement byMac = unit("mac", arg("MacAddress"));
                        result = byMac == null || byMac.GetAttribute("pnc") == "" ? Failure("The network unit " + arg("MacAddress") + " is not associated with an appliance")
                            : Success(new JProperty("PNC", byMac.GetAttribute("pnc")), new JProperty("ELC", byMac.GetAttribute("elc")), new JProperty("SN", byMac.GetAttribute("sn")));
                        break;
                    case "AssociateNetworkUnit":
                        XmlElement spare = unit("mac", arg("MacAddressSpare"));
                        if (spare == null || spare.GetAttribute("spare") != "true")
                        {
                            result = Failure("The network unit " + arg("MacAddressSpare") + " is not a spare unit");
                            break;
                        }
                        XmlElement replaced = unit("mac", arg("MacAddressReplaced"));
                        if (replaced != null)
                        {
                            replaced.SetAttribute("pnc", "");
                            replaced.SetAttribute("elc", "");
                            replaced.SetAttribute("sn", "");
                        }
                        spare.SetAttribute("pnc", arg("PNC"));
                        spare.SetAttribute("elc", arg("ELC"));
                        spare.SetAttribute("sn", arg("SN"));
                        spare.SetAttribute("spare", "false");
                        units.Save(file);
                        string rootPassword;
                        lock (typeof(TobyEmden.Security.Encryption.Crypto))
                        {
                            rootPassword = Sytavio.ClientDbUpdater.Encryption.SecurityHelper.EncryptString(spare.GetAttribute("rootPassword"));
                        }
                        result = Success(new JProperty("RootPassword", rootPassword));
                        break;
                    default:
                        return new Response(404, "text/plain", "Unknown operation " + operation);
                }
                return new Response(200, "application/json", JsonConvert.SerializeObject(result));
            }
        }

        private static JObject Success(params JProperty[] values)
        {
            JObject result = new JObject(new JProperty("Success", true), new JProperty("DetectedProblems", new JArray()));
            foreach (JProperty value in values ?? new JProperty[0])
            {
                result.Add(value);
            }
            return result;
        }

        private static JObject Failure(string problem)
        {
            return new JObject(new JProperty("Success", false), new JProperty("DetectedProblems", new JArray(problem)));
        }
    }
}
