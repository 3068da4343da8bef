/*
 * Checks whether a map server answers, using a WebClient that goes through the system proxy with
 * the current user's credentials and applies a configurable timeout to each request.
 * MapServerIsReachable downloads a test page with a five-second timeout and returns true only when
 * the reply contains "head"; any error is logged and gives false.
 */
using System;
using System.Linq;
using System.Net;
using log4net;

namespace QuareTix.MeteoSynModul
{
    public class ProxyfiedWebClient : WebClient
    {
        private int _timeOut;

        public ProxyfiedWebClient()
        {
            TimeOut = 10000;
            UseSysProxy();
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);
            // WebClient has no timeout setting of its own, so TimeOut is applied to each request
            // as it is created and later changes affect later requests.
            if (result != null) result.Timeout = TimeOut;

            return result;
        }

        public int TimeOut
        {
            get { return _timeOut; }
            set { _timeOut = value; }
        }

        void UseSysProxy()
        {
            UseDefaultCredentials = true;

            IWebProxy proxy = WebRequest.GetSystemWebProxy();
            Proxy = proxy;
            // The logged-on user's credentials are passed to the proxy as well as to the target
            // server.
            Proxy.Credentials = CredentialCache.DefaultCredentials;
        }
    }

    public class WebHelper
    {
        const string TestUrl = "http://tiles.meteo-host.example/map";

        public bool MapServerIsReachable()
        {
            using (var webclient = new ProxyfiedWebClient())
            {
                webclient.TimeOut = 5000;

                try
                {
                    string weburl = webclient.DownloadString(TestUrl);
                    return weburl.Contains("head");
                }
                catch (Exception e)
                {
                    ILog log = LogManager.GetLogger(typeof (WebHelper));
                    log.Error("Server not reachable", e);
                    return false;
                }
            }
        }
    }
}
