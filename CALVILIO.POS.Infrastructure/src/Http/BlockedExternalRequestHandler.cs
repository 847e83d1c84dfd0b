/*
 * Answers a request with 403 Forbidden and a localized plain-text message that names the requested
 * URL. The base class's Handle runs Process and then closes the response.
 */
using System;
using System.Net;
using System.Text;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;


namespace CALVILIO.POS.Infrastructure.Http
{
    public class BlockedExternalRequestHandler : HttpHandler
    {
        protected override void Process()
        {
            var uriBuilder = new UriBuilder(Context.Request.Url);
            // Only the host changes, so the message shows the same scheme, port, path and query
            // addressed to localhost.
            uriBuilder.Host = "localhost";
            string message = Localize.Text(Msg.MSG_EXTERNAL_REQUEST_NOT_ALLOWED, uriBuilder.Uri);
            Response.StatusCode = (int)HttpStatusCode.Forbidden;
            Response.StatusDescription = HttpStatusCode.Forbidden.ToString();
            byte[] messageBytes = Encoding.UTF8.GetBytes(message);
            Response.ContentEncoding = Encoding.UTF8;
            Response.ContentType = "text/plain; charset=utf-8";
            // The byte length is known up front, so the body goes out with a fixed Content-Length
            // instead of being chunked.
            Response.ContentLength64 = messageBytes.Length;
            Response.SendChunked = false;
            Response.OutputStream.Write(messageBytes, 0, messageBytes.Length);
            Response.OutputStream.Flush();
        }
    }
}
