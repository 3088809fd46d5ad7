// Stand-in for Web Services Enhancements 3.0 (not served by any package registry): the SOAP envelope,
// its per-call context, the filter base class and the exception for a response the filters refuse,
// written from the project's calls.
using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using System.Xml;

namespace Microsoft.Web.Services3
{
    /// <summary>A SOAP 1.1 message as an XML document, with the context of the call it belongs to.</summary>
    public class SoapEnvelope : XmlDocument
    {
        public const string Namespace = "http://schemas.xmlsoap.org/soap/envelope/";

        public SoapEnvelope()
        {
            Context = new SoapContext();
            AppendChild(CreateElement("soap", "Envelope", Namespace));
            DocumentElement.AppendChild(CreateElement("soap", "Header", Namespace));
            DocumentElement.AppendChild(CreateElement("soap", "Body", Namespace));
        }

        internal SoapEnvelope(SoapContext context)
        {
            Context = context;
        }

        public SoapContext Context { get; private set; }

        internal void EnsureHeader()
        {
            if (Header == null)
            {
                DocumentElement.InsertBefore(CreateElement(DocumentElement.Prefix, "Header", Namespace), Body);
            }
        }

        public XmlElement Header
        {
            get { return (XmlElement)DocumentElement.GetElementsByTagName("Header", Namespace)[0]; }
        }

        public XmlElement Body
        {
            get { return (XmlElement)DocumentElement.GetElementsByTagName("Body", Namespace)[0]; }
        }

        /// <summary>The SOAP fault the body holds, with its faultcode and faultstring; null when it holds none.</summary>
        public SoapException Fault
        {
            get
            {
                XmlElement fault = Body == null ? null : (XmlElement)Body.SelectSingleNode("*[local-name()='Fault']");
                if (fault == null)
                {
                    return null;
                }
                XmlNode code = fault.SelectSingleNode("*[local-name()='faultcode']");
                XmlNode text = fault.SelectSingleNode("*[local-name()='faultstring']");
                XmlNode actor = fault.SelectSingleNode("*[local-name()='faultactor']");
                XmlQualifiedName faultCode = SoapException.ClientFaultCode;
                if (code != null)
                {
                    string[] parts = code.InnerText.Trim().Split(':');
                    faultCode = new XmlQualifiedName(parts[parts.Length - 1], parts.Length > 1 ? code.GetNamespaceOfPrefix(parts[0]) : string.Empty);
                }
                return new SoapException(text == null ? string.Empty : text.InnerText, faultCode, actor == null ? null : actor.InnerText);
            }
        }
    }

    /// <summary>Thrown when the input filters refuse a response; Response is the message as it came.</summary>
    public class ResponseProcessingException : Exception
    {
        public ResponseProcessingException(string message, Exception innerException, SoapEnvelope response)
            : base(message, innerException)
        {
            Response = response;
        }

        public SoapEnvelope Response { get; private set; }
    }

    public class SoapContext
    {
        public SoapContext()
        {
            SessionState = new SessionState();
        }

        public SessionState SessionState { get; private set; }
    }

    /// <summary>State kept across the calls of one session, one object per type.</summary>
    public class SessionState
    {
        private readonly Dictionary<Type, object> items = new Dictionary<Type, object>();

        public T Get<T>()
        {
            object value;
            return items.TryGetValue(typeof(T), out value) ? (T)value : default(T);
        }

        public void Set<T>(T value)
        {
            items[typeof(T)] = value;
        }
    }

    public enum SoapFilterResult
    {
        Continue,
        Terminate
    }

    /// <summary>One step of the pipeline a message passes through before it is sent or after it is received.</summary>
    public abstract class SoapFilter
    {
        public abstract SoapFilterResult ProcessMessage(SoapEnvelope envelope);
    }
}
