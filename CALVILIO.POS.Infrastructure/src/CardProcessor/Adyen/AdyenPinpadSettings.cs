/*
 * Holds the service URL, device serial, API key and currency for a pinpad, all starting as empty
 * strings so no setting is ever null.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen
{
    public class AdyenPinpadSettings
    {
        public string ServiceUrl { get; set; }
        public string DeviceSerial { get; set; }
        public string ApiKey { get; set; }
        public string Currency { get; set; }

        public AdyenPinpadSettings ()
        {
            ServiceUrl = "";
            DeviceSerial = "";
            ApiKey = "";
            Currency = "";
        }
    }
}
