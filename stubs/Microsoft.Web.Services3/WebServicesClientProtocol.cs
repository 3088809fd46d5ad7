// Stand-in for Web Services Enhancements 3.0 (not served by any package registry): the base of a
// WSE web service client. Its requests and responses pass through the filters of the policy named
// by SetPolicy, read from the policy file that the microsoft.web.services3 configuration section
// names. Messages are sent as plain SOAP 1.1; RequireMtom is kept but MTOM encoding is not done.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Web.Services3.Design;

namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        private List<PolicyAssertion> policy = new List<PolicyAssertion>();

        // One context for all the calls of this client, so that the session state lasts between them.
        private readonly SoapContext context = new SoapContext();

        public bool RequireMtom { get; set; }

        public void SetPolicy(string policyName)
        {
            policy = Configuration.WebServicesConfiguration.LoadPolicy(policyName);
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            return new SoapWebRequest((HttpWebRequest)base.GetWebRequest(uri), this);
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            return ((SoapWebRequest)request).Send();
        }

        internal byte[] Filter(byte[] message, bool output)
        {
            SoapEnvelope envelope = new SoapEnvelope(context);
            envelope.Load(new MemoryStream(message));
            XmlElement body = envelope.Body;
            XmlNode first = body == null ? null : body.SelectSingleNode("*");
            if (!output && first != null && first.LocalName == "Fault")
            {
                return message;
            }
            envelope.EnsureHeader();
            foreach (PolicyAssertion assertion in policy)
            {
                SoapFilter filter = output
                    ? assertion.CreateClientOutputFilter(new FilterCreationContext())
                    : assertion.CreateClientInputFilter(new FilterCreationContext());
                SoapFilterResult outcome;
                try
                {
                    outcome = filter == null ? SoapFilterResult.Continue : filter.ProcessMessage(envelope);
                }
                catch (Exception e) when (!output)
                {
                    // The exception carries the response as it was received, before any filter changed it.
                    SoapEnvelope received = new SoapEnvelope(context);
                    received.Load(new MemoryStream(message));
                    throw new ResponseProcessingException("WSE: the response message was refused by the client policy: " + e.Message, e, received);
                }
                if (outcome == SoapFilterResult.Terminate)
                {
                    break;
                }
            }
            MemoryStream result = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(result, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                envelope.Save(writer);
            }
            return result.ToArray();
        }
    }

    /// <summary>Collects the request, then filters and sends it when the response is asked for.</summary>
    internal class SoapWebRequest : WebRequest
    {
        private readonly HttpWebRequest inner;
        private readonly WebServicesClientProtocol client;
        private readonly MemoryStream body = new MemoryStream();

        public SoapWebRequest(HttpWebRequest inner, WebServicesClientProtocol client)
        {
            this.inner = inner;
            this.client = client;
        }

        public override string Method { get { return inner.Method; } set { inner.Method = value; } }
        public override string ContentType { get { return inner.ContentType; } set { inner.ContentType = value; } }
        public override long ContentLength { get { return inner.ContentLength; } set { } }
        public override WebHeaderCollection Headers { get { return inner.Headers; } set { inner.Headers = value; } }
        public override Uri RequestUri { get { return inner.RequestUri; } }
        public override int Timeout { get { return inner.Timeout; } set { inner.Timeout = value; } }
        public override ICredentials Credentials { get { return inner.Credentials; } set { inner.Credentials = value; } }
        public override bool UseDefaultCredentials { get { return inner.UseDefaultCredentials; } set { inner.UseDefaultCredentials = value; } }
        public override bool PreAuthenticate { get { return inner.PreAuthenticate; } set { inner.PreAuthenticate = value; } }
        public override string ConnectionGroupName { get { return inner.ConnectionGroupName; } set { inner.ConnectionGroupName = value; } }
        public override IWebProxy Proxy { get { return inner.Proxy; } set { inner.Proxy = value; } }

        public override Stream GetRequestStream()
        {
            return body;
        }

        public override void Abort()
        {
            inner.Abort();
        }

        public override WebResponse GetResponse()
        {
            return Send();
        }

        internal WebResponse Send()
        {
            byte[] request = client.Filter(body.ToArray(), true);
            inner.ContentLength = request.Length;
            using (Stream stream = inner.GetRequestStream())
            {
                stream.Write(request, 0, request.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)inner.GetResponse();
            }
            catch (WebException e) when (e.Response is HttpWebResponse && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.InternalServerError)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (MemoryStream received = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(received);
                byte[] message = received.Length > 0 && response.ContentType.Contains("xml") ? client.Filter(received.ToArray(), false) : received.ToArray();
                return new SoapWebResponse(response, message);
            }
        }
    }

    /// <summary>The response as it came out of the input filters.</summary>
    internal class SoapWebResponse : WebResponse
    {
        private readonly WebHeaderCollection headers;
        private readonly Uri responseUri;
        private readonly byte[] message;

        public SoapWebResponse(HttpWebResponse response, byte[] message)
        {
            headers = response.Headers;
            responseUri = response.ResponseUri;
            this.message = message;
        }

        public override string ContentType { get { return "text/xml; charset=utf-8"; } set { } }
        public override long ContentLength { get { return message.Length; } set { } }
        public override WebHeaderCollection Headers { get { return headers; } }
        public override Uri ResponseUri { get { return responseUri; } }

        public override Stream GetResponseStream()
        {
            return new MemoryStream(message);
        }
    }
}

