/*
 * Holds the Adyen payment settings as seven string properties.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// Informació de la configuració de Adyen
    /// </summary>
    public class AdyenSettingsDTO
    {
        /// <summary>
        /// The constructor sets every one of the seven strings to an empty string, so a fresh
        /// instance has no null values until a setter assigns one.
        /// </summary>
        public AdyenSettingsDTO() {
            ClientKey = "";
            ApiKey = "";
            MerchantAccount = "";
            GoogleMerchantId = "";
            Store = "";
            ExternalApiBaseUrl = "";
            ExternalWebhookHmac = "";
        }

        public string ClientKey { get; set; }
        public string ApiKey { get; set; }
        public string MerchantAccount { get; set; }
        public string GoogleMerchantId { get; set; }
        public string Store { get; set; }
        public string ExternalApiBaseUrl { get; set; }
        public string ExternalWebhookHmac { get; set; }
    }
}
