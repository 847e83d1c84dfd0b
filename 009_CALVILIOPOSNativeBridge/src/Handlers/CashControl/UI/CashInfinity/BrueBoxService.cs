using NativeBridge.Networking;
using Services.Cash;
using System;
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ServiceModel.Channels;
using System.Xml;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity
{
    /// <summary>
    /// Lazily built SOAP client for the BrueBox endpoint. Url and Timeout must be set before the
    /// first operation.
    /// </summary>
    public class BrueBoxService
    {
        private BrueBoxSoapClient client;

        // Config mínima
        public string Url { get; set; }
        public TimeSpan Timeout { get; set; }

        public void Abort()
        {
            if (client == null) return;
            // client is cleared even if Abort throws, so the next call builds a fresh client.
            try { client.Abort(); }
            finally { client = null; }
        }

        private BrueBoxSoapClient EnsureClient()
        {
            // The new client is returned but never stored, so until client is assigned elsewhere
            // every call builds a new one and Abort has nothing to abort.
            if (client != null) return client;
            if (string.IsNullOrWhiteSpace(Url)) throw new InvalidOperationException("Url no configurada.");

            // No transport security is used and size quotas are maximised to accept large replies.
            // Send and receive use Timeout, with a fixed 10-second open timeout.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.None)
            {
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max,
                // Mono's channels wait at most int.MaxValue ms (about 24 days) and refuse longer
                // waits, so "no timeout" (TimeSpan.MaxValue) is given as that longest wait.
                SendTimeout = Timeout > TimeSpan.FromMilliseconds(int.MaxValue) ? TimeSpan.FromMilliseconds(int.MaxValue) : Timeout,
                ReceiveTimeout = Timeout > TimeSpan.FromMilliseconds(int.MaxValue) ? TimeSpan.FromMilliseconds(int.MaxValue) : Timeout,
                OpenTimeout = TimeSpan.FromSeconds(10)
            };

            var endpoint = new EndpointAddress(Url);

            return new BrueBoxSoapClient(binding, endpoint);
        }

        public AdjustTimeResponseType AdjustTimeOperation(AdjustTimeRequestType req)
            => EnsureClient().AdjustTimeOperation(req);

        public ChangeResponseType ChangeOperation(ChangeRequestType req)
            => EnsureClient().ChangeOperation(req);

        public ChangeCancelResponseType ChangeCancelOperation(ChangeCancelRequestType req)
            => EnsureClient().ChangeCancelOperation(req);

        public StartCashinResponseType StartCashinOperation(StartCashinRequestType req)
            => EnsureClient().StartCashinOperation(req);

        public EndCashinResponseType EndCashinOperation(EndCashinRequestType req)
            => EnsureClient().EndCashinOperation(req);

        public CashinCancelResponseType CashinCancelOperation(CashinCancelRequestType req)
            => EnsureClient().CashinCancelOperation(req);

        public InventoryResponseType InventoryOperation(InventoryRequestType req)
            => EnsureClient().InventoryOperation(req);

        public ResetResponseType ResetOperation(ResetRequestType req)
            => EnsureClient().ResetOperation(req);

        public CashoutResponseType CashoutOperation(CashoutRequestType req)
            => EnsureClient().CashoutOperation(req);

        public RegisterEventResponseType RegisterEventOperation(RegisterEventRequestType req)
            => EnsureClient().RegisterEventOperation(req);

        public UnRegisterEventResponseType UnRegisterEventOperation(UnRegisterEventRequestType req)
            => EnsureClient().UnRegisterEventOperation(req);

        public CollectResponseType CollectOperation(CollectRequestType req)
            => EnsureClient().CollectOperation(req);

        public UnLockUnitResponseType UnLockUnitOperation(UnLockUnitRequestType req)
            => EnsureClient().UnLockUnitOperation(req);

        public StatusResponseType GetStatus(StatusRequestType req)
            => EnsureClient().GetStatus(req);
    }
}
