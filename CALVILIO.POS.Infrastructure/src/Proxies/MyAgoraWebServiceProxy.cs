/*
 * Wraps a SOAP client for a registration and publishing service, configured from a URL and an
 * optional send timeout. It forwards already-encrypted strings for user registration, message
 * batches and status reports. It can be disposed synchronously or asynchronously, and each path
 * disposes the underlying client.
 */
using System;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;

namespace CALVILIO.POS.Infrastructure.Proxies
{
    public class MyAgoraWebServiceProxy : IDisposable, IAsyncDisposable
    {
        private readonly MyAgoraWebServiceSoapClient client;

        public MyAgoraWebServiceProxy(string url, TimeSpan? sendTimeout = null)
        {
            // url must be an absolute URI: the TryCreate result is not checked, and uri.Scheme is
            // read below.
            Uri.TryCreate(url, UriKind.Absolute, out var uri);
            // https URLs get transport security and other schemes none. The send timeout defaults
            // to one minute, text is UTF-8, and the binding keeps cookies across calls.
            var binding = new BasicHttpBinding
            {
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                SendTimeout = sendTimeout ?? TimeSpan.FromMinutes(1),
                AllowCookies = true,
                TextEncoding = Encoding.UTF8,
                Security =
                {
                    Mode = uri.Scheme.Equals(Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None
                }
            };

            var address = new EndpointAddress(url);

            this.client = new MyAgoraWebServiceSoapClient(binding, address);
        }

        public RegistrationResult RegisterUser(string encryptedInfo)
        {
            return client.RegisterUser(encryptedInfo);
        }

        public void PublishMessageBatch(string encryptedBatch)
        {
            client.PublishMessageBatch(new PublishMessageBatch { encryptedBatch = encryptedBatch });
        }

        public void PublishStatus(string encryptedStatus)
        {
            client.PublishStatus(new PublishStatus { encryptedStatus = encryptedStatus });
        }

        public void Dispose()
        {
            if (this.client != null) ((IDisposable)this.client).Dispose();
        }

        public async ValueTask DisposeAsync()
        {
            if (client != null)
            {
                await ((IAsyncDisposable)client).DisposeAsync();
            }
        }
    }
}
