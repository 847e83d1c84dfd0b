/*
 * Exposes the serial customer display over the bridge: a request with two text lines is written to
 * the display and an empty response comes back.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.CustomerDisplay
{
    using CALVILIO.POS.NativeBridge.Handlers.CustomerDisplay.Services;

    public class DisplayHandler : BridgeHttpHandler<DisplayHandler.Request, DisplayHandler.Response>
    {
        private readonly ISerialCustomerDisplay display;

        public DisplayHandler(ISerialCustomerDisplay display) => this.display = display;

        protected override Response ProcessRequest(Request request)
        {
            // Requests may arrive concurrently; locking on the display object keeps two writes
            // from interleaving on the port.
            lock (display)
            {
                display.Display(request.Line1, request.Line2);
            }

            return new Response();
        }

        public class Request
        {
            public string Line1 { get; set; } = null!;

            public string Line2 { get; set; } = null!;
        }

        public class Response
        {
        }
    }
}
