/*
 * Recovers a LoginRequest from the request's auth-token cookie. The cookie value is decrypted from
 * Base64 by the crypto service, read as UTF-8 text, deserialized as JSON and converted to
 * LoginRequest. A missing cookie, or a failure at any of these steps, yields an empty Maybe rather
 * than an exception, and a warning is logged.
 */
using System;
using System.Net;
using System.Text;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Crypto;
using CALVILIO.POS.Infrastructure.System;
using log4net;

namespace CALVILIO.POS.Server.Extensions
{
    public static class HttpCryptoServiceProviderExtensions
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(HttpCryptoServiceProviderExtensions));

        public static Maybe<LoginRequest> TryDecryptAuthCookie(this IHttpCryptoService cryptoService, IJsonSerializer jsonSerializer, HttpListenerRequest request)
        {
            Cookie authCookie = request.Cookies["auth-token"];
            if (authCookie == null)
                return Maybe<LoginRequest>.Empty;

            try
            {
                return jsonSerializer
                    .Deserialize(Encoding.UTF8.GetString(cryptoService.DecryptFromBase64String(authCookie.Value)))
                    .As<LoginRequest>();
            }
            catch (Exception ex)
            {
                // When debug logging is on, the full exception and its stack are logged. Otherwise
                // only the message is logged, still at warning level.
                if (LOG.IsDebugEnabled)
                    LOG.Warn("No ha sido posible descifrar la cookie de autenticación", ex);
                else
                    LOG.WarnFormat("No ha sido posible descifrar la cookie de autenticación: {0}", ex.Message);

                return Maybe<LoginRequest>.Empty;
            }
        }
    }
}
