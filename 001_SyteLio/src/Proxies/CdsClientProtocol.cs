// The part the CDS SOAP clients share, as each generated client holds it
// (see WSServiceCatalogImplService.cs): the endpoint that EndPointManager resolves from the
// CdsRedirect list, and the cdsRedirect header when the calls go through a proxy.
namespace SyteLio {
    using System;
    using System.Net;
    using System.Web.Services.Protocols;

    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CdsClientProtocol : SoapHttpClientProtocol {

        private string redirectUrl_;

        protected CdsClientProtocol(string url) {
            EndPointManagerResult epMng = EndPointManager.resolve(this, url);
            if (epMng.ProxyServer != null && epMng.ProxyServer.Length > 0) {
                Url = epMng.ProxyServer;
                redirectUrl_ = epMng.DestinationEndPoint;
            } else {
                Url = epMng.DestinationEndPoint;
            }
            this.PreAuthenticate = true;
            this.EnableDecompression = true;
        }

        protected override WebRequest GetWebRequest(Uri uri) {
            WebRequest request = base.GetWebRequest(uri);
            if (!string.IsNullOrEmpty(redirectUrl_)) {
                request.Headers.Add("cdsRedirect", redirectUrl_);
            }
            return request;
        }
    }
}
