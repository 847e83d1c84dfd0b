/*
 * Turns each HTTP request into a typed call: the body is read as JSON into TRequest, handed to the
 * concrete handler's ProcessRequest, and the returned TResponse is written back as camel-cased
 * JSON. Every response gets permissive CORS headers, and OPTIONS preflight requests are answered
 * empty before any body is read. When the concrete class is marked with UIHandler asking for the
 * UI thread, the call runs through UIThreadChecker with the taskbar hidden while it lasts. Any
 * exception on the way is logged with the request path and answered as an internal server error
 * carrying its message.
 */
namespace CALVILIO.POS.NativeBridge.Handlers
{
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Infrastructure.Extensions;
    using CALVILIO.POS.Infrastructure.Http;
    using CALVILIO.POS.Infrastructure.System;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;
    using System;
    using System.Linq;
    using System.Text;

    public abstract class BridgeHttpHandler<TRequest, TResponse> : HttpHandler
    {
        /// <summary>
        /// Receives whatever DeserializeObject produced from the raw body; its return value is
        /// serialized by ReturnJson.
        /// </summary>
        protected abstract TResponse ProcessRequest(TRequest request);

        /// <summary>
        /// Read from the concrete runtime type, not this base class; a handler without the
        /// attribute gets false and runs on the request thread.
        /// </summary>
        private bool RequiresUIThread => GetType().GetAttribute<UIHandlerAttribute>()?.RequiresUiThread
                                      ?? false;

        protected override void Process()
        {
            try
            {
                // Headers go on first so that preflight replies and error replies carry them too.
                AddCorsHeaders();
                if (IsOptionsRequest())
                {
                    return;
                }

                // A header such as "gzip, deflate" turns compression on; a missing header counts
                // as empty, so no compression.
                GZipResponse = (Request.Headers["Accept-Encoding"] ?? "").Contains("gzip");

                using (Request.InputStream)
                {
                    using (var sr = new System.IO.StreamReader(Request.InputStream))
                    {
                        var body = sr.ReadToEnd();
                        // Dates in the body are converted to local time before the handler sees
                        // them.
                        var request = JsonConvert.DeserializeObject<TRequest>(body, new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Local });
                        if (RequiresUIThread)
                        {
                            // Both ProcessRequest and writing the response happen inside the
                            // UI-thread delegate.
                            UIThreadChecker.Invoke(() =>
                            {
                                try
                                {
                                    Taskbar.Hide();
                                    ReturnJson(ProcessRequest(request));
                                }
                                finally
                                {
                                    // In finally so the taskbar comes back even when
                                    // ProcessRequest or serialization throws.
                                    Taskbar.Show();
                                }
                            });
                        }
                        else
                        {
                            ReturnJson(ProcessRequest(request));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warn("Error al procesar petición a la Url: " + Request.Url.LocalPath, ex);
                // Only the exception message reaches the client; the full exception stays in the
                // log.
                ReturnInternalServerError(ex.Message);
            }
        }

        private void AddCorsHeaders()
        {
            Response.AddHeader("Access-Control-Allow-Origin", "*");
            Response.AddHeader("Access-Control-Allow-Headers", "content-type, accept");
            Response.AddHeader("Access-Control-Allow-Credentials", "true");
            Response.AddHeader("Access-Control-Allow-Private-Network", "true");
        }

        private bool IsOptionsRequest()
        {
            if (Request.HttpMethod == "OPTIONS")
            {
                // A preflight only needs the headers already added, so body and content type are
                // empty.
                ReturnResponse(string.Empty, string.Empty);

                return true;
            }

            return false;
        }

        private void ReturnJson(object data)
        {
            // Property names become camel case, but OverrideSpecifiedNames = false leaves names
            // set explicitly by attributes as written; output is indented.
            var json = JsonConvert.SerializeObject(data,
                new JsonSerializerSettings
                {
                    ContractResolver = new DefaultContractResolver
                    {
                        NamingStrategy = new CamelCaseNamingStrategy
                    {
                        OverrideSpecifiedNames = false
                    }
                    },
                    Formatting = Formatting.Indented
                });
            ReturnResponse(json, ContentType.FromExtension("json"));
        }
    }
}
