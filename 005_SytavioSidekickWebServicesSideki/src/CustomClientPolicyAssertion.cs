using System;
using System.Collections.Generic;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Security.Tokens;
using Microsoft.Web.Services3.Security;
using System.Xml;

namespace Sytavio.Sidekick.WebServices.SidekickPCSecurityFilter
{
    /// <summary>
    /// Client-only policy: it supplies filters for outgoing requests and incoming responses, and
    /// none on the service side.
    /// </summary>
    public class CustomClientPolicyAssertion : SecurityPolicyAssertion
    {

        #region SecurityPolicyAssertion Members

        public override SoapFilter CreateClientOutputFilter(FilterCreationContext context)
        {
            return new CustomClientOutputFilter(this);
        }

        public override SoapFilter CreateClientInputFilter(FilterCreationContext context)
        {
            return new CustomClientInputFilter(this);
        }

        public override SoapFilter CreateServiceInputFilter(FilterCreationContext context)
        {
            //
            // This sample doesn't provide a service input filter.
            //
            return null;
        }

        public override SoapFilter CreateServiceOutputFilter(FilterCreationContext context)
        {
            //
            // This sample doesn't provide a service output filter.
            //
            return null;
        }

        /// <summary>
        /// The assertion carries no settings in its serialized form. Only its element is consumed,
        /// so the reader ends up positioned after it.
        /// </summary>
        public override void ReadXml(XmlReader reader, IDictionary<string, System.Type> extensions)
        {
            if (reader == null)
                throw new System.ArgumentNullException("reader");
            if (extensions == null)
                throw new System.ArgumentNullException("extensions");

            // Find out an alias associated with the assertion used in the serialized form of a custom assertion.
            //
            string alias = null;
            // The alias is the first key registered for this type in the policy's extensions.
            foreach (string s in extensions.Keys)
            {
                if (extensions[s] == typeof(CustomClientPolicyAssertion))
                {
                    alias = s;
                    break;
                }
            }

            // Skip serialized custom assertion content in XmlReader; so the next call to the reader
            // starts from the element right after serialized custom assertion.
            reader.ReadStartElement(alias);
        }

        #endregion
    }
}
