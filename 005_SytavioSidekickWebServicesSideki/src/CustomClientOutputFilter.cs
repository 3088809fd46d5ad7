/*
 * Secures each outgoing client message with a UsernameToken. On the first call in a session, it
 * reads the username and password from the entry executable's configuration, builds the token and
 * stores it in the session as a RequestState; later calls reuse that token. It adds the token, a
 * signature and body encryption based on it, and a header giving the client's entry-assembly
 * version.
 */
using System;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security.Tokens;
using System.Xml;
using System.Diagnostics;
using System.Configuration;
using System.Reflection;
using Sytavio.Sidekick.WebServices.SidekickPCSecurityFilter.Properties;

namespace Sytavio.Sidekick.WebServices.SidekickPCSecurityFilter
{    
    public class CustomClientOutputFilter : SendSecurityFilter
    {
        public CustomClientOutputFilter(CustomClientPolicyAssertion parentAssertion)
            : base(parentAssertion.ServiceActor, true)
        {
        }

        public override void SecureMessage(SoapEnvelope envelope, Security security)
        {
            RequestState requestState = envelope.Context.SessionState.Get<RequestState>();
            UsernameToken clientToken = null;

            // No RequestState in the session means this is the first request, so credentials are
            // loaded from configuration.
            if (null == requestState)
            {
                // Settings come from the "SidekickWebServiceConfiguration" section under
                // applicationSettings in the entry executable's config file.
                Configuration configFile = ConfigurationManager.OpenExeConfiguration(Assembly.GetEntryAssembly().Location);

                ConfigurationSectionGroup applicationConfiguration = configFile.GetSectionGroup("applicationSettings");
                ClientSettingsSection localConfiguration = applicationConfiguration.Sections.Get("SidekickWebServiceConfiguration") as ClientSettingsSection;
                SettingElement setting = localConfiguration.Settings.Get("username");
                string username = setting.Value.ValueXml.InnerText;
                
                setting = localConfiguration.Settings.Get("password");
                string password = setting.Value.ValueXml.InnerText;

                if ((username == null) || (password == null))
                {
                    throw new Exception(Resources.AuthenticationError);
                }

                // The password is sent in plain text inside the token, while the signature and
                // encryption below are keyed from this token.
                clientToken = new UsernameToken( username,
                        password, PasswordOption.SendPlainText );
                requestState = new RequestState(clientToken);
                // Storing the state lets later requests reuse the same token and gives the input
                // filter the token it checks replies against.
                envelope.Context.SessionState.Set<RequestState>(requestState);

                // Event-log failures are swallowed so that logging problems never stop the message
                // from being sent.
                try
                {
                    EventLog log = new EventLog("Application", Environment.MachineName, "Microsoft WSE 3.0");
                    log.WriteEntry(string.Format("{0} UsernameToken: {1}Id = {2}{1}Username = {3}{1}Client Version = Calling: {4} , Entry: {5}, Executing: {6}", Assembly.GetEntryAssembly().GetName().ToString(), Environment.NewLine, clientToken.Id, clientToken.Username, Assembly.GetCallingAssembly().GetName().Version.ToString(), Assembly.GetEntryAssembly().GetName().Version.ToString(), Assembly.GetExecutingAssembly().GetName().Version.ToString()), EventLogEntryType.Information);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                clientToken = (UsernameToken)requestState.ClientToken;
            }

            // The token, a signature and an EncryptedData element all use the same client token,
            // matching what the input filter requires.
            security.Tokens.Add(clientToken);
            security.Elements.Add(new MessageSignature(clientToken));
            security.Elements.Add(new EncryptedData(clientToken));


            // Add Assembly information upon output to server.
            //
            XmlElement assemblyElem = envelope.CreateElement("ClientAssemblyInfo");
            XmlElement assemblyVersionElem = envelope.CreateElement("ClientAssemblyVersion");
            assemblyVersionElem.InnerText = Assembly.GetEntryAssembly().GetName().Version.ToString();

            assemblyElem.AppendChild(assemblyVersionElem);
            envelope.Header.AppendChild(assemblyElem);
        }
    }
}
