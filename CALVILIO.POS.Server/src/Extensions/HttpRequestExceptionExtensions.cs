using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace CALVILIO.POS.Server.Extensions
{
    public static class HttpRequestExceptionExtensions
    {
        /// <summary>
        /// The status code of the response that made EnsureSuccessStatusCode throw, read from the
        /// exception's message (this framework keeps no property for it); null when there is none.
        /// </summary>
        public static HttpStatusCode? StatusCode(this HttpRequestException exception)
        {
            var match = Regex.Match(exception.Message, @"\b([1-5]\d\d)\b");
            return match.Success ? (HttpStatusCode)int.Parse(match.Groups[1].Value) : (HttpStatusCode?)null;
        }
    }
}
