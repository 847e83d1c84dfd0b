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
            return signedClients.GetOrAdd(cert.Thumbprint, _ =>
           {
               return Create(configureHandler: (SocketsHttpHandler handler) =>
               {
                   handler.SslOptions.ClientCertificates = new X509CertificateCollection { cert };
                   handler.AutomaticDecompression = DecompressionMethods.All;
               });
           });
        }

        public static HttpClient Create(Action<HttpClient> configure = null, Action<HttpClientHandler> configureHandler = null)
        {
            var handler = new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = RemoteCertValidator_HttpClientHandler,
                AutomaticDecompression = DecompressionMethods.All
            };
            configureHandler?.Invoke(handler);
            return Build(handler, configure);
        }

        private static HttpClient Create(Action<HttpClient> configure = null, Action<SocketsHttpHandler> configureHandler = null)
        {
            var handler = new SocketsHttpHandler()
            {
                SslOptions =
                {
                    RemoteCertificateValidationCallback = RemoteCertValidator_Sockets
                }
            };

            configureHandler?.Invoke(handler);

            return Build(handler, configure);
        }

        private static HttpClient Build(HttpMessageHandler handler, Action<HttpClient> configure)
        {
            var client = new HttpClient(handler)
            {
                DefaultRequestVersion = HttpVersion.Version11,
                DefaultVersionPolicy = HttpVersionPolicy.RequestVersionExact
            };

            configure?.Invoke(client);

            return client;
        }

        private static bool RemoteCertValidator_Sockets(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return ValidateCertificate(string.Empty, errors);
        }

        private static bool RemoteCertValidator_HttpClientHandler(HttpRequestMessage request, 
            X509Certificate2 certificate, X509Chain chain, SslPolicyErrors errors)
        {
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
            return host == "localhost" || host == "127.0.0.1";
        }
    }
}
