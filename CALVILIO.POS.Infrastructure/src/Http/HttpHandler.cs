/*
 * Base class for HttpListener request handlers. Handle stores the context, resets the per-request
 * flags and runs the subclass's Process, which reads the body with GetContent and answers through
 * the Return helpers. ReturnResponse writes a fixed-length body after SetupResponse picks the
 * caching headers and status from Cacheable and ErrorDescription; byte content is gzipped when
 * GZipResponse is set. Any exception from Process becomes a 500 with the message as the body and
 * is then rethrown, and the response is always closed at the end.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using CALVILIO.Common.Extensions;
using log4net;

namespace CALVILIO.POS.Infrastructure.Http
{
    public abstract class HttpHandler : IHttpHandler
    {
        /// <summary>
        /// Random for each instance and used only to tell handler instances apart in debug log
        /// lines.
        /// </summary>
        protected readonly string InstanceId = Guid.NewGuid().ToString("N");

        /// <summary>
        /// Assigned from outside. LogDebug and SafeClose call it without a null check, so it must
        /// be set before Handle runs.
        /// </summary>
        public ILog Log { get; set; }

        protected HttpListenerContext Context { get; private set; }
        protected HttpListenerRequest Request => Context.Request;
        protected HttpListenerResponse Response => Context.Response;
        protected bool GZipResponse { get; set; }
        protected bool Cacheable { get; set; }
        protected string ErrorDescription { get; set; }

        protected abstract void Process();

        public void Handle(HttpListenerContext context)
        {
            // Resetting the flags keeps values from an earlier call on the same instance from
            // carrying over; subclasses change them inside Process before writing.
            GZipResponse = false;
            Cacheable = true;
            ErrorDescription = string.Empty;
            Context = context;

            try
            {
                Process();
            }
            catch (Exception e)
            {
                // This sets ErrorDescription, so the body is written as a 500 with the exception
                // message as content, and the exception is then rethrown to the caller.
                ReturnInternalServerError(e.Message);
                throw;
            }
            finally
            {
                SafeClose(context.Response);
            }
        }

        /// <summary>
        /// Close can throw InvalidOperationException. That exception is logged and swallowed so a
        /// failure while closing doesn't replace an exception already propagating out of Handle.
        /// </summary>
        private void SafeClose(HttpListenerResponse response)
        {
            try
            {
                response.Close();
            }
            catch (InvalidOperationException exception)
            {
                Log.Debug("Ha ocurrido un error al cerrar la respuesta", exception);
            }
        }

        protected string GetContent()
        {
            // Decodes the body with the encoding the request declares. The input stream is
            // disposed afterwards, so the body can be read only once.
            Encoding encoding = Request.ContentEncoding;
            using (Stream requestStream = Request.InputStream)
            {
                using (var sreader = new StreamReader(requestStream, encoding))
                {
                    return sreader.ReadToEnd();

                }
            }
        }

        protected void ReturnNotFound()
        {
            Response.StatusCode = (int)HttpStatusCode.NotFound;
            Response.StatusDescription = HttpStatusCode.NotFound.ToString();
        }

        protected void ReturnBadRequest(string message = null)
        {
            Response.StatusCode = (int)HttpStatusCode.BadRequest;
            Response.StatusDescription = message ?? HttpStatusCode.BadRequest.ToString();
        }

        protected void ReturnNoContent(string message = null)
        {
            Response.StatusCode = (int)HttpStatusCode.NoContent;
            Response.StatusDescription = message ?? HttpStatusCode.NoContent.ToString();
        }

        protected void ReturnUnauthorized(string message = null)
        {
            Response.StatusCode = (int)HttpStatusCode.Unauthorized;
            Response.StatusDescription = message ?? HttpStatusCode.Unauthorized.ToString();
        }

        protected void ReturnNotImplemented(string message)
        {
            Response.StatusCode = (int)HttpStatusCode.NotImplemented;
            Response.StatusDescription = message;
        }


        /// <summary>
        /// ErrorDescription is what makes SetupResponse keep status 500 instead of resetting it to
        /// 200 when the body is written.
        /// </summary>
        protected void ReturnInternalServerError(string message)
        {
            Response.StatusCode = (int)HttpStatusCode.InternalServerError;
            Response.StatusDescription = HttpStatusCode.InternalServerError.ToString();
            ErrorDescription = HttpStatusCode.InternalServerError.ToString();

            ReturnResponse(message, "plain/text");
        }

        protected void ReturnResponse(string content, string contentType)
        {
            Response.ContentEncoding = Encoding.UTF8;
            ReturnResponse(Encoding.UTF8.GetBytes(content), contentType);
        }

        protected void ReturnResponse(Stream stream, string contentType)
        {
            if (GZipResponse)
            {
                // The compressed length isn't known until the whole stream has been read, and
                // responses always declare Content-Length, so gzip is refused here.
                throw new InvalidOperationException(
                    "No se puede devolver contenido de un stream comprimido porque no soportamos chunked transfers");
            }

            // Requires a stream with a known Length; copying starts at the current Position and
            // proceeds in 1 MB blocks.
            SetupResponse(contentType, stream.Length);

            byte[] buffer = new byte[1024 * 1024];

            while (stream.Position < stream.Length)
            {
                int bytesRead = stream.Read(buffer, 0, buffer.Length);
                Response.OutputStream.Write(buffer, 0, bytesRead);
            }

            LogDebug($"{Request.Url.LocalPath} -> ContentType { Response.ContentType}");
        }

        private void LogDebug(string message)
        {
            if (Log.IsDebugEnabled)
            {
                Log.DebugFormat("HttpHandler#{0} - {1} - {2}:{3} - {4}",
                    InstanceId,
                    Request.Url.LocalPath,
                    Request.RemoteEndPoint?.Address.ToString() ?? "<UNKNOWN>",
                    Request.RemoteEndPoint?.Port.ToString() ?? "<UNKNOWN>",
                    message);
            }
        }

        protected void ReturnResponse(byte[] content, string contentType)
        {
            // The header is set before SetupResponse runs, and the Content-Length set there uses
            // the compressed size.
            if (GZipResponse)
            {
                Response.Headers.Set(HttpResponseHeader.ContentEncoding, "gzip");
                content = GZip(content);
            }

            SetupResponse(contentType, content.Length);

            LogDebug("Escribiendo respuesta");

            Response.OutputStream.Write(content, 0, content.Length);

            LogDebug("Escrita respuesta");
        }

        private void SetupResponse(string contentType, long contentLength)
        {
            // With Cacheable set, Expires is one year ahead in UTC, in "r" (RFC 1123) format;
            // otherwise three headers forbid caching.
            if (Cacheable)
            {
                Response.Headers.Set(HttpResponseHeader.Expires,
                    DateTime.Now.AddYears(1).ToUniversalTime().ToString("r"));
            }

            if (!Cacheable)
            {
                Response.Headers.Set(HttpResponseHeader.CacheControl, "no-cache, no-store, must-revalidate");
                Response.Headers.Set(HttpResponseHeader.Expires, "-1");
                Response.Headers.Set(HttpResponseHeader.Pragma, "no-cache");
            }

            // The status is chosen here, so a status set earlier by a Return helper is overwritten
            // with 200, or with 500 when ErrorDescription is set. CR and LF are replaced with
            // spaces because a status line can't contain line breaks.
            if (string.IsNullOrEmpty(ErrorDescription))
            {
                Response.ContentEncoding = Encoding.UTF8;
                Response.StatusCode = (int)HttpStatusCode.OK;
                Response.StatusDescription = HttpStatusCode.OK.ToString();
            }
            else
            {
                Response.ContentEncoding = Encoding.UTF8;
                Response.StatusCode = (int)HttpStatusCode.InternalServerError;
                Response.StatusDescription = ErrorDescription.Replace('\r', ' ')
                    .Replace('\n', ' ');
            }

            Response.ContentType = contentType;
            Response.ContentLength64 = contentLength;
            Response.SendChunked = false;
        }

        private byte[] GZip(byte[] buffer)
        {
            using (var memoryStream = new MemoryStream())
            {
                // The GZip stream is disposed before ToArray so that its final block and trailer
                // reach the memory stream.
                using (var gZipStream = new GZipStream(memoryStream, CompressionLevel.Fastest))
                {
                    gZipStream.Write(buffer, 0, buffer.Length);
                }
                return memoryStream.ToArray();
            }
        }

        protected void SetCookie(string name, string value, DateTime? expirationDate)
        {
            // Without an expiry date the cookie gets no Expires attribute. Path is always "/", and
            // the header is added rather than replaced, so one response can set several cookies.
            string dateString = expirationDate != null
                ? ((DateTime)expirationDate).ToUniversalTime()
                .ToString("ddd, dd-MMM-yyyy H:mm:ss", CultureInfo.InvariantCulture)
                : "";
            string cookieString = expirationDate != null
                ? "{0}={1};Path=/;Expires={2} GMT".F(name, value, dateString)
                : "{0}={1};Path=/;".F(name, value);
            Context.Response.Headers.Add("Set-Cookie", cookieString);
        }
    }
}
