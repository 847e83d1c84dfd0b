/*
 * Answers the server's rejectConnection request by passing the given reason to the shared
 * SmartMenuOrdersManagerStatus and replying with an empty payload. The orders manager reads the
 * same status instance. Its keep-alive watchdog does nothing while RejectReason is nonzero, and
 * its settings check will not start a connection while the status reports it rejected.
 */
using CALVILIO.POS.Bus;
using CALVILIO.POS.ApplicationCore.Services;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [OperationType("rejectConnection")]
    public class RejectConnectionOperation : SmartMenuOperation<RejectConnectionOperation.RequestPayload, RejectConnectionOperation.ResponsePayload>
    {
        private readonly SmartMenuOrdersManagerStatus status;

        public RejectConnectionOperation(IBus bus, IMessageFactory messageFactory, SmartMenuOrdersManagerStatus status)
            : base(bus, messageFactory)
        {
            this.status = status;
        }

        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {
            status.ConnectionRejected(requestPayload.Reason);
            return new ResponsePayload();
        }

        public class RequestPayload : IRequestPayload<ResponsePayload>
        {
            /// <summary>
            /// The code 1000 is set locally when no license is found.
            /// </summary>
            public int Reason { get; set; }
        }

        public class ResponsePayload : IResponsePayload  { }
    }
}
