using System;
using System.Net;

namespace PellaTix
{
    public class MyWebClient : WebClient
    {
        private int _TO;

        public MyWebClient (int  msTimeOut)
        {
            _TO = msTimeOut;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            WebRequest lWebRequest = base.GetWebRequest(uri);
            lWebRequest.Timeout = _TO;
            lWebRequest.Proxy = null;
            return lWebRequest;
        }
    }
}
