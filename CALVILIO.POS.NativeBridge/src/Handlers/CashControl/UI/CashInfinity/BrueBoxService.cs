using NativeBridge.Networking;
using Services.Cash;
using System;
using System.ServiceModel;
using System.Threading;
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
            // The new client is stored and reused by every call until Abort clears it.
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

            client = new BrueBoxSoapClient(binding, endpoint);
            return client;
        }

        // Mono's WCF client, called on a thread whose synchronization context is WinForms' (the UI
        // thread, where the bridge's handlers run), now and then never returns from a call that
        // has had its answer; without a context it always does. So each call runs without one.
        private T Call<T>(Func<BrueBoxSoapClient, T> operation)
        {
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return operation(EnsureClient());
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        public AdjustTimeResponseType AdjustTimeOperation(AdjustTimeRequestType req)
            => Call(c => c.AdjustTimeOperation(req));

        public ChangeResponseType ChangeOperation(ChangeRequestType req)
            => Call(c => c.ChangeOperation(req));

        public ChangeCancelResponseType ChangeCancelOperation(ChangeCancelRequestType req)
            => Call(c => c.ChangeCancelOperation(req));

        public StartCashinResponseType StartCashinOperation(StartCashinRequestType req)
            => Call(c => c.StartCashinOperation(req));

        public EndCashinResponseType EndCashinOperation(EndCashinRequestType req)
            => Call(c => c.EndCashinOperation(req));

        public CashinCancelResponseType CashinCancelOperation(CashinCancelRequestType req)
            => Call(c => c.CashinCancelOperation(req));

        public InventoryResponseType InventoryOperation(InventoryRequestType req)
            => Call(c => c.InventoryOperation(req));

        public ResetResponseType ResetOperation(ResetRequestType req)
            => Call(c => c.ResetOperation(req));

        public CashoutResponseType CashoutOperation(CashoutRequestType req)
            => Call(c => c.CashoutOperation(req));

        public RegisterEventResponseType RegisterEventOperation(RegisterEventRequestType req)
            => Call(c => c.RegisterEventOperation(req));

        public UnRegisterEventResponseType UnRegisterEventOperation(UnRegisterEventRequestType req)
            => Call(c => c.UnRegisterEventOperation(req));

        public CollectResponseType CollectOperation(CollectRequestType req)
            => Call(c => c.CollectOperation(req));

        public UnLockUnitResponseType UnLockUnitOperation(UnLockUnitRequestType req)
            => Call(c => c.UnLockUnitOperation(req));

        public StatusResponseType GetStatus(StatusRequestType req)
            => Call(c => c.GetStatus(req));
    }
}
