/*
 * WebClient that applies a caller-given timeout, in milliseconds, to every request it creates.
 */
using System;
using System.Net;

namespace PellaTix
{
    public class MyWebClient : WebClient
    {
        private int _timeout;

        public MyWebClient (int  msTimeOut)
        {
            _timeout = msTimeOut;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest lWebRequest = base.GetWebRequest(uri);
            lWebRequest.Timeout = _timeout;
            // No proxy is used; requests go straight to the host.
            lWebRequest.Proxy = null;
            return lWebRequest;
        }
    }
}
