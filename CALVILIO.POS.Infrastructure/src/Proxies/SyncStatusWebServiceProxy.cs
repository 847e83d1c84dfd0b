/*
 * Wraps a SOAP client for a status sync service at a caller-given URL over an unsecured HTTP
 * binding with size limits at int.MaxValue. It sends an analytics string and returns the service's
 * result. Disposing the proxy disposes the client.
 */
using System;
using System.ServiceModel;
using www.calvilio.es;

namespace CALVILIO.POS.Infrastructure.Proxies
{
    public class SyncStatusWebServiceProxy : IDisposable
    {
        private readonly StatusServiceSoapClient client;

        public SyncStatusWebServiceProxy(string url)
        {
            var binding = new BasicHttpBinding
            {
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                Security = { Mode = BasicHttpSecurityMode.None }
            };

            var address = new EndpointAddress(url);

            this.client = new StatusServiceSoapClient(binding, address);
        }

        public www.calvilio.es.SyncStatusResult SyncStatus(string analytics)
        {
            return this.client.SyncStatus(analytics);
        }

        public void Dispose()
        {
            if (this.client != null) ((IDisposable)this.client).Dispose();
        }
    }
}
