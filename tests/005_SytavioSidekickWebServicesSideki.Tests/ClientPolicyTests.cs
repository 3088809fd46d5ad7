using System;
using System.Xml;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;
using Sytavio.Sidekick.WebServices.SidekickPCSecurityFilter;
using Xunit;

namespace SidekickPCSecurityFilter.Tests
{
    public class ClientPolicyTests
    {
        // Runs as the entry program of its own application domain, as in the program that sends requests.
        public static int Main()
        {
            var policy = new CustomClientPolicyAssertion();
            var envelope = new SoapEnvelope();
            policy.CreateClientOutputFilter(new FilterCreationContext()).ProcessMessage(envelope);
            policy.CreateClientInputFilter(new FilterCreationContext()).ProcessMessage(envelope);
            AppDomain.CurrentDomain.SetData("envelope", envelope.OuterXml);
            return 0;
        }

        [Fact]
        public void OutputFilterAddsConfiguredUsernameTokenThatInputFilterAccepts()
        {
            var domain = AppDomain.CreateDomain("client", null, AppDomain.CurrentDomain.SetupInformation);
            Assert.Equal(0, domain.ExecuteAssembly(typeof(ClientPolicyTests).Assembly.Location));
            var envelope = new XmlDocument();
            envelope.LoadXml((string)domain.GetData("envelope"));
            AppDomain.Unload(domain);

            var ns = new XmlNamespaceManager(envelope.NameTable);
            ns.AddNamespace("wsse", Microsoft.Web.Services3.Security.Security.Namespace);
            ns.AddNamespace("soap", SoapEnvelope.Namespace);
            Assert.Equal("tech", envelope.SelectSingleNode("//soap:Header/wsse:Security/wsse:UsernameToken/wsse:Username", ns).InnerText);
            Assert.NotNull(envelope.SelectSingleNode("//soap:Header/ClientAssemblyInfo/ClientAssemblyVersion", ns));
        }

        [Fact]
        public void InputFilterRefusesMessageWithoutSecurity()
        {
            var envelope = new SoapEnvelope();
            envelope.Context.SessionState.Set(new RequestState(new UsernameToken("tech", "secret", PasswordOption.SendPlainText)));

            var filter = new CustomClientPolicyAssertion().CreateClientInputFilter(new FilterCreationContext());
            Assert.Throws<Exception>(() => filter.ProcessMessage(envelope));
        }
    }
}
