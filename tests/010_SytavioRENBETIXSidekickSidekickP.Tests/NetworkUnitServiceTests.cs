using RENDANOR.FUMS.Api;
using Sytavio.ClientDbUpdater.Tests;
using Xunit;

namespace SidekickPC.Tests
{
    public class NetworkUnitServiceTests
    {
        // What frmNetworkUnit asks the FUMS service, through its client, with the stand-in server as proxy.
        [Fact]
        public void UnitIsFoundByApplianceAndByMacAndASpareTakesItsPlace()
        {
            using (var server = new TestServer(TestServer.User("tech")))
            {
                // One unit is bound to the appliance. The other is a spare with no appliance, and
                // its root password is what the association should return.
                server.Write("fums.xml", "<fums><unit mac=\"78:45:61:92:4b:a6\" pnc=\"911539187\" elc=\"00\" sn=\"12345678\" rootPassword=\"old\" spare=\"false\" />" +
                    "<unit mac=\"78:45:61:92:4b:b7\" rootPassword=\"root-b7\" spare=\"true\" /></fums>");
                var client = new FumsManagementApiClient("https://fleet-server.example/fums/Api/V1/Management/",
                    new FumsProxySettings { ConnectionType = ProxyConnectionType.Manuel, ProxyAddress = server.Proxy, UseDefaultCredentials = true }, "tech", "secret");

                Assert.Equal("78:45:61:92:4b:a6", client.GetMacFromAppliance("911539187", "00", "12345678").MacAddress);
                var appliance = client.GetApplianceFromMac("78:45:61:92:4b:a6");
                Assert.Equal("911539187 00 12345678", appliance.PNC + " " + appliance.ELC + " " + appliance.SN);

                // Puts the spare b7 in place of a6 for the appliance. Afterwards the appliance
                // resolves to b7, and a6 resolves to nothing.
                var association = client.AssociateNetworkUnit("78:45:61:92:4b:b7", "78:45:61:92:4b:a6", "911539187", "00", "12345678");
                // On failure, the message lists the problems the service detected.
                Assert.True(association.Success, string.Join(";", association.DetectedProblems));
                Assert.Equal("root-b7", association.RootPassword);
                Assert.Equal("78:45:61:92:4b:b7", client.GetMacFromAppliance("911539187", "00", "12345678").MacAddress);
                Assert.False(client.GetApplianceFromMac("78:45:61:92:4b:a6").Success);
            }
        }
    }
}
