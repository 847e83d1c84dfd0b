/*
 * Wraps a SOAP client for a control web service, built from a caller-given URL, and forwards state
 * and upgrade queries keyed by a customer connection string straight to it. Disposing the proxy
 * disposes the client.
 */
using System;
using System.ServiceModel;

namespace CALVILIO.POS.Infrastructure.Proxies
{
    public class ControlWebServiceProxy : IDisposable
    {
        private readonly ControlWebServiceSoapClient client;

        public ControlWebServiceProxy(string url)
        {
            // Unsecured HTTP binding with buffer and message limits at int.MaxValue so large
            // replies are not rejected for size. Security mode None means the URL is expected to
            // use http.
            var binding = new BasicHttpBinding
            {
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                Security = { Mode = BasicHttpSecurityMode.None }
            };

            var address = new EndpointAddress(url);

            this.client = new ControlWebServiceSoapClient(binding, address);
        }

        public www.calvilio.es.GetStateResult GetState(string customerConnection)
        {
            return this.client.GetState(customerConnection);
        }

        public www.calvilio.es.GetUpgradeResult GetUpgrade(string customerConnection)
        {
            return this.client.GetUpgrade(customerConnection);
        }

        public void Dispose()
        {
            if (this.client != null) ((IDisposable)this.client).Dispose();
        }
    }
}
