/*
 * Builds a SOAP client for the given endpoint URI over a new VerifactuBinding and attaches the
 * certificate that the binding's transport security presents in TLS. Each call returns a separate
 * client.
 */
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using CALVILIO.POS.Server.VerifactuService;

namespace CALVILIO.POS.Server.Verifactu
{
    public static class VerifactuSoapClientFactory
    {
        public static sfPortTypeVerifactuClient Create(X509Certificate2 certificate, string uri)
        {
            var binding = new VerifactuBinding();
            // EndpointAddress throws UriFormatException when the URI text is malformed.
            var address = new EndpointAddress(uri);
            var client = new sfPortTypeVerifactuClient(binding, address)
            {
                ClientCredentials = 
                {
                    ClientCertificate = 
                    {
                        Certificate = certificate
                    }
                }
            };

            return client;
        }
    }
}