namespace Microsoft.Web.Services3.Configuration
{
    /// <summary>
    /// The microsoft.web.services3 configuration section; its policy element names the policy file:
    /// &lt;policies&gt; with &lt;extensions&gt; (an alias and assembly-qualified type for each assertion)
    /// and named &lt;policy&gt; elements listing assertions by alias.
    /// </summary>
    public class WebServicesConfiguration : IConfigurationSectionHandler
    {
        public string PolicyFileName { get; private set; }

        public object Create(object parent, object configContext, XmlNode section)
        {
            XmlElement policyElement = section.SelectSingleNode("policy") as XmlElement;
            return new WebServicesConfiguration { PolicyFileName = policyElement == null ? null : policyElement.GetAttribute("fileName") };
        }

        internal static List<PolicyAssertion> LoadPolicy(string policyName)
        {
            WebServicesConfiguration configuration = ConfigurationManager.GetSection("microsoft.web.services3") as WebServicesConfiguration;
            if (configuration == null || string.IsNullOrEmpty(configuration.PolicyFileName))
            {
                throw new ConfigurationErrorsException("No policy file is configured in the microsoft.web.services3 section.");
            }
            XmlDocument file = new XmlDocument();
            file.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, configuration.PolicyFileName));

            Dictionary<string, Type> extensions = new Dictionary<string, Type>();
            XmlElement policyElement = null;
            foreach (XmlElement element in file.DocumentElement.SelectNodes("*"))
            {
                if (element.LocalName == "extensions")
                {
                    foreach (XmlElement extension in element.SelectNodes("*"))
                    {
                        extensions[extension.GetAttribute("name")] = Type.GetType(extension.GetAttribute("type"), true);
                    }
                }
                else if (element.LocalName == "policy" && element.GetAttribute("name") == policyName)
                {
                    policyElement = element;
                }
            }
            if (policyElement == null)
            {
                throw new ConfigurationErrorsException("The policy '" + policyName + "' is not in " + configuration.PolicyFileName + ".");
            }

            List<PolicyAssertion> assertions = new List<PolicyAssertion>();
            foreach (XmlElement element in policyElement.SelectNodes("*"))
            {
                Type type;
                if (!extensions.TryGetValue(element.LocalName, out type))
                {
                    throw new ConfigurationErrorsException("The policy assertion '" + element.LocalName + "' has no extension.");
                }
                PolicyAssertion assertion = (PolicyAssertion)Activator.CreateInstance(type);
                XmlReader reader = new XmlNodeReader(element);
                reader.MoveToContent();
                assertion.ReadXml(reader, extensions);
                assertions.Add(assertion);
            }
            return assertions;
        }
    }
}
