/*
 * Holds the client token in the session so the output filter can reuse it and the input filter can
 * check replies against it.
 */
using Microsoft.Web.Services3.Security.Tokens;

namespace Sytavio.Sidekick.WebServices.SidekickPCSecurityFilter
{
    public class RequestState
    {
        private SecurityToken clientToken;
        
        public RequestState(SecurityToken cToken)
        {
            clientToken = cToken;
        }

        public SecurityToken ClientToken
        {
            get { return clientToken; }
        }
    }
}
