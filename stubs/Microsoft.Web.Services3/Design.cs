// Stand-in for Web Services Enhancements 3.0 (not served by any package registry): policy
// assertions, which create the filters of a client's or a service's pipeline.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.Web.Services3.Design
{
    public class FilterCreationContext
    {
    }

    public abstract class PolicyAssertion
    {
        public abstract SoapFilter CreateClientOutputFilter(FilterCreationContext context);

        public abstract SoapFilter CreateClientInputFilter(FilterCreationContext context);

        public abstract SoapFilter CreateServiceInputFilter(FilterCreationContext context);

        public abstract SoapFilter CreateServiceOutputFilter(FilterCreationContext context);

        public virtual void ReadXml(XmlReader reader, IDictionary<string, Type> extensions)
        {
        }
    }

    public abstract class SecurityPolicyAssertion : PolicyAssertion
    {
        protected SecurityPolicyAssertion()
        {
            ServiceActor = string.Empty;
        }

        public string ServiceActor { get; set; }
    }
}
