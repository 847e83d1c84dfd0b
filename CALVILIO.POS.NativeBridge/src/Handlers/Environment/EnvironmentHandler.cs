/*
 * Handlers for the bridge's own lifecycle. Close shuts down every device service and then stops
 * the bridge, IsAlive answers with the value of Program.GetId, and SetLanguageCode passes a
 * language code to the localizer factory. Only Close is marked to run on the UI thread; the other
 * two are explicitly marked not to.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.Environment
{
    using CALVILIO.POS.Infrastructure.CardProcessor;
    using CALVILIO.POS.Infrastructure.Localization;
    using CALVILIO.POS.Infrastructure.Scale;
    using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
    using CALVILIO.POS.NativeBridge.Handlers.CustomerDisplay.Services;
    using CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services;

    /// <summary>
    /// Marked true, so the factory builds this handler on the UI thread and ProcessRequest also
    /// runs there with the taskbar hidden.
    /// </summary>
    [UIHandler(true)]
    public class CloseHandler : BridgeHttpHandler<CloseHandler.Request, CloseHandler.Response>
    {
        private readonly ICashControlService cashControl;

        private readonly IPinpad pinpad;

        private readonly ISerialCustomerDisplay customerDisplay;

        private readonly IWeightReader weightReader;

        private readonly ILazyFingerprintReader fingerprintReader;

        public CloseHandler(ICashControlService cashControl, IPinpad pinpad, ISerialCustomerDisplay customerDisplay, IWeightReader weightReader, ILazyFingerprintReader fingerprintReader)
        {
            this.cashControl = cashControl;
            this.pinpad = pinpad;
            this.customerDisplay = customerDisplay;
            this.weightReader = weightReader;
            this.fingerprintReader = fingerprintReader;
        }

        protected override Response ProcessRequest(Request request)
        {
            // Devices are released in this order before the bridge stops; if one throws, later
            // steps and StopNativeBridge are skipped and the caller gets a 500.
            pinpad.Disconnect();
            cashControl.Disconnect();
            // Disposed rather than only closed: later Display calls throw until OpenPort runs
            // again.
            customerDisplay.Dispose();
            fingerprintReader.Stop();
            weightReader.Stop();
            // The base class writes the empty response only after this returns.
            Program.StopNativeBridge();
            return new Response();
        }

        public class Request
        {
        }

        public class Response
        {
        }
    }

    [UIHandler(false)]
    public class IsAliveHandler : BridgeHttpHandler<IsAliveHandler.Request, IsAliveHandler.Response>
    {
        /// <summary>
        /// The request body is ignored; only the id is returned.
        /// </summary>
        protected override Response ProcessRequest(Request request) => new Response
        {
            Id = Program.GetId(),
        };

        public class Request
        {
        }

        public class Response
        {
            public string Id { get; set; } = null!;
        }
    }

    [UIHandler(false)]
    public class SetLanguageCodeHandler : BridgeHttpHandler<SetLanguageCodeHandler.Request, SetLanguageCodeHandler.Response>
    {
        private readonly ILocalizerFactory localizerFactory;

        public SetLanguageCodeHandler(ILocalizerFactory localizerFactory) => this.localizerFactory = localizerFactory;

        protected override Response ProcessRequest(Request request)
        {
            // The code is passed on as received, with no check here.
            localizerFactory.SetLanguageForNewLocalizers(request.LanguageCode);
            return new Response();
        }

        public class Request
        {
            public string LanguageCode { get; set; } = null!;
        }

        public class Response
        {
        }
    }
}
