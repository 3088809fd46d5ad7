// Stand-in for Web Services Enhancements 3.0 (not served by any package registry): WS-Security
// headers with username tokens, written from the project's calls. Signing and encryption are
// recorded in the header as references to the token that would do them; nothing is encrypted.
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3.Security
{
    public interface ISecurityElement
    {
    }

    public class MessageSignature : ISecurityElement
    {
        public MessageSignature(SecurityToken signingToken)
        {
            SigningToken = signingToken;
        }

        public SecurityToken SigningToken { get; private set; }
    }

    public class EncryptedData : ISecurityElement
    {
        public EncryptedData(SecurityToken securityToken)
        {
            SecurityToken = securityToken;
        }

        public SecurityToken SecurityToken { get; private set; }
    }

    /// <summary>The WS-Security header of one message: its tokens and what they sign or encrypt.</summary>
    public class Security
    {
        public const string Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        public Security()
        {
            Tokens = new List<SecurityToken>();
            Elements = new List<ISecurityElement>();
        }

        public List<SecurityToken> Tokens { get; private set; }

        public List<ISecurityElement> Elements { get; private set; }

        internal XmlElement GetXml(XmlDocument document)
        {
            XmlElement header = document.CreateElement("wsse", "Security", Namespace);
            foreach (SecurityToken token in Tokens)
            {
                header.AppendChild(token.GetXml(document));
            }
            foreach (ISecurityElement element in Elements)
            {
                MessageSignature signature = element as MessageSignature;
                EncryptedData encrypted = element as EncryptedData;
                XmlElement reference = document.CreateElement("wsse", signature != null ? "Signature" : "EncryptedData", Namespace);
                reference.SetAttribute("TokenRef", (signature != null ? signature.SigningToken : encrypted.SecurityToken).Id);
                header.AppendChild(reference);
            }
            return header;
        }

        internal static Security Read(XmlElement header)
        {
            Security security = new Security();
            Dictionary<string, SecurityToken> byId = new Dictionary<string, SecurityToken>();
            foreach (XmlElement child in header.SelectNodes("*"))
            {
                if (child.LocalName == "UsernameToken")
                {
                    UsernameToken token = UsernameToken.Read(child);
                    byId[token.Id] = token;
                    security.Tokens.Add(token);
                }
            }
            foreach (XmlElement child in header.SelectNodes("*"))
            {
                SecurityToken token;
                if (!byId.TryGetValue(child.GetAttribute("TokenRef"), out token))
                {
                    continue;
                }
                if (child.LocalName == "Signature")
                {
                    security.Elements.Add(new MessageSignature(token));
                }
                else if (child.LocalName == "EncryptedData")
                {
                    security.Elements.Add(new EncryptedData(token));
                }
            }
            return security;
        }
    }

    /// <summary>Secures an outgoing message: the subclass fills its Security header.</summary>
    public abstract class SendSecurityFilter : SoapFilter
    {
        protected SendSecurityFilter(string serviceActor, bool clientSide)
        {
            ServiceActor = serviceActor;
            ClientSide = clientSide;
        }

        public string ServiceActor { get; private set; }

        public bool ClientSide { get; private set; }

        public abstract void SecureMessage(SoapEnvelope envelope, Security security);

        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            Security security = new Security();
            SecureMessage(envelope, security);
            envelope.Header.AppendChild(security.GetXml(envelope));
            return SoapFilterResult.Continue;
        }
    }

    /// <summary>Checks an incoming message: the subclass validates the Security header it carries.</summary>
    public abstract class ReceiveSecurityFilter : SoapFilter
    {
        protected ReceiveSecurityFilter(string serviceActor, bool clientSide)
        {
            ServiceActor = serviceActor;
            ClientSide = clientSide;
        }

        public string ServiceActor { get; private set; }

        public bool ClientSide { get; private set; }

        public abstract void ValidateMessageSecurity(SoapEnvelope envelope, Security security);

        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            XmlElement header = (XmlElement)envelope.Header.GetElementsByTagName("Security", Security.Namespace)[0];
            ValidateMessageSecurity(envelope, header == null ? null : Security.Read(header));
            return SoapFilterResult.Continue;
        }
    }
}

namespace Microsoft.Web.Services3.Security.Tokens
{
    public abstract class SecurityToken
    {
        protected SecurityToken(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        internal abstract XmlElement GetXml(XmlDocument document);

        public override bool Equals(object obj)
        {
            SecurityToken other = obj as SecurityToken;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }

    public enum PasswordOption
    {
        SendNone,
        SendHashed,
        SendPlainText
    }

    public class UsernameToken : SecurityToken
    {
        public UsernameToken(string username, string password, PasswordOption passwordOption)
            : this("SecurityToken-" + Guid.NewGuid(), username, password, passwordOption)
        {
        }

        private UsernameToken(string id, string username, string password, PasswordOption passwordOption)
            : base(id)
        {
            Username = username;
            Password = password;
            PasswordOption = passwordOption;
        }

        public string Username { get; private set; }

        public string Password { get; private set; }

        public PasswordOption PasswordOption { get; private set; }

        internal override XmlElement GetXml(XmlDocument document)
        {
            XmlElement token = document.CreateElement("wsse", "UsernameToken", Security.Namespace);
            token.SetAttribute("Id", Id);
            token.AppendChild(document.CreateElement("wsse", "Username", Security.Namespace)).InnerText = Username;
            // Only SendPlainText writes a Password element, so SendHashed sends no password here,
            // unlike WSE 3.0, which sends a password digest with a nonce and a creation time.
            if (PasswordOption == PasswordOption.SendPlainText)
            {
                token.AppendChild(document.CreateElement("wsse", "Password", Security.Namespace)).InnerText = Password;
            }
            return token;
        }

        internal static UsernameToken Read(XmlElement element)
        {
            XmlElement password = (XmlElement)element.GetElementsByTagName("Password", Security.Namespace)[0];
            return new UsernameToken(element.GetAttribute("Id"),
                element.GetElementsByTagName("Username", Security.Namespace)[0].InnerText,
                password == null ? null : password.InnerText,
                password == null ? PasswordOption.SendNone : PasswordOption.SendPlainText);
        }
    }

    /// <summary>Checks the username tokens a service receives against the password the subclass gives.</summary>
    public class UsernameTokenManager
    {
        public UsernameTokenManager()
        {
        }

        public UsernameTokenManager(XmlNodeList nodes)
        {
        }

        /// <summary>
        /// This always gives null, and nothing in this stub calls it, unlike WSE 3.0, whose default
        /// manager checks the token against Windows accounts.
        /// </summary>
        protected virtual string AuthenticateToken(UsernameToken token)
        {
            return null;
        }
    }
}
