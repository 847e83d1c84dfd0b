using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.API
{
    public static class HttpRequestExceptionExtensions
    {
        private static readonly Regex STATUS_CODE = new Regex(@"\b(\d{3}) \(");

        extension(HttpRequestException ex)
        {
            /// <summary>
            /// The status code of the answer that failed, as the exception's message tells it
            /// ("... 404 (Not Found)"); none when no answer came.
            /// </summary>
            public HttpStatusCode? StatusCode
            {
                get
                {
                    var match = STATUS_CODE.Match(ex.Message ?? "");
                    return match.Success ? (HttpStatusCode)int.Parse(match.Groups[1].Value) : null;
                }
            }
        }
    }
}
