/*
 * Returns the lazy fingerprint reader's current ReaderStatus; TypeScriptBuilder emits a matching
 * ReaderStatus type for this response's Status property.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.Fingerprint
{
    using CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services;

    public class StatusHandler : BridgeHttpHandler<StatusHandler.Request, StatusHandler.Response>
    {
        private readonly ILazyFingerprintReader reader;

        public StatusHandler(ILazyFingerprintReader reader) => this.reader = reader;

        protected override Response ProcessRequest(Request request) => new Response
        {
            Status = reader.GetStatus(),
        };

        public class Request
        {
        }

        public class Response
        {
            public ReaderStatus Status { get; set; } = null!;
        }
    }
}
