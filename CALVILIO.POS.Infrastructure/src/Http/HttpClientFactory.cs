/*
 * Builds HttpClient instances whose handler decompresses GZip and Deflate responses and checks
 * server certificates through one shared callback. It also keeps one client per client
 * certificate. GetOrCreateForCertificate keys a process-wide cache by thumbprint and, on a miss,
 * calls Create with a handler hook that adds the certificate. Create builds the handler and
 * applies the optional handler hook, then Build wraps the handler in a client and applies the
 * optional client hook.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace CALVILIO.POS.Infrastructure.Http
{
    public static class HttpClientFactory
    {
        /// <summary>
        /// Keys are certificate thumbprints compared without regard to case. Entries are never
        /// removed, so each distinct certificate keeps its client for the life of the process.
        /// </summary>
        private static readonly ConcurrentDictionary<string, HttpClient> signedClients =
            new ConcurrentDictionary<string, HttpClient>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Crea o recupera un HttpClient preparado para usar certificados para autenticación
        /// </summary>
        /// <remarks>
        /// HttpClient no cambia el certificado en tiempo de ejecución, ni permite limpiar los certificados añadidos. 
        /// De este modo modo tratamos de crear un HttpClient nuevo cuando alguien quiere un certificado que hasta ahora no se
        /// ha usado. Si ya se ha usado un certificado en HttpClient, recuperamos la instancia que lo contiene siempre.
        /// </remarks>
        /// <returns></returns>
        public static HttpClient GetOrCreateForCertificate(X509Certificate2 cert)
        {
            // Under concurrent first calls for the same thumbprint, GetOrAdd may run this factory
            // more than once, but only one client is stored and every caller gets that one.
            return signedClients.GetOrAdd(cert.Thumbprint, _ =>
           {
               return Create(configureHandler: (HttpClientHandler handler) =>
               {
                   handler.ClientCertificates.Add(cert);
               });
           });
        }

        public static HttpClient Create(Action<HttpClient> configure = null, Action<HttpClientHandler> configureHandler = null)
        {
            var handler = new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = RemoteCertValidator_HttpClientHandler,
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
            };
            // The hook runs after the defaults are set, so it can add to them or override them.
            configureHandler?.Invoke(handler);
            return Build(handler, configure);
        }

        private static HttpClient Build(HttpMessageHandler handler, Action<HttpClient> configure)
        {
            // HttpClient on .NET Framework speaks HTTP/1.1 only, the version the client asks for.
            var client = new HttpClient(handler);

            configure?.Invoke(client);

            return client;
        }

        private static bool RemoteCertValidator_HttpClientHandler(HttpRequestMessage request, 
            X509Certificate2 certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // With no request or no URI, the host is the empty string, which IsHostLocal never
            // matches.
            return ValidateCertificate(request?.RequestUri?.Host ?? string.Empty, errors);
        }

        private static bool ValidateCertificate(string host, SslPolicyErrors errors)
        {
            bool isHostLocal = IsHostLocal(host);

            //if there is no error return ok
            if (errors == SslPolicyErrors.None || isHostLocal)
            {
                return true;
            }

            return false;
        }

        private static bool IsHostLocal(string host)
        {
            // This is an exact, case-sensitive comparison, so names such as "LocalHost" or "::1"
            // don't match.
            return host == "localhost" || host == "127.0.0.1";
        }
    }
}
